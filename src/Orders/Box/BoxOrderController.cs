/*
 * Drives the order box through the OrdersController's events. Shifting to the bunnies view opens
 * and shows the box, shifting back hides it, and shipping plays a timed close-and-ship sequence.
 * The drop handler reports accepted bunnies, which are held in bunnyInBox and reveal the confirm
 * button; that button raises OnOrderConfirm with the held bunny. Dragging that bunny out clears
 * it, hides the button and reopens the box for drops. The box sprites are static and must be
 * loaded with SetSpriteReferences before a box is opened.
 */
using System;
using System.Collections;
using Bunnies;
using Managers;
using Orders.Requirements;
using UI.Button;
using UI.TutorialArrow;
using UnityEngine;

namespace Orders.Box {
    public class BoxOrderController : MonoBehaviour, ITutorialArrowOwner {
        [Header("Bunny handling")]
        [SerializeField] private BunnyDropInBoxHandler bunnyDropInBoxHandler;
        [SerializeField] private Transform bunnyHolder;
        [SerializeField] private ButtonController confirmButton;

        [Header("Box visuals")]
        [SerializeField] private GameObject backgroundGameObject;
        private SpriteRenderer backgroundSpriteRenderer;
        [SerializeField] private GameObject foregroundGameObject;
        private SpriteRenderer foregroundSpriteRenderer;
        [SerializeField] private Animator animator;
        [SerializeField] private Animator scaleAnimator;
        [SerializeField] private GameObject boxScaleGroup;
        [SerializeField] private GameObject boxCanvas;
        [SerializeField] private SimpleTutorialArrowOwner buttonTutorialArrowOwner;
        [SerializeField] private GameObject tutorialArrow;

        [Header("Audio sources")]
        [SerializeField] private AudioSource closeBoxAudioController;
        [SerializeField] private AudioSource shipBoxAudioController;

        public BunnyDropInBoxHandler BunnyDropInBoxHandler => bunnyDropInBoxHandler;
        public Transform BunnyHolder => bunnyHolder;
        public SimpleTutorialArrowOwner ButtonTutorialArrowOwner => buttonTutorialArrowOwner;

        /// <summary>
        /// The events start with empty handlers, so raising them needs no null check.
        /// </summary>
        public event Action<BunnyController> OnOrderConfirm = _ => { };
        public event Action<BunnyController> OnBunnyPutInBox = _ => { };
        public event Action OnBunnyInBoxDragStart = () => { };
        public bool IsThereBunnyInBox => bunnyInBox != null;
        /// <summary>
        /// Null while the box is empty. Set on an accepted drop and cleared when the player starts
        /// dragging that bunny out.
        /// </summary>
        private BunnyController bunnyInBox;

        private static readonly int Entering = Animator.StringToHash("entering");
        private static readonly int Close = Animator.StringToHash("close");
        private static readonly int Incorrect = Animator.StringToHash("incorrect");
        private static readonly int Ship = Animator.StringToHash("ship");

        private void Awake() {
            bunnyInBox = null;
            ShowBox(false);
            // Subscribes in Awake, so GameManager.OrdersController must already exist when this
            // box awakes.
            GameManager.OrdersController.OnShiftToBunniesView += HandleShiftToBunniesView;
            GameManager.OrdersController.OnOrderShip += HandleOrderShip;
            GameManager.OrdersController.OnShiftBackFromBunniesView += HandleOrderCancel;
            bunnyDropInBoxHandler.OnBunnyPutInBox += HandleBunnyDropInBox;
            bunnyDropInBoxHandler.OnBunnyReject += HandleBunnyReject;
            confirmButton.OnClick += HandleConfirmButtonClick;
            backgroundSpriteRenderer = backgroundGameObject.GetComponent<SpriteRenderer>();
            foregroundSpriteRenderer = foregroundGameObject.GetComponent<SpriteRenderer>();
        }

        private void ShowBox(bool toShow) {
            boxScaleGroup.SetActive(toShow);
            boxCanvas.SetActive(toShow);
        }

        private void HandleBunnyDropInBox(BunnyController bunny) {
            // Listeners run before bunnyInBox is assigned, so during their call IsThereBunnyInBox
            // still reflects the earlier state.
            OnBunnyPutInBox(bunny);
            bunnyInBox = bunny;
            confirmButton.gameObject.SetActive(true);
            // The handler removes itself on the first drag, so each placement is watched once.
            bunny.BunnyMouseInteractionController.OnDragStart += HandleBunnyInBoxDragStart;
        }

        private void HandleBunnyReject(OrderRequirementCheckResult result) {
            scaleAnimator.SetTrigger(Incorrect);
        }

        private void HandleBunnyInBoxDragStart() {
            // Must happen before bunnyInBox is cleared, since the unsubscribe reaches the bunny
            // through that field.
            bunnyInBox.BunnyMouseInteractionController.OnDragStart -= HandleBunnyInBoxDragStart;
            // Reopens drops, which the drop handler turned off when it accepted this bunny.
            bunnyDropInBoxHandler.EnableBoxAvailability(true);
            confirmButton.gameObject.SetActive(false);
            bunnyInBox = null;
            OnBunnyInBoxDragStart();
        }

