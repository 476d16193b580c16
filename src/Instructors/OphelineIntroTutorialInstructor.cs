/*
 * Scripts the tutorial where the player picks one of three new bunnies as a starter and breeds it
 * with Moko, driven by string events that DialogueManager raises. Init prepares the scene and
 * starts the dialogue. "pickBunny" spawns the candidates in the bottom cages and waits for one of
 * them to be dropped in the top-left cage, which records chosenStarter and starts the next
 * dialogue. "reproduceBunnies" waits for the pair to breed in a top cage and reports back with
 * "bunniesReproduced", and "outro" tears everything down. Each stage removes its own handlers, and
 * the events must arrive in this order because later stages read chosenStarter.
 */
using Bunnies;
using Cages;
using Dialogues;
using Locations;
using Managers;
using System;
using System.Collections;
using UnityEngine;

namespace Instructors
{
    public class OphelineIntroTutorialInstructor : AbstractInstructor
    {
        /// <summary>
        /// Holds the cage GameObjects used to show and hide cages; Init caches the CageController
        /// fields below from the same objects.
        /// </summary>
        private CagesList cagesList;
        private CageController topLeftCage;
        private CageController topCenterCage;
        private CageController bottomLeftCage;
        private CageController bottomCenterCage;
        private CageController bottomRightCage;

        private BunnyController moko;

        private BunnyController leftBunny;
        private BunnyController centerBunny;
        private BunnyController rightBunny;

        /// <summary>
        /// Set only when a bunny is dropped in the top-left cage; the reproduction stage
        /// dereferences it, so it is null until then.
        /// </summary>
        private BunnyController chosenStarter;

        /// <summary>
        /// The pickup lambdas are kept in fields because unsubscribing needs the same delegate
        /// instances; a new lambda passed to -= would not match, and the handler would stay
        /// attached.
        /// </summary>
        private Action leftBunnyPickHandler;
        private Action centerBunnyPickHandler;
        private Action rightBunnyPickHandler;

        /// <summary>
        /// Caches the cage controllers, leaves only the Bunnies location enabled, and subscribes to
        /// dialogue events before starting the dialogue so events raised from the start are heard.
        /// Raycasts stay blocked until the dialogue asks the player to act.
        /// </summary>
        public void Init(CagesList cagesList, BunnyController moko)
        {
            this.moko = moko;
            this.cagesList = cagesList;
            topLeftCage = cagesList.TopLeftCage.GetComponent<CageController>();
            topCenterCage = cagesList.TopCenterCage.GetComponent<CageController>();
            bottomLeftCage = cagesList.BottomLeftCage.GetComponent<CageController>();
            bottomCenterCage = cagesList.BottomCenterCage.GetComponent<CageController>();
            bottomRightCage = cagesList.BottomRightCage.GetComponent<CageController>();

            LocationsManager.DisableLocationsExcept(Location.Bunnies);

            DialogueManager.OnDialogueEvent += HandleDialogueEvent;

            // Put a barrier to prevent the player from interacting with the cages and toolbox at the start of the dialogue
            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();

            // Prevent Moko from having his feeling progress
            moko.EnableBodilyFunctions(false);

            // and Go !
            DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue4-OphelineIntro"]);
        }

        /// <summary>
        /// Event names not listed here fall through with no effect.
        /// </summary>
        private void HandleDialogueEvent(string dialogueEvent)
        {
            switch (dialogueEvent)
            {
                case "pickBunny":
                    HandlePrepareBunnyPick();
                    break;
                case "reproduceBunnies":
                    HandleWaitForBunnyReproduction();
                    break;
                case "outro":
                    HandleDialogueEnd();
                    break;
            }
        }

