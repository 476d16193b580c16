/*
 * Plays a randomly picked clip each time the referenced cage raises OnItemDrop. It subscribes in
 * Awake and unsubscribes when destroyed.
 */
using Audio.SourceControl;
using UnityEngine;

namespace Cages.Audio
{
    public class CageItemDropAudioController : MultipleClipsAudioSourceController
    {
        [SerializeField] private CageController cageController;

        private void Awake()
        {
            cageController.OnItemDrop += HandleItemDrop;
        }

        private void HandleItemDrop()
        {
            AudioSource.clip = PickRandomAudioClip(false);
            AudioSource.Play();
        }
        
        private void OnDestroy()
        {
            // The cage may be destroyed before this object, so Unity's null check skips the
            // unsubscribe in that case.
            if (cageController != null)
            {
                cageController.OnItemDrop -= HandleItemDrop;   
            }
        }
    }
}
