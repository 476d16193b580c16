/*
 * Runs the in-game pause box, and each pause press from GameManager flips IsPaused. Pausing stops
 * time, shows the main page under the menu header, ends any mouse drag, shows the background and
 * entry animation, and raises OnPauseStart. Unpausing restores time, hides them and raises
 * OnPauseEnd. From the main page the options page can be opened. There the close button returns to
 * the main page, while on the main page it acts like continue. The remaining buttons load the menu
 * scene or quit.
 */
using System;
using Settings.UI;
using Localization;
using Managers;
using TMPro;
using UI.Button;
using Inputs.MouseInteractions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UI.Pause
{
    public class PauseCanvasController : MonoBehaviour
    {
        #region Private fields

        [Header("Main buttons")]
        [SerializeField]
        private ButtonController continueButton;
        [SerializeField]
        private ButtonController optionsButton;
        [SerializeField]
        private ButtonController backToMenuButton;
        [SerializeField]
        private ButtonController quitButton;

        [Header("Content")]
        [SerializeField]
        private CanvasGroup mainContent;
        [SerializeField]
        private CanvasGroup optionsContent;
        [SerializeField]
        private OptionsController optionsController;

        [Header("Close button")]
        [SerializeField]
        private ButtonController closeButton;

        [Header("Visuals")]
        [SerializeField]
        private TextMeshProUGUI headerTextComponent;
        [SerializeField]
        private Animator boxAnimator;
        [SerializeField]
        private GameObject pauseBackground;

        /// <summary>
        /// Keys looked up in the UI strings table for the header text; a missing key is shown as it
        /// is.
        /// </summary>
        private const string MenuKey = "menu";
        private const string OptionsKey = "options";

        private static readonly int Entering = Animator.StringToHash("entering");

        /// <summary>
        /// True while the options page is showing; it decides what the close button does.
        /// </summary>
        private bool areOptionsDisplayed;

        #endregion Private fields

        #region Public events

        public event Action OnPauseStart = () => {};
        public event Action OnPauseEnd = () => {};

        #endregion Public events

        #region Public properties

        /// <summary>
        /// Only this class sets it, and other code can read it to learn whether the game is paused.
        /// </summary>
        public bool IsPaused { get; private set; }

        #endregion Public properties

        #region MonoBehaviour methods

        private void Awake()
        {
            IsPaused = false;
            areOptionsDisplayed = false;

            pauseBackground.SetActive(false);

            GameManager.OnPausePress += HandlePausePress;

            continueButton.OnClick += HandleContinuePress;
            optionsButton.OnClick += HandleOptionsPress;
            backToMenuButton.OnClick += HandleBackToMenuPress;
            closeButton.OnClick += HandleClosePress;
            quitButton.OnClick += HandleQuitPress;

            // The options page starts hidden, so its raycasters are off to keep its controls from
            // taking clicks.
            optionsController.ToggleGraphicRaycasters(false);
        }

        #endregion MonoBehaviour methods

        #region Private methods

        private void ChangeHeaderText(string localizationKey)
        {
            // If "options" has no entry in the dictionary, the header simply reads "options".
            headerTextComponent.text = AssetsManager.UIStringsDictionary.ContainsKey(localizationKey)
                ? AssetsManager.UIStringsDictionary[localizationKey]
                : localizationKey;
        }

        /// <summary>
        /// Alpha, raycast blocking and interactivity switch together, so a hidden group neither
        /// shows nor takes input.
        /// </summary>
        private static void EnableCanvasGroup(CanvasGroup canvasGroup, bool toEnable)
        {
            canvasGroup.alpha = toEnable ? 1f : 0f;
            canvasGroup.blocksRaycasts = toEnable;
            canvasGroup.interactable = toEnable;
        }

        private void HandlePausePress()
        {
            // The toggle lets one press both pause and unpause.
            IsPaused = !IsPaused;

            if(IsPaused)
            {
                HandlePauseStart();
            }
            else
            {
                HandlePauseEnd();
            }
        }

        private void HandlePauseStart()
        {
            Time.timeScale = 0f;
            // Each pause opens on the main page, even if the options page was open when the last
            // pause ended.
            areOptionsDisplayed = false;

            ChangeHeaderText(MenuKey);
            // Ends any drag in progress so nothing stays held while time is stopped.
            MouseInteractionsManager.ForceEndDrag();

            EnableCanvasGroup(mainContent, true);
            EnableCanvasGroup(optionsContent, false);
            optionsController.ToggleGraphicRaycasters(false);

            pauseBackground.SetActive(true);
            boxAnimator.SetFloat(Entering, 1f);
            closeButton.Show(true);

            OnPauseStart.Invoke();
        }

        private void HandlePauseEnd()
        {
            // Restores normal game speed after the 0 set on pause.
            Time.timeScale = 1f;

            pauseBackground.SetActive(false);
            boxAnimator.SetFloat(Entering, -1f);

            OnPauseEnd.Invoke();
        }

        private void HandleContinuePress()
        {
            // HandlePauseEnd leaves IsPaused alone, so it is cleared here; otherwise the next
            // pause press would flip it to false and unpause instead of pausing.
            IsPaused = false;
            HandlePauseEnd();
        }

        private void HandleOptionsPress()
        {
            areOptionsDisplayed = true;

            ChangeHeaderText(OptionsKey);

            EnableCanvasGroup(mainContent, false);
            EnableCanvasGroup(optionsContent, true);
            optionsController.ToggleGraphicRaycasters(true);
            optionsController.Refresh();
        }

        private void HandleClosePress()
        {
            if(areOptionsDisplayed)
            {
                ChangeHeaderText(MenuKey);
                areOptionsDisplayed = false;

                optionsController.ToggleGraphicRaycasters(false);
                EnableCanvasGroup(mainContent, true);
                EnableCanvasGroup(optionsContent, false);
            }
            else
            {
                HandleContinuePress();
            }
        }

        private void HandleBackToMenuPress()
        {
            // Loads build index 0. The time scale is still 0 at this point, and MenuController's
            // Awake restores it.
            SceneManager.LoadScene(0);
        }

        private void HandleQuitPress()
        {
            Application.Quit();
        }

        private void OnDestroy()
        {
            // GameManager's event is static and outlives this object, so the handler is removed
            // without a null check.
            GameManager.OnPausePress -= HandlePausePress;

            if(continueButton != null)
            {
                continueButton.OnClick -= HandleContinuePress;
            }

            if(optionsButton != null)
            {
                optionsButton.OnClick -= HandleOptionsPress;
            }

            if(closeButton != null)
            {
                closeButton.OnClick -= HandleClosePress;
            }

            if(backToMenuButton != null)
            {
                backToMenuButton.OnClick -= HandleBackToMenuPress;
            }

            if(quitButton != null)
            {
                quitButton.OnClick -= HandleQuitPress;
            }
        }

        #endregion Private methods
    }
}
