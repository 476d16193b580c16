/*
 * Drives an overlay animator from the orders controller's events. Entering the bunnies view sets
 * the "entering" float to 1 and fills the checklist from the order. Shipping the order or shifting
 * back sets the float to -1. Handlers are attached in Awake and detached in OnDestroy on the same
 * shared GameManager instance.
 */
using Orders.Checklist;
using UnityEngine;

namespace Orders
{
    public class BunniesOrderOverlayController : MonoBehaviour
    {
        [SerializeField]
        private ChecklistController checklistController;

        [SerializeField]
        private Animator animator;
        
        /// <summary>
        /// Hashed once so every SetFloat call reuses the same parameter id instead of hashing the
        /// string again.
        /// </summary>
        private static readonly int Entering = Animator.StringToHash("entering");

        public ChecklistController ChecklistController => checklistController;

        private void Awake()
        {
            Managers.GameManager.OrdersController.OnShiftToBunniesView += HandleShiftToBunniesView;
            Managers.GameManager.OrdersController.OnOrderShip += HandleOrderShip;
            Managers.GameManager.OrdersController.OnShiftBackFromBunniesView += HandleBoxDiscard;
        }

        private void HandleShiftToBunniesView(Order order)
        {
            animator.SetFloat(Entering, 1f);
            checklistController.SetChecklistPoints(order);
        }

        private void HandleOrderShip(Order order)
        {
            // Shipping ignores the order and plays the same exit as shifting back.
            HandleBoxDiscard();
        }
        
        private void HandleBoxDiscard()
        {
            animator.SetFloat(Entering, -1f);
        }

        private void OnDestroy()
        {
            if (Managers.GameManager.OrdersController != null)
            {
                Managers.GameManager.OrdersController.OnShiftToBunniesView -= HandleShiftToBunniesView;
                Managers.GameManager.OrdersController.OnOrderShip -= HandleOrderShip;
                Managers.GameManager.OrdersController.OnShiftBackFromBunniesView -= HandleBoxDiscard;       
            } 
        }
    }
}
