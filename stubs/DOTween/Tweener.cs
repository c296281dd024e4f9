// Stand-in for DOTween's Tweener and TweenerCore (not the real DOTween plug-in): a tween from the
// value read at its start to an end value, through a getter and a setter.
using System;

namespace DG.Tweening
{
    /// <summary>A tween of one value.</summary>
    public abstract class Tweener : Tween
    {
    }

    /// <summary>Tweens a value of type T: reads the start when it starts, writes each step.</summary>
    public class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly T endValue;
        private readonly Func<T, T, float, T> lerp;
        private T startValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        protected override void Startup()
        {
            if (!TargetDestroyed()) startValue = getter();
        }

        protected override void ApplyAt(float time)
        {
            // A tween inside a sequence whose target was destroyed just stops writing.
            if (TargetDestroyed()) return;
            setter(lerp(startValue, endValue, EasedFraction(time)));
        }
    }
}
