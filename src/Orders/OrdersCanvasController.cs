/*
 * Runs the orders board. It creates one note per order that OrdersController announces, removes
 * that note when the order is removed or shipped, and animates the board as orders open and close.
 * Clicking a bunny order's note raises OnOrderSelect, which opens the detail screen, hides the
 * board and locks navigation to the orders location. From there, the back button restores the
 * board and navigation and raises OnBackFromSelectScreen, while confirming only drops this
 * screen's temporary subscriptions. An optional opening dialogue starts whenever the board opens,
 * and it can end on close or when an order is selected.
 */
using Dialogues;
using Dialogues.Data;
using Managers;
using Orders.Reward;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Orders
{
    public class OrdersCanvasController : MonoBehaviour
    {
        private static readonly int Entering = Animator.StringToHash("entering");
        private static readonly int ForceEnter = Animator.StringToHash("forceEnter");
        private static readonly int ForceExit = Animator.StringToHash("forceExit");

        [SerializeField] private OrderPrecisionsController orderPrecisionsController;
        [SerializeField] private Transform ordersHolder;
        [SerializeField] private Animator animator;

        [SerializeField] private BunniesOrderOverlayController bunniesOrderOverlayController;
        [SerializeField] private OrderRewardPopupController orderRewardPopupController;

        public OrderPrecisionsController OrderPrecisionsController => orderPrecisionsController;
        public BunniesOrderOverlayController BunniesOrderOverlayController => bunniesOrderOverlayController;
        public OrderRewardPopupController OrderRewardPopupController => orderRewardPopupController;

        /// <summary>
        /// Maps each displayed order to its note object so that removal or shipping can destroy the
        /// right note.
        /// </summary>
        private Dictionary<Order, GameObject> orderNotesDictionary;
        /// <summary>
        /// Shared by all instances and null until SetNotePrefabReference runs, which has to happen
        /// before the first order is added.
        /// </summary>
        private static GameObject notePrefab;

        private Dialogue openingDialogue;
        /// <summary>
        /// When false, closing the board leaves a running opening dialogue alone; selecting an
        /// order still ends it.
        /// </summary>
        private bool stopsDialoguesOnClosing = true;

        public event Action<Order> OnOrderSelect = (_) => { };
        public event Action<InteractiveOrderNoteController> OnOrderCreate = (_) => { };

        public event Action OnBackFromSelectScreen = () => { };

        private void Awake()
        {
            openingDialogue = null;

            orderNotesDictionary = new Dictionary<Order, GameObject>();
            // Destroys whatever notes sit under the holder in the scene, so the holder's content
            // comes from HandleOrderAddition.
            foreach (Transform child in ordersHolder)
            {
                Destroy(child.gameObject);
            }

            GameManager.OrdersController.OnOrdersOpen += OpenOrders;
            GameManager.OrdersController.OnOrdersClose += CloseOrders;

            GameManager.OrdersController.OnOrderAdd += HandleOrderAddition;
            GameManager.OrdersController.OnOrderRemoval += HandleOrderDeletion;

            GameManager.OrdersController.OnOrderShip += HandleOrderDeletion;
        }

        public static void SetNotePrefabReference()
        {
            notePrefab = AssetsManager.Prefabs["OrderNote"];
        }

        public void EnableDialogueCancel(bool toEnable)
        {
            stopsDialoguesOnClosing = toEnable;
        }

        /// <summary>
        /// This parameterless overload fits the OnOrdersOpen event signature and takes the normal,
        /// unforced path.
        /// </summary>
        private void OpenOrders()
        {
            OpenOrders(false);
        }

        /// <summary>
        /// The forced path fires the forceEnter trigger and is used when returning from the detail
        /// screen after ForceExit; the normal path sets the entering float instead.
        /// </summary>
        private void OpenOrders(bool isForced)
        {
            if (isForced)
            {
                animator.SetTrigger(ForceEnter);
            }
            else
            {
                animator.SetFloat(Entering, 1f);
            }

            if (openingDialogue != null)
            {
                DialogueManager.StartDialogue(openingDialogue);
            }
        }

        public void SetOpeningDialogue(Dialogue dialogue)
        {
            openingDialogue = dialogue;
        }

        private void CloseOrders()
        {
            // The entering float is 1 while open and -1 while closed. The opening dialogue is
            // ended only if one is set and dialogue cancelling is enabled.
            animator.SetFloat(Entering, -1f);
            if (openingDialogue != null && stopsDialoguesOnClosing)
            {
                DialogueManager.EndDialogue();
            }
        }

        private void HandleOrderAddition(Order order)
        {
            GameObject orderNote = Instantiate(notePrefab, ordersHolder);
            InteractiveOrderNoteController orderNoteController = orderNote.GetComponent<InteractiveOrderNoteController>();

            orderNoteController.SetOrder(order);
            // Every order gets a note, but only bunny orders react to clicks; notes for other
            // orders are display only.
            if (order.IsBunnyOrder)
            {
                orderNoteController.OnClick += HandleClickOnOrder;
            }

            // Dictionary.Add throws if the same order is added twice.
            orderNotesDictionary.Add(order, orderNote);
            // Raised after the note holds its order, so listeners can read it from the controller.
            OnOrderCreate(orderNoteController);
        }

        private void HandleOrderDeletion(Order order)
        {
            // Orders that never got a note are ignored, so removal and shipping both tolerate
            // unknown orders.
            if (orderNotesDictionary.ContainsKey(order))
            {
                Destroy(orderNotesDictionary[order]);
                orderNotesDictionary.Remove(order);
            }
        }

        /// <summary>
        /// Ends any opening dialogue, tells listeners which order was picked, and then subscribes
        /// the back and confirm handlers for this visit.
        /// </summary>
        private void HandleClickOnOrder(Order order)
        {
            if (openingDialogue != null)
            {
                DialogueManager.EndDialogue();
            }
            OnOrderSelect(order);
            GameManager.UIController.BackButtonIconController.OnBackClick += HandleBackFromSelectionScreen;
            OrderPrecisionsController.OnConfirmSelection += HandleOrderConfirm;
            // Navigation stays restricted to the orders location until either the back handler
            // here or OrdersController enables locations again.
            Locations.LocationsManager.DisableLocationsExcept(Locations.Location.Orders);
            animator.SetTrigger(ForceExit);
        }

        private void HandleBackFromSelectionScreen()
        {
            GameManager.UIController.BackButtonIconController.OnBackClick -= HandleBackFromSelectionScreen;
            OpenOrders(true);
            Locations.LocationsManager.EnableLocations();
            OnBackFromSelectScreen();
        }

        /// <summary>
        /// Confirming only ends this screen's back and confirm handling; locations stay disabled,
        /// and OrdersController carries the flow on from the same confirm event.
        /// </summary>
        private void HandleOrderConfirm(Order order)
        {
            GameManager.UIController.BackButtonIconController.OnBackClick -= HandleBackFromSelectionScreen;
            OrderPrecisionsController.OnConfirmSelection -= HandleOrderConfirm;
        }

        private void OnDestroy()
        {
            if (GameManager.OrdersController != null)
            {
                GameManager.OrdersController.OnOrdersOpen -= OpenOrders;
                GameManager.OrdersController.OnOrdersClose -= CloseOrders;

                GameManager.OrdersController.OnOrderAdd -= HandleOrderAddition;
                GameManager.OrdersController.OnOrderRemoval -= HandleOrderDeletion;

                GameManager.OrdersController.OnOrderShip -= HandleOrderDeletion;
            }

            if (GameManager.UIController != null && GameManager.UIController.BackButtonIconController != null)
            {
                GameManager.UIController.BackButtonIconController.OnBackClick -= HandleBackFromSelectionScreen;
            }
        }
    }
}
