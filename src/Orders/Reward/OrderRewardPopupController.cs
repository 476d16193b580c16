/*
 * Runs the popup that shows a shipped order's reward and waits for the player to collect it.
 * Shipping an order resets and shows the popup, blocks raycasts, and grows a light behind the
 * reward from scale 0 to 1 over 1.5 seconds. Clicking collect disables the button, plays
 * particles, and shrinks the light to 0 over 0.5 seconds. After 1.5 seconds it plays the exit
 * animation, lifts the raycast block and raises OnRewardCollected, which OrdersController uses to
 * pay out. OnSpawn and OnRewardCollect mark the show and collect moments for sound.
 */
using Managers;
using System;
using System.Collections;
using DG.Tweening;
using UI.Button;
using UI.TutorialArrow;
using UnityEngine;
using UnityEngine.UI;

namespace Orders.Reward
{
    public class OrderRewardPopupController : MonoBehaviour
    {
        private static readonly int Entering = Animator.StringToHash("entering");
        private static readonly int Exiting = Animator.StringToHash("exiting");

        [SerializeField] private Canvas canvas;
        [SerializeField] private Animator animator;

        [SerializeField] private OrderRewardController orderRewardController;

        [SerializeField] private ParticleSystem bunniesParticleSystem;

        [SerializeField] private RectTransform lightRect;
        private GameObject lightObject;

        [SerializeField] private ButtonController collectButton;

        [SerializeField] private SimpleTutorialArrowOwner collectButtonArrowOwner;

        private Coroutine rewardHidingCoroutine;
        private Tweener lightRectScaleTweener;
        /// <summary>
        /// Tracks the light's current scale, so a new tween starts from wherever the previous one
        /// was killed.
        /// </summary>
        private float currentLightRectScale;

        /// <summary>
        /// Canvas sorting orders used to draw the popup above or below the raycast-blocking canvas.
        /// </summary>
        private const int InFrontOfCanvasBlockSortingOrder = 7;
        private const int BehindCanvasBlockSortingOrder = 3;

        public SimpleTutorialArrowOwner CollectButtonArrowOwner => collectButtonArrowOwner;

        public event Action OnRewardCollect = () => { };
        public event Action OnRewardCollected = () => { };

        public event Action OnSpawn = () => { };

        private void Awake()
        {
            collectButton.OnClick += HandleRewardCollectClick;
            GameManager.OrdersController.OnOrderShip += DisplayReward;

            currentLightRectScale = 0f;
            lightRect.localScale = new Vector3(0f, 0f, 1f);
            lightObject = lightRect.gameObject;
            lightObject.SetActive(false);
        }

        public void DisplayInFrontOfRaycastBlock(bool inFront)
        {
            canvas.sortingOrder = inFront ? InFrontOfCanvasBlockSortingOrder : BehindCanvasBlockSortingOrder;
        }

        private void DisplayReward(Order order)
        {
            // Cancels a pending hide from an earlier collection, so it cannot close this popup or
            // raise OnRewardCollected a second time.
            if (rewardHidingCoroutine != null)
            {
                StopCoroutine(rewardHidingCoroutine);
            }

            collectButton.Enable(true);

            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts(false);

            orderRewardController.UpdateOrderReward(order.OrderReward);
            animator.SetTrigger(Entering);

            lightObject.SetActive(true);

            // Restarts the light from zero and kills any running tween, so two tweens never drive
            // the scale at once.
            lightRect.localScale = new Vector3(0f, 0f, 1f);
            currentLightRectScale = 0f;
            lightRectScaleTweener?.Kill();
            lightRectScaleTweener = DOTween.To(() => currentLightRectScale, x =>
            {
                lightRect.localScale = new Vector3(x, x, 1);
                currentLightRectScale = x;
            }, 1f, 1.5f).SetEase(Ease.OutCubic);
            
            OnSpawn();
        }

        private IEnumerator HideReward()
        {
            yield return new WaitForSeconds(1.5f);
            animator.SetTrigger(Exiting);

            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts(false);

            // Raised only after the 1.5 second delay, so the payout and the location change happen
            // as the popup leaves.
            OnRewardCollected();
        }

        private void HandleRewardCollectClick()
        {
            // Disabled at once so that a second click cannot start another hide; DisplayReward
            // enables it again.
            collectButton.Enable(false);
            
            bunniesParticleSystem.Play();
            lightRectScaleTweener?.Kill();
            lightRectScaleTweener = DOTween.To(() => currentLightRectScale, x =>
            {
                lightRect.localScale = new Vector3(x, x, 1);
                currentLightRectScale = x;
            }, 0, 0.5f).SetEase(Ease.InBack);
            rewardHidingCoroutine = StartCoroutine(HideReward());

            OnRewardCollect();
        }
        
        private void OnDestroy()
        {
            if (collectButton != null)
            {
                collectButton.OnClick -= HandleRewardCollectClick;
            }

            GameManager.OrdersController.OnOrderShip -= DisplayReward;
        }
    }
}
