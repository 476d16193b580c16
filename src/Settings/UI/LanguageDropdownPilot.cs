/*
 * Adapts the generic enum dropdown to SupportedLanguage. Option text and font collection come from
 * the language's own extension methods, and the reference value is LocalizationManager's current
 * language.
 */
namespace Settings.UI {
    using Localization;
    using Managers;
    using global::UI.Dropdown;
    using global::UI.Fonts;

    public class LanguageDropdownPilot : GenericDropdownPilot<SupportedLanguage> {
        protected override string GetDisplayStringFromEnumValue(SupportedLanguage enumValue) {
            return enumValue.GetOptionName();
        }

        protected override FontsCollectionEnum? GetFontCollectionEnum(SupportedLanguage enumValue) {
            return enumValue.GetFontCollectionEnum();
        }

        protected override SupportedLanguage GetReferenceEnumValue() {
            return LocalizationManager.CurrentLanguage;
        }
    }
}
