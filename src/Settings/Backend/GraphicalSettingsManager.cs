/*
 * Holds the current window resolution and fullscreen flag, applies them through Unity's Screen API
 * and stores them in PlayerPrefs as ints. CheckPlayerPreferences loads or seeds both keys at
 * startup. The Set methods apply a value without saving it, and the Change methods save a value
 * without applying it.
 */
using System;
using UnityEngine;

namespace Settings.Backend
{
    public static class GraphicalSettingsManager
    {
        private const string FullScreenKey = "fullscreen";
        private const string ResolutionKey = "resolution";

        public static Resolution CurrentResolution { get; private set; }

        public static bool IsFullscreen { get; private set; }

        // The "Unity.Properties.Preserve" thing doesn't work, so I have to use this hack
        static GraphicalSettingsManager()
        {
            CurrentResolution = Resolution.XS;
            IsFullscreen = false;
        }

        /// <summary>
        /// Fullscreen is loaded first so the later SetResolution call passes the stored fullscreen
        /// mode to Screen.SetResolution.
        /// </summary>
        public static void CheckPlayerPreferences()
        {
            // Fullscreen
            if (PlayerPrefs.HasKey(FullScreenKey))
            {
                SetFullscreen(PlayerPrefs.GetInt(FullScreenKey) == 1);
            }
            else
            {
                PlayerPrefs.SetInt(FullScreenKey, 0);
                SetFullscreen(false);
            }
        
            // Resolution
            if (PlayerPrefs.HasKey(ResolutionKey))
            {
                var resolutionKeyValue = PlayerPrefs.GetInt(ResolutionKey);
                // Only ints 0 to 7 are accepted; for example, a stored 9 is rewritten to 0 and XS
                // (1024 x 576) is applied.
                if (resolutionKeyValue < 0 || resolutionKeyValue > 7)
                {
                    // We got a wrong value in the resolution key
                    // Reset the value back to default
                    PlayerPrefs.SetInt(ResolutionKey, 0);
                    SetResolution(Resolution.XS);
                    return;
                }
                
                SetResolution((Resolution)PlayerPrefs.GetInt(ResolutionKey));
            }
            else
            {
                PlayerPrefs.SetInt(ResolutionKey, 0);
                SetResolution(Resolution.XS);
            }
        }

        public static void SetResolution(Resolution resolution)
        {
            CurrentResolution = resolution;
            var (width, height) = resolution.GetDimensions();
            // Passes the current IsFullscreen, so changing resolution keeps the fullscreen mode.
            Screen.SetResolution(width, height, IsFullscreen);
        }

        public static void SetFullscreen(bool toFullscreen)
        {
            IsFullscreen = toFullscreen;
            Screen.fullScreen = toFullscreen;
        }

        public static void ChangeFullscreenPlayerPreferences(bool isFullscreen)
        {
            // Stored as 1 for fullscreen and 0 for windowed, matching the == 1 test on load.
            PlayerPrefs.SetInt(FullScreenKey, isFullscreen ? 1 : 0);
        }

        public static void ChangeResolutionPlayerPreferences(Resolution resolution)
        {
            // Saves the enum's int value; on load, that value must fall within 0 to 7.
            PlayerPrefs.SetInt(ResolutionKey, (int) resolution);
        }
    }
}
