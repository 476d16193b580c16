using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using Inventory;
using Managers;
using Dialogues;
using Locations;
using Cages;
using Bunnies;
using Orders;
using Shop;
using UI;
using UI.Button;
using Audio;

namespace Instructors
{
    public class MainTutorialInstructor : AbstractInstructor
    {
        private PaqueretteIntroTutorialInstructor paqueretteIntroTutorialInstructor = null;
        private PaqueretteShopTutorialInstructor paqueretteShopTutorialInstructor = null;
        private PaqueretteBrushTutorialInstructor paqueretteBrushTutorialInstructor = null;
        private OphelineIntroTutorialInstructor ophelineIntroTutorialInstructor = null;
        private OphelineOrderInstructor ophelineOrderInstructor = null;
        private OphelineInOrderInstructor ophelineInOrderInstructor = null;

        private CagesList cagesList;
        private ClockController clockController;

        private IEnumerator demoEndCoroutine;

        private const float TimeBetweenPaqueretteEndAndOphelineArrival = 40f;
        private const float TimeBeforeEndOfDemo = 270f;
        private const float TimeBeforeEndOfEncore = 185f;

        private int numberOfOrdersDonePostTutorial;

        private bool isInOphelineExtraDialogue;

        public void Init(CagesList cagesList, ClockController clockController)
        {
            isInOphelineExtraDialogue = false;
            this.cagesList = cagesList;
            this.clockController = clockController;

            InventoryManager.SetMoneyInBalance(0);
            InventoryManager.AddInventoryItem(AssetsManager.InventoryItems["Hay"], 20);
            InventoryManager.AddInventoryItem(AssetsManager.InventoryItems["Carrot"], 5);

            paqueretteIntroTutorialInstructor = new PaqueretteIntroTutorialInstructor(cagesList);
            paqueretteIntroTutorialInstructor.OnOver += HandleIntroTutorialOver;
            paqueretteIntroTutorialInstructor.Init();
        }

        private void HandleIntroTutorialOver()
        {
            paqueretteIntroTutorialInstructor.OnOver -= HandleIntroTutorialOver;

            LocationsManager.OnLocationChange += HandleLocationChangeAfterIntro;
        }

        private void HandleLocationChangeAfterIntro(Location location)
        {
            if (location == Location.Shop)
            {
                LocationsManager.OnLocationChange -= HandleLocationChangeAfterIntro;

                paqueretteShopTutorialInstructor = new PaqueretteShopTutorialInstructor();
                paqueretteShopTutorialInstructor.OnOver += HandleShopTutorialOver;
                paqueretteShopTutorialInstructor.Init();
            }
        }

        private void HandleShopTutorialOver()
        {
            paqueretteShopTutorialInstructor.OnOver -= HandleShopTutorialOver;

            LocationsManager.OnLocationChange += HandleLocationChangeAfterShop;
        }

        private void HandleLocationChangeAfterShop(Location location)
        {
            if (location == Location.Bunnies)
            {
                LocationsManager.OnLocationChange -= HandleLocationChangeAfterShop;

                paqueretteBrushTutorialInstructor = new PaqueretteBrushTutorialInstructor();
                paqueretteBrushTutorialInstructor.OnOver += HandleBrushTutorialOver;
                paqueretteBrushTutorialInstructor.Init(paqueretteIntroTutorialInstructor.Moko, cagesList);
            }
        }

        private void HandleBrushTutorialOver()
        {
            paqueretteBrushTutorialInstructor.OnOver -= HandleBrushTutorialOver;

            LocationsManager.EnableLocation(Location.Shop);

            DialogueManager.IgnoreItemDescriptions(false);

            GameManager.UIController.ShopsController.Shops[ShopType.Commodities].SetShopOpeningDialogue(AssetsManager.Dialogues["DemoDialogue3A-WaitingForOpheline"]);

            GameManager.Instance.StartCoroutine(StartOphelineTutorial());
        }

