namespace Tools
{
    /// <summary>
    /// Small math utilities missing from Mathf.
    /// </summary>
    public static class MathHelpers
    {
        /// <summary>
        /// Maps value from the input range [inMin, inMax] onto the output range [outMin, outMax],
        /// e.g. Map(-1, 1, 0, 1920, 960) gives 0. The output range comes first. Not clamped.
        /// </summary>
        public static float Map(float outMin, float outMax, float inMin, float inMax, float value)
        {
            return outMin + (value - inMin) * (outMax - outMin) / (inMax - inMin);
        }
    }
}
