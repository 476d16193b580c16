/*
 * Walks the player through the first order. Init lists one order, blocks input and starts the
 * dialogue. "clickOnOrder" releases input and waits for a click on the order's note, and that
 * click sends "orderClicked" back and blocks input again. "outro" removes the handlers, points at
 * the confirm button and ends the instructor.
 */
using Dialogues;
using Locations;
using Managers;
using Orders;
using UnityEngine;

namespace Instructors
{
    public class OphelineOrderInstructor : AbstractInstructor
    {
        public Order FirstOrder { get; private set; }
        
        private InteractiveOrderNoteController demoOrderNote;
        
        /// <summary>
        /// OnOrderCreate is hooked before AddOrder, so a note created for the new order is stored
        /// in demoOrderNote. The Orders arrow shown by the previous step is hidden, and the back
        /// button is held disabled.
        /// </summary>
        public void Init()
        {
            LocationsManager.DisableLocationsExcept(Location.Orders);
            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Orders].HideArrow();
            GameManager.UIController.OrdersCanvasController.OnOrderCreate += HandleOrderCreate;
            FirstOrder = AssetsManager.Orders["DemoOrder1"];
            GameManager.OrdersController.AddOrder(FirstOrder);

            // Listen for dialogue events, and start first dialogue
            DialogueManager.OnDialogueEvent += HandleDialogueEvent;
            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
            GameManager.UIController.BackButtonIconController.ForceBackButtonToStayDisabled(true);
            DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue6-OphelineOnOrdersScreen"]);
        }
        
        /// <summary>
        /// Keeps only the most recently created note.
        /// </summary>
        private void HandleOrderCreate(InteractiveOrderNoteController note)
        {
            demoOrderNote = note;
        }
        
        private void HandleDialogueEvent(string eventName)
        {
            switch (eventName)
            {
                case "clickOnOrder":
                    HandleWaitForClickOnOrder();
                    break;
                case "outro":
                    HandleDialogueEnd();
                    break;
            }
        }
        
        /// <summary>
        /// demoOrderNote must already be set at this point, since it is dereferenced.
        /// </summary>
        private void HandleWaitForClickOnOrder()
        {
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();
            demoOrderNote.OnClick += HandleClickOnOrder;
            demoOrderNote.ShowArrow();
        }
        
        /// <summary>
        /// The clicked order is not inspected; any click on this note advances the dialogue.
        /// </summary>
        private void HandleClickOnOrder(Order order)
        {
            DialogueManager.NotifyEvent("orderClicked");
            demoOrderNote.HideArrow();
            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
        }

        private void HandleDialogueEnd()
        {
            demoOrderNote.OnClick -= HandleClickOnOrder;
            GameManager.UIController.OrdersCanvasController.OnOrderCreate -= HandleOrderCreate;
            DialogueManager.EndDialogue();
            GameManager.UIController.OrdersCanvasController.OrderPrecisionsController.ConfirmButtonArrowOwner.ShowArrow();
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();
            DialogueManager.OnDialogueEvent -= HandleDialogueEvent;
            NotifyInstructorOver();
        }
    }
}
