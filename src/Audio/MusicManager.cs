/*
 * Creates the music player from the "MusicPlayer" prefab on the first call and keeps its
 * controller for global access. A flag set on that call makes every later call return null without
 * creating a second player.
 */
using Managers;
using UnityEngine;

namespace Audio
{
    public static class MusicManager
    {
        private static bool hasMusicPlayer;

        #region Getters

        public static MusicPlayerController MusicPlayerController { get; private set; }

        #endregion

        static MusicManager()
        {
            hasMusicPlayer = false;

            MusicPlayerController = null;
        }

        #region Music player generation methods

        public static GameObject AddMusicPlayerToScene()
        {
            if (!hasMusicPlayer)
            {
                GameObject musicPlayer = Object.Instantiate(AssetsManager.Prefabs["MusicPlayer"]);
                MusicPlayerController = musicPlayer.GetComponent<MusicPlayerController>();

                hasMusicPlayer = true;
                return musicPlayer;
            }

            // Only the first caller ever receives the player's GameObject.
            return null;
        }
        #endregion
    }
}
