/*
 * Tweens the contrast field. The inspector's 0–3 range does not limit the tween, so an endValue
 * outside it is passed straight through.
 */
using DG.Tweening;
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 相机后处理（亮度、饱和度、对比度）；这里只有调用到的对比度
    /// </summary>
    public class BrightnessSaturationAndContrast : MonoBehaviour
    {
        [Range(0f, 3f)]
        public float contrast = 1f;

        /// <summary>
        /// 对比度渐变，开启后处理
        /// </summary>
        public Tweener DOContrast(float endValue, float duration)
        {
            enabled = true;
            // The getter and setter lambdas let DOTween drive the field. The returned Tweener lets
            // callers chain it or kill it.
            return DOTween.To(() => contrast, x => contrast = x, endValue, duration);
        }
    }
}
