// Stand-in for DOTween (DG.Tweening): the tween base classes; no library, values are eased each frame.
using System;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target, id;
        internal Ease ease = Ease.OutQuad;
        internal float delay, duration, position;
        internal bool isIndependentUpdate, started, killed, inSequence;
        internal TweenCallback onStart, onComplete, onUpdate;

        internal virtual void Begin() { }

        internal virtual void Apply(float eased) { }

        /// <summary>Moves the tween on by dt; returns the time left over after it completed, or -1 while it runs (or was killed).</summary>
        internal virtual float Advance(float dt)
        {
            position += dt;
            if (position < delay)
            {
                return -1;
            }
            if (!started)
            {
                started = true;
                Begin();
                onStart?.Invoke();
            }
            float t = duration > 0 ? Math.Min(1f, (position - delay) / duration) : 1f;
            Apply(EaseCurve.Evaluate(ease, t));
            onUpdate?.Invoke();
            if (t < 1 || killed)
            {
                return -1;
            }
            killed = true;
            onComplete?.Invoke();
            return position - delay - duration;
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom();
    }

    /// <summary>A value tween: start is read when it starts, then setter(lerp(start, end, eased)).</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private T start, end;
        private bool isFrom;

        public TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Begin()
        {
            if (!isFrom)
            {
                start = getter();
            }
        }

        internal override void Apply(float eased)
        {
            setter(lerp(start, end, eased));
        }

        internal override void SetFrom()
        {
            isFrom = true;
            start = end;
            end = getter();
            setter(start);
        }
    }

    /// <summary>Runs nothing for its duration: intervals and callbacks (duration 0) inside a sequence.</summary>
    internal sealed class Gap : Tween
    {
        public Gap(float duration, TweenCallback callback)
        {
            this.duration = duration;
            onComplete = callback;
            inSequence = true;
        }
    }
}
