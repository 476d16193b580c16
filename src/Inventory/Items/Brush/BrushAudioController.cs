/*
 * Plays a random, non-looping brushing clip when the brush reports brushing, and unsubscribes on
 * destroy.
 */
using Audio.SourceControl;
using Bunnies;
using Bunnies.SubControllers;
using UnityEngine;

namespace Inventory.Items.Brush
{
    public class BrushAudioController : MultipleClipsAudioSourceController
    {
        [SerializeField] private BrushController brushController;

        private void Awake()
        {
            AudioSource.loop = false;

            brushController.OnBrush += HandleBrush;
        }

        private void HandleBrush()
        {
            // OnBrush fires on every brushing drag frame. A new clip starts only after the
            // previous one has finished, so clips neither overlap nor restart.
            if (!AudioSource.isPlaying)
            {
                AudioSource.clip = PickRandomAudioClip(false);
                AudioSource.Play();
            }
        }

        private void OnDestroy()
        {
            if (brushController != null)
                brushController.OnBrush -= HandleBrush;
        }
    }
}
