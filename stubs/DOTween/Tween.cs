// Stand-in for the outside package DOTween (DG.Tweening), a plain stand-in: tweens, tweeners and
// sequences with their timing, easing, completion callbacks and kill.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Anything that plays over time: a tweener or a sequence. Killed or completed tweens stop.
    /// </summary>
    public abstract class Tween
    {
        internal bool isActive = true;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;
        private float elapsed;

        internal abstract float Duration { get; }

        /// <summary>
        /// Puts the tween at the given time, in seconds from its start.
        /// </summary>
        internal abstract void Goto(float position);

        public virtual void Kill()
        {
            isActive = false;
        }

        internal bool IsTargetDestroyed => !ReferenceEquals(target, null) && target == null;

        internal void Advance(float deltaTime)
        {
            if (IsTargetDestroyed)
            {
                Kill();
                return;
            }
            elapsed += deltaTime;
            bool reachedEnd = elapsed >= Duration;
            try
            {
                Goto(reachedEnd ? Duration : elapsed);
            }
            catch (Exception exception)
            {
                // As DOTween's safe mode: a tween whose getter or setter fails is killed, not rethrown.
                Debug.LogWarning("DOTween: a tween was killed because it failed: " + exception.Message);
                Kill();
                return;
            }
            if (reachedEnd)
            {
                Complete();
            }
        }

        internal void Complete()
        {
            if (!isActive)
            {
                return;
            }
            isActive = false;
            onComplete?.Invoke();
        }
    }

    /// <summary>
    /// A tween of one value from what its getter reads when it starts to an end value.
    /// </summary>
    public abstract class Tweener : Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal float overshootOrAmplitude = EaseCurves.DefaultOvershoot;
        internal float period;
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly T endValue;
        private readonly float duration;
        private readonly Func<T, T, float, T> lerp;
        private bool started;
        private T startValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = Math.Max(0f, duration);
            this.lerp = lerp;
        }

        internal override float Duration => duration;

        internal override void Goto(float position)
        {
            if (!started)
            {
                started = true;
                startValue = getter();
            }
            float time = duration > 0f ? Math.Min(position / duration, 1f) : 1f;
            setter(lerp(startValue, endValue, EaseCurves.Evaluate(ease, time, overshootOrAmplitude, period)));
        }
    }

    /// <summary>
    /// Plays tweens on a timeline: Append puts one after all others, Join starts one with the last added.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> items = new List<(float start, Tween tween)>();
        private float duration;
        private float lastStart;

        internal Sequence()
        {
        }

        internal override float Duration => duration;

        public Sequence Append(Tween tween) => Insert(duration, tween);

        public Sequence Join(Tween tween) => Insert(lastStart, tween);

        private Sequence Insert(float start, Tween tween)
        {
            DOTween.Detach(tween);
            items.Add((start, tween));
            lastStart = start;
            duration = Math.Max(duration, start + tween.Duration);
            return this;
        }

        internal override void Goto(float position)
        {
            foreach ((float start, Tween tween) in items)
            {
                if (!tween.isActive || position < start)
                {
                    continue;
                }
                if (tween.IsTargetDestroyed)
                {
                    tween.Kill();
                    continue;
                }
                float localPosition = position - start;
                bool reachedEnd = localPosition >= tween.Duration;
                tween.Goto(reachedEnd ? tween.Duration : localPosition);
                if (reachedEnd)
                {
                    tween.Complete();
                }
            }
        }

        public override void Kill()
        {
            base.Kill();
            foreach ((float _, Tween tween) in items)
            {
                tween.Kill();
            }
        }
    }
}
