// Stand-in for Unity's UnityEngine.UI.ScrollRect (engine not available here): the type only, as the files name it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
