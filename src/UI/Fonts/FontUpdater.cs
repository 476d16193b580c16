/*
 * Sets one TextMeshPro label's font from a fonts collection, choosing the asset by the serialized
 * font kind and, for reward text, also applying the collection's reward material. The label is
 * refreshed when enabled once localized assets have loaded, and again on each locale change raised
 * by LocalizationManager. ForceFontsCollection pins a given collection so that locale refreshes
 * are ignored, and passing null unpins it and reapplies the current locale's fonts.
 */
using Localization;
using TMPro;
using UnityEngine;

namespace UI.Fonts
{
    public class FontUpdater : MonoBehaviour
    {
        #region Private fields

        [SerializeField]
        private TextMeshProUGUI textComponentToUpdate;
        [SerializeField]
        private Font fontType;
        [SerializeField]
        private bool isReward;

        /// <summary>
        /// True while a collection passed to ForceFontsCollection is pinned; RefreshFont does
        /// nothing then.
        /// </summary>
        private bool isForced;

        #endregion Private fields

        #region MonoBehaviour methods

        private void Awake()
        {
            isForced = false;
            // The event is static, so OnDestroy removes the handler; otherwise the event would
            // still call into this destroyed component.
            LocalizationManager.OnLocaleChange += HandleLocaleChange;
        }

        private void OnEnable()
        {
            // Until localized assets are loaded there is no collection to apply, so the refresh is
            // skipped.
            if(Managers.AssetsManager.LanguageLocalizedAssetsLoadedIn.HasValue)
            {
                RefreshFont();
            }
        }

        private void Reset()
        {
            // Unity calls this in the editor when the component is added or reset, filling the
            // label from the same GameObject.
            textComponentToUpdate = GetComponent<TextMeshProUGUI>();
        }

        #endregion MonoBehaviour methods

        #region Private methods

        private void HandleLocaleChange()
        {
            RefreshFont();
        }

        #endregion Private methods

        #region Public methods

        public void ForceFontsCollection(FontsCollection fontsCollection)
        {
            if(fontsCollection != null)
            {
                isForced = true;
                textComponentToUpdate.font = fontsCollection[fontType];

                if(isReward)
                {
                    textComponentToUpdate.fontMaterial = fontsCollection.RewardFontMaterial;
                }
            }
            else
            {
                // Unpinning falls straight back to the locale's collection, so the label does not
                // keep the forced font.
                isForced = false;
                RefreshFont();
            }
        }

        private void RefreshFont()
        {
            if(LocalizationManager.CurrentFontsCollection != null &&
               !isForced)
            {
                textComponentToUpdate.font = LocalizationManager.CurrentFontsCollection[fontType];

                if(isReward)
                {
                    textComponentToUpdate.fontMaterial = LocalizationManager.CurrentFontsCollection.RewardFontMaterial;
                }
            }
        }

        private void OnDestroy()
        {
            LocalizationManager.OnLocaleChange -= HandleLocaleChange;
        }

        #endregion Public methods
    }
}
