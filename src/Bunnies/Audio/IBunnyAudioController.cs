/*
 * Declares one setup call that gives an audio controller its BunnyController.
 */
using Bunnies;

namespace Bunnies.Audio
{
    public interface IBunnyAudioController
    {
        public void Init(BunnyController bunnyController);
    }

}
