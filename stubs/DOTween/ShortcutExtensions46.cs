// Stand-in for DOTween's uGUI shortcuts (DG.Tweening.ShortcutExtensions46); DOTween is not available here.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.To(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, (a, b, f) => a + (b - a) * f);

        // Tweens towards the colour by adding its change each frame, so other blendable colour tweens combine with it.
        public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
        {
            Color by = endValue - target.color;
            Color applied = new Color(0f, 0f, 0f, 0f);
            return DOTween.To(target, () => applied, c => { target.color += c - applied; applied = c; }, by, duration, (a, b, f) => a + (b - a) * f);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.To(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);
    }
}
