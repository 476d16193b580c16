// Stand-in for the outside package DOTween (DG.Tweening), a plain stand-in: the ease kinds the game's
// scripts use and their curves.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InBack,
        InOutFlash
    }

    /// <summary>
    /// Maps a tween's progress (0 to 1) to the share of the way from start to end value.
    /// </summary>
    internal static class EaseCurves
    {
        internal const float DefaultOvershoot = 1.70158f;

        internal static float Evaluate(Ease ease, float time, float overshootOrAmplitude, float period)
        {
            switch (ease)
            {
                case Ease.OutCubic:
                    return 1f - Cube(1f - time);
                case Ease.InOutCubic:
                    return time < 0.5f ? 4f * Cube(time) : 1f - Cube(2f - 2f * time) / 2f;
                case Ease.InQuart:
                    return Square(Square(time));
                case Ease.OutQuart:
                    return 1f - Square(Square(1f - time));
                case Ease.InBack:
                    return time * time * ((overshootOrAmplitude + 1f) * time - overshootOrAmplitude);
                case Ease.InOutFlash:
                    return InOutFlash(time, overshootOrAmplitude, period);
                default:
                    return 1f - Square(1f - time);
            }
        }

        /// <summary>
        /// The value goes to the end and back as many times as the overshoot says (an even count ends on
        /// the start value), each flash eased in and out. A period above 0 weakens the flashes over time,
        /// below 0 strengthens them, 0 keeps them equal.
        /// </summary>
        private static float InOutFlash(float time, float flashes, float period)
        {
            if (time <= 0f || flashes <= 0f)
            {
                return 0f;
            }
            float position = time * flashes;
            int step = Math.Max(1, (int)Math.Ceiling(position));
            float local = Math.Min(position - (step - 1), 1f);
            float shape = local < 0.5f ? 2f * local * local : 1f - 2f * Square(1f - local);
            float value = step % 2 == 1 ? shape : 1f - shape;
            float weight = period >= 0f
                ? 1f - period * (step - 1) / flashes
                : 1f + period * Math.Max(0f, flashes - step) / flashes;
            return value * weight;
        }

        private static float Square(float value) => value * value;

        private static float Cube(float value) => value * value * value;
    }
}
