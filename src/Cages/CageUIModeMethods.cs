/*
 * Maps each CageUIMode value to a color; CageController uses the Hover color for the tag and
 * gauges.
 */
using UnityEngine;

namespace Cages
{
    public static class CageUIModeMethods
    {
        private static readonly Color NormalColor = Color.white;
        /// <summary>
        /// Channels are written on the 0 to 255 scale and divided into Unity's 0 to 1 range.
        /// </summary>
        private static readonly Color HoverColor = new Color(233f / 255, 130f / 255, 165f / 255);
        
        public static Color ToColor(this CageUIMode c)
        {
            // Any value outside the two named modes falls back to the normal color.
            return c switch
            {
                CageUIMode.Normal => NormalColor,
                CageUIMode.Hover => HoverColor,
                _ => NormalColor
            };
        }
    }
}
