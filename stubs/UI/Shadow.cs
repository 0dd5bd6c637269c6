// Stand-in for Unity's UnityEngine.UI.BaseMeshEffect and Shadow (engine not available here): the types only, as the files name them.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
    }
}
