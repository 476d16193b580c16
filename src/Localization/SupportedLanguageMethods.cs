/*
 * Two extension methods map a SupportedLanguage to fixed strings by switch: the suffix of its
 * localized asset names and the name listed in the language option. Both switches have the same
 * twelve cases, and any other value reaches the default branch, so a language added to the enum
 * shows as English in both until it gets a case in each.
 */
namespace Localization
{
    public static class SupportedLanguageMethods
    {
        #region Extension methods

        /// <summary>
        /// Suffix of the language's localized asset names, as in "UIDictionary_fr"; unknown values
        /// fall back to English.
        /// </summary>
        public static string GetLocalizationSuffix(this SupportedLanguage language)
        {
            // A language missing here gets the English suffix instead of an error, so its assets
            // quietly stay English.
            switch(language)
            {
                case SupportedLanguage.French:
                    return "_fr";
                case SupportedLanguage.Spanish:
                    return "_es";
                case SupportedLanguage.Brazilian:
                    // The suffix is used as written, so the hyphen and capitals must match the
                    // asset names exactly.
                    return "_pt-BR";
                case SupportedLanguage.Japanese:
                    return "_ja";
                case SupportedLanguage.Korean:
                    return "_ko";
                case SupportedLanguage.SimplifiedChinese:
                    // Script subtags keep the two Chinese variants apart: Hans is simplified, Hant
                    // is traditional.
                    return "_zh-Hans";
                case SupportedLanguage.TraditionalChinese:
                    return "_zh-Hant";
                case SupportedLanguage.Italian:
                    return "_it";
                case SupportedLanguage.Polish:
                    return "_pl";
                case SupportedLanguage.Russian:
                    return "_ru";
                case SupportedLanguage.Turkish:
                    return "_tr";
                case SupportedLanguage.German:
                    return "_de";
                default:
                    return "_en";
            }
        }

        /// <summary>
        /// The language's name written in that language, as the language option lists it.
        /// </summary>
        public static string GetOptionName(this SupportedLanguage language)
        {
            // The cases mirror GetLocalizationSuffix, so a language is listed as "English" exactly
            // when its suffix falls back to "_en".
            switch(language)
            {
                case SupportedLanguage.French:
                    return "Français";
                case SupportedLanguage.Spanish:
                    return "Español";
                case SupportedLanguage.Brazilian:
                    return "Português (Brasil)";
                case SupportedLanguage.Japanese:
                    return "日本語";
                case SupportedLanguage.Korean:
                    return "한국어";
                case SupportedLanguage.SimplifiedChinese:
                    return "简体中文";
                case SupportedLanguage.TraditionalChinese:
                    return "繁體中文";
                case SupportedLanguage.Italian:
                    return "Italiano";
                case SupportedLanguage.Polish:
                    return "Polski";
                case SupportedLanguage.Russian:
                    return "Русский";
                case SupportedLanguage.Turkish:
                    return "Türkçe";
                case SupportedLanguage.German:
                    return "Deutsch";
                default:
                    return "English";
            }
        }

        #endregion Extension methods
    }
}
