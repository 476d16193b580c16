/*
 * Plays a random clip from its base audio controller when its slider moves, but only if nothing is
 * already playing, so a drag doesn't restart the sound on every value change. OptionsController
 * turns listening on in Refresh and off on close.
 */
using Audio.SourceControl;
using UnityEngine;
using UnityEngine.UI;

namespace Settings.UI
{
    public class SliderHelperAudioController : MultipleClipsAudioSourceController
    {
        [SerializeField]
        private Slider slider;
    
        public void ListenToSliderChange()
        {
            slider.onValueChanged.AddListener(HandleSliderValueChange);
        }

        public void StopListeningToSliderChange()
        {
            if (slider != null)
            {
                slider.onValueChanged.RemoveListener(HandleSliderValueChange);
            }
        }
    
        private void HandleSliderValueChange(float sliderValue)
        {
            if (!AudioSource.isPlaying)
            {
                AudioSource.clip = PickRandomAudioClip();
                AudioSource.Play();
            }
        }

        private void OnDestroy()
        { 
            StopListeningToSliderChange();
        }
    }
}