        /// <summary>
        /// Opens input and hides the speaker headshot. It locks Moko and the top-center cage so
        /// only the candidates can move, then shows the three bottom cages, each with a steel
        /// border, item drops disabled and its own background.
        /// </summary>
        private void HandlePrepareBunnyPick()
        {
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();
            GameManager.UIController.DialogueUIController.PutHeadshotAway(true);

            moko.BunnyMouseInteractionController.ForceInteractionStateChange(false);
            // With bunny drops disabled here, a candidate cannot be placed in Moko's top-center
            // cage.
            topCenterCage.SetBunnyDropAvailability(false);

            cagesList.TopLeftCage.SetActive(true);

            var steelCageBorder = AssetsManager.CageBorders["SteelCageBorder"];

            cagesList.BottomLeftCage.SetActive(true);
            bottomLeftCage.ChangeCageBorder(steelCageBorder);
            bottomLeftCage.SetItemDropAvailability(false);
            bottomLeftCage.ChangeBackground(AssetsManager.CageBackgrounds["CageBackgroundOpheline1"]);

            cagesList.BottomCenterCage.SetActive(true);
            bottomCenterCage.ChangeCageBorder(steelCageBorder);
            bottomCenterCage.SetItemDropAvailability(false);
            bottomCenterCage.ChangeBackground(AssetsManager.CageBackgrounds["CageBackgroundOpheline2"]);

            cagesList.BottomRightCage.SetActive(true);
            bottomRightCage.ChangeCageBorder(steelCageBorder);
            bottomRightCage.SetItemDropAvailability(false);
            bottomRightCage.ChangeBackground(AssetsManager.CageBackgrounds["CageBackgroundOpheline3"]);

            GameManager.MainCameraController.UnzoomFromBunnies(true);

            leftBunny = SpawnOphelineBunny(AssetsManager.Genomes["Cachou22680Genome"], bottomLeftCage, "22680");
            centerBunny = SpawnOphelineBunny(AssetsManager.Genomes["Bleu252Genome"], bottomCenterCage, "252");
            rightBunny = SpawnOphelineBunny(AssetsManager.Genomes["Azur9828Genome"], bottomRightCage, "9828");

            leftBunnyPickHandler = () => HandleOphelineBunnyPickup(leftBunny);
            centerBunnyPickHandler = () => HandleOphelineBunnyPickup(centerBunny);
            rightBunnyPickHandler = () => HandleOphelineBunnyPickup(rightBunny);

            leftBunny.BunnyMouseInteractionController.OnDragStart += leftBunnyPickHandler;
            centerBunny.BunnyMouseInteractionController.OnDragStart += centerBunnyPickHandler;
            rightBunny.BunnyMouseInteractionController.OnDragStart += rightBunnyPickHandler;

            // HandleOphelineBunnyDrop is attached to the global drop event, so it runs on any
            // bunny drop, including a drop back into a bottom cage. HandleBunnySelection runs only
            // for drops into the top-left cage.
            Inputs.MouseInteractions.MouseInteractionsManager.OnBunnyDrop += HandleOphelineBunnyDrop;

            topLeftCage.OnBunnyDrop += HandleBunnySelection;
        }

        /// <summary>
        /// Spawns a candidate into its cage in a settled state. Bodily functions are turned off
        /// before birth, and the bunny is made adult, unbrushable, somewhat unhappy (0.15 to 0.3)
        /// and fairly hungry (0.7 to 0.8). The spawn cage is registered with its drop defaulter
        /// after the bunny has been dropped there.
        /// </summary>
        private static BunnyController SpawnOphelineBunny(Genetics.Architecture.Genome genome, CageController spawnCage, string name)
        {
            var bunny = spawnCage.InstantiateNewBunny();
            bunny.EnableBodilyFunctions(false);
            bunny.HandleBirth(genome);

            bunny.BunnyMouseInteractionController.ForceInteractionStateChange(true);

            bunny.SetAdulthood(true);

            // So that they don't look too happy
            bunny.BunnyHappinessController.SetHappiness(UnityEngine.Random.Range(0.15f, 0.3f));

            bunny.BunnyBrushingController.SetBrushability(false);

            bunny.SetName(name);

            spawnCage.DoBunnyDrop(bunny, false);

            bunny.BunnyMouseInteractionController.InitializeBunnyDropDefaulter(spawnCage);

            bunny.BunnyHungerController.SetHunger(UnityEngine.Random.Range(0.7f, 0.8f));
            return bunny;
        }

