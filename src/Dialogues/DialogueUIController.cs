/*
 * Groups the dialogue UI parts (box animator, box, voice player and headshot) behind read-only
 * properties that DialogueManager uses. PutHeadshotAway moves the headshot through its anchor
 * animator and, in the same call, sets the writable zone's extension flag, so the two stay in
 * step.
 */
using UnityEngine;

namespace Dialogues
{
    public class DialogueUIController : MonoBehaviour
    {
        [SerializeField] private Animator dialogueBoxAnimator;
        [SerializeField] private DialogueBoxController dialogueBoxController;
        [SerializeField] private VoiceController dialogueVoiceController;
        [SerializeField] private HeadshotController headshotController;

        public Animator DialogueBoxAnimator => dialogueBoxAnimator;

        public DialogueBoxController DialogueBoxController => dialogueBoxController;
        
        public VoiceController DialogueVoiceController => dialogueVoiceController;
        
        public HeadshotController HeadshotController => headshotController;

        public void PutHeadshotAway(bool toAway)
        {
            dialogueBoxController.DialogueWritableZoneController.ExtendWritableZone(toAway);
            headshotController.PutHeadshotAway(toAway);
        }
    }
}
