// Stand-in for the outside package DOTween (DG.Tweening), a plain stand-in: the chained settings the
// game's scripts call on tweens.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tweener, Ease ease) where T : Tweener =>
            tweener.SetEase(ease, EaseCurves.DefaultOvershoot, 0f);

        public static T SetEase<T>(this T tweener, Ease ease, float overshoot) where T : Tweener =>
            tweener.SetEase(ease, overshoot, 0f);

        public static T SetEase<T>(this T tweener, Ease ease, float amplitude, float period) where T : Tweener
        {
            tweener.ease = ease;
            tweener.overshootOrAmplitude = amplitude;
            tweener.period = period;
            return tweener;
        }

        /// <summary>
        /// The action runs once, when the tween reaches its end (not when it is killed).
        /// </summary>
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
