/*
 * Runs the opening tutorial. Init empties and hides every cage except the top-center one and
 * starts the intro dialogue. Its events then spawn Moko, make it look scared during a yell, teach
 * feeding and cage cleaning, and finally enable the Shop location. The wait stages report back
 * with "finishedEating" or "finishedCleaning". Moko is null until "spawnBunny" arrives, and the
 * yell, feed and clean events dereference it, so that event must come first.
 */
using Bunnies;
using Bunnies.Visuals.BodyParts.Reacts;
using Cages;
using Dialogues;
using Inventory;
using Inventory.Food;
using Locations;
using Managers;
using UnityEngine;

namespace Instructors
{
    public class PaqueretteIntroTutorialInstructor : AbstractInstructor
    {
        public BunnyController Moko { get; private set; }

        private readonly CagesList cagesList;
        private readonly CageController topCenterCageController;

        /// <summary>
        /// The cage fields are readonly, so only this constructor sets them.
        /// </summary>
        public PaqueretteIntroTutorialInstructor(CagesList cagesList)
        {
            this.cagesList = cagesList;
            topCenterCageController = cagesList.TopCenterCage.GetComponent<CageController>();
        }

        public void Init()
        {
            LocationsManager.DisableLocationsExcept(Location.Bunnies);

            // Every cage loses its bunnies and is hidden, then the top-center cage alone is shown
            // again.
            foreach (GameObject cage in cagesList)
            {
                cage.GetComponent<CageController>().DestroyAllBunnies();
                cage.SetActive(false);
            }

            cagesList.TopCenterCage.SetActive(true);

            // Listen for dialogue events, and start first dialogue
            DialogueManager.OnDialogueEvent += HandleDialogueEvent;
            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
            DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue1-PaqueretteIntro"]);
        }

        private void HandleDialogueEvent(string dialogueEvent)
        {
            switch (dialogueEvent)
            {
                case "spawnBunny":
                    SpawnFirstBunny();
                    break;
                case "yellStart":
                    Moko.BunnyEmotionController.SetForcedEmotion(Emotion.Scared);
                    break;
                case "yellEnd":
                    // Passing null clears the emotion forced at "yellStart".
                    Moko.BunnyEmotionController.SetForcedEmotion(null);
                    break;
                case "feedBunny":
                    // Input stays released from here through cleaning, until "afterClean" blocks
                    // it again.
                    GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();

                    GameManager.UIController.TabButtonsGroupController.TabButtonControllersList[InventoryStoreType.Food].ShowArrow();
                    // Eating counts as finished on satiation or on the debug key; the first
                    // finished meal only shows the gauge effect.
                    GameManager.OnDebugKeyPress += HandleBunnyFinishedEating;
                    Moko.BunnyFeedingController.OnEatStop += HandleBunnyFinishedEatingSomething;
                    Moko.BunnyHungerController.OnSatiation += HandleBunnyFinishedEating;
                    break;
                case "cleanBunny":
                    // Forces Moko to defecate so the cage has something to clean; the cage-cleaned
                    // event or the debug key ends the stage.
                    Moko.BunnyDefecationController.ForceDefecation(5);
                    topCenterCageController.OnCageCleaned += HandleCageCleaned;
                    GameManager.OnDebugKeyPress += HandleCageCleaned;
                    break;
                case "afterClean":
                    GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
                    break;
                case "outro":
                    HandleFirstDialogueEnd();
                    break;
            }
        }

        /// <summary>
        /// Spawns Moko in the top-center cage with bodily functions off, its name taken from the
        /// dialogue variables, no excitement, happiness 0.7 and hunger 0.5. The cage is registered
        /// with its drop defaulter after the drop.
        /// </summary>
        private void SpawnFirstBunny()
        {
            Moko = topCenterCageController.InstantiateNewBunny();
            Moko.HandleBirth(AssetsManager.Genomes["MokoGenome"]);

            Moko.BunnyMouseInteractionController.ForceInteractionStateChange(true);

            Moko.SetAdulthood(true);

            Moko.EnableBodilyFunctions(false);
            Moko.SetName(AssetsManager.DialogueVariablesStringsDictionary["moko"]);

            topCenterCageController.DoBunnyDrop(Moko, false);

            Moko.BunnyMouseInteractionController.InitializeBunnyDropDefaulter(topCenterCageController);

            Moko.BunnyReproductionController.SetExcitement(0);
            Moko.BunnyHappinessController.SetHappiness(0.7f);
            Moko.BunnyHungerController.SetHunger(0.5f);
        }

        /// <summary>
        /// Removes itself, so the gauge effect is shown on the first finished meal only.
        /// </summary>
        private void HandleBunnyFinishedEatingSomething(FoodController food)
        {
            Moko.BunnyFeedingController.OnEatStop -= HandleBunnyFinishedEatingSomething;
            topCenterCageController.HungerGaugeController.ShowTutorialEffect();
        }

        /// <summary>
        /// Also removes the eat-stop handler in case satiation or the debug key arrives before any
        /// meal ends.
        /// </summary>
        private void HandleBunnyFinishedEating()
        {
            GameManager.OnDebugKeyPress -= HandleBunnyFinishedEating;
            Moko.BunnyFeedingController.OnEatStop -= HandleBunnyFinishedEatingSomething;
            Moko.BunnyHungerController.OnSatiation -= HandleBunnyFinishedEating;
            GameManager.UIController.TabButtonsGroupController.TabButtonControllersList[InventoryStoreType.Food].HideArrow();
            topCenterCageController.HungerGaugeController.HideTutorialEffect();
            DialogueManager.NotifyEvent("finishedEating");
        }

        private void HandleCageCleaned()
        {
            GameManager.OnDebugKeyPress -= HandleCageCleaned;
            topCenterCageController.OnCageCleaned -= HandleCageCleaned;
            DialogueManager.NotifyEvent("finishedCleaning");
        }

        /// <summary>
        /// Ends the intro: input is released, the Shop location icon is enabled with an arrow, and
        /// the instructor reports that it is over.
        /// </summary>
        private void HandleFirstDialogueEnd()
        {
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();
            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Shop].Enable(true);
            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Shop].ShowArrow();
            DialogueManager.EndDialogue();
            DialogueManager.OnDialogueEvent -= HandleDialogueEvent;
            NotifyInstructorOver();
        }
    }
}
