/*
 * Wires the options screen's controls to the settings backends: the language and resolution
 * dropdowns, the fullscreen checkbox and four volume sliders each save the new value to
 * PlayerPrefs and apply it. Awake subscribes everything and OnDestroy unsubscribes it. Refresh
 * pulls current settings into the controls when the screen opens, and HandleClose undoes the
 * listening that Refresh starts. Opening one dropdown collapses the other, and language changes
 * run as a coroutine bracketed by the two async events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UI.Checkbox;
using UI.Dropdown;
using Localization;
using Settings.Backend;
using UnityEngine;
using UnityEngine.UI;

namespace Settings.UI
{
    public class OptionsController : MonoBehaviour
    {
        [SerializeField]
        private LanguageDropdownPilot languageDropdownPilot;
        [SerializeField]
        private ResolutionDropdownPilot resolutionDropdownPilot;
        [SerializeField]
        private CheckboxController fullscreenCheckbox;
        [SerializeField]
        private Slider masterVolumeSlider;
        [SerializeField]
        private Slider fxVolumeSlider;
        [SerializeField]
        private Slider musicVolumeSlider;
        [SerializeField]
        private Slider voicesVolumeSlider;
        [SerializeField]
        private SliderHelperAudioController voicesSliderHelperAudioController;
        [SerializeField]
        private SliderHelperAudioController soundsSliderHelperAudioController;
        
        private Coroutine languageChangeCoroutine;
        /// <summary>
        /// Maps each dropdown pilot to the exact delegate added to its OnClick, since OnDestroy can
        /// only remove a handler by passing that same instance.
        /// </summary>
        private Dictionary<DropdownPilot, Action> dropdownPilots;

        public LanguageDropdownPilot LanguageDropdownPilot => languageDropdownPilot;

        private void Awake()
        {
            // Only these two pilots take part in the collapse-others behaviour.
            var dropdownPilotsList = new List<DropdownPilot> { languageDropdownPilot, resolutionDropdownPilot };
            dropdownPilots = new Dictionary<DropdownPilot, Action>();
            foreach (var dropdownPilot in dropdownPilotsList)
            {
                // The foreach variable is fresh each iteration, so each local function captures
                // its own pilot.
                void HandleDropdownInteractionLocal() => HandleDropdownInteraction(dropdownPilot);
                dropdownPilot.DropdownParent.OnClick += HandleDropdownInteractionLocal;
                dropdownPilots.Add(dropdownPilot, HandleDropdownInteractionLocal);
            }
            
            // The selection handlers below save the choice to PlayerPrefs and then apply it.
            languageDropdownPilot.OnSelect += HandleLanguageChange;
            
            resolutionDropdownPilot.OnSelect += HandleResolutionChange;
            
            fullscreenCheckbox.OnToggleChange += HandleFullscreenToggleChange;

            // Register sound listeners
            masterVolumeSlider.onValueChanged.AddListener(HandleMasterVolumeChange);
            fxVolumeSlider.onValueChanged.AddListener(HandleFXVolumeChange);
            musicVolumeSlider.onValueChanged.AddListener(HandleMusicVolumeChange);
            voicesVolumeSlider.onValueChanged.AddListener(HandleVoicesVolumeChange);
        }

        public void ToggleGraphicRaycasters(bool toggle)
        {
            languageDropdownPilot.ToggleGraphicRaycaster(toggle);
            resolutionDropdownPilot.ToggleGraphicRaycaster(toggle);
        }

        public void Refresh()
        {
            languageDropdownPilot.Refresh();
            resolutionDropdownPilot.Refresh();

            fullscreenCheckbox.Init(GraphicalSettingsManager.IsFullscreen);
            
            // Sound stuff
            masterVolumeSlider.value = SoundSettingsManager.MasterVolume;
            // Like the master slider above, each assignment raises onValueChanged if the value
            // differs, so the handlers below save and reapply the same volume.
            fxVolumeSlider.value = SoundSettingsManager.FXVolume;
            musicVolumeSlider.value = SoundSettingsManager.MusicVolume;
            voicesVolumeSlider.value = SoundSettingsManager.VoicesVolume;
            
            // The audio helpers start listening only after the sliders are set, so syncing them
            // doesn't play sounds.
            voicesSliderHelperAudioController.ListenToSliderChange();
            soundsSliderHelperAudioController.ListenToSliderChange();
        }

        public void HandleClickAway()
        {
            // Collapses both dropdowns; this also runs before fullscreen toggles and on close.
            languageDropdownPilot.DropdownParent.Collapse(true);
            resolutionDropdownPilot.DropdownParent.Collapse(true);
        }

        /// <summary>
        /// Must follow each Refresh, as Refresh adds the helpers' slider listeners again every time
        /// it runs.
        /// </summary>
        public void HandleClose()
        {
            voicesSliderHelperAudioController.StopListeningToSliderChange();
            soundsSliderHelperAudioController.StopListeningToSliderChange();
            HandleClickAway();
        }

        /// <summary>
        /// Initialized with empty handlers so Invoke needs no null check when nobody subscribes.
        /// </summary>
        public event Action OnAsyncSettingChangeStart = () => { };
        public event Action OnAsyncSettingChangeEnd = () => { };
        
// PRIVATE
        
        private void HandleDropdownInteraction(DropdownPilot interactedDropdownPilot)
        {
            // Collapses every dropdown except the one just clicked.
            foreach (var dropdownPilot in dropdownPilots.Keys)
            {
                if (interactedDropdownPilot == dropdownPilot) continue;

                dropdownPilot.DropdownParent.Collapse(true);
            }
        }

        private void HandleLanguageChange(SupportedLanguage language)
        {
            // Stopping an earlier change means its OnAsyncSettingChangeEnd never fires; the new
            // coroutine raises Start again and End when it finishes.
            if (languageChangeCoroutine != null)
            {
                StopCoroutine(languageChangeCoroutine);
            }

            languageChangeCoroutine = StartCoroutine(LanguageChangeCoroutine(language));
        }

        private void HandleResolutionChange(Settings.Backend.Resolution resolution)
        {
            GraphicalSettingsManager.ChangeResolutionPlayerPreferences(resolution);
            // Example: picking the XXL entry stores its int value and resizes the window to 1920 x
            // 1080 in the current fullscreen mode.
            GraphicalSettingsManager.SetResolution(resolution);
        }

        private void HandleFullscreenToggleChange(bool isFullscreen)
        {
            // We want to click away
            // As soon as we toggle the fullscreen checkbox, to avoid an error that is caused by Unity
            HandleClickAway();
            
            GraphicalSettingsManager.ChangeFullscreenPlayerPreferences(isFullscreen);
            // Saved as 1 or 0 and applied right after the dropdowns collapse.
            GraphicalSettingsManager.SetFullscreen(isFullscreen);
        }

        private void HandleMasterVolumeChange(float value)
        {
            SoundSettingsManager.ChangeMasterVolumePlayerPreferences(value);
            SoundSettingsManager.SetMasterVolume(value);
        }
        
        private void HandleFXVolumeChange(float value)
        {
            SoundSettingsManager.ChangeFXVolumePlayerPreferences(value);
            SoundSettingsManager.SetFXVolume(value);
        }
        
        private void HandleMusicVolumeChange(float value)
        {
            SoundSettingsManager.ChangeMusicVolumePlayerPreferences(value);
            SoundSettingsManager.SetMusicVolume(value);
        }
        
        private void HandleVoicesVolumeChange(float value)
        {
            SoundSettingsManager.ChangeVoicesVolumePlayerPreferences(value);
            SoundSettingsManager.SetVoicesVolume(value);
        }
        
        private IEnumerator LanguageChangeCoroutine(SupportedLanguage language)
        {
            // Listeners get Start before the preference is saved and the locale load begins, and
            // End only after ChangeLocale's enumerator completes.
            OnAsyncSettingChangeStart.Invoke();
            
            // Saved first, so the choice persists even if this coroutine is stopped during the
            // locale load.
            LocalizationManager.ChangePlayerPreferences(language);
            
            yield return LocalizationManager.ChangeLocale(language);

            OnAsyncSettingChangeEnd.Invoke();
        }

        private void OnDestroy()
        {
            // Removes the exact closures recorded in Awake.
            foreach (var dropdownPilot in dropdownPilots)
            {
                dropdownPilot.Key.DropdownParent.OnClick -= dropdownPilot.Value;
            }
            if (languageDropdownPilot != null)
            {
                languageDropdownPilot.OnSelect -= HandleLanguageChange;
            }
            if (resolutionDropdownPilot != null)
            {
                resolutionDropdownPilot.OnSelect -= HandleResolutionChange;   
            }
            if (fullscreenCheckbox != null)
            {
                fullscreenCheckbox.OnToggleChange -= HandleFullscreenToggleChange;    
            }
            
            masterVolumeSlider.onValueChanged.RemoveListener(HandleMasterVolumeChange);
            fxVolumeSlider.onValueChanged.RemoveListener(HandleFXVolumeChange);
            musicVolumeSlider.onValueChanged.RemoveListener(HandleMusicVolumeChange);
            voicesVolumeSlider.onValueChanged.RemoveListener(HandleVoicesVolumeChange);
        }
    }
}
