/*
 * Holds the data for one typed line. DialogueLine carries inspector-set timing, event, voice,
 * emotion and layout settings. Its Content is not serialized and only gets a value from
 * SetLineContent, looked up by key, or from InitItemDialogueLine. ItemDescriptionLine stores a
 * voice clip and emotion, takes its text at runtime, and builds a fresh DialogueLine set up for
 * item descriptions.
 */
using Dialogues.Characters;
using System;
using System.Collections.Generic;
using UI.Fonts;
using UnityEngine;

namespace Dialogues.Data
{
    [Serializable]
    public class DialogueLine
    {
        [SerializeField] private string key = "";
        /// <summary>
        /// Divides the per-character typing delay, so 2 halves it and 0.5 doubles it; it is ignored
        /// when hasSetDuration is true.
        /// </summary>
        [SerializeField, Range(0.1f, 2f)] private float speedModifier = 1f;
        /// <summary>
        /// Seconds to linger after typing; used only when the line waits neither for an event nor
        /// for a click.
        /// </summary>
        [SerializeField, Range(0f, 10f)] private float fixedTimeToWaitAtEnd = 1f;
        [SerializeField] private string startEventName = "";
        [SerializeField] private string endEventName = "";
        [SerializeField] private AudioClip voiceLine;
        [SerializeField] private CharacterEmotion characterEmotion;
        [SerializeField] private bool isCenterAligned;
        [SerializeField] private bool waitForClick = true;
        [SerializeField] private bool hasSetDuration;
        /// <summary>
        /// Total typing time for the whole line, split evenly over the parsed characters, for
        /// example 3 s over 60 characters gives 0.05 s each.
        /// </summary>
        [SerializeField] private float setDuration;
        /// <summary>
        /// When not empty, this takes precedence over waitForClick.
        /// </summary>
        [SerializeField] private string waitForEvent = "";
        
        public string Key => key;
        public string Content { get; private set; }
        public float SpeedModifier => speedModifier;
        public float FixedTimeToWaitAtEnd => fixedTimeToWaitAtEnd;
        public string StartEventName => startEventName;
        public string EndEventName => endEventName;
        public AudioClip VoiceLine => voiceLine;
        public CharacterEmotion CharacterEmotion => characterEmotion;
        public bool IsCenterAligned => isCenterAligned;
        public bool WaitForClick => waitForClick;
        public bool HasSetDuration => hasSetDuration;
        public float SetDuration => setDuration;
        public string WaitForEvent => waitForEvent;

        /// <summary>
        /// Turning off click waiting makes item lines end after FixedTimeToWaitAtEnd, which keeps
        /// its field value. Key stays empty because the content is given directly.
        /// </summary>
        public void InitItemDialogueLine(string content, AudioClip voiceLine, CharacterEmotion characterEmotion)
        {
            Content = content;
            this.voiceLine = voiceLine;
            this.characterEmotion = characterEmotion;
            
            speedModifier = 1f;
            waitForClick = false;
            isCenterAligned = false;
            hasSetDuration = false;
        }
        
        public void SetLineContent(Dictionary<string, string> dialogueDictionary)
        {
            // Throws if the key is missing from the dictionary.
            Content = dialogueDictionary[key];
        }
    }
    
    [Serializable]
    public class ItemDescriptionLine
    {
        /// <summary>
        /// Without SerializeField this private field is not saved with the asset, so the text only
        /// comes from SetLineContent at runtime.
        /// </summary>
        private string content = "";
        [SerializeField] private AudioClip voiceLine;
        [SerializeField] private CharacterEmotion characterEmotion;

        public DialogueLine ConvertToDialogueLine()
        {
            // Each call builds a new line, so the identity check in StartItemDescription is made
            // on the ItemDescriptionLine, not on this result.
            DialogueLine dialogueLine = new DialogueLine();
            dialogueLine.InitItemDialogueLine(content, voiceLine, characterEmotion);
            return dialogueLine;
        }

        public void SetLineContent(string content)
        {
            this.content = content;
        }
    }
}
