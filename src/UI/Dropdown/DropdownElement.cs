/*
 * Fills one dropdown row from a DropdownData: it sets the label, selects the button for the
 * default option, and forces a font collection when the data names one.
 */
using Managers;
using TMPro;
using UI.Button;
using UI.Fonts;
using UnityEngine;

namespace UI.Dropdown {
    public class DropdownElement : MonoBehaviour {
        [SerializeField] private ButtonController button;
        [SerializeField] private TextMeshProUGUI textComponent;
        [SerializeField] private FontUpdater fontUpdater;

        public ButtonController Button => button;
        
        public void Init(DropdownData dropdownData)
        {
            textComponent.text = dropdownData.DisplayString;
            if (dropdownData.IsDefault)
            {
                button.Select(true);
            }

            if (dropdownData.LangFont.HasValue)
            {
                // The enum value indexes AssetsManager.FontsCollectionList to pick the collection
                // to force.
                fontUpdater.ForceFontsCollection(AssetsManager.FontsCollectionList[dropdownData.LangFont.Value]);
            }
        }
    }
}
