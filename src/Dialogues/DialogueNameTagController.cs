/*
 * Shows the speaking character's name on the dialogue name tag. The name comes from
 * AssetsManager's dialogue variables dictionary, under the character's key, passed through
 * ToUpperFirstLetter; the font comes from the current fonts collection when there is one. The last
 * character is remembered, so repeated calls for the same speaker do nothing. On a locale change
 * the name and font are applied again for that character. Awake subscribes to the locale event and
 * OnDestroy unsubscribes.
 */
using TMPro;
using UnityEngine;
using UI.Fonts;
using Dialogues.Characters;
using Localization;
using Managers;
using Tools;

namespace Dialogues
{
    public class DialogueNameTagController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI nameTagTextComponent;
        /// <summary>
        /// Null until the first SetCharacterName; until then a locale change leaves the tag
        /// untouched.
        /// </summary>
        private Character? previouslyTalkingCharacter;

        /// Core methods ///

        private void Awake()
        {
            previouslyTalkingCharacter = null;
            
            LocalizationManager.OnLocaleChange += HandleLocaleChange;
        }

        private void HandleLocaleChange()
        {
            // The text is fetched again because the dictionary holds the strings for the new
            // locale.
            if (previouslyTalkingCharacter.HasValue)
            {
                nameTagTextComponent.text =
                    AssetsManager.DialogueVariablesStringsDictionary[previouslyTalkingCharacter.Value.GetDialogueVariablesDictionaryKey()].ToUpperFirstLetter();
                
                if (LocalizationManager.CurrentFontsCollection != null)
                {
                    nameTagTextComponent.font = LocalizationManager.CurrentFontsCollection[previouslyTalkingCharacter.Value.ConvertToFont()];
                }
            }
        }
        
        /// Events ///

        public void SetCharacterName(Character character)
        {
            // Skipped when the same character speaks again; a language switch is handled by
            // HandleLocaleChange instead.
            if (!previouslyTalkingCharacter.HasValue || previouslyTalkingCharacter.Value != character)
            {
                nameTagTextComponent.text = AssetsManager.DialogueVariablesStringsDictionary[character.GetDialogueVariablesDictionaryKey()].ToUpperFirstLetter();

                if (LocalizationManager.CurrentFontsCollection != null)
                {
                    nameTagTextComponent.font = LocalizationManager.CurrentFontsCollection[character.ConvertToFont()];
                }
                
                // Recorded only after the text and font are applied, so a lookup that throws
                // leaves the previous character in place.
                previouslyTalkingCharacter = character;
            }
        }

        private void OnDestroy()
        {
            LocalizationManager.OnLocaleChange -= HandleLocaleChange;
        }
    }
}