        /// <summary>
        /// When a candidate is picked up, the other two bottom cages refuse bunny drops, so its own
        /// cage is the only bottom cage it can go back to. A description dialogue for that
        /// candidate starts, and the arrow points at the top-left cage. A bunny not among the three
        /// only triggers the arrow.
        /// </summary>
        private void HandleOphelineBunnyPickup(BunnyController bunnyController)
        {
            if (bunnyController == leftBunny)
            {
                Dialogues.DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue4A-OphelineBunny1Description"]);

                bottomCenterCage.SetBunnyDropAvailability(false);
                bottomRightCage.SetBunnyDropAvailability(false);
            }
            else if (bunnyController == centerBunny)
            {
                Dialogues.DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue4A-OphelineBunny2Description"]);

                bottomLeftCage.SetBunnyDropAvailability(false);
                bottomRightCage.SetBunnyDropAvailability(false);
            }
            else if (bunnyController == rightBunny)
            {
                Dialogues.DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue4A-OphelineBunny3Description"]);

                bottomLeftCage.SetBunnyDropAvailability(false);
                bottomCenterCage.SetBunnyDropAvailability(false);
            }
            topLeftCage.ShowArrow();
        }

        /// <summary>
        /// Runs after any drop: it reopens all three bottom cages and hides the arrow, undoing the
        /// restriction set on pickup.
        /// </summary>
        private void HandleOphelineBunnyDrop(BunnyController bunnyController)
        {
            bottomLeftCage.SetBunnyDropAvailability(true);
            bottomCenterCage.SetBunnyDropAvailability(true);
            bottomRightCage.SetBunnyDropAvailability(true);
            topLeftCage.HideArrow();
        }

        /// <summary>
        /// The bunny dropped in the top-left cage becomes chosenStarter and regains brushability.
        /// The bottom cages are hidden, and Moko and the top-center cage reopen. Every pick-stage
        /// handler is removed so later drops into the top-left cage do not reselect, and raycasts
        /// are blocked again before the next dialogue.
        /// </summary>
        private void HandleBunnySelection(BunnyController bunnyController)
        {
            topLeftCage.HideArrow();
            GameManager.UIController.DialogueUIController.PutHeadshotAway(false);

            chosenStarter = bunnyController;
            chosenStarter.BunnyBrushingController.SetBrushability(true);

            cagesList.BottomLeftCage.SetActive(false);
            cagesList.BottomCenterCage.SetActive(false);
            cagesList.BottomRightCage.SetActive(false);

            topCenterCage.SetBunnyDropAvailability(true);

            moko.BunnyMouseInteractionController.ForceInteractionStateChange(true);

            GameManager.MainCameraController.UnzoomFromBunnies(false);

            leftBunny.BunnyMouseInteractionController.OnDragStart -= leftBunnyPickHandler;
            centerBunny.BunnyMouseInteractionController.OnDragStart -= centerBunnyPickHandler;
            rightBunny.BunnyMouseInteractionController.OnDragStart -= rightBunnyPickHandler;

            Inputs.MouseInteractions.MouseInteractionsManager.OnBunnyDrop -= HandleOphelineBunnyDrop;

            topLeftCage.OnBunnyDrop -= HandleBunnySelection;

            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
            Dialogues.DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue5-OphelineAfterReproduction"]);
        }

