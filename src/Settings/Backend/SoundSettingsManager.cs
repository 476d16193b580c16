/*
 * Keeps four volume levels (master, FX, music, voices) as slider values and pushes each, in
 * decibels via SoundHelper, to an exposed parameter of the main audio mixer. It persists them as
 * PlayerPrefs floats. CheckPlayerPreferences loads each saved value or seeds a missing key with 1.
 * The Set methods change the mixer without saving and the Change methods save without touching the
 * mixer, so OptionsController calls both.
 */
using Managers;
using Tools;
using UnityEngine;
using UnityEngine.Audio;

namespace Settings.Backend
{
    public static class SoundSettingsManager
    {
        /// <summary>
        /// PlayerPrefs keys; renaming one makes that channel's saved volume count as missing, so it
        /// is reset to 1.
        /// </summary>
        private const string MasterVolumeKey = "masterVolume";
        private const string FXVolumeKey = "fxVolume";
        private const string MusicVolumeKey = "musicVolume";
        private const string VoicesVolumeKey = "voicesVolume";

        /// <summary>
        /// Last slider value applied, read by OptionsController.Refresh to position its sliders.
        /// </summary>
        public static float MasterVolume { get; private set; }
        
        public static float FXVolume { get; private set; }
        
        public static float MusicVolume { get; private set; }
        
        public static float VoicesVolume { get; private set; }
        
        // The "Unity.Properties.Preserve" thing doesn't work, so I have to use this hack
        static SoundSettingsManager()
        {
            // Defaults to full volume before prefs are loaded, matching the value seeded for
            // missing keys.
            MasterVolume = 1;
            FXVolume = 1;
            MusicVolume = 1;
            VoicesVolume = 1;
        }

        /// <summary>
        /// Each channel follows the same pattern, and a stored value is applied as read, without
        /// clamping.
        /// </summary>
        public static void CheckPlayerPreferences()
        {
            // Master volume
            if (PlayerPrefs.HasKey(MasterVolumeKey))
            {
                SetMasterVolume(PlayerPrefs.GetFloat(MasterVolumeKey));
            }
            else
            {
                PlayerPrefs.SetFloat(MasterVolumeKey, 1);
                SetMasterVolume(1);
            }
            
            // FX volume
            if (PlayerPrefs.HasKey(FXVolumeKey))
            {
                SetFXVolume(PlayerPrefs.GetFloat(FXVolumeKey));
            }
            else
            {
                PlayerPrefs.SetFloat(FXVolumeKey, 1);
                SetFXVolume(1);
            }
            
            // Music volume
            if (PlayerPrefs.HasKey(MusicVolumeKey))
            {
                SetMusicVolume(PlayerPrefs.GetFloat(MusicVolumeKey));
            }
            else
            {
                PlayerPrefs.SetFloat(MusicVolumeKey, 1);
                SetMusicVolume(1);
            }
            
            // Voices volume
            if (PlayerPrefs.HasKey(VoicesVolumeKey))
            {
                SetVoicesVolume(PlayerPrefs.GetFloat(VoicesVolumeKey));
            }
            else
            {
                PlayerPrefs.SetFloat(VoicesVolumeKey, 1);
                SetVoicesVolume(1);
            }
        }

        /// <summary>
        /// The mixer and parameter names must match the mixer asset and its exposed parameters; the
        /// stored property is updated even if the mixer rejects the name.
        /// </summary>
        public static void SetMasterVolume(float volume)
        {
            MasterVolume = volume;
            AssetsManager.AudioMixers["MainAudioMixer"].SetFloat("Master", SoundHelper.SliderValueToDecibels(volume));
        }

        public static void SetFXVolume(float volume)
        {
            FXVolume = volume;
            AssetsManager.AudioMixers["MainAudioMixer"].SetFloat("FX", SoundHelper.SliderValueToDecibels(volume));
        }
        
        public static void SetMusicVolume(float volume)
        {
            MusicVolume = volume;
            AssetsManager.AudioMixers["MainAudioMixer"].SetFloat("Music", SoundHelper.SliderValueToDecibels(volume));
        }
        
        public static void SetVoicesVolume(float volume)
        {
            VoicesVolume = volume;
            AssetsManager.AudioMixers["MainAudioMixer"].SetFloat("Voices", SoundHelper.SliderValueToDecibels(volume));
        }
        
        /// <summary>
        /// Writes only the saved value; the mixer changes when the matching Set method is called.
        /// </summary>
        public static void ChangeMasterVolumePlayerPreferences(float volume)
        {
            PlayerPrefs.SetFloat(MasterVolumeKey, volume);
        }
        
        public static void ChangeFXVolumePlayerPreferences(float volume)
        {
            PlayerPrefs.SetFloat(FXVolumeKey, volume);
        }
        
        public static void ChangeMusicVolumePlayerPreferences(float volume)
        {
            PlayerPrefs.SetFloat(MusicVolumeKey, volume);
        }
        
        public static void ChangeVoicesVolumePlayerPreferences(float volume)
        {
            PlayerPrefs.SetFloat(VoicesVolumeKey, volume);
        }
    }
}
