/*
 * Loops the walking sound while the bunny moves. A true move change turns looping on and starts
 * playback from the beginning, even if the clip is already playing. A false change only turns
 * looping off, so the current pass plays to its end and then stops instead of being cut off.
 */
using Audio.SourceControl;

namespace Bunnies.Audio
{
    public class BunnyWalkAudioController : AudioSourceController, IBunnyAudioController
    {
        BunnyController bunnyController;

        public void Init(BunnyController bunnyController)
        {
            this.bunnyController = bunnyController;
            bunnyController.BunnyMovementsController.OnMoveChange += PlayWalkSound;
        }

        private void PlayWalkSound(bool play)
        {
            if (play)
            {
                AudioSource.loop = true;
                AudioSource.Play();
            }
            else
            {
                AudioSource.loop = false;
            }
        }

        private void OnDestroy()
        {
            if (bunnyController != null && bunnyController.BunnyMovementsController != null)
                bunnyController.BunnyMovementsController.OnMoveChange -= PlayWalkSound;
        }
    }
}
