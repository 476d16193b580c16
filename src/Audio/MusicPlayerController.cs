/*
 * Crossfades between two audio sources whenever a different music clip is requested. PlayNewMusic
 * alternates between the sources and gives the new clip to the one not in use. That source fades
 * up to full volume while the previous one fades down to silence, then stops and has its clip
 * cleared. Fade durations scale with the volume still to cover, so transitionSpeed works as volume
 * units per second. Asking for the clip that is already current does nothing.
 */
using System;
using DG.Tweening;
using Managers;
using UnityEngine;

namespace Audio
{
    public class MusicPlayerController : MonoBehaviour
    {
        [SerializeField] private AudioSource audioSource1;
        [SerializeField] private AudioSource audioSource2;

        /// <summary>
        /// Source currently playing or fading in; null until the first request, which is what sends
        /// that request to source 1.
        /// </summary>
        private MusicAudioSource currentMusicAudioSource;

        private MusicAudioSource musicAudioSource1;
        private MusicAudioSource musicAudioSource2;

        private string currentAudioClipName;

        private void Awake()
        {
            musicAudioSource1 = new(audioSource1);
            musicAudioSource2 = new(audioSource2);

            currentAudioClipName = null;
            currentMusicAudioSource = null;
        }

        public void PlayNewMusic(string audioClipName, float transitionSpeed)
        {
            // A repeated request for the same name is ignored, so a fade already under way is not
            // restarted.
            if (audioClipName != currentAudioClipName)
            {
                currentAudioClipName = audioClipName;
                AudioClip newAudioClip = AssetsManager.Musics[audioClipName];

                MusicAudioSource newMusicAudioSource = null;
                // Alternates the sources: none -> 1, 1 -> 2, 2 -> 1.
                if (currentMusicAudioSource == null)
                    newMusicAudioSource = musicAudioSource1;
                else if (currentMusicAudioSource == musicAudioSource1)
                    newMusicAudioSource = musicAudioSource2;
                else if (currentMusicAudioSource == musicAudioSource2)
                    newMusicAudioSource = musicAudioSource1;

                MusicAudioSource lastMusicAudioSource = currentMusicAudioSource;
                currentMusicAudioSource = newMusicAudioSource;

                if (newMusicAudioSource != null)
                {
                    newMusicAudioSource.AudioSource.clip = newAudioClip;
                    StartFadeInOn(newMusicAudioSource, transitionSpeed);

                    // The source may still be playing if it was fading out after a quick earlier
                    // switch; StartFadeInOn has already killed that fade-out, so its
                    // stop-and-clear callback will not run.
                    if (!newMusicAudioSource.AudioSource.isPlaying)
                        newMusicAudioSource.AudioSource.Play();
                }

                if (lastMusicAudioSource != null)
                    StartFadeOutOn(lastMusicAudioSource, transitionSpeed);
            }
        }

        private static void StartFadeInOn(MusicAudioSource musicAudioSource, float transitionSpeed)
        {
            musicAudioSource.AudioSourceTweener?.Kill();

            // Example: volume 0.25 at speed 0.5 gives (1 - 0.25) / 0.5 = 1.5 seconds.
            float duration = (1 - musicAudioSource.AudioSource.volume) / transitionSpeed;

            musicAudioSource.AudioSourceTweener = DOTween.To(() => musicAudioSource.AudioSource.volume, x => musicAudioSource.AudioSource.volume = x, 1, duration);
        }

        private static void StartFadeOutOn(MusicAudioSource musicAudioSource, float transitionSpeed)
        {
            musicAudioSource.AudioSourceTweener?.Kill();

            // Example: volume 0.8 at speed 2 gives 0.8 / 2 = 0.4 seconds.
            float duration = musicAudioSource.AudioSource.volume / transitionSpeed;

            musicAudioSource.AudioSourceTweener = DOTween.To(() => musicAudioSource.AudioSource.volume, x => musicAudioSource.AudioSource.volume = x, 0, duration)
                                                       .OnComplete(StopAndClearClip);
            return;

            // Runs only when the fade-out completes; a fade-out killed by a later fade-in skips
            // it.
            void StopAndClearClip()
            {
                musicAudioSource.AudioSource.Stop();
                musicAudioSource.AudioSource.clip = null;
            }
        }

        /// <summary>
        /// Pairs a source with its own running tweener, so each source's fade can be killed
        /// separately.
        /// </summary>
        private class MusicAudioSource
        {
            public readonly AudioSource AudioSource;
            public Tweener AudioSourceTweener;

            public MusicAudioSource(AudioSource audioSource)
            {
                AudioSource = audioSource;
            }
        }
    }
}
