// Stand-in for DOTween's ShortcutExtensions (namespace DG.Tweening), written from the calls: tweens of
// material, transform and component values, and completing or killing the tweens of a target.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return DOTween.Add(new TweenerCore<float>(target, () => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration, TweenValues.Float));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Color>(target, () => target.color, x => target.color = x, endValue, duration, TweenValues.Color));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new TweenerCore<Vector3>(target, () => target.localPosition,
                x => target.localPosition = new Vector3(TweenValues.Snap(x.x, snapping), TweenValues.Snap(x.y, snapping), TweenValues.Snap(x.z, snapping)),
                endValue, duration, TweenValues.Vector3));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new TweenerCore<float>(target, () => target.localPosition.y, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, TweenValues.Snap(x, snapping), p.z);
            }, endValue, duration, TweenValues.Float));
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new TweenerCore<float>(target, () => target.localPosition.z, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, p.y, TweenValues.Snap(x, snapping));
            }, endValue, duration, TweenValues.Float));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3>(target, () => target.localScale, x => target.localScale = x,
                new Vector3(endValue, endValue, endValue), duration, TweenValues.Vector3));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<float>(target, () => target.localScale.y, x =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(s.x, x, s.z);
            }, endValue, duration, TweenValues.Float));
        }

        /// <summary>Completes the running tweens of this target; returns how many.</summary>
        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            // The withCallbacks argument is ignored in this stub; in DOTween it makes a Sequence
            // fire its internal callbacks as it completes.
            return DOTween.CompleteTarget(target);
        }

        public static int DOComplete(this Material target, bool withCallbacks = false)
        {
            return DOTween.CompleteTarget(target);
        }

        /// <summary>Kills the tweens of this target, completing them first if asked; returns how many.</summary>
        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }
    }
}
