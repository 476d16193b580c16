/*
 * An asset for one emotion of a dialogue character: the character, the headshot sprite, flags for
 * the extra headshot props, and a font key. HeadshotController reads the flags to toggle its
 * finger, hashtag and hand objects. DialogueManager passes the bossy flag to the writable zone and
 * looks up the text font through Font.
 */
using UI.Fonts;
using UnityEngine;

namespace Dialogues.Characters
{
    [CreateAssetMenu(fileName = "NewCharacterEmotion", menuName = "CharacterEmotion")]
    public class CharacterEmotion : ScriptableObject
    {
        [SerializeField] private Character character;
        [SerializeField] private Sprite sprite;
        [SerializeField] private bool triggersAngryHashtag;
        [SerializeField] private bool triggersBossyFinger;
        [SerializeField] private bool triggersHeyHand;
        [SerializeField] private bool triggersLaughing;
        [SerializeField] private Font font;

        public Character Character => character;
        public Sprite Sprite => sprite;
        public bool TriggersAngryHashtag => triggersAngryHashtag;
        public bool TriggersBossyFinger => triggersBossyFinger;
        public bool TriggersHeyHand => triggersHeyHand;
        public bool TriggersLaughing => triggersLaughing;
        public Font Font => font;
    }
}
