/*
 * Shows the detail screen for one chosen order and reports when the player confirms it. It listens
 * to the orders canvas. Selecting an order plays the transition sound, fills the note and the
 * checklist, and triggers the entering animation, while going back from the select screen triggers
 * exiting. Pressing confirm triggers exiting and raises OnConfirmSelection with the order the note
 * holds; the orders canvas and OrdersController both subscribe to that event.
 */
using Managers;
using Orders.Checklist;
using System;
using UI.Button;
using UI.TutorialArrow;
using UnityEngine;

namespace Orders
{
    public class OrderPrecisionsController : MonoBehaviour
    {
        private static readonly int Entering = Animator.StringToHash("entering");
        private static readonly int Exiting = Animator.StringToHash("exiting");

        [SerializeField] private OrderNoteController orderNoteController;
        [SerializeField] private Animator animator;
        [SerializeField] private ChecklistController checklistController;
        [SerializeField] private AudioSource transitionAudioSource;

        [SerializeField] private ButtonController confirmButton;

        [SerializeField] private SimpleTutorialArrowOwner confirmButtonArrowOwner;

        public SimpleTutorialArrowOwner ConfirmButtonArrowOwner => confirmButtonArrowOwner;

        public event Action<Order> OnConfirmSelection = (_) => { };

        private void Awake()
        {
            // GameManager.UIController and its orders canvas must already exist when this Awake
            // runs, or these subscriptions fail.
            GameManager.UIController.OrdersCanvasController.OnOrderSelect += Display;

            GameManager.UIController.OrdersCanvasController.OnBackFromSelectScreen += Hide;

            confirmButton.OnClick += HandleButtonPress;
        }

        private void Display(Order order)
        {
            transitionAudioSource.Play();
            
            orderNoteController.SetOrder(order);
            checklistController.SetChecklistPoints(order, false);
            animator.SetTrigger(Entering);
        }


        private void HandleButtonPress()
        {
            animator.SetTrigger(Exiting);
            // The order is read back from the note controller, so it is the order last passed to
            // Display.
            OnConfirmSelection(orderNoteController.Order);
        }

        public void Hide()
        {
            animator.SetTrigger(Exiting);
        }

        private void OnDestroy()
        {
            if (GameManager.UIController != null && GameManager.UIController.OrdersCanvasController != null)
            {
                GameManager.UIController.OrdersCanvasController.OnOrderSelect -= Display;
            }

            if (confirmButton != null)
            {
                confirmButton.OnClick -= HandleButtonPress;
            }
        }
    }
}
