/*
 * Runs the scripted dialogue shown while the player fills the first order. The dialogue drives the
 * steps: its "deliverBunny", "collectReward" and "outro" events each start a phase. The delivery
 * phase opens input and moves guidance arrows as the player drags bunnies, then reports
 * "bunnyDelivered" back to the dialogue when an order ships. The reward phase brings the reward
 * popup above the input block and reports "rewardCollected". The outro restores bunnies, input,
 * locations and the back button, then raises OnOver. Each phase removes the handlers it added.
 */
using UnityEngine;
using Managers;
using Dialogues;
using Bunnies;
using Cages;
using Orders;
using Locations;
using Inputs.MouseInteractions;
using Orders.Requirements;

namespace Instructors
{
    public class OphelineInOrderInstructor : AbstractInstructor
    {
        /// <summary>
        /// Read only in the outro, where the bunnies of two of its cages get their bodily functions
        /// back.
        /// </summary>
        private CagesList cagesList;
        /// <summary>
        /// The order a dragged bunny is checked against to decide whether to point at the box.
        /// </summary>
        private Order tutorialOrder;

        /// <summary>
        /// Must run before any dialogue event arrives, because both fields are read by later steps.
        /// </summary>
        public void Init(CagesList cagesList, Order tutorialOrder)
        {
            this.cagesList = cagesList;
            this.tutorialOrder = tutorialOrder;

            GameManager.UIController.OrdersCanvasController.OrderPrecisionsController.ConfirmButtonArrowOwner.HideArrow();

            // Subscribed before StartDialogue so that events raised once the dialogue runs are
            // already routed here.
            DialogueManager.OnDialogueEvent += HandleDialogueEvent;
            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts(true);
            DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue7-OphelineDuringOrder"]);
            // The box is set back to its other width in the reward step.
            GameManager.UIController.DialogueUIController.DialogueBoxController.ChangeWidthForBox(true);
        }

        /// <summary>
        /// Event names other than these three are ignored.
        /// </summary>
        private void HandleDialogueEvent(string eventName)
        {
            if (eventName == "deliverBunny")
            {
                HandleWaitForBunnyDelivery();
            }
            else if (eventName == "collectReward")
            {
                HandleWaitForRewardCollection();
            }
            else if (eventName == "outro")
            {
                HandleDialogueEnd();
            }
        }

        private void HandleWaitForBunnyDelivery()
        {
            // Raycasts are unblocked here so the player can drag bunnies; the reward popup is kept
            // behind the block until the reward step.
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts(true);
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.DisplayInFrontOfRaycastBlock(false);

            MouseInteractionsManager.OnBunnyDragStart += HandleBunnyDragStart;
            MouseInteractionsManager.OnBunnyDrop += HandleBunnyDrop;

            GameManager.BoxOrderController.ButtonTutorialArrowOwner.ShowArrow();
            GameManager.UIController.OrdersCanvasController.BunniesOrderOverlayController.ChecklistController.ShowArrow();

            GameManager.OrdersController.OnOrderShip += HandleBunnyDelivery;
        }

        /// <summary>
        /// The arrow moves from the checklist to the box only for a bunny that meets every
        /// requirement of tutorialOrder; for any other bunny nothing changes.
        /// </summary>
        private void HandleBunnyDragStart(BunnyController bunnyController)
        {
            if (OrderRequirementsChecker.CheckRequirementsOn(bunnyController, tutorialOrder).AreAllRequirementsMet)
            {
                GameManager.BoxOrderController.ShowArrow();
                GameManager.UIController.OrdersCanvasController.BunniesOrderOverlayController.ChecklistController.HideArrow();
            }
        }

        /// <summary>
        /// Any drop hides the box arrow. The checklist arrow comes back only when the box is still
        /// empty, so a correct bunny left in the box leaves just the button arrow shown.
        /// </summary>
        private void HandleBunnyDrop(BunnyController bunnyController)
        {
            GameManager.BoxOrderController.HideArrow();
            if (!GameManager.BoxOrderController.IsThereBunnyInBox)
            {
                GameManager.UIController.OrdersCanvasController.BunniesOrderOverlayController.ChecklistController.ShowArrow();
            }
        }

        /// <summary>
        /// Runs on the first ship of any order, because the order argument is not compared with
        /// tutorialOrder.
        /// </summary>
        private void HandleBunnyDelivery(Order order)
        {
            MouseInteractionsManager.OnBunnyDragStart -= HandleBunnyDragStart;
            MouseInteractionsManager.OnBunnyDrop -= HandleBunnyDrop;
            GameManager.OrdersController.OnOrderShip -= HandleBunnyDelivery;

            GameManager.BoxOrderController.HideArrow();
            GameManager.BoxOrderController.ButtonTutorialArrowOwner.HideArrow();
            // Input is blocked again before the dialogue resumes, so the player cannot act while
            // it continues.
            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts(true);

            DialogueManager.NotifyEvent("bunnyDelivered");
        }

        /// <summary>
        /// The collect click only clears its arrow. Only the later OnRewardCollected moves the
        /// dialogue on.
        /// </summary>
        private void HandleWaitForRewardCollection()
        {
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.DisplayInFrontOfRaycastBlock(true);
            GameManager.UIController.DialogueUIController.DialogueBoxController.ChangeWidthForBox(false);
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.CollectButtonArrowOwner.ShowArrow();

            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.OnRewardCollect += HandleRewardCollectClick;
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.OnRewardCollected += HandleRewardCollection;
        }

        private void HandleRewardCollectClick()
        {
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.OnRewardCollect -= HandleRewardCollectClick;
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.CollectButtonArrowOwner.HideArrow();
        }

        private void HandleRewardCollection()
        {
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.OnRewardCollected -= HandleRewardCollection;

            DialogueManager.NotifyEvent("rewardCollected");
        }

        /// <summary>
        /// Bunnies in the top-left and top-center cages get their bodily functions back.
        /// NotifyInstructorOver comes last, so subscribers run with input, locations and the back
        /// button already restored.
        /// </summary>
        private void HandleDialogueEnd()
        {
            foreach (var bunny in cagesList.TopLeftCage.GetComponent<CageController>().BunniesList)
            {
                bunny.EnableBodilyFunctions(true);
            }
            foreach (var bunny in cagesList.TopCenterCage.GetComponent<CageController>().BunniesList)
            {
                bunny.EnableBodilyFunctions(true);
            }

            DialogueManager.EndDialogue();
            DialogueManager.OnDialogueEvent -= HandleDialogueEvent;

            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts(true);
            LocationsManager.EnableLocations();
            GameManager.UIController.BackButtonIconController.ForceBackButtonToStayDisabled(false);

            NotifyInstructorOver();
        }
    }
}
