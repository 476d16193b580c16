/*
 * Runs the brushing step with Moko. After "brushBunny" the toolbox tab is pointed at, the first
 * brush stroke lights up the happiness gauge, and releasing the brush sends "brushReleased" to the
 * dialogue. Moko reaching euphoria, or the debug key, starts the after-brush dialogue, and "outro"
 * turns Moko's bodily functions back on and ends the instructor.
 */
using Bunnies;
using Cages;
using Dialogues;
using Inventory;
using Locations;
using Managers;
using UnityEngine;

namespace Instructors
{
    public class PaqueretteBrushTutorialInstructor : AbstractInstructor
    {
        private BunnyController moko;
        private CageController topCenterCageController;

        /// <summary>
        /// Hides the Bunnies arrow left by the shop step; unlike the other steps, input is not
        /// blocked here.
        /// </summary>
        public void Init(BunnyController moko, CagesList cagesList)
        {
            this.moko = moko;
            topCenterCageController = cagesList.TopCenterCage.GetComponent<CageController>();

            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Bunnies].HideArrow();
            LocationsManager.DisableLocationsExcept(Location.Bunnies);
            DialogueManager.OnDialogueEvent += HandleDialogueEvent;
            DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue3-PaqueretteBrush"]);
        }
        
        private void HandleDialogueEvent(string dialogueEvent)
        {
            switch (dialogueEvent)
            {
                case "brushBunny":
                    GameManager.UIController.TabButtonsGroupController.TabButtonControllersList[InventoryStoreType.Toolbox].ShowArrow();
                    GameManager.OnDebugKeyPress += HandleEuphoriaReached;
                    moko.BunnyHappinessController.OnEuphoriaReached += HandleEuphoriaReached;
                    // HandleFirstBrush removes itself after one call, so the gauge effect starts
                    // on the first stroke only.
                    moko.BunnyBrushingController.OnBrushedFor += HandleFirstBrush;
                    break;
                case "outro":
                    HandleDialogueEnd();
                    break;

            }
        }

        /// <summary>
        /// Shared by euphoria and the debug key. It removes all three brush-stage handlers so it
        /// runs once, whichever fires first, then blocks input for the dialogue.
        /// </summary>
        private void HandleEuphoriaReached()
        {
            GameManager.OnDebugKeyPress -= HandleEuphoriaReached;
            moko.BunnyHappinessController.OnEuphoriaReached -= HandleEuphoriaReached;
            moko.BunnyBrushingController.OnBrushedFor -= HandleFirstBrush;
            topCenterCageController.HappinessGaugeController.HideTutorialEffect();
            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
            GameManager.UIController.TabButtonsGroupController.TabButtonControllersList[InventoryStoreType.Toolbox].HideArrow();

            DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue3-PaqueretteAfterBrush"]);
        }
        
        /// <summary>
        /// timeBrushed is not used. Brush release is tracked only from this first stroke on.
        /// </summary>
        private void HandleFirstBrush(float timeBrushed)
        {
            topCenterCageController.HappinessGaugeController.ShowTutorialEffect();
            moko.BunnyBrushingController.OnBrushedFor -= HandleFirstBrush;
            Inputs.MouseInteractions.MouseInteractionsManager.OnItemDragEnd += HandleBrushDropped;
        }

        /// <summary>
        /// Removes itself before notifying the dialogue, so the dialogue is notified once.
        /// </summary>
        private void HandleBrushDropped()
        {
            Inputs.MouseInteractions.MouseInteractionsManager.OnItemDragEnd -= HandleBrushDropped;
            DialogueManager.NotifyEvent("brushReleased");
        }
        
        /// <summary>
        /// Turns Moko's bodily functions back on so its needs progress again after the tutorial.
        /// </summary>
        private void HandleDialogueEnd()
        {
            moko.EnableBodilyFunctions(true);

            DialogueManager.OnDialogueEvent -= HandleDialogueEvent;
            DialogueManager.EndDialogue();

            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();

            NotifyInstructorOver();
        }
    }
}
