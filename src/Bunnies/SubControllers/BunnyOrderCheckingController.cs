/*
 * Hooks this bunny into order checking. While the orders view is showing bunnies, hovering this
 * bunny checks it against the current order's requirements, and leaving it resets them.
 * Subscriptions to the orders controller are made in the constructor, and only once GameManager is
 * initialized. While a drag of any bunny is under way, the hover check is detached and then
 * reattached on the drop. Shipping the order or leaving the view removes the check.
 */
using System;
using Inputs.MouseInteractions;
using Managers;
using Orders;
using Orders.Requirements;

namespace Bunnies.SubControllers {
    public class BunnyOrderCheckingController : BunnySubController {
        /// <summary>
        /// A closure over the order being viewed, kept so that the same delegate can later be
        /// removed from the hover event.
        /// </summary>
        private Action<bool> hoveringStateChangeAction;

        public BunnyOrderCheckingController(BunnyController bunnyController) : base(bunnyController) {
            // If GameManager is not ready at construction, this bunny never takes part in order
            // checks.
            if (GameManager.IsInitialized) {
                GameManager.OrdersController.OnShiftToBunniesView += HandleOrderShiftToBunniesView;
                GameManager.OrdersController.OnOrderShip += HandleOrderShip;
                GameManager.OrdersController.OnShiftBackFromBunniesView += Reset;

                // Putting a bunny in the box stops listening for drags, and starting to drag a
                // bunny out of the box resumes it.
                GameManager.OrdersController.OnBunnyPutInBox += RemoveMouseEvents;
                GameManager.OrdersController.OnBunnyInBoxDragStart += AddMouseEvents;
            }
        }

        private void HandleOrderShiftToBunniesView(Order order) {
            this.AddMouseEvents();

            // Hovering runs the check for this order, and un-hovering resets that order's
            // requirements.
            this.hoveringStateChangeAction = new Action<bool>(isHovering => {
                if (isHovering) {
                    this.CheckRequirements(order);
                } else {
                    OrderRequirementsChecker.ResetOrderRequirements(order);
                }
            });

            this.bunnyController.BunnyMouseInteractionController.OnHoveringStateChange += this.hoveringStateChangeAction;
        }

        private void HandleOrderShip(Order order) {
            this.Reset();
        }

        private void Reset() {
            this.RemoveMouseEvents();
            if (this.hoveringStateChangeAction != null) {
                this.bunnyController.BunnyMouseInteractionController.OnHoveringStateChange -= this.hoveringStateChangeAction;
                this.hoveringStateChangeAction = null;
            }
        }

        private void AddMouseEvents() {
            // These are static manager events, so they fire for a drag of any bunny, not just this
            // one.
            MouseInteractionsManager.OnBunnyDragStart += HandleBunnyDragStart;
            MouseInteractionsManager.OnBunnyDrop += HandleBunnyDrop;
        }

        private void RemoveMouseEvents() {
            MouseInteractionsManager.OnBunnyDragStart -= HandleBunnyDragStart;
            MouseInteractionsManager.OnBunnyDrop -= HandleBunnyDrop;
        }

        /// <summary>
        /// Detaching the check during a drag stops bunnies passing under the dragged one from
        /// triggering checks. HandleBunnyDrop puts it back.
        /// </summary>
        private void HandleBunnyDragStart(BunnyController draggedBunnyController) {
            if (this.hoveringStateChangeAction != null) {
                this.bunnyController.BunnyMouseInteractionController.OnHoveringStateChange -= this.hoveringStateChangeAction;
            }
        }

        private void HandleBunnyDrop(BunnyController draggedBunnyController) {
            if (this.hoveringStateChangeAction != null) {
                this.bunnyController.BunnyMouseInteractionController.OnHoveringStateChange += this.hoveringStateChangeAction;
            }
        }

        private void CheckRequirements(Order order) {
            OrderRequirementsChecker.HandleBunnyHoverCheck(this.bunnyController, order);
        }

        /// <summary>
        /// The static mouse events are detached unconditionally, because AddMouseEvents may have
        /// attached them in several ways.
        /// </summary>
        protected override void OnBunnyDestruction() {
            if (this.bunnyController != null && this.bunnyController.BunnyMouseInteractionController != null) {
                if (this.hoveringStateChangeAction != null) {
                    this.bunnyController.BunnyMouseInteractionController.OnHoveringStateChange -= this.hoveringStateChangeAction;
                }
            }

            if (GameManager.OrdersController != null) {
                GameManager.OrdersController.OnShiftToBunniesView -= HandleOrderShiftToBunniesView;
                GameManager.OrdersController.OnOrderShip -= HandleOrderShip;
                GameManager.OrdersController.OnShiftBackFromBunniesView -= Reset;

                GameManager.OrdersController.OnBunnyPutInBox -= RemoveMouseEvents;
                GameManager.OrdersController.OnBunnyInBoxDragStart -= AddMouseEvents;
            }

            MouseInteractionsManager.OnBunnyDragStart -= HandleBunnyDragStart;
            MouseInteractionsManager.OnBunnyDrop -= HandleBunnyDrop;
        }
    }
}
