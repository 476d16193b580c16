/*
 * Maps each resolution enum value to a 16:9 width and height, growing by 128 by 72 per step from
 * 1024 x 576 up to 1920 x 1080.
 */
using System;

namespace Settings.Backend
{
    internal static class ResolutionMethods
    {
        // Here is to add dimensions to the resolution enum
        public static Tuple<int, int> GetDimensions(this Resolution resolution)
        {
            // Any value not listed falls back to the XS size, the same default
            // GraphicalSettingsManager uses.
            return resolution switch
            {
                Resolution.XS => new Tuple<int, int>(1024, 576),
                Resolution.S => new Tuple<int, int>(1152, 648),
                Resolution.SM => new Tuple<int, int>(1280, 720),
                Resolution.M => new Tuple<int, int>(1408, 792),
                Resolution.ML => new Tuple<int, int>(1536, 864),
                Resolution.L => new Tuple<int, int>(1664, 936),
                Resolution.XL => new Tuple<int, int>(1792, 1008),
                Resolution.XXL => new Tuple<int, int>(1920, 1080),
                _ => new Tuple<int, int>(1024, 576)
            };
        }
    }
}