        /// <summary>
        /// Needs chosenStarter, so this event must come after a selection. Dragging Moko points at
        /// the top-left cage, and dragging the starter points at the top-center cage. A drop into
        /// either top cage primes both bunnies, and the end of reproduction in either cage finishes
        /// the stage.
        /// </summary>
        private void HandleWaitForBunnyReproduction()
        {
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();
            moko.BunnyMouseInteractionController.OnDragStart += HandleMokoDragStartOnWaitForReproduction;
            chosenStarter.BunnyMouseInteractionController.OnDragStart += HandleStarterDragStartOnWaitForReproduction;
            topLeftCage.OnBunnyDrop += HandleBunnyDropOnWaitForReproduction;
            topCenterCage.OnBunnyDrop += HandleBunnyDropOnWaitForReproduction;
            topLeftCage.OnReproductionEnd += HandleLeftCageReproduction;
            topCenterCage.OnReproductionEnd += HandleCenterCageReproduction;
        }

        private void HandleMokoDragStartOnWaitForReproduction()
        {
            topLeftCage.ShowArrow();
        }

        private void HandleStarterDragStartOnWaitForReproduction()
        {
            topCenterCage.ShowArrow();
        }

        /// <summary>
        /// Runs for any bunny dropped into either top cage, not only the pair; it also sets four
        /// babies on Moko and hides both arrows.
        /// </summary>
        private void HandleBunnyDropOnWaitForReproduction(BunnyController bunnyController)
        {
            // Make sure that reproduction happens
            moko.BunnyReproductionController.SetExcitement(1000);
            chosenStarter.BunnyReproductionController.SetExcitement(1000);
            moko.BunnyReproductionController.SetNumberOfBabyBunnies(4);
            topCenterCage.HideArrow();
            topLeftCage.HideArrow();
        }

        private void HandleLeftCageReproduction()
        {
            HandleReproduction(topLeftCage);
        }

        private void HandleCenterCageReproduction()
        {
            HandleReproduction(topCenterCage);
        }

        /// <summary>
        /// cage is whichever top cage reported the end, and only its bunnies have their bodily
        /// functions switched off. The drag and drop handlers are removed here; the
        /// reproduction-end handlers are removed in the coroutine.
        /// </summary>
        private void HandleReproduction(CageController cage)
        {
            moko.BunnyMouseInteractionController.OnDragStart -= HandleMokoDragStartOnWaitForReproduction;
            chosenStarter.BunnyMouseInteractionController.OnDragStart -= HandleStarterDragStartOnWaitForReproduction;
            topLeftCage.OnBunnyDrop -= HandleBunnyDropOnWaitForReproduction;
            topCenterCage.OnBunnyDrop -= HandleBunnyDropOnWaitForReproduction;

            foreach (var bunny in cage.BunniesList)
            {
                bunny.EnableBodilyFunctions(false);
            }

            // Started on GameManager because this instructor is not a MonoBehaviour
            // and cannot run coroutines itself.
            GameManager.Instance.StartCoroutine(HandleReproduction());
        }

        /// <summary>
        /// Unity runs a coroutine up to its first yield inside StartCoroutine, so the
        /// reproduction-end handlers are removed and excitement is reset at once, and a later end
        /// in the other cage starts no second run. The dialogue is notified after a 1.2 second
        /// pause, and raycasts are then blocked.
        /// </summary>
        private IEnumerator HandleReproduction()
        {
            topLeftCage.OnReproductionEnd -= HandleLeftCageReproduction;
            topCenterCage.OnReproductionEnd -= HandleCenterCageReproduction;

            moko.BunnyReproductionController.SetExcitement(0);
            chosenStarter.BunnyReproductionController.SetExcitement(0);

            yield return new WaitForSeconds(1.2f);
            DialogueManager.NotifyEvent("bunniesReproduced");

            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
        }

        /// <summary>
        /// Ends the tutorial: input is released, the Orders location icon is enabled with an arrow,
        /// and the dialogue subscription is removed before NotifyInstructorOver.
        /// </summary>
        private void HandleDialogueEnd()
        {
            DialogueManager.EndDialogue();
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();
            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Orders].Enable(true);
            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Orders].ShowArrow();
            DialogueManager.OnDialogueEvent -= HandleDialogueEvent;
            NotifyInstructorOver();
        }
    }
}
