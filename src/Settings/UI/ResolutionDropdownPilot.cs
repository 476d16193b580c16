/*
 * Resolution dropdown whose entries read as width x height, for example "1920 x 1080" for XXL. It
 * has no font collection override and uses the current resolution as its reference value.
 */
using System;
using UI.Dropdown;
using UI.Fonts;
using Settings.Backend;

namespace Settings.UI
{
    public class ResolutionDropdownPilot : GenericDropdownPilot<Resolution>
    {
        protected override string GetDisplayStringFromEnumValue(Resolution enumValue)
        {
            var (width, height) = enumValue.GetDimensions();
            return $"{width} x {height}";
        }

        protected override FontsCollectionEnum? GetFontCollectionEnum(Resolution enumValue)
        {
            return null;
        }

        protected override Resolution GetReferenceEnumValue()
        {
            return GraphicalSettingsManager.CurrentResolution;
        }
    }
}
