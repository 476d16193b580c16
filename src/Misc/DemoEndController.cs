/*
 * Shows the demo's end screen and gates its buttons and links on loading. Awake hides the continue
 * button, roadmap, escape hint, social anchor and wishlist button. LoadStrings reveals the button,
 * its arrows and the links once addressables and the localization preference are loaded. A
 * continue click swaps the end text for the roadmap and the escape hint. From then on, holding
 * Escape quits the application.
 */
using System.Collections;
using Localization;
using Managers;
using UI.Button;
using UI.TutorialArrow;
using UnityEngine;

namespace Misc {
    public class DemoEndController : MonoBehaviour {
        [SerializeField] private GameObject endTextObject;
        [SerializeField] private GameObject continueButtonObject;
        [SerializeField] private ButtonController continueButton;
        [SerializeField] private SimpleTutorialArrowOwner continueButtonSimpleTutorialArrowOwner1;
        [SerializeField] private SimpleTutorialArrowOwner continueButtonSimpleTutorialArrowOwner2;
        [SerializeField] private GameObject roadmap;
        [SerializeField] private GameObject escapeMessage;
        [SerializeField] private GameObject socialAnchor;
        [SerializeField] private GameObject wishlistButton;
        /// <summary>
        /// Set only by the continue click, so Escape does nothing while the end text is still
        /// shown.
        /// </summary>
        private bool isOnRoadmap;

        private void Awake() {
            isOnRoadmap = false;
            StartCoroutine(LoadStrings());
            roadmap.SetActive(false);
            escapeMessage.SetActive(false);
            continueButton.OnClick += HandleContinueButtonClick;
            continueButtonObject.SetActive(false);
            socialAnchor.SetActive(false);
            wishlistButton.SetActive(false);
        }

        /// <summary>
        /// Nothing can be clicked until assets and the language choice are ready. The final forced
        /// reload runs after the button and links are activated, so their text is refreshed too.
        /// </summary>
        private IEnumerator LoadStrings() {
            yield return AssetsManager.LoadAddressables();
            yield return LocalizationManager.CheckPlayerPreferences();
            continueButtonObject.SetActive(true);
            continueButtonSimpleTutorialArrowOwner1.ShowArrow();
            continueButtonSimpleTutorialArrowOwner2.ShowArrow();
            wishlistButton.SetActive(true);
            socialAnchor.SetActive(true);
            yield return LocalizationManager.ForceReload();
        }

        private void HandleContinueButtonClick() {
            isOnRoadmap = true;
            endTextObject.SetActive(false);
            roadmap.SetActive(true);
            // Unsubscribed at once, so the switch to the roadmap can happen only once.
            continueButton.OnClick -= HandleContinueButtonClick;
            continueButtonObject.SetActive(false);
            escapeMessage.SetActive(true);
            // Runs on this object, so Unity stops it if this object is destroyed before it
            // finishes.
            StartCoroutine(LocalizationManager.ForceReload());
        }

        private void Update() {
            // GetKey is true on every frame the key is held, so the quit happens on the first such
            // frame after the roadmap is shown.
            if(Input.GetKey(KeyCode.Escape)) {
                if(isOnRoadmap) {
                    Application.Quit();
                }
            }
        }

        private void OnDestroy() {
            // Unity's null check covers the button being destroyed first during scene teardown.
            if(continueButton != null) {
                continueButton.OnClick -= HandleContinueButtonClick;
            }
        }
    }
}
