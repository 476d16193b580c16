using Audio.SourceControl;

namespace Bunnies.Audio
{
    /// <summary>
    /// Plays a random clip when the bunny's birth event fires. PlaySpawnAudioClip is public, so
    /// callers can also trigger it directly. When unsubscribing, only the bunny controller itself
    /// is checked for null.
    /// </summary>
    public class BunnySpawnAudioController : MultipleClipsAudioSourceController, IBunnyAudioController
    {
        BunnyController bunnyController;

        public void Init(BunnyController bunnyController)
        {
            this.bunnyController = bunnyController;
            bunnyController.OnBirth += PlaySpawnAudioClip;
        }

        public void PlaySpawnAudioClip()
        {
            AudioSource.clip = PickRandomAudioClip();
            AudioSource.Play();
        }

        private void OnDestroy()
        {
            if (bunnyController != null)
                bunnyController.OnBirth -= PlaySpawnAudioClip;
        }
    }
}
