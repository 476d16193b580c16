/*
 * A dialogue asset: an ordered list of lines, an optional intro emotion, and a flag that hides the
 * click prompt. UpdateDictionary must run with the localized dictionary before the lines are
 * typed, because each line's Content is only filled from it by key. The dictionary's name is built
 * from the asset name and the language suffix.
 */
using Dialogues.Characters;
using Localization;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UI.Fonts;
using UnityEngine;

namespace Dialogues.Data
{
    [CreateAssetMenu(fileName = "NewDialogue", menuName = "Dialogue")]
    public class Dialogue : ScriptableObject
    {
        [SerializeField] private bool hideClickPrompt;
        [SerializeField] private CharacterEmotion introCharacterEmotion;
        [SerializeField] private List<DialogueLine> dialogueLines;

        public bool HideClickPrompt => hideClickPrompt;
        
        public CharacterEmotion IntroCharacterEmotion => introCharacterEmotion;

        /// <summary>
        /// Wrapped as read-only so callers can read the lines but cannot add or remove them.
        /// </summary>
        public ReadOnlyCollection<DialogueLine> DialogueLines => dialogueLines.AsReadOnly();

        /// <summary>
        /// A public GetEnumerator lets foreach run directly over a Dialogue, as
        /// DialogueManager.TypeDialogue does.
        /// </summary>
        public IEnumerator<DialogueLine> GetEnumerator()
        {
            foreach (DialogueLine dialogueLine in dialogueLines)
            {
                yield return dialogueLine;
            }
        }

        public void UpdateDictionary(Dictionary<string, string> dictionary)
        {
            foreach (DialogueLine dialogueLine in dialogueLines)
            {
                // Each line indexes the dictionary by its key, so a key missing from the
                // dictionary throws KeyNotFoundException here.
                dialogueLine.SetLineContent(dictionary);
            }
        }
        
        public static string ConvertDialogueNameToDictionaryName(string name, SupportedLanguage language)
        {
            // For an asset named Intro the result is "Dict", the language's suffix, "_-_", then
            // "Intro".
            return "Dict" + language.GetLocalizationSuffix() + "_-_" + name;
        }
    }
    
    public static class DialogueExtension
    {
        public static string GetDictionaryName(this Dialogue dialogue, SupportedLanguage language)
        {
            return Dialogue.ConvertDialogueNameToDictionaryName(dialogue.name, language);
        }
    }
}