        private IEnumerator StartOphelineTutorial()
        {
            float timer = 0f;
            clockController.ResetClock(TimeBetweenPaqueretteEndAndOphelineArrival);
            while (timer < TimeBetweenPaqueretteEndAndOphelineArrival)
            {
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();

#if (UNITY_EDITOR || UNITY_STANDALONE)
                if (GameManager.IsDebugKeyHeld)
                {
                    break;
                }
#endif

                if (GameManager.IsPaused)
                {
                    yield return new WaitUntil(() => { return !GameManager.IsPaused; });
                }
            }

            while (LocationsManager.CurrentLocation != Location.Bunnies)
            {
                yield return null;
            }

            LocationsManager.DisableLocationsExcept(Location.Bunnies);

#if (UNITY_EDITOR || UNITY_STANDALONE)
            if (!GameManager.IsDebugKeyHeld)
#endif
            {
                yield return new WaitForSeconds(2f);
            }

            MusicManager.MusicPlayerController.PlayNewMusic("HorribunniesOphelineTheme", 0.5f);

            ophelineIntroTutorialInstructor = new OphelineIntroTutorialInstructor();
            ophelineIntroTutorialInstructor.Init(cagesList, paqueretteIntroTutorialInstructor.Moko);
            ophelineIntroTutorialInstructor.OnOver += HandleOphelineIntroOver;
        }

        private void HandleOphelineIntroOver()
        {
            ophelineIntroTutorialInstructor.OnOver -= HandleOphelineIntroOver;

            LocationsManager.OnLocationChange += HandleLocationChangeAfterOpheline;
        }

        private void HandleLocationChangeAfterOpheline(Location location)
        {
            if (location == Location.Orders)
            {
                LocationsManager.OnLocationChange -= HandleLocationChangeAfterOpheline;

                ophelineOrderInstructor = new OphelineOrderInstructor();
                ophelineOrderInstructor.Init();
                ophelineOrderInstructor.OnOver += HandleOphelineOrderOver;
            }
        }

        private void HandleOphelineOrderOver()
        {
            ophelineOrderInstructor.OnOver -= HandleOphelineOrderOver;

            GameManager.OrdersController.OnShiftToBunniesView += HandleShiftToBunniesView;
        }

        private void HandleShiftToBunniesView(Order order)
        {
            GameManager.OrdersController.OnShiftToBunniesView -= HandleShiftToBunniesView;

            ophelineInOrderInstructor = new OphelineInOrderInstructor();
            ophelineInOrderInstructor.Init(cagesList, ophelineOrderInstructor.FirstOrder);
            ophelineInOrderInstructor.OnOver += HandleEndOfOphelineTutorial;
        }