        private void HandleShiftToBunniesView(Order order) {
            // Stops a shipping sequence still running from the previous order. Without this, its
            // delayed ShowBox(false) could hide the box that was just opened.
            if(boxShippingAnimationCoroutine != null) {
                StopCoroutine(boxShippingAnimationCoroutine);
            }
            ShowBox(true);
            // Relies on the static open sprites, so SetSpriteReferences must have run already.
            SetBoxState(true);
            bunnyDropInBoxHandler.EnableBoxAvailability(true);
            // Set to 1 here and to -1 on cancel. BoxOrderInStateMachineBehaviour sets it back to 0
            // when its state is entered.
            animator.SetFloat(Entering, 1);
            confirmButton.gameObject.SetActive(false);
        }

        private void HandleOrderShip(Order order) {
            confirmButton.gameObject.SetActive(false);
            // The handle is kept so a new shift to the bunnies view can stop this sequence.
            boxShippingAnimationCoroutine = StartCoroutine(DoBoxShippingAnimations());
        }

        private void HandleOrderCancel() {
            ShowBox(false);
            bunnyDropInBoxHandler.EnableBoxAvailability(false);
            animator.SetFloat(Entering, -1);
            confirmButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Timeline from the start: close trigger at 0.65 s, close sound at 0.75 s, closed sprite
        /// at 0.85 s, ship trigger at 0.95 s, ship sound at 1.05 s, box hidden at 1.55 s.
        /// </summary>
        private IEnumerator DoBoxShippingAnimations() {
            yield return new WaitForSeconds(0.65f);
            scaleAnimator.SetTrigger(Close);
            yield return new WaitForSeconds(0.1f);
            closeBoxAudioController.Play();
            yield return new WaitForSeconds(0.1f);
            SetBoxState(false);
            yield return new WaitForSeconds(0.1f);
            animator.SetTrigger(Ship);
            yield return new WaitForSeconds(0.1f);
            shipBoxAudioController.Play();
            yield return new WaitForSeconds(0.5f);
            ShowBox(false);
        }

        /// <summary>
        /// Shared by every box and null until SetSpriteReferences runs. SetBoxState assigns them
        /// without any check.
        /// </summary>
        private static Sprite closedBoxSprite;
        private static Sprite openBoxForegroundSprite;
        private static Sprite openBoxBackgroundSprite;
        private Coroutine boxShippingAnimationCoroutine;

        /// <summary>
        /// Indexes AssetsManager.Sprites by key, so it must run after those sprites are loaded.
        /// </summary>
        public static void SetSpriteReferences() {
            closedBoxSprite = AssetsManager.Sprites["BoxClosed"];
            openBoxForegroundSprite = AssetsManager.Sprites["BoxOpenForeground"];
            openBoxBackgroundSprite = AssetsManager.Sprites["BoxOpenBackground"];
        }

        private void HandleConfirmButtonClick() {
            // HandleBunnyDropInBox is the only place that shows the confirm button, and it also
            // assigns bunnyInBox.
            OnOrderConfirm(bunnyInBox);
        }

        private void SetBoxState(bool isOpen) {
            // Open uses two layers (background and foreground). Closed hides the background and
            // shows the single closed sprite on the foreground.
            if(isOpen) {
                backgroundGameObject.SetActive(true);
                foregroundSpriteRenderer.sprite = openBoxForegroundSprite;
                backgroundSpriteRenderer.sprite = openBoxBackgroundSprite;
                return;
            }

            backgroundGameObject.SetActive(false);
            foregroundSpriteRenderer.sprite = closedBoxSprite;
        }

        public void ShowArrow() {
            tutorialArrow.SetActive(true);
        }

        public void HideArrow() {
            tutorialArrow.SetActive(false);
        }

        private void OnDestroy() {
            // Unity null checks, because the other objects may be destroyed first during teardown.
            if(GameManager.OrdersController != null) {
                GameManager.OrdersController.OnShiftToBunniesView -= HandleShiftToBunniesView;
                GameManager.OrdersController.OnShiftBackFromBunniesView -= HandleOrderCancel;
                GameManager.OrdersController.OnOrderShip -= HandleOrderShip;
            }
            // A bunny still in the box holds a subscription to this controller's handler. Removing
            // it stops the bunny from calling into a destroyed box.
            if(bunnyInBox != null) {
                bunnyInBox.BunnyMouseInteractionController.OnDragStart -= HandleBunnyInBoxDragStart;
            }
            if(bunnyDropInBoxHandler != null) {
                bunnyDropInBoxHandler.OnBunnyPutInBox -= HandleBunnyDropInBox;
                bunnyDropInBoxHandler.OnBunnyReject -= HandleBunnyReject;
            }
            if(confirmButton != null) {
                confirmButton.OnClick -= HandleConfirmButtonClick;
            }
        }

    }
}
