/*
 * Lets the player pick a bunny up with the mouse and drop it onto whatever drop handler lies under
 * it. If no handler is there, or the handler refuses, the bunny goes to the last known default
 * target. A click starts the drag only while interaction is allowed. After that, Update moves the
 * bunny to the cursor every frame and tracks which handler it is over, and an outside call to
 * OnEndDrag finishes the drop. Interaction is turned off at birth, on falling into a box and while
 * the current cage is reproducing. The end of reproduction or ForceInteractionStateChange turns it
 * back on.
 */
using System;
using Bunnies.Visuals.BodyParts.Reacts;
using Cages;
using Inputs.MouseInteractions;
using Locations;
using Managers;
using Tools;
using UnityEngine;
using Input = UnityEngine.Input;

namespace Bunnies.SubControllers {
    public class BunnyMouseInteractionController : BunnySubController {
        /// <summary>
        /// Starts as the bunny's cage, but its reproduction events are only listened to once the
        /// bunny has been dropped into a cage.
        /// </summary>
        private CageController reproductionCageController;
        private bool isBeingDragged;
        /// <summary>
        /// Receives the bunny when a drop is not accepted. It is set to the bunny's cage at birth
        /// and replaced by any accepting handler that supplies its own. DoDefaultDrop requires it
        /// to be set.
        /// </summary>
        private IBunnyDropDefaulter lastBunnyDropDefaulter;
        private BunnyDropHandler hoveredBunnyDropHandler;
        /// <summary>
        /// Gates both starting a drag and raising hover-start. Hover-end is always raised.
        /// </summary>
        private bool canBeInteractedWith;

        public BunnyController BunnyController => bunnyController;
        /// <summary>
        /// The events start with empty delegates, so they can be invoked without a null check.
        /// </summary>
        public event Action<bool> OnHoveringStateChange = (a) => { };
        public event Action OnDragStart = () => { };
        public event Action OnDragEnd = () => { };

        public BunnyMouseInteractionController(BunnyController bunnyController) : base(bunnyController) {
            this.isBeingDragged = false;
            this.lastBunnyDropDefaulter = null;
            this.hoveredBunnyDropHandler = null;
            this.canBeInteractedWith = true;
        }

        public override void InitSubscribers() {
            this.bunnyController.BunnyMouseInteractionHandler.OnClick += HandleLeftClickDown;
            this.bunnyController.BunnyMouseInteractionHandler.OnEnter += HandleHoverStart;
            this.bunnyController.BunnyMouseInteractionHandler.OnExit += HandleHoverEnd;

            this.bunnyController.OnFallInBox += HandleFallInBox;

            this.reproductionCageController = this.bunnyController.CageController;
            this.bunnyController.OnDropInCage += HandleDropInCage;
            this.bunnyController.OnBirth += HandleBirth;
        }

        /// <summary>
        /// A newborn cannot be dragged until reproduction ends or interaction is forced back on.
        /// </summary>
        private void HandleBirth() {
            this.canBeInteractedWith = false;

            this.InitializeBunnyDropDefaulter(this.bunnyController.CageController);
        }

        public void ForceInteractionStateChange(bool toInteract) {
            this.canBeInteractedWith = toInteract;
        }

        private void HandleDropInCage(CageController cageController) {
            // Unity's object truth test: the handlers are only detached from a previous cage that
            // exists and has not been destroyed.
            if (this.reproductionCageController) {
                this.reproductionCageController.OnReproductionStart -= HandleReproductionStart;
                this.reproductionCageController.OnReproductionEnd -= HandleReproductionEnd;
            }

            this.reproductionCageController = cageController;
            this.reproductionCageController.OnReproductionStart += HandleReproductionStart;
            this.reproductionCageController.OnReproductionEnd += HandleReproductionEnd;
        }

        public void InitializeBunnyDropDefaulter(IBunnyDropDefaulter bunnyDropDefaulter) {
            this.lastBunnyDropDefaulter = bunnyDropDefaulter;
        }

        private void HandleReproductionStart() {
            this.canBeInteractedWith = false;
        }

        private void HandleReproductionEnd() {
            this.canBeInteractedWith = true;
        }

        public void Update() {
            if (this.isBeingDragged) {
                this.OnDrag();
            }
        }

        /// <summary>
        /// A click is ignored entirely while interaction is off.
        /// </summary>
        private void HandleLeftClickDown() {
            if (this.canBeInteractedWith) {
                this.OnBeginDrag();
            }
        }

        private void HandleFallInBox() {
            this.canBeInteractedWith = false;
        }

        private void OnBeginDrag() {
            this.isBeingDragged = true;

            // Clears hover state before the drag begins, so hover listeners don't stay in their
            // hovered state during the drag.
            this.HandleHoverEnd();

            // Only a bunny that is in a cage is removed from that cage's registry.
            if (this.BunnyController.CurrentBunnyLocation == BunnyLocationType.InCage) {
                this.BunnyController.CageController.UnsubscribeBunny(this.BunnyController);
            }

            // Moves the bunny out of its cage hierarchy for the duration of the drag.
            this.BunnyController.BunnyRootTransform.SetParent(GameManager.DraggedBunnyHolder);

            this.OnDragStart();
            MouseInteractionsManager.NotifyBeginBunnyDrag(this.BunnyController);
        }

