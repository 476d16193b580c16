/*
 * Runs the main menu scene. Awake restores normal time, shows the cursor and a loading canvas,
 * wires the menu buttons and the options panel's events, then starts LoadData. LoadData loads
 * assets, applies saved settings, starts the music and the background bunnies, and hides the
 * loading canvas. The start button is ignored until loading finishes; after that it loads the main
 * scene by build index. Options open and close through one animator float, and credits swap two
 * canvas groups. Settings that change asynchronously show the loading canvas while they run.
 */
using System.Collections;
using Audio;
using PlatformSpecific;
using Managers;
using UI.Button;
using UnityEngine;
using UnityEngine.SceneManagement;
using Localization;
using Misc;
using Settings.Backend;
using UnityEngine.UI;

namespace UI.Menu
{
    public class MenuController : MonoBehaviour
    {
        #region Private fields

        /// <summary>
        /// Build index of the scene that the start button loads.
        /// </summary>
        private const int MainSceneIndex = 1;

        [SerializeField]
        private ButtonController startButton;
        [SerializeField]
        private ButtonController optionsButton;
        [SerializeField]
        private ButtonController creditsButton;
        [SerializeField]
        private ButtonController creditsCloseButton;
        [SerializeField]
        private ButtonController quitButton;

        [SerializeField]
        private MenuBunniesSpawner bunniesSpawner;
        [SerializeField]
        private GameObject loadingCanvas;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private MenuOptionsController menuOptionsController;
        [SerializeField]
        private CanvasGroup mainCanvasGroup;
        [SerializeField]
        private CanvasGroup creditsCanvasGroup;

        /// <summary>
        /// Hashed once so that each SetFloat call skips the string lookup.
        /// </summary>
        private static readonly int Entering = Animator.StringToHash("entering");

        private bool isDoneLoading;

        #endregion Private fields

        #region MonoBehaviour methods

        private void Awake()
        {
            // The pause screen sets time scale to 0, and its back-to-menu button loads this scene
            // without restoring it, so the menu resets it here.
            Time.timeScale = 1f;

            isDoneLoading = false;
            // The loading canvas covers the menu until LoadData finishes.
            EnableLoadingCanvas(true);

            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;

            startButton.OnClick += HandleStartButtonPress;
            optionsButton.OnClick += HandleOptionsButtonPress;
            creditsButton.OnClick += HandleCreditsButtonPress;
            creditsCloseButton.OnClick += HandleCreditsCloseButtonPress;

            menuOptionsController.OnClose += HandleMenuOptionsClose;
            menuOptionsController.OnAsyncSettingChangeStart += HandleAsyncSettingChangeStart;
            menuOptionsController.OnAsyncSettingChangeEnd += HandleAsyncSettingChangeEnd;

            quitButton.OnClick += HandleQuitButtonPress;

            StartCoroutine(LoadData());
        }

        #endregion MonoBehaviour methods

        #region Private methods

        private void HandleAsyncSettingChangeStart()
        {
            EnableLoadingCanvas(true);
        }

        private void HandleAsyncSettingChangeEnd()
        {
            EnableLoadingCanvas(false);
        }

        private void EnableLoadingCanvas(bool toEnable)
        {
            loadingCanvas.SetActive(toEnable);
        }

        /// <summary>
        /// Each yield return waits for its step to finish before the next one starts, and the
        /// loading canvas stays up through all of them.
        /// </summary>
        private IEnumerator LoadData()
        {
            yield return AssetsManager.LoadAddressables();
            PlatformSpecificManager.Init();
            yield return LocalizationManager.CheckPlayerPreferences();
            GraphicalSettingsManager.CheckPlayerPreferences();
            SoundSettingsManager.CheckPlayerPreferences();
            SceneAudioMixerInitializer.FixMixerOnAllAudioSourcesInScene();
            GameObject musicPlayer = MusicManager.AddMusicPlayerToScene();

            if(musicPlayer != null)
            {
                // Only a player that was actually returned is kept across scene loads, so the
                // music can carry on into the main scene.
                DontDestroyOnLoad(musicPlayer);
            }

            MusicManager.MusicPlayerController.PlayNewMusic("HorribunniesMainTheme", 0.3f);
            bunniesSpawner.Spawn();
            EnableLoadingCanvas(false);

            // Set last, so start presses made during loading do nothing.
            isDoneLoading = true;
        }

        private void HandleStartButtonPress()
        {
            if(isDoneLoading)
            {
                SceneManager.LoadScene(MainSceneIndex);
            }
        }

        private void HandleOptionsButtonPress()
        {
            // The animator float plays the options entry at 1; HandleMenuOptionsClose sets it to
            // -1.
            animator.SetFloat(Entering, 1f);
            menuOptionsController.RefreshOptions();
        }

        private void HandleCreditsButtonPress()
        {
            // Hiding the main group also stops it from taking clicks. The credits group gets the
            // opposite settings, and the close handler reverses both.
            mainCanvasGroup.alpha = 0f;
            mainCanvasGroup.interactable = false;
            mainCanvasGroup.blocksRaycasts = false;

            creditsCanvasGroup.alpha = 1f;
            creditsCanvasGroup.interactable = true;
            creditsCanvasGroup.blocksRaycasts = true;
        }

        private void HandleCreditsCloseButtonPress()
        {
            mainCanvasGroup.alpha = 1f;
            mainCanvasGroup.interactable = true;
            mainCanvasGroup.blocksRaycasts = true;
            
            creditsCanvasGroup.alpha = 0f;
            creditsCanvasGroup.interactable = false;
            creditsCanvasGroup.blocksRaycasts = false;
        }

        private void HandleMenuOptionsClose()
        {
            animator.SetFloat(Entering, -1f);
        }

        private void HandleQuitButtonPress()
        {
            Application.Quit();
        }

        private void OnDestroy()
        {
            // Referenced objects may already be destroyed when the scene unloads, and Unity treats
            // a destroyed object as equal to null, so each reference is checked first.
            if(startButton != null)
            {
                startButton.OnClick -= HandleStartButtonPress;
            }

            if(optionsButton != null)
            {
                optionsButton.OnClick -= HandleOptionsButtonPress;
            }

            if(creditsButton != null)
            {
                creditsButton.OnClick -= HandleCreditsButtonPress;
            }

            if(creditsCloseButton != null)
            {
                creditsCloseButton.OnClick -= HandleCreditsCloseButtonPress;
            }

            if(menuOptionsController != null)
            {
                menuOptionsController.OnClose -= HandleMenuOptionsClose;
                menuOptionsController.OnAsyncSettingChangeStart -= HandleAsyncSettingChangeStart;
                menuOptionsController.OnAsyncSettingChangeEnd -= HandleAsyncSettingChangeEnd;
            }

            if(quitButton != null)
            {
                quitButton.OnClick -= HandleQuitButtonPress;
            }
        }

        #endregion Private methods
    }
}
