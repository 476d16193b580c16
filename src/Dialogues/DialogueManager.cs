/*
 * A static driver that types dialogue lines into the dialogue box one character at a time, using
 * coroutines hosted on GameManager.Instance. Initialize must run first: it resets state, caches
 * the UI controller and links both click sources to NotifyClick until the manager is destroyed.
 * StartDialogue and StartItemDescription stop whatever is running and start typing. Each line sets
 * the voice, headshot, name tag, font and text, reveals the characters, then waits for a named
 * event, a click, or a fixed time, and fires OnDialogueEvent at its start and end. The coroutines
 * poll the shared flags receivedClick and receivedEvent.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dialogues.Characters;
using Dialogues.Data;
using Localization;
using Managers;
using Tools;
using UI.Fonts;

namespace Dialogues
{
    public static class DialogueManager
    {
        /// <summary>
        /// Raised with a line's start and end event names, only when those names are not empty.
        /// </summary>
        public static event Action<string> OnDialogueEvent = delegate { };

        /// <summary>
        /// Animator float driving the dialogue box: 1 slides it in, -1 slides it out.
        /// </summary>
        private static readonly int Entering = Animator.StringToHash("entering");

        /// Properties ///

        private static bool receivedClick;

        /// <summary>
        /// Holds only the latest name from NotifyEvent, not a queue; an event sent before a line
        /// starts waiting still satisfies the wait if it was the last one sent.
        /// </summary>
        private static string receivedEvent;
        /// <summary>
        /// The three handles let StopCoroutines halt everything; they stay set after a coroutine
        /// finishes until StopCoroutines clears them.
        /// </summary>
        private static IEnumerator sentenceTypingCoroutine;
        private static IEnumerator dialogueTypingCoroutine;
        private static IEnumerator dialogueEndingCoroutine;

        private static DialogueUIController dialogueUIController;
        /// <summary>
        /// The description on screen, compared by reference to avoid restarting it; cleared when a
        /// dialogue starts or ends.
        /// </summary>
        private static ItemDescriptionLine currentItemDescriptionLine;

        private static bool areItemDescriptionsIgnored;

        /// <summary>
        /// Minimum seconds a click wait lasts before a click can end it.
        /// </summary>
        private const float SafetyTimerDuration = 0.1f;


        /// Core methods ///

        public static void Initialize()
        {
            // Assigning replaces every handler subscribed before this call.
            OnDialogueEvent = _ => {};
            
            receivedClick = false;
            receivedEvent = "";
            areItemDescriptionsIgnored = false;

            sentenceTypingCoroutine = null;
            dialogueTypingCoroutine = null;
            dialogueEndingCoroutine = null;

            // GameManager.UIController must already be set up when this runs.
            dialogueUIController = GameManager.UIController.DialogueUIController;
            
            GameManager.OnManagerDestroy += HandleManagerDestruction;
            GameManager.UIController.RaycastBlockCanvasController.OnClickOnRaycastCanvas += NotifyClick;
            GameManager.OnDialoguePassPress += NotifyClick;
        }

        private static void NotifyClick()
        {
            receivedClick = true;
        }

        public static void NotifyEvent(string eventName)
        {
            receivedEvent = eventName;
        }

        public static void IgnoreItemDescriptions(bool toIgnore)
        {
            areItemDescriptionsIgnored = toIgnore;
        }

        /// Dialogues ///

        public static void StartDialogue(Dialogue dialogue)
        {
            currentItemDescriptionLine = null;
            
            dialogueUIController.DialogueBoxAnimator.SetFloat(Entering, 1f);

            // The handle is not cleared when typing finishes, only by StopCoroutines, so a
            // dialogue started before the 2-second end reset has run also skips the intro delay.
            bool isSkippingTyping = dialogueTypingCoroutine != null;
            StopCoroutines();

            if (dialogue.IntroCharacterEmotion != null)
            {
                // Starts the headshot's 1.5-second wait window, so the first line's emotion is
                // applied after a delay rather than straight away.
                dialogueUIController.HeadshotController.ChangeHeadshotWithNextWaiter(dialogue.IntroCharacterEmotion, 1.5f);
            }
            
            // With no dialogue in progress there is a 0.3 s delay before typing; chaining onto
            // another dialogue starts at once.
            dialogueTypingCoroutine = TypeDialogue(dialogue, isSkippingTyping ? 0 : 0.3f);
            GameManager.Instance.StartCoroutine(dialogueTypingCoroutine);
        }

        public static void StartItemDescription(ItemDescriptionLine itemDescriptionLine)
        {
            // Repeating the description shown is ignored so it does not restart typing and the
            // voice clip.
            if (!areItemDescriptionsIgnored && currentItemDescriptionLine != itemDescriptionLine)
            {
                currentItemDescriptionLine = itemDescriptionLine;
                DialogueLine dialogueLine = itemDescriptionLine.ConvertToDialogueLine();

                dialogueUIController.DialogueBoxAnimator.SetFloat(Entering, 1f);

                // This also cancels a pending end reset, so an item shown just after EndDialogue
                // keeps its headshot.
                StopCoroutines();
                dialogueTypingCoroutine = TypeDialogueLine(dialogueLine);
                GameManager.Instance.StartCoroutine(dialogueTypingCoroutine);
            }
        }

        /// Utility methods ///

        private static void StopCoroutines()
        {
            // The sentence coroutine is started separately by TypeDialogueLine, so stopping the
            // dialogue coroutine alone would leave it revealing characters.
            if (dialogueTypingCoroutine != null)
            {
                GameManager.Instance.StopCoroutine(dialogueTypingCoroutine);
            }

            if (sentenceTypingCoroutine != null)
            {
                GameManager.Instance.StopCoroutine(sentenceTypingCoroutine);
            }

            if (dialogueEndingCoroutine != null)
            {
                GameManager.Instance.StopCoroutine(dialogueEndingCoroutine);
            }

            dialogueTypingCoroutine = null;
            sentenceTypingCoroutine = null;
            dialogueEndingCoroutine = null;
        }

        public static void EndDialogue()
        {
            currentItemDescriptionLine = null;
            dialogueUIController.DialogueBoxAnimator.SetFloat(Entering, -1f);

            // Only the newest EndDialogue's 2-second timer runs, so repeated calls do not reset
            // the headshot early.
            if (dialogueEndingCoroutine != null)
            {
                GameManager.Instance.StopCoroutine(dialogueEndingCoroutine);
            }

            dialogueEndingCoroutine = HandleDialogueEnd();
            GameManager.Instance.StartCoroutine(dialogueEndingCoroutine);
        }

        private static IEnumerator HandleDialogueEnd()
        {
            yield return new WaitForSeconds(2f);
            
            dialogueUIController.HeadshotController.ResetHeadshot();
            // Clearing the handles here means the next StartDialogue gets the 0.3 s intro delay
            // again.
            StopCoroutines();
        }

        private static IEnumerator TypeDialogue(Dialogue dialogue, float initialTime)
        {
            // Cleared before the intro delay so the previous text does not show during it.
            ClearDialogueText();

            yield return new WaitForSeconds(initialTime);

            foreach (DialogueLine dialogueLine in dialogue)
            {
                // Yielding the enumerator runs each line to completion, including its wait, before
                // the next line starts.
                yield return TypeDialogueLine(dialogueLine, dialogue.HideClickPrompt);
            }
        }

        private static IEnumerator TypeDialogueLine(DialogueLine dialogueLine, bool hideClickPrompt = false)
        {
            // Unity's object truth test skips a line with no clip assigned.
            if (dialogueLine.VoiceLine)
            {
                dialogueUIController.DialogueVoiceController.PlayVoiceLine(dialogueLine.VoiceLine);
            }

            // Every line needs a CharacterEmotion; it is dereferenced here and below without a
            // check.
            dialogueUIController.HeadshotController.ChangeHeadshotAnimator(dialogueLine.CharacterEmotion.Character);
            dialogueUIController.HeadshotController.ChangeHeadshotAsync(dialogueLine.CharacterEmotion);

            dialogueUIController.DialogueBoxController.DialogueNameTagController.SetCharacterName(dialogueLine.CharacterEmotion.Character);

            dialogueUIController.DialogueBoxController.DialogueWritableZoneController.ChangeWidthForText(dialogueLine.CharacterEmotion.TriggersBossyFinger);

            // Without a fonts collection, the text keeps whatever font it had.
            if (LocalizationManager.CurrentFontsCollection != null)
            {
                dialogueUIController.DialogueBoxController.DialogueBoxText.font = LocalizationManager.CurrentFontsCollection[dialogueLine.CharacterEmotion.Font];
            }

            dialogueUIController.DialogueBoxController.DialogueBoxText.text = FormatText(dialogueLine.Content);
            // All characters are hidden, then the mesh is rebuilt so textInfo.characterCount is
            // current for TypeSentence's loop.
            dialogueUIController.DialogueBoxController.DialogueBoxText.maxVisibleCharacters = 0;
            dialogueUIController.DialogueBoxController.DialogueBoxText.ForceMeshUpdate();
            dialogueUIController.DialogueBoxController.DialogueBoxText.alignment = dialogueLine.IsCenterAligned
                ? TMPro.TextAlignmentOptions.Midline
                : TMPro.TextAlignmentOptions.TopLeft;
            

            if (dialogueLine.StartEventName.Length > 0)
            {
                OnDialogueEvent.Invoke(dialogueLine.StartEventName);
            }

            // Per-character delay: with a set duration of 3 s over 60 parsed characters it is 0.05
            // s; otherwise, for Paquerette at speed 1, it is 0.015 / 1.1, about 0.0136 s.
            sentenceTypingCoroutine = TypeSentence(
                dialogueLine.HasSetDuration
                    ? dialogueLine.SetDuration / dialogueUIController.DialogueBoxController.DialogueBoxText.GetParsedText().Length
                    : 0.015f / GetSpeedModifier(dialogueLine)
            );
            
            // Waiting on the started coroutine makes the rest of the line run only after the
            // sentence is fully shown or skipped.
            yield return GameManager.Instance.StartCoroutine(sentenceTypingCoroutine);

            if (dialogueLine.WaitForEvent.Length > 0)
            {
                // Checked once per frame; holding the debug key leaves the wait without the event.
                while (receivedEvent != dialogueLine.WaitForEvent)
                {
                    yield return new WaitForEndOfFrame();

                    if (GameManager.IsDebugKeyHeld)
                    {
                        break;
                    }
                }

                // Consumed so that a later line waiting for the same name needs a new NotifyEvent.
                receivedEvent = "";
            }
            else if (dialogueLine.WaitForClick)
            {
                if (!hideClickPrompt)
                {
                    dialogueUIController.DialogueBoxController.DialogueClickPromptController.DisplayClickPrompt();
                }

                // Makes sure a click is not interpreted as a passing while the sentence is being typed, which results in skipping a dialogue without anyone asking for it
                receivedClick = false;
                float safetyTimer = 0;

                // The loop ends only on a click that arrives after SafetyTimerDuration has passed;
                // each pass clears the flag first, so a click at 0.05 s is dropped and a click at
                // 0.12 s ends the wait.
                while (!receivedClick || safetyTimer < SafetyTimerDuration)
                {
                    receivedClick = false;
                    yield return new WaitForEndOfFrame();
                    safetyTimer += Time.deltaTime;

                    if (GameManager.IsDebugKeyHeld)
                    {
                        break;
                    }
                }

                // Consumed so this click does not also skip the typing of the next line.
                receivedClick = false;
                dialogueUIController.DialogueBoxController.DialogueClickPromptController.HideClickPrompt();
            }
            else
            {
                // Reached when the line waits for neither an event nor a click.
                yield return new WaitForSeconds(dialogueLine.FixedTimeToWaitAtEnd);
            }

            if (dialogueLine.EndEventName.Length > 0)
            {
                OnDialogueEvent.Invoke(dialogueLine.EndEventName);
            }
        }

        private static float GetSpeedModifier(DialogueLine dialogueLine)
        {
            // Paquerette types 1.1 times faster and Opheline 0.9 times; for Opheline at speed 2
            // the factor is 1.8, giving 0.015 / 1.8, about 0.0083 s per character.
            float bossModifier = dialogueLine.CharacterEmotion.Character == Character.Paquerette
                ? 1.1f
                : dialogueLine.CharacterEmotion.Character == Character.Opheline
                    ? 0.9f
                    : 1f;
            return dialogueLine.SpeedModifier * bossModifier;
        }
        
        private static IEnumerator TypeSentence(float timeToTypeACharacter)
        {
            TMPro.TextMeshProUGUI dialogueText = dialogueUIController.DialogueBoxController.DialogueBoxText;

            int counter = 0;
            // One character is revealed per wait; an empty text ends at once.
            while (counter < dialogueText.textInfo.characterCount)
            {
                counter++;

                yield return new WaitForSeconds(timeToTypeACharacter);
                // Checked after each wait; a click reveals the rest at once and is consumed, so it
                // does not also pass the line.
                if (receivedClick || GameManager.IsDebugKeyHeld)
                {
                    receivedClick = false;
                    dialogueText.maxVisibleCharacters = dialogueText.textInfo.characterCount;
                    break;
                }

                dialogueText.maxVisibleCharacters++;
            }
        }

        private static void ClearDialogueText()
        {
            GameManager.UIController.DialogueUIController.DialogueBoxController.DialogueBoxText.text = "";
        }

        private static string FormatText(string text)
        {
            text = StringHelpers.ReplaceVariables(text);

            if (LocalizationManager.CurrentLanguage == SupportedLanguage.French)
            {
                // The nobr wrapping is applied only when the language is French.
                text = AddNoBrTagToLine(text);
            }

            return text;
        }

        private static string AddNoBrTagToLine(string text)
        {
            // Matches a word, one or more spaces, then one or more of ? ! : " ; ' ». Wrapping the
            // match keeps the mark on the same line as the word before it, so "Quoi ?" becomes
            // "<nobr>Quoi ?</nobr>".
            const string regexNoBrSentence =  @"\w+[ ]+[\?\!\:""\;\'\»]+";
        
            Regex regex = new Regex(regexNoBrSentence);
            return regex.Replace(text, match => $"<nobr>{match}</nobr>");
        }

        private static void HandleManagerDestruction()
        {
            GameManager.OnManagerDestroy -= HandleManagerDestruction;
            
            // The UI may already be gone during teardown, so the canvas handler is only removed
            // when it still exists.
            if (GameManager.UIController != null && GameManager.UIController.RaycastBlockCanvasController != null)
            {
                GameManager.UIController.RaycastBlockCanvasController.OnClickOnRaycastCanvas -= NotifyClick;
            }
            
            GameManager.OnDialoguePassPress -= NotifyClick;
        }
    }
}
