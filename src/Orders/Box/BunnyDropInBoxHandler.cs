/*
 * Decides whether a bunny dropped on the box fits the selected order. Direct drops and default
 * drops routed here through IBunnyDropDefaulter are both checked by OrdersController. An accepted
 * bunny is moved to the holder, reparented after the next physics step, and the box stops taking
 * drops. A rejected bunny raises OnBunnyReject and makes the box blink. Float flags on both box
 * sprite materials drive a hover blink while a drag is over the box and a 0.3 s reject blink.
 */
using System;
using System.Collections;
using Bunnies;
using Managers;
using Orders.Requirements;
using UnityEngine;

namespace Orders.Box {
    public class BunnyDropInBoxHandler : BunnyDropHandler, IBunnyDropDefaulter {
        [SerializeField] private BoxOrderController boxOrderController;
        [SerializeField] private SpriteRenderer backgroundSpriteRenderer;
        [SerializeField] private SpriteRenderer foregroundSpriteRenderer;

        /// <summary>
        /// Property IDs are looked up once. Each blink writes Time.time to its Initial…Time
        /// property before raising its flag.
        /// </summary>
        private static readonly int IsHoverBlinking = Shader.PropertyToID("_IsHoverBlinking");
        private static readonly int IsRejectBlinking = Shader.PropertyToID("_IsRejectBlinking");
        private static readonly int InitialHoverBlinkTime = Shader.PropertyToID("_InitialHoverBlinkTime");
        private static readonly int InitialRejectBlinkTime = Shader.PropertyToID("_InitialRejectBlinkTime");
        public event Action<BunnyController> OnBunnyPutInBox = _ => { };
        public event Action<OrderRequirementCheckResult> OnBunnyReject = _ => { };

        private Coroutine rejectBlinkCoroutine;
        /// <summary>
        /// Starts true, goes false after an accepted drop, and is reset by BoxOrderController when
        /// the bunny is dragged out or the view changes.
        /// </summary>
        private bool isAvailable;

        private void Awake() {
            isAvailable = true;
            OnMouseDragOverStart += HandleMouseDragOverStart;
            OnMouseDragOverEnd += HandleMouseDragOverEnd;
        }

        public void EnableBoxAvailability(bool toEnable) {
            isAvailable = toEnable;
        }

        /// <summary>
        /// Returns itself, so a fallback drop lands in this box and goes through the same
        /// requirement check.
        /// </summary>
        public override IBunnyDropDefaulter GetBunnyDropDefaulter() {
            return this;
        }

        public void HandleDefaultDrop(BunnyController bunnyController) {
            HandleDrop(bunnyController);
        }

        public override bool HandleDrop(BunnyController bunny) {
            OrderRequirementCheckResult checkResult = GameManager.OrdersController.CheckRequirementsOnSelectedOrder(bunny);
            if(checkResult.AreAllRequirementsMet) {
                bunny.BunnyMovementsController.MoveToPosition(boxOrderController.BunnyHolder.position);
                bunny.NotifyDropInBox();
                EnableBoxAvailability(false);
                // Reparenting waits for the next FixedUpdate, after the move toward the holder has
                // started.
                StartCoroutine(SetBunnyParent(bunny));
                // BoxOrderController listens here and stores this bunny as the one in the box.
                OnBunnyPutInBox(bunny);
                return true;
            }

            OnBunnyReject(checkResult); 
            // A second rejection within 0.3 s stops the earlier blink, so its delayed reset cannot
            // cut the new blink short.
            if(rejectBlinkCoroutine != null) {
                StopCoroutine(rejectBlinkCoroutine);
            }
            // Started by name, but the returned handle is kept and used to stop it.
            rejectBlinkCoroutine = StartCoroutine(nameof(DoRejectBlink));
            return false;
        }

        public override bool IsAvailableForBunnyDrop() {
            return isAvailable;
        }

        private IEnumerator SetBunnyParent(BunnyController bunny) {
            yield return new WaitForFixedUpdate();
            bunny.BunnyRootTransform.SetParent(boxOrderController.BunnyHolder);
            bunny.BunnyAnimationController.HandleBunnyFlip(false);
        }

        private IEnumerator DoRejectBlink() {
            ResetBlinkingTime(InitialRejectBlinkTime); 
            backgroundSpriteRenderer.material.SetFloat(IsRejectBlinking, 1);
            foregroundSpriteRenderer.material.SetFloat(IsRejectBlinking, 1);
            yield return new WaitForSeconds(0.3f);
            // After 0.3 s both reject flags are cleared.
            backgroundSpriteRenderer.material.SetFloat(IsRejectBlinking,0);
            foregroundSpriteRenderer.material.SetFloat(IsRejectBlinking,0);
        }

        private void HandleMouseDragOverStart() {
            ResetBlinkingTime(InitialHoverBlinkTime);
            backgroundSpriteRenderer.material.SetFloat(IsHoverBlinking, 1);
            foregroundSpriteRenderer.material.SetFloat(IsHoverBlinking, 1);
        }
        
        private void HandleMouseDragOverEnd() {
            backgroundSpriteRenderer.material.SetFloat(IsHoverBlinking, 0);
            foregroundSpriteRenderer.material.SetFloat(IsHoverBlinking, 0);
        }
        
        /// <summary>
        /// Accessing .material gives each renderer its own material instance, so these writes don't
        /// reach other renderers using the same material.
        /// </summary>
        private void ResetBlinkingTime(int id) {
            backgroundSpriteRenderer.material.SetFloat(id, Time.time);
            foregroundSpriteRenderer.material.SetFloat(id, Time.time);
        }

        private void OnDestroy() {
            OnMouseDragOverStart -= HandleMouseDragOverStart;
            OnMouseDragOverEnd -= HandleMouseDragOverEnd;
        }
    }
}
