using Managers;
using TMPro;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Shows in its text component the current language's string of its dictionary key, taken from
    /// the UI strings or, for a demo key, from the demo strings.
    /// </summary>
    public class UILocalizationUpdater : MonoBehaviour
    {
        #region Private fields

        [SerializeField]
        private TextMeshProUGUI textComponentToUpdate;
        [SerializeField]
        private string dictionaryKey;
        [SerializeField]
        private bool isDemoKey;

        #endregion Private fields

        #region MonoBehaviour methods

        private void Awake()
        {
            LocalizationManager.OnLocaleChange += RefreshText;
        }

        private void OnEnable()
        {
            // Skips refresh until localized assets have loaded in some language.
            if(AssetsManager.LanguageLocalizedAssetsLoadedIn.HasValue)
            {
                RefreshText();
            }
        }

        private void OnDestroy()
        {
            LocalizationManager.OnLocaleChange -= RefreshText;
        }

        #endregion MonoBehaviour methods

        #region Public methods

        /// <summary>
        /// Points the text at another key and shows its string at once, so the localized tables
        /// must be loaded.
        /// </summary>
        public void SetDictionaryKey(string key, bool isDemoKey)
        {
            dictionaryKey = key;
            this.isDemoKey = isDemoKey;
            RefreshText();
        }

        #endregion Public methods

        #region Private methods

        private void RefreshText()
        {
            textComponentToUpdate.text = isDemoKey
                ? AssetsManager.DemoStringsDictionary[dictionaryKey]
                : AssetsManager.UIStringsDictionary[dictionaryKey];
        }

        #endregion Private methods
    }
}
