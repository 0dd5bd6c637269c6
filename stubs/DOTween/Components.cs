// Stand-in for DOTween's components and helper classes named by the files (DOTweenAnimation from DOTween Pro, DOTweenPath, DOVirtual...); DOTween is not available here.
using UnityEngine;

namespace DG.Tweening
{
    // Only holds its settings: the files add it, read it and set its type.
    public class DOTweenAnimation : MonoBehaviour
    {
        public Core.DOTweenAnimationType animationType;
    }

    public class DOTweenPath : MonoBehaviour
    {
    }

    public class DOTweenVisualManager : MonoBehaviour
    {
    }

    public static class DOVirtual
    {
    }

    public class EaseFactory
    {
    }

    public class TweenParams
    {
    }
}
