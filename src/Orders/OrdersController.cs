/*
 * Coordinates the order flow as a plain object that is wired to other managers through events.
 * Entering the orders location opens the board and leaving it closes it, while AddOrder and
 * RemoveOrder only relay the order to listeners such as the board. Confirming an order on the
 * detail screen stores it as the selected order and switches to the bunnies view, where dragging
 * or dropping a bunny updates the requirement checklist. When the box confirms a bunny that meets
 * every requirement, the order ships; collecting the reward then pays it out, clears the selection
 * and moves to the bunnies location. Each stage adds the handlers the next stage needs and removes
 * them when it ends.
 */
using Bunnies;
using Inputs.MouseInteractions;
using Locations;
using Managers;
using Orders.Requirements;
using Orders.Reward;
using System;
using UI.TutorialArrow;
using UnityEngine;

namespace Orders
{
    public class OrdersController
    {
        private bool isOrdersOpen;

        private Order selectedOrder;

        public event Action OnOrdersOpen = () => { };
        public event Action OnOrdersClose = () => { };

        public event Action<Order> OnOrderAdd = (_) => { };
        public event Action<Order> OnOrderRemoval = (_) => { };

        public event Action<Order> OnShiftToBunniesView = (_) => { };
        public event Action OnShiftBackFromBunniesView = () => { };

        public event Action OnBunnyPutInBox = () => { };

        public event Action OnBunnyInBoxDragStart = () => { };

        public event Action<Order> OnOrderShip = (_) => { };

        /// <summary>
        /// Subscribes during construction, so GameManager's box order controller, UI controller and
        /// orders canvas must already exist; HandleManagerDestruction undoes all of it.
        /// </summary>
        public OrdersController()
        {
            isOrdersOpen = false;

            GameManager.BoxOrderController.OnOrderConfirm += HandleOrderConfirm;
            GameManager.UIController.OrdersCanvasController.OrderPrecisionsController.OnConfirmSelection += HandleConfirmOnOrderPrecisions;

            GameManager.OnManagerDestroy += HandleManagerDestruction;

            LocationsManager.OnLocationChange += HandleLocationChange;
        }

        /// <summary>
        /// Entering raises OnOrdersOpen every time, while leaving closes the board only if it is
        /// open, so OnOrdersClose is not raised twice in a row.
        /// </summary>
        private void HandleLocationChange(Location location)
        {
            if (location == Location.Orders)
            {
                OpenOrders();
            }
            else if (isOrdersOpen)
            {
                CloseOrders();
            }
        }
        
        /// <summary>
        /// Starts the bunnies-view stage: the back button leads to the board, and the drag and drop
        /// handlers feed the checklist until the order ships or the player goes back.
        /// </summary>
        private void HandleConfirmOnOrderPrecisions(Order order)
        {
            selectedOrder = order;

            GameManager.UIController.BackButtonIconController.OnBackClick += HandleBackFromBunniesView;

            OnShiftToBunniesView(order);

            MouseInteractionsManager.OnBunnyDragStart += HandleBunnyDragStartDuringOrder;
            GameManager.BoxOrderController.OnBunnyPutInBox += HandleBunnyDropInBox;
        }

        private void HandleBunnyDropInBox(BunnyController bunnyController)
        {
            OrderRequirementsChecker.HandleBunnyHoverCheck(bunnyController, selectedOrder);
            OnBunnyPutInBox();
            // Armed once per drop, and HandleBunnyInBoxDragStart removes itself, so dragging a
            // bunny out of the box is reported once.
            GameManager.BoxOrderController.OnBunnyInBoxDragStart += HandleBunnyInBoxDragStart;
        }

        private void HandleBunnyDragStartDuringOrder(BunnyController bunnyController)
        {
            // While a bunny sits in the box the checklist keeps that bunny's results, so dragging
            // another bunny does not overwrite them.
            if (!GameManager.BoxOrderController.IsThereBunnyInBox)
            {
                OrderRequirementsChecker.HandleBunnyHoverCheck(bunnyController, selectedOrder);
            }
        }

        private void HandleBunnyInBoxDragStart()
        {
            GameManager.BoxOrderController.OnBunnyInBoxDragStart -= HandleBunnyInBoxDragStart;
            OnBunnyInBoxDragStart();
        }

        private void OpenOrders()
        {
            isOrdersOpen = true;
            OnOrdersOpen();
        }

        private void CloseOrders()
        {
            isOrdersOpen = false;
            OnOrdersClose();
        }

