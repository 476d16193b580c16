/*
 * Fades the bunny sound-effects mixer in or out in response to game events. Entering the bunnies
 * location or shifting to the bunnies view raises the mixer's Master level to full, while any
 * other location or shifting back lowers it close to silence. Each fade first kills the one still
 * running, then reads the current Master level, turns it into a slider value and tweens from there
 * over half a second. SetReferences must fill the static mixer before the first event arrives. The
 * constructor's event subscriptions are released when the game manager is destroyed.
 */
using Audio.SourceControl;
using DG.Tweening;
using Locations;
using Managers;
using Orders;
using Tools;
using UnityEngine;
using UnityEngine.Audio;

namespace Audio
{
    /// <summary>
    /// Class that will handle changes in the general audio
    /// </summary>
    public class AudioManager
    {
        /// <summary>
        /// Fade in progress, if any; kept so a new fade can stop it instead of two tweens writing
        /// the mixer at once.
        /// </summary>
        Tweener currentAudioTweener;
        /// <summary>
        /// Static, so every instance shares one mixer, filled by SetReferences.
        /// </summary>
        private static AudioMixer bunnyFXAudioMixer;
        private float currentBunnyFXVolume;

        public AudioManager()
        {
            GameManager.OnManagerDestroy += HandleManagerDestruction;

            GameManager.OrdersController.OnShiftToBunniesView += HandleShiftToBunniesView;
            GameManager.OrdersController.OnShiftBackFromBunniesView += HandleShiftBackFromBunniesView;

            LocationsManager.OnLocationChange += HandleLocationChange;
        }

        public static void SetReferences()
        {
            // Both fade methods use this reference, so this must run before any location or view
            // event fires.
            bunnyFXAudioMixer = AssetsManager.AudioMixers["BunnyFXMixer"];
        }

        private void HandleLocationChange(Location location)
        {
            // Bunny sounds are audible only in the bunnies view, and
            // muted everywhere else.
            if (location == Location.Bunnies)
                ResetBunnyFX();
            else
                MuteBunnyFX();
        }

        private void HandleShiftToBunniesView(Order order)
        {
            ResetBunnyFX();
        }

        private void HandleShiftBackFromBunniesView()
        {
            MuteBunnyFX();
        }

        private void ResetBunnyFX()
        {
            currentAudioTweener?.Kill();

            // If the mixer has no readable "Master" parameter, the fade starts from a slider value
            // of 1.
            currentBunnyFXVolume = bunnyFXAudioMixer.GetFloat("Master", out float currentDecibels) ? SoundHelper.DecibelsToSliderValue(currentDecibels) : 1;

            currentAudioTweener = DOTween.To(() => currentBunnyFXVolume, x =>
            {
                float decibels = SoundHelper.SliderValueToDecibels(x);
                currentBunnyFXVolume = decibels;
                bunnyFXAudioMixer.SetFloat("Master", decibels);
            }, 1, 0.5f);
        }

        private void MuteBunnyFX()
        {
            currentAudioTweener?.Kill();

            currentBunnyFXVolume = bunnyFXAudioMixer.GetFloat("Master", out float currentDecibels) ? SoundHelper.DecibelsToSliderValue(currentDecibels) : 1;

            currentAudioTweener = DOTween.To(() => currentBunnyFXVolume, x =>
            {
                float decibels = SoundHelper.SliderValueToDecibels(x);
                currentBunnyFXVolume = decibels;
                bunnyFXAudioMixer.SetFloat("Master", decibels);
            }, 0.001f, 0.5f);
        }

        private void HandleManagerDestruction()
        {
            // OrdersController may already be gone when the managers are torn down, so its
            // handlers are removed only while it still exists.
            if (GameManager.OrdersController != null)
            {
                GameManager.OrdersController.OnShiftToBunniesView -= HandleShiftToBunniesView;
                GameManager.OrdersController.OnShiftBackFromBunniesView -= HandleShiftBackFromBunniesView;
            }

            GameManager.OnManagerDestroy -= HandleManagerDestruction;

            LocationsManager.OnLocationChange -= HandleLocationChange;
        }
    }
}
