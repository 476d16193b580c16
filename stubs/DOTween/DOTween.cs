// Stand-in for the outside package DOTween (DG.Tweening), a plain stand-in: tweens are advanced on the
// engine's frame step by a hidden component, with the ease curves the game's scripts use.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Creates tweens and sequences, and advances every live one by the game's delta time each frame.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> liveTweens = new List<Tween>();
        private static DOTweenComponent runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Create(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Create(getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * (double)f));

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            Create(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Create(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Create(getter, setter, endValue, duration, (a, b, f) =>
                new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f));

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            Register(sequence);
            return sequence;
        }

        private static Tweener Create<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            // A setter bound to a scene object (a lambda over a component's fields) stops with that object.
            var tweener = new TweenerCore<T>(getter, setter, endValue, duration, lerp) { target = setter.Target as UnityEngine.Object };
            Register(tweener);
            return tweener;
        }

        private static void Register(Tween tween)
        {
            if (runner == null)
            {
                var runnerObject = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(runnerObject);
                runner = runnerObject.AddComponent<DOTweenComponent>();
            }
            liveTweens.Add(tween);
        }

        /// <summary>
        /// A tween added to a sequence is played by that sequence only.
        /// </summary>
        internal static void Detach(Tween tween) => liveTweens.Remove(tween);

        internal static void Update(float deltaTime)
        {
            // Tweens started by a completion callback wait for the next frame.
            foreach (Tween tween in liveTweens.ToArray())
            {
                if (tween.isActive)
                {
                    tween.Advance(deltaTime);
                }
            }
            liveTweens.RemoveAll(tween => !tween.isActive);
        }
    }
}
