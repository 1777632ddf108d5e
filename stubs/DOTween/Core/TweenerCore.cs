// Stand-in for DOTween's TweenerCore (namespace DG.Tweening.Core): the tweener of one value read and
// written through a getter and a setter. The start value is read when the tween starts (after its delay).
using System;

namespace DG.Tweening.Core
{
    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly T endValue;
        private readonly Func<T, T, float, T> lerp;
        private T startValue;

        internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float easedPosition, bool atEnd)
        {
            setter(atEnd ? endValue : lerp(startValue, endValue, easedPosition));
        }
    }
}
