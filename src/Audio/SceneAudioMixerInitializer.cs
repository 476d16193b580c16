using Managers;
using UnityEngine;
using UnityEngine.Audio;

namespace Audio
{
    /// <summary>
    /// Class that fixes a bug when loading a scene. Every prefab that has an audio source with an configured audio mixer 
    /// will not be configured on load, causing missing audio. This class repairs this issue.
    /// </summary>
    public static class SceneAudioMixerInitializer
    {
        /// <summary>
        /// Fixes the mixers on all the audio sources in the scene.
        /// Should be used on Start of a scene, after all the functionalities.
        /// </summary>
        public static void FixMixerOnAllAudioSourcesInScene()
        {
            // Includes only active objects, as FindObjectsOfType does.
            AudioSource[] audioSources = Object.FindObjectsOfType<AudioSource>();

            foreach (AudioSource audioSource in audioSources)
                FixMixerOnAudioSource(audioSource);
        }

        /// <summary>
        /// Fixes the mixer on a specific audio source, if the audio source is configured properly.
        /// This one tries to find the audio mixer on the matching ones loaded from the scenes directories, 
        /// so that the audio configuration is refreshed.
        /// </summary>
        /// <param name="audioSource">Audio source whose mixer wants to be fixed.</param>
        private static void FixMixerOnAudioSource(AudioSource audioSource)
        {
            // Sources without a mixer group are left untouched.
            if (audioSource.outputAudioMixerGroup)
            {
                AudioMixerGroup group = audioSource.outputAudioMixerGroup;
                string groupName = group.name;
                string mixerName = group.audioMixer.name;

                // Takes the first group whose name matches. Throws if the mixer name is not loaded
                // or no group matches.
                audioSource.outputAudioMixerGroup = AssetsManager.AudioMixers[mixerName].FindMatchingGroups(groupName)[0];
            }
        }
    }
}
