using Localization;

namespace UI.Fonts
{
    public static class SupportedLanguageFontsMethods
    {
        #region Extension methods

        /// <summary>
        /// The fonts collection that writes the language's script; every Latin-script language
        /// shares the Latin one.
        /// </summary>
        public static FontsCollectionEnum GetFontCollectionEnum(this SupportedLanguage language)
        {
            switch(language)
            {
                case SupportedLanguage.Japanese:
                    return FontsCollectionEnum.Japanese;
                case SupportedLanguage.Korean:
                    return FontsCollectionEnum.Korean;
                case SupportedLanguage.SimplifiedChinese:
                    return FontsCollectionEnum.SimplifiedChinese;
                case SupportedLanguage.TraditionalChinese:
                    return FontsCollectionEnum.TraditionalChinese;
                case SupportedLanguage.Russian:
                    return FontsCollectionEnum.Russian;
                default:
                    return FontsCollectionEnum.Latin;
            }
        }

        #endregion Extension methods
    }
}
