using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Converts between a linear volume slider value (0 to 1) and audio mixer decibels.
    /// </summary>
    public static class SoundHelper
    {
        /// <summary>
        /// The audio mixer's lowest level, used for a slider at 0.
        /// </summary>
        private const float MinDecibels = -80f;

        public static float SliderValueToDecibels(float sliderValue)
        {
            return Mathf.Max(Mathf.Log10(sliderValue) * 20f, MinDecibels);
        }

        public static float DecibelsToSliderValue(float decibels)
        {
            return Mathf.Pow(10f, decibels / 20f);
        }
    }
}
