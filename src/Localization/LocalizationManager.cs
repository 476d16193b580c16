using System;
using System.Collections;
using Managers;
using PlatformSpecific;
using UI.Fonts;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Holds the language the game is shown in, kept in PlayerPrefs, and tells every listener once
    /// the localized tables of a new language are loaded.
    /// </summary>
    public static class LocalizationManager
    {
        #region LOCAL VARIABLES

        private const string LanguageKey = "language";

        #endregion

        #region PROPERTIES

        public static SupportedLanguage CurrentLanguage { get; private set; }

        /// <summary>
        /// Null until the localized tables have been loaded once.
        /// </summary>
        public static FontsCollection CurrentFontsCollection { get; private set; }

        /// <summary>
        /// Raised after the localized tables of the current language are loaded; starts with an
        /// empty handler so invoking it never needs a null check.
        /// </summary>
        public static event Action OnLocaleChange = () => { };

        #endregion

        #region INITIALIZE

        /// <summary>
        /// Takes the saved language, if any; otherwise the language chosen earlier in this run
        /// stays. Nothing is loaded here: ForceReload does it once the assets are loaded.
        /// </summary>
        public static void Initialize()
        {
            if (PlayerPrefs.HasKey(LanguageKey))
            {
                CurrentLanguage = (SupportedLanguage)PlayerPrefs.GetInt(LanguageKey);
            }
        }

        /// <summary>
        /// Shows the game in the saved language or, with none saved, in the platform's default
        /// one, which is not saved so that a later platform language change still applies.
        /// </summary>
        public static IEnumerator CheckPlayerPreferences()
        {
            SupportedLanguage language;
            if (PlayerPrefs.HasKey(LanguageKey))
            {
                language = (SupportedLanguage)PlayerPrefs.GetInt(LanguageKey);
            }
            else
            {
                PlatformSpecificManager.TryGetPlatformDefaultLanguage(out language);
            }

            yield return ChangeLocale(language);
        }

        #endregion

        #region PUBLIC METHODS

        public static void ChangePlayerPreferences(SupportedLanguage language)
        {
            PlayerPrefs.SetInt(LanguageKey, (int)language);
        }

        public static IEnumerator ChangeLocale(SupportedLanguage language)
        {
            CurrentLanguage = language;
            yield return ForceReload();
        }

        /// <summary>
        /// Loads the tables of the current language when they are not loaded yet, then tells every
        /// listener again, so objects activated since the last change get their strings and fonts.
        /// </summary>
        public static IEnumerator ForceReload()
        {
            yield return AssetsManager.LoadLocalizedData();
            CurrentFontsCollection = AssetsManager.FontsCollectionList[CurrentLanguage.GetFontCollectionEnum()];
            OnLocaleChange.Invoke();
        }

        #endregion
    }
}