        private void HandleEndOfOphelineTutorial()
        {
            ophelineInOrderInstructor.OnOver -= HandleEndOfOphelineTutorial;

            MusicManager.MusicPlayerController.PlayNewMusic("HorribunniesCalmTheme", 0.1f);

            GameManager.OrdersController.AddOrder(AssetsManager.Orders["DemoOrder2"]);
            GameManager.OrdersController.AddOrder(AssetsManager.Orders["DemoOrder3"]);

            Order meatOrder = AssetsManager.Orders["DemoOrder4"];
            GameManager.UIController.OrdersCanvasController.OnOrderCreate += HandleOrdersCanvasOnOrderCreate;

            GameManager.OrdersController.AddOrder(meatOrder);

            GameManager.OrdersController.OnOrderShip += HandleOrderShipAfterEndOfTutorial;

            void HandleOrdersCanvasOnOrderCreate(InteractiveOrderNoteController interactiveOrderNoteController)
            {
                GameManager.UIController.OrdersCanvasController.OnOrderCreate -= HandleOrdersCanvasOnOrderCreate;

                interactiveOrderNoteController.OnClick += HandleInteractiveOrderNoteControllerOnClick;

                void HandleInteractiveOrderNoteControllerOnClick(Order order)
                {
                    interactiveOrderNoteController.OnClick -= HandleInteractiveOrderNoteControllerOnClick;

                    isInOphelineExtraDialogue = true;
                    clockController.StopTimer();

                    GameManager.UIController.ShopSignsController.SignControllers[ShopType.Advanced].EnableContent(true);
                    GameManager.UIController.ShopSignsController.ChangeCurrentShopTo(ShopType.Advanced, true);

                    foreach (var bunny in cagesList.TopLeftCage.GetComponent<CageController>().BunniesList)
                    {
                        bunny.EnableBodilyFunctions(false);
                    }
                    foreach (var bunny in cagesList.TopCenterCage.GetComponent<CageController>().BunniesList)
                    {
                        bunny.EnableBodilyFunctions(false);
                    }
                    ShopController.EnableDialogueCancel(false);
                    GameManager.UIController.OrdersCanvasController.EnableDialogueCancel(false);

                    DialogueManager.OnDialogueEvent += HandleDialogueEventInHandler;
                    DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue9-SpecialOrder"]);
                    GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts(false);
                }
            }

            void HandleDialogueEventInHandler(string eventName)
            {
                if (eventName == "goToShop")
                {
                    LocationsManager.ChangeCurrentLocation(Location.Shop);

                    GameManager.Instance.StartCoroutine(RemoveMeatOrderCoroutine());

                    IEnumerator RemoveMeatOrderCoroutine()
                    {
                        yield return new WaitForSeconds(1f);

                        GameManager.OrdersController.RemoveOrder(meatOrder);
                    }
                }
                else if (eventName == "outro")
                {
                    GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts(false);
                    DialogueManager.EndDialogue();

                    foreach (var bunny in cagesList.TopLeftCage.GetComponent<CageController>().BunniesList)
                    {
                        bunny.EnableBodilyFunctions(true);
                    }
                    foreach (var bunny in cagesList.TopCenterCage.GetComponent<CageController>().BunniesList)
                    {
                        bunny.EnableBodilyFunctions(true);
                    }
                    ShopController.EnableDialogueCancel(true);
                    GameManager.UIController.OrdersCanvasController.EnableDialogueCancel(true);
                    GameManager.UIController.ShopsController.Shops[ShopType.Advanced].SetShopOpeningDialogue(AssetsManager.Dialogues["DemoDialogue9A-StillClosed"]);

                    isInOphelineExtraDialogue = false;
                    clockController.RestartTimer();

                    DialogueManager.OnDialogueEvent -= HandleDialogueEventInHandler;
                }
            }

            GameManager.UIController.ShopsController.Shops[ShopType.Commodities].SetShopOpeningDialogue(AssetsManager.Dialogues["DemoDialogue7A-ShopAfterOphelineEnd"]);
            GameManager.UIController.OrdersCanvasController.SetOpeningDialogue(AssetsManager.Dialogues["DemoDialogue7A-OrdersAfterOphelineEnd"]);

            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Orders].ShowArrow();
            LocationsManager.OnLocationChange += HandleCurrentLocationChangeForOrdersArrow;

            demoEndCoroutine = WaitForEndOfDemo();
            GameManager.Instance.StartCoroutine(demoEndCoroutine);
            GameManager.OnDebugKeyPress += HandleDebugKeyPressInFreeMode;
        }

