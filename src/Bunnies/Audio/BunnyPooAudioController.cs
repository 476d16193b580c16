/*
 * Plays one randomly picked clip each time the bunny releases a poo. Init hooks the release event,
 * and OnDestroy unhooks it only when the bunny and its defecation controller still exist.
 */
using Audio.SourceControl;

namespace Bunnies.Audio
{
    public class BunnyPooAudioController : MultipleClipsAudioSourceController, IBunnyAudioController
    {
        BunnyController bunnyController;

        public void Init(BunnyController bunnyController)
        {
            this.bunnyController = bunnyController;
            bunnyController.BunnyDefecationController.OnPooRelease += HandlePooRelease;
        }

        private void HandlePooRelease()
        {
            AudioSource.clip = PickRandomAudioClip();
            AudioSource.Play();
        }

        private void OnDestroy()
        {
            if (bunnyController != null && bunnyController.BunnyDefecationController != null)
                bunnyController.BunnyDefecationController.OnPooRelease -= HandlePooRelease;
        }
    }
}
