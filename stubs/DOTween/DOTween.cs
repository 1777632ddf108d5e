// Stand-in for DOTween's DOTween class (namespace DG.Tweening), written from the calls. It also keeps
// the running tweens and makes the hidden runner that moves them on the engine's frame clock.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenRunner runner;
        private static bool hadRunner;

        /// <summary>
        /// Only a float tween can be made here, while DOTween's To has overloads for other value
        /// types such as Vector3 and Color.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(null, getter, setter, endValue, duration, TweenValues.Float));
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                // A lost runner (its object destroyed with the scene set) took its tweens with it.
                if (hadRunner)
                {
                    tweens.Clear();
                }
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<DOTweenRunner>();
                Object.DontDestroyOnLoad(go);
                hadRunner = true;
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Advance(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.Update(deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static int CompleteTarget(object target)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && !tween.isComplete && tween.loops >= 0 && ReferenceEquals(tween.target, target))
                {
                    tween.CompleteNow();
                    count++;
                }
            }
            return count;
        }

        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && ReferenceEquals(tween.target, target))
                {
                    if (complete)
                    {
                        tween.CompleteNow();
                    }
                    tween.Kill();
                    count++;
                }
            }
            tweens.RemoveAll(t => !t.active);
            return count;
        }
    }
}
