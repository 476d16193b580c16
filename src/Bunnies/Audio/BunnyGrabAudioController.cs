/*
 * Plays one randomly picked clip each time dragging of the bunny starts. Init subscribes to the
 * drag-start event. OnDestroy removes the handler only while the bunny and its mouse interaction
 * controller still exist.
 */
using Audio.SourceControl;
using UnityEngine;

namespace Bunnies.Audio
{
    public class BunnyGrabAudioController : MultipleClipsAudioSourceController, IBunnyAudioController
    {
        BunnyController bunnyController;

        public void Init(BunnyController bunnyController)
        {
            this.bunnyController = bunnyController;
            bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;
        }

        private void HandleDragStart()
        {
            AudioSource.clip = PickRandomAudioClip();
            AudioSource.Play();
        }

        private void OnDestroy()
        {
            if (bunnyController != null && bunnyController.BunnyMouseInteractionController != null)
                bunnyController.BunnyMouseInteractionController.OnDragStart -= HandleDragStart;
        }
    }
}