        private void HandleCurrentLocationChangeForOrdersArrow(Location location)
        {
            if (location == Location.Orders)
            {
                LocationsManager.OnLocationChange -= HandleCurrentLocationChangeForOrdersArrow;
                GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Orders].HideArrow();
            }
        }

        private void HandleDebugKeyPressInFreeMode()
        {
            GameManager.Instance.StopCoroutine(demoEndCoroutine);
            DoDemoEndChoiceDialogue();
        }

        private void HandleOrderShipAfterEndOfTutorial(Order order)
        {
            numberOfOrdersDonePostTutorial++;
            if (numberOfOrdersDonePostTutorial == 2)
            {
                GameManager.OrdersController.OnOrderShip -= HandleOrderShipAfterEndOfTutorial;

                GameManager.UIController.OrdersCanvasController.SetOpeningDialogue(AssetsManager.Dialogues["DemoDialogue7A-OrdersAfterAllComplete"]);
            }
        }

        private IEnumerator WaitForEndOfDemo()
        {
            yield return WaitForEndOfDemoWith(TimeBeforeEndOfDemo);
            DoDemoEndChoiceDialogue();
        }

        private IEnumerator WaitForEndOfDemoWith(float time)
        {
            float timer = 0f;
            clockController.ResetClock(time);
            while (timer < time)
            {
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();

                if (GameManager.IsPaused)
                {
                    yield return new WaitUntil(() => { return !GameManager.IsPaused; });
                }

                if (isInOphelineExtraDialogue)
                {
                    yield return new WaitUntil(() => { return !isInOphelineExtraDialogue; });
                }
            }

            while (LocationsManager.CurrentLocation != Location.Bunnies || GameManager.UIController.PhotoController.IsActive || GameManager.IsPaused)
            {
                yield return new WaitUntil(() => { return LocationsManager.CurrentLocation == Location.Bunnies && !GameManager.UIController.PhotoController.IsActive && !GameManager.IsPaused; });
                yield return new WaitForSeconds(2f);
            }
        }

        private void DoDemoEndChoiceDialogue()
        {
            GameManager.OnDebugKeyPress -= HandleDebugKeyPressInFreeMode;

            LocationsManager.DisableLocationsExcept(Location.Bunnies);

            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts(false);

            DialogueManager.OnDialogueEvent += HandleDialogueEvent;
            DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue8-DemoEndChoice"]);

            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts(false);

            void HandleDialogueEvent(string eventName)
            {
                if (eventName == "displayChoice")
                {
                    DialogueManager.OnDialogueEvent -= HandleDialogueEvent;

                    ButtonController continueButton = GameManager.UIController.RaycastBlockCanvasController.CreateOverlayButton("demo_encore_yes", true);
                    ButtonController stopButton = GameManager.UIController.RaycastBlockCanvasController.CreateOverlayButton("demo_encore_no", true);

                    continueButton.OnClick += HandleContinueButtonClicked;
                    stopButton.OnClick += HandleStopButtonClicked;

                    void HandleContinueButtonClicked()
                    {
                        HandleButtonClicked();
                        DialogueManager.OnDialogueEvent += HandleDialogueEventAfterChoice;
                        DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue8-DemoEndChoiceYes"]);

                        void HandleDialogueEventAfterChoice(string subEventName)
                        {
                            if (subEventName == "outro")
                            {
                                DialogueManager.OnDialogueEvent -= HandleDialogueEventAfterChoice;
                                DialogueManager.EndDialogue();
                                GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts(false);
                                LocationsManager.EnableLocations();

                                GameManager.Instance.StartCoroutine(LaunchEncoreCoroutine());

                                IEnumerator LaunchEncoreCoroutine()
                                {
                                    yield return WaitForEndOfDemoWith(TimeBeforeEndOfEncore);

                                    GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts(false);
                                    DialogueManager.OnDialogueEvent += HandleDialogueEventAtEncoreEnd;
                                    DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue8-DemoEndChoiceYesFinal"]);

                                    void HandleDialogueEventAtEncoreEnd(string finalEventName)
                                    {
                                        if (finalEventName == "outro")
                                        {
                                            DialogueManager.OnDialogueEvent -= HandleDialogueEventAtEncoreEnd;
                                            DialogueManager.EndDialogue();

                                            EndDemo();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    void HandleStopButtonClicked()
                    {
                        HandleButtonClicked();
                        DialogueManager.OnDialogueEvent += HandleDialogueEventAfterChoice;
                        DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue8-DemoEndChoiceNo"]);

                        void HandleDialogueEventAfterChoice(string subEventName)
                        {
                            if (subEventName == "outro")
                            {
                                DialogueManager.OnDialogueEvent -= HandleDialogueEventAfterChoice;
                                DialogueManager.EndDialogue();

                                EndDemo();
                            }
                        }
                    }
                    void HandleButtonClicked()
                    {
                        continueButton.OnClick -= HandleContinueButtonClicked;
                        stopButton.OnClick -= HandleStopButtonClicked;
                        GameManager.UIController.RaycastBlockCanvasController.WipeButtons();
                    }
                }
            }
        }

        private static void EndDemo()
        {
            GameObject closingCanvas = GameObject.Instantiate(AssetsManager.Prefabs["ClosingCanvas"]);
            closingCanvas.GetComponent<Canvas>().worldCamera = GameManager.MainCamera;

            GameManager.Instance.StartCoroutine(LaunchTitleScreenCoroutine());

            static IEnumerator LaunchTitleScreenCoroutine()
            {
                yield return new WaitForSeconds(1.5f);

                // And we return to the title screen scene
                SceneSwitcher.ResetGame();
            }
        }
    }
}
