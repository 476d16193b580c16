/*
 * Plays one randomly picked clip each time dragging the bunny ends. Init subscribes to the
 * drag-end event. OnDestroy removes the handler only if the bunny and its mouse interaction
 * controller still exist.
 */
using Audio.SourceControl;
using UnityEngine;

namespace Bunnies.Audio
{
    public class BunnyDropAudioController : MultipleClipsAudioSourceController, IBunnyAudioController
    {
        BunnyController bunnyController;

        public void Init(BunnyController bunnyController)
        {
            this.bunnyController = bunnyController;
            bunnyController.BunnyMouseInteractionController.OnDragEnd += HandleDragEnd;
        }

        private void HandleDragEnd()
        {
            AudioSource.clip = PickRandomAudioClip();
            AudioSource.Play();
        }

        private void OnDestroy()
        {
            if (bunnyController != null && bunnyController.BunnyMouseInteractionController != null)
                bunnyController.BunnyMouseInteractionController.OnDragEnd -= HandleDragEnd;
        }
    }
}