        public void AddOrder(Order order)
        {
            OnOrderAdd(order);
        }

        public void RemoveOrder(Order order)
        {
            OnOrderRemoval(order);
        }

        /// <summary>
        /// Returns null when no order is selected, for example before any confirmation or after the
        /// reward has been collected.
        /// </summary>
        public OrderRequirementCheckResult CheckRequirementsOnSelectedOrder(BunnyController bunnyController)
        {
            return selectedOrder == null ? null : OrderRequirementsChecker.CheckRequirementsOn(bunnyController, selectedOrder);
        }

        /// <summary>
        /// A bunny that fails any requirement leaves everything in place, so the player can keep
        /// trying. On success, the stage handlers are removed before OnOrderShip, whose listeners
        /// remove the note and show the reward popup.
        /// </summary>
        private void HandleOrderConfirm(BunnyController bunnyController)
        {
            if (CheckRequirementsOnSelectedOrder(bunnyController).AreAllRequirementsMet)
            {
                bunnyController.NotifyFallInBox();

                MouseInteractionsManager.OnBunnyDragStart -= HandleBunnyDragStartDuringOrder;
                GameManager.BoxOrderController.OnBunnyInBoxDragStart -= HandleBunnyInBoxDragStart;
                GameManager.BoxOrderController.OnBunnyPutInBox -= HandleBunnyDropInBox;
                GameManager.UIController.BackButtonIconController.OnBackClick -= HandleBackFromBunniesView;

                OnOrderShip(selectedOrder);

                // The payout waits for the popup's collection event instead of happening when the
                // order ships.
                GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.OnRewardCollected += HandleRewardCollected;
            }
        }
        
        /// <summary>
        /// Removes itself first, so one collection pays one order. A money reward adds its quantity
        /// to the balance; otherwise the quantity goes to the inventory, so isMoney false with
        /// quantity 3 gives three of the item.
        /// </summary>
        private void HandleRewardCollected()
        {
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.OnRewardCollected -= HandleRewardCollected;

            if (selectedOrder.OrderReward.isMoney)
            {
                Inventory.InventoryManager.AddMoneyToBalance(selectedOrder.OrderReward.quantity);
            }
            else
            {
                Inventory.InventoryManager.AddInventoryItem(selectedOrder.OrderReward.inventoryItem, selectedOrder.OrderReward.quantity);
            }

            // Cleared only after the payout, because the reward is read from the selected order.
            selectedOrder = null;

            LocationsManager.EnableLocations();
            LocationsManager.ChangeCurrentLocation(Location.Bunnies);
        }

        /// <summary>
        /// Reopens the board without a location change, so isOrdersOpen becomes true again and
        /// navigation is unlocked.
        /// </summary>
        private void HandleBackFromBunniesView()
        {
            GameManager.UIController.BackButtonIconController.OnBackClick -= HandleBackFromBunniesView;
            OpenOrders();

            OnShiftBackFromBunniesView();
            MouseInteractionsManager.OnBunnyDragStart -= HandleBunnyDragStartDuringOrder;
            GameManager.BoxOrderController.OnBunnyInBoxDragStart -= HandleBunnyInBoxDragStart;
            GameManager.BoxOrderController.OnBunnyPutInBox -= HandleBunnyDropInBox;
            LocationsManager.EnableLocations();
        }

        /// <summary>
        /// Runs when GameManager is destroyed and checks each manager for null, since some of them
        /// may already be gone.
        /// </summary>
        private void HandleManagerDestruction()
        {
            if (GameManager.UIController != null)
            {
                if (GameManager.UIController.BackButtonIconController != null)
                {
                    GameManager.UIController.BackButtonIconController.OnBackClick -= HandleBackFromBunniesView;
                }

                if (GameManager.UIController.OrdersCanvasController != null)
                {
                    GameManager.UIController.OrdersCanvasController.OrderPrecisionsController.OnConfirmSelection -= HandleConfirmOnOrderPrecisions;
                    GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.OnRewardCollected -= HandleRewardCollected;
                }
            }

            if (GameManager.BoxOrderController != null)
            {
                GameManager.BoxOrderController.OnOrderConfirm -= HandleOrderConfirm;
                GameManager.BoxOrderController.OnBunnyPutInBox -= HandleBunnyDropInBox;
            }

            MouseInteractionsManager.OnBunnyDragStart -= HandleBunnyDragStartDuringOrder;
            
            GameManager.OnManagerDestroy -= HandleManagerDestruction;

            LocationsManager.OnLocationChange -= HandleLocationChange;
        }
    }
}