        private void OnDrag() {
            Vector3 mousePosition = Input.mousePosition;
            // ScreenToWorldPoint uses z as the distance from the camera, so the cursor is
            // projected onto a plane 10 units in front of it.
            mousePosition.z = 10f;

            this.BunnyController.BunnyMovementsController.MoveToPosition(GameManager.MainCamera.ScreenToWorldPoint(mousePosition));

            // If the bunny moves onto a new handler, the old one gets a drag-over end and the new
            // one a start. If it moves off all handlers, the old one gets an end. Staying on the
            // same handler changes nothing.
            BunnyDropHandler currentBunnyDropHandler = this.RetrieveBunnyDropHandlerUnderBunny();
            if (currentBunnyDropHandler && currentBunnyDropHandler != this.hoveredBunnyDropHandler) {
                if (this.hoveredBunnyDropHandler) {
                    this.hoveredBunnyDropHandler.NotifyMouseDragOverEnd();
                }

                currentBunnyDropHandler.NotifyMouseDragOverStart();
                this.hoveredBunnyDropHandler = currentBunnyDropHandler;
            } else if (this.hoveredBunnyDropHandler && !currentBunnyDropHandler) {
                this.hoveredBunnyDropHandler.NotifyMouseDragOverEnd();
                this.hoveredBunnyDropHandler = null;
            }
        }

        /// <summary>
        /// Called from outside when the mouse releases the bunny. OnDragEnd is raised after every
        /// outcome.
        /// </summary>
        public void OnEndDrag() {
            this.isBeingDragged = false;

            if (this.hoveredBunnyDropHandler) {
                this.hoveredBunnyDropHandler.NotifyMouseDragOverEnd();

                // A refused drop falls back to the default drop.
                if (this.hoveredBunnyDropHandler.HandleDrop(this.BunnyController)) {
                    IBunnyDropDefaulter newBunnyDropDefaulter = this.hoveredBunnyDropHandler.GetBunnyDropDefaulter();
                    // A handler that accepts the bunny but supplies no defaulter leaves the
                    // previous defaulter in place.
                    if (newBunnyDropDefaulter != null) {
                        this.lastBunnyDropDefaulter = newBunnyDropDefaulter;
                    }

                    this.hoveredBunnyDropHandler = null;
                } else {
                    this.hoveredBunnyDropHandler = null;
                    this.DoDefaultDrop();
                }
            } else {
                this.DoDefaultDrop();
            }

            this.OnDragEnd();
        }

        public void DoDefaultDrop() {
            this.lastBunnyDropDefaulter.HandleDefaultDrop(this.BunnyController);
        }

        private void HandleHoverStart() {
            // Hover-start also requires the manager's global flag, so it can be suppressed for all
            // bunnies at once.
            if (MouseInteractionsManager.TriggersBunnyHovering && this.canBeInteractedWith) {
                this.OnHoveringStateChange(true);
            }
        }

        private void HandleHoverEnd() {
            this.OnHoveringStateChange(false);
        }

        private BunnyDropHandler RetrieveBunnyDropHandlerUnderBunny() {
            // The raycast is made at the bunny's own position, which follows the cursor during a
            // drag, and only against the drop-interaction layer.
            Collider2D collider2D = RaycastHelpers.HitColliderAtInGamePosition(this.BunnyController.BunnyMovementsController.BunnyPosition, RaycastHelpers.DropInteractLayerMask);
            if (collider2D) {
                BunnyDropHandler newBunnyDropHandler = collider2D.GetComponent<BunnyDropHandler>();

                // A handler that reports itself unavailable is treated as if nothing were there.
                if (!newBunnyDropHandler.IsAvailableForBunnyDrop()) {
                    return null;
                }

                return newBunnyDropHandler;
            }

            return null;
        }

        /// <summary>
        /// Detaches everything this controller attached. The bunny and its handler are checked for
        /// null because they may already be torn down.
        /// </summary>
        protected override void OnBunnyDestruction() {
            if (this.bunnyController != null) {
                this.bunnyController.OnFallInBox -= HandleFallInBox;
                this.bunnyController.OnDropInCage -= HandleDropInCage;
                this.bunnyController.OnBirth -= HandleBirth;

                if (this.bunnyController.BunnyMouseInteractionHandler != null) {
                    this.bunnyController.BunnyMouseInteractionHandler.OnClick -= HandleLeftClickDown;
                    this.bunnyController.BunnyMouseInteractionHandler.OnEnter -= HandleHoverStart;
                    this.bunnyController.BunnyMouseInteractionHandler.OnExit -= HandleHoverEnd;
                }
            }

            if (this.reproductionCageController != null) {
                this.reproductionCageController.OnReproductionStart -= HandleReproductionStart;
                this.reproductionCageController.OnReproductionEnd -= HandleReproductionEnd;
            }
        }
    }
}
