// Stand-in for DOTween's UI shortcuts, ShortcutExtensions46 (namespace DG.Tweening), written from the calls.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each of these returns a plain Tweener, where DOTween's versions return a TweenerCore typed
    /// by value and options.
    /// </summary>
    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Color>(target, () => target.color, x => target.color = x, endValue, duration, TweenValues.Color));
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Color>(target, () => target.color, x => target.color = x, endValue, duration, TweenValues.Color));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<float>(target, () => target.alpha, x => target.alpha = x, endValue, duration, TweenValues.Float));
        }
    }
}
