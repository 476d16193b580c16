/*
 * Drives the main scene through the host's click, hover, drag, key and wait commands, starting it
 * through MainSceneRun.StartMain with or without the tutorial. State is read from the managers'
 * statics, parsed TMP texts, the camera rig's x position and named scene objects, where a "#N"
 * suffix picks one of several with that name. Until steps the engine in tenths of a second until a
 * condition holds or fails the test. Several tests count event calls to prove an action fires
 * once, and Handlers reads private static events by reflection to show that destroyed objects no
 * longer listen.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Bunnies;
using Cages;
using Dialogues;
using Host;
using Inputs.MouseInteractions;
using Instructors;
using Inventory;
using Locations;
using Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Pointer = Host.Pointer;

namespace Tests
{
    /// <summary>
    /// The main scene's jobs through the host's commands: the places, the orders, the shop, the inventory, photos,
    /// pause, the reset to the menu, the bunnies' sounds and breeding by place, and the demo's tutorial to its end.
    /// </summary>
    [Collection("Engine")]
    public class MainSceneOrdersTests : MainSceneRun
    {
        /// <summary>
        /// GetParsedText gives the text with its rich-text tags removed.
        /// </summary>
        private static string Shown(string name) => Find<TMP_Text>(name).GetParsedText();
        /// <summary>
        /// The rig's x shows which place is in view: the tests expect 0 at the bunnies, 40 at the
        /// shop and 4 at the orders.
        /// </summary>
        private static float RigX => Pointer.Find("CameraRig").transform.position.x;
        /// <summary>
        /// GetComponentsInChildren without includeInactive counts only the active ticks.
        /// </summary>
        private static int Ticks(string checklist) => Pointer.Find(checklist).GetComponentsInChildren<Transform>().Count(t => t.name == "ChecklistTick");

        /// <summary>The handlers on one of the game's static events.</summary>
        private static Delegate[] Handlers(Type type, string name) =>
            ((Delegate)type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).GetInvocationList();

        /// <summary>
        /// Runs each command in turn; a later command sees the state the earlier ones left.
        /// </summary>
        private static void Run(params string[] commands)
        {
            foreach (string command in commands) Program.Execute(command);
        }

        /// <summary>The NAME#N that points at the first bunny of the holder that passes the test.</summary>
        private static string BunnyIn(string holder, Func<BunnyController, bool> test)
        {
            // Children are read in sibling order, and FindIndex's 0-based result becomes the
            // 1-based #N; for example, a match at index 2 named Bunny(Clone) in TopLeftCageBunnies
            // gives "TopLeftCageBunnies/Bunny(Clone)#3". With no match the index is -1 and the
            // array access throws, failing the test.
            Transform bunnies = Pointer.Find(holder).transform;
            Transform[] all = bunnies.Cast<Transform>().ToArray();
            int index = Array.FindIndex(all, b => test(b.GetComponentInChildren<BunnyController>()));
            return holder + "/" + all[index].name + "#" + (index + 1);
        }

        /// <summary>
        /// Drags the bunny onto the target once no other bunny stands over it (a press there would pick the other
        /// up), as a player waits for it to come clear.
        /// </summary>
        private static void DragBunny(string name, string target)
        {
            Transform bunny = Pointer.Find(name).transform;
            // OverlapPoint returns a collider on the MouseInteract layer at the bunny's position,
            // and the wait ends once that collider belongs to this bunny's root, for up to 30 s.
            Until(() => Physics2D.OverlapPoint(bunny.position, LayerMask.GetMask("MouseInteract")).GetComponentInParent<BunnyController>().BunnyRootTransform == bunny, 30f);
            Run("drag " + name + " " + target);
        }

        [Fact]
        public void LocationIconsMoveTheViewAndTheBackButtonFollowsTheOrderFlow()
        {
            StartMain(false);
            // Without first hovering the bunnies icon, a click on the shop icon leaves the view
            // where it is.
            Run("click ShopIcon");
            Assert.Equal(Location.Bunnies, LocationsManager.CurrentLocation);
            Run("hover BunniesIcon", "click ShopIcon", "wait 1");
            Assert.Equal(Location.Shop, LocationsManager.CurrentLocation);
            Assert.Equal(40f, RigX, 2);
            Assert.Equal("BackgroundShop", Find<Image>("Background").sprite.name);
            // In the shop the back button shows its Exit sprite.
            Assert.Equal("Exit", Find<Image>("BackButton").sprite.name);
            Run("click BunniesIcon", "wait 1");
            Assert.Equal(Location.Bunnies, LocationsManager.CurrentLocation);

            // Picks the first order note and confirms it, which puts the view at the orders with
            // the rig at x 4.
            Run("hover Moko", "hover BunniesIcon", "click OrdersIcon", "wait 1", "click OrderNote(Clone)", "click ConfirmOrderButton", "wait 1");
            Assert.Equal(Location.Orders, LocationsManager.CurrentLocation);
            Assert.Equal(4f, RigX, 2);

            // The first back puts the rig at x 40; the second returns it to the bunnies at x 0,
            // where the back button shows its Menu sprite.
            Run("click BackButton", "wait 1");
            Assert.Equal(40f, RigX, 2);
            Run("click BackButton", "wait 1");
            Assert.Equal(Location.Bunnies, LocationsManager.CurrentLocation);
            Assert.Equal(0f, RigX, 2);
            Assert.Equal("Menu", Find<Image>("BackButton").sprite.name);
        }

        [Fact]
        public void AnOrderShipsTheBunnyThatMeetsItRefusesOneThatFailsAndPaysOnCollect()
        {
            StartMain(false);
            // Kept so the test can see where Moko ends up and, after shipping, that its object is
            // destroyed.
            BunnyController moko = Find<BunnyController>("Moko/Moko");
            Run("hover BunniesIcon", "click OrdersIcon", "wait 1");
            // Two notes are shown, with rewards of 150 and 5.
            Assert.Equal(2, Pointer.Find("OrderNotesHolder").transform.Cast<Transform>().Count());
            Assert.Equal("x 150", Shown("RewardCounter"));
            Assert.Equal("x 5", Shown("RewardCounter#2"));

            // The second note asks for straight ears; Moko is refused, so the refusal sound plays,
            // Moko stays in its cage and the box stays empty.
            Run("click OrderNote(Clone)#2", "wait 1");
            Assert.Equal("Straight-eared", Shown("ChecklistText"));
            Run("click ConfirmOrderButton", "wait 1", "drag Moko BoxDropZone", "wait 0.5");
            Assert.True(Find<AudioSource>("BoxRefusalSound").isPlaying);
            Assert.Same(Find<CageController>("TopLeftCage"), moko.CageController);
            Assert.Empty(Pointer.Find("BoxBunnyHolder").transform.Cast<Transform>());

            Run("click BackButton", "wait 1", "click OrderNote(Clone)", "click ConfirmOrderButton", "wait 1", "hover Moko");
            // Hovering Moko over the first order's checklist ticks two of its points.
            Assert.Equal(2, Ticks("OverlayChecklistPoints"));
            int puts = 0, backs = 0;
            // The counters show that the put-in-box and shift-back events each fire once.
            GameManager.OrdersController.OnBunnyPutInBox += () => puts++;
            GameManager.OrdersController.OnShiftBackFromBunniesView += () => backs++;
            Run("drag Moko BoxDropZone", "wait 0.5");
            Assert.Equal(1, puts);
            Assert.Equal("BoxBunnyHolder", moko.BunnyRootTransform.parent.name);
            // Shipping shows the 150 reward in the popup and removes the shipped order's note,
            // leaving one.
            Run("click ShipButton", "wait 2");
            Assert.Equal("x 150", Shown("PopupRewardCounter"));
            Assert.Single(Pointer.Find("OrderNotesHolder").transform.Cast<Transform>());

            // The collect button is disabled once clicked: a second click collects nothing more.
            int collects = 0;
            GameManager.UIController.OrdersCanvasController.OrderRewardPopupController.OnRewardCollect += () => collects++;
            Run("click CollectRewardButton", "click CollectRewardButton", "wait 2");
            Assert.Equal(1, collects);
            // The 150 reward is added once, giving 350, and the counter shows the same figure.
            Assert.Equal(350, InventoryManager.Money);
            Assert.Equal("350", Shown("MoneyCounter"));
            Assert.Equal(Location.Bunnies, LocationsManager.CurrentLocation);
            // Unity's == reports the shipped bunny's destroyed object as null.
            Assert.True(moko == null);

            // The next order's back goes back once.
            Run("hover BunniesIcon", "click OrdersIcon", "wait 1", "click OrderNote(Clone)", "click ConfirmOrderButton", "wait 1", "click BackButton", "wait 1");
            Assert.Equal(1, backs);
        }

        [Fact]
        public void EachShopShowsItsItemsAndSellsWhatIsAffordableOnly()
        {
            StartMain(false);
            Run("hover BunniesIcon", "click ShopIcon", "wait 1");
            // The commodities shop holds three items on its upper shelf and two on its lower.
            Assert.Equal(3, Pointer.Find("CommoditiesUpperShelf").transform.Cast<Transform>().Count());
            Assert.Equal(2, Pointer.Find("CommoditiesLowerShelf").transform.Cast<Transform>().Count());
            Run("click AdvancedSign", "wait 1");
            Assert.Equal("SteakOutlined", Pointer.Find("AdvancedUpperShelf/ShopItem(Clone)").transform.Find("ShopItemPicture").GetComponent<Image>().sprite.name);
            // The group scrolls the advanced shop, a screen below the others, into view.
            Assert.Equal(1033.2f, Find<RectTransform>("ShopsGroup").localPosition.y, 1);

            // Buys the advanced shop's steak and the second lower commodity, leaving 70 money and
            // one steak.
            Run("click AdvancedUpperShelf/ShopItem(Clone)", "click CommoditiesSign", "wait 1", "click CommoditiesLowerShelf/ShopItem(Clone)#2", "wait 1");
            Assert.Equal(70, InventoryManager.Money);
            Assert.Equal("1", Shown("SteakCount"));
            Color color = Find<TMP_Text>("MoneyCounter").color;

            // At 70 the first lower item is not bought: the money stays the same while the counter
            // changes colour and grows beyond scale 1.
            Run("click CommoditiesLowerShelf/ShopItem(Clone)");
            Assert.Equal(70, InventoryManager.Money);
            Assert.NotEqual(color, Find<TMP_Text>("MoneyCounter").color);
            Assert.True(Pointer.Find("MoneyCounter").transform.localScale.x > 1f);
        }

        [Fact]
        public void AnItemsDescriptionShowsOnEachHoverAfterTheShopIsLeft()
        {
            StartMain(false);
            CanvasGroup box = Find<CanvasGroup>("DialogueCanvas");
            Run("hover BunniesIcon", "click ShopIcon", "wait 1", "hover CommoditiesUpperShelf/ShopItem(Clone)", "wait 1");
            // Hovering an item fades its description box fully in.
            Assert.Equal(1f, box.alpha);
            // Leaving the shop fades the box out within the three seconds waited.
            Run("hover BunniesIcon", "click BunniesIcon", "wait 3");
            Assert.Equal(0f, box.alpha);

            // A later visit, after the pointer has hovered elsewhere, shows the description again
            // on hover.
            Run("hover MoneyCounter", "hover BunniesIcon", "click ShopIcon", "wait 1", "hover CommoditiesUpperShelf/ShopItem(Clone)", "wait 1");
            Assert.Equal(1f, box.alpha);
        }

        [Fact]
        public void InventoryTabsShowEachStoreWithItsCounts()
        {
            StartMain(false);
            // Kept as a reference so the test can check it once the toolbox tab has hidden it.
            GameObject hay = Pointer.Find("HayCount");
            Assert.Equal("20", Shown("HayCount"));
            Assert.Equal("5", Shown("CarrotCount"));

            Run("click ToolboxTab", "wait 0.5");
            Assert.Equal("ToolboxPanel", Find<Image>("TabPanel").sprite.name);
            Assert.False(hay.activeInHierarchy);
            // transform.Find also reaches inactive children, so the hidden camera is found and
            // shown to be inactive.
            Assert.False(Pointer.Find("CameraSlot").transform.Find("Camera").gameObject.activeInHierarchy);

            Run("click FoodTab", "wait 0.5");
            Assert.Equal("20", Shown("HayCount"));

            // Escape pressed while the hay is carried ends the drag once: the release ends nothing more.
            int frames = 0, dragEnds = 0;
            // The handler holds Escape down only on the fifth drag callback, since ++frames == 5
            // is true once, and releases it on every other callback.
            Find<Inventory.DragAndDrop.ItemDragHandler>("Hay").OnDragAction += () => Input.SetKey(KeyCode.Escape, ++frames == 5);
            MouseInteractionsManager.OnItemDragEnd += () => dragEnds++;
            // The cancelled drag ends once and the hay count stays at 20, so no hay was used.
            Run("drag Hay TopLeftCage");
            // Releases Escape in case the drag stopped before the handler let go of it.
            Input.SetKey(KeyCode.Escape, false);
            Assert.Equal(1, dragEnds);
            Assert.Equal("20", Shown("HayCount"));
        }

        [Fact]
        public void TheScreenshotKeyTakesAPhotoThatIsShownAndKept()
        {
            StartMain(false);
            Run("key F12", "wait 1.5");
            // Assert.Single returns the only path recorded; it must exist on disk under this
            // test's persistent folder.
            string path = Assert.Single(SceneSwitcher.ScreenshotPaths);
            Assert.True(File.Exists(path));
            Assert.StartsWith(persistentPath, path);
            // The shown photo is as wide as the screen.
            Assert.Equal(Screen.width, Find<Image>("PhotoPicture").sprite.texture.width);
            Assert.Equal(1f, Find<CanvasGroup>("Photo").alpha);

            // Opening the gallery and then leaving it hides the photo.
            Run("click PhotoGalleryButton", "click PhotoExitButton", "wait 0.5");
            Assert.False(GameManager.UIController.PhotoController.IsActive);
            Assert.Equal(0f, Find<CanvasGroup>("Photo").alpha);
        }

        [Fact]
        public void EscapePausesTimeWithTheMenusOptionsThenResumesOrGoesBackToTheMenu()
        {
            StartMain(false);
            Run("key Escape", "wait 0.5");
            // While paused a second of waiting leaves Time.time unchanged.
            float time = Time.time;
            Run("wait 1");
            Assert.Equal(time, Time.time);
            Assert.True(GameManager.IsPaused);
            Assert.Equal("Menu", Shown("PauseHeader"));

            // Switches the language to French and drags the music handle onto its slider, which
            // lands the value between 0.4 and 0.6.
            Run("click PauseOptionsButton", "click LanguageDropdownHead", "click Français", "wait 1",
                "drag MusicVolumeHandle MusicVolumeSlider", "click OptionsCloseButton");
            Assert.InRange(Find<Slider>("MusicVolumeSlider").value, 0.4f, 0.6f);
            // The header reads Menu in French too, while the continue button's text changes to
            // Continuer.
            Assert.Equal("Menu", Shown("PauseHeader"));
            Assert.Equal("Continuer", Shown("ContinueButtonText"));
            Run("click ContinueButton", "wait 1");
            Assert.False(GameManager.IsPaused);
            // Time runs again: a one-second wait moves Time.time past time + 0.9.
            Assert.True(Time.time > time + 0.9f);

            // Returning to the menu from the pause leaves the time scale at 1.
            Run("key Escape", "click BackToMenuButton", "wait 1");
            Assert.Equal("Menu", Engine.ActiveScene);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void TheDemoGoesBackToTheMenuOnTheDebugKeyOrAfterNinetySecondsWithoutInput()
        {
            StartMain(true);
            // The Debug key returns from the main scene to the menu.
            Run("key Debug", "wait 0.5");
            Assert.Equal("Menu", Engine.ActiveScene);
            // The main scene's objects left the place and drag events with it.
            Assert.DoesNotContain(Handlers(typeof(LocationsManager), nameof(LocationsManager.OnLocationChange))
                .Concat(Handlers(typeof(MouseInteractionsManager), nameof(MouseInteractionsManager.OnBunnyDragEnd))), d => d.Target is UnityEngine.Object o && o == null);

            // 88 s after Start the game is still in the main scene; 3 s more pass the ninety
            // seconds without input, and it returns to the menu.
            Run("wait 1", "click StartButton", "wait 88");
            Assert.Equal("Main", Engine.ActiveScene);
            Run("wait 3");
            Assert.Equal("Menu", Engine.ActiveScene);
        }

        [Fact]
        public void BunnySoundsAreMutedAwayFromTheBunniesAndBackThere()
        {
            StartMain(false);
            UnityEngine.Audio.AudioMixer mixer = AssetsManager.AudioMixers["BunnyFXMixer"];
            Run("hover BunniesIcon", "click ShopIcon", "wait 1");
            // Away from the bunnies the bunny mixer's Master is at -60, and back at the bunnies it
            // is 0 again.
            Assert.True(mixer.GetFloat("Master", out float muted));
            Assert.Equal(-60f, muted, 2);

            Run("click BunniesIcon", "wait 1");
            Assert.True(mixer.GetFloat("Master", out float restored));
            Assert.Equal(0f, restored, 2);
        }

        [Fact]
        public void BunniesLookForAPartnerOnlyInTheBunniesView()
        {
            StartMain(false);
            CageController cage = Find<CageController>("TopLeftCage");
            // The shop is opened before the bunnies' excitement is raised, so no breeding can
            // start in the bunnies view.
            Run("hover BunniesIcon", "click ShopIcon", "wait 0.5");
            // Eager to breed at once, as the tutorial makes them.
            foreach (BunnyController bunny in cage.BunniesList) bunny.BunnyReproductionController.SetExcitement(1000f);

            // Twenty seconds in the shop start no reproduction, and the cage still holds two
            // bunnies.
            Run("wait 20");
            Assert.False(cage.IsReproductionHappening);
            Assert.Equal(2, cage.BunniesList.Count);
            // Once back in the bunnies view, reproduction starts within 12 s.
            Run("click BunniesIcon");
            Until(() => cage.IsReproductionHappening, 12f);
        }

        [Fact]
        public void TheTutorialRunsToTheEndOfTheDemoAndBackToTheTitleScreen()
        {
            StartMain(true);
            // Paquerette: Moko comes, eats the hay, and leaves five droppings to clean.
            foreach (string line in new[] { "Hello", "Let me", "Moko!", "Moko is hungry" }) PassLine(line, 30f);
            CageController center = Find<CageController>("TopCenterCage");
            // Assert.Single also proves Moko is the only bunny in the centre cage.
            BunnyController moko = Assert.Single(center.BunniesList);
            Run("drag Hay TopCenterCage");
            // Dropping the hay on the cage uses one of the 20.
            Assert.Equal("19", Shown("HayCount"));
            PassLine("Well fed", 30f);
            Assert.True(moko.BunnyHungerController.HungerScore < 0.1f);
            Until(() => center.PoosCounter == 5, 3f);
            // Each round clicks the first dropping until the counter reaches zero; its position is
            // read before waiting, so the wait checks that spot.
            while (center.PoosCounter > 0)
            {
                Vector2 poo = center.PoosHolder.Cast<Transform>().First().position;
                // A click where the bunny stands would pick it up: the player waits for it to walk off.
                Until(() => Physics2D.OverlapPoint(poo, LayerMask.GetMask("MouseInteract")).GetComponentInParent<BunnyController>() == null, 30f);
                Run("click TopCenterCagePoos/Poo(Clone)");
            }
            PassLine("Spotless", 30f);
            PassLine("Now let us", 30f);

            // The shop: coins, a locked item refused, the brush bought; the brush takes Moko to euphoria.
            Run("hover BunniesIcon", "click ShopIcon");
            PassLine("Welcome", 30f);
            PassLine("Here are", 30f);
            Run("click CommoditiesUpperShelf/ShopItem(Clone)");
            // After the refused item the money is 75 and the hay is still 19, so nothing was
            // bought.
            Assert.Equal(75, InventoryManager.Money);
            Assert.Equal("19", Shown("HayCount"));
            Run("click CommoditiesLowerShelf/ShopItem(Clone)");
            // The brush costs all 75, leaving 0.
            Assert.Equal(0, InventoryManager.Money);
            PassLine("A fine purchase", 30f);
            PassLine("Let us go back", 30f);
            Run("click BunniesIcon");
            PassLine("There he is", 30f);
            PassLine("Open the toolbox", 30f);
            // Two brushings on Moko raise its happiness to 0.95 or more.
            Run("click ToolboxTab", "drag Brush TopCenterCageBunnies/Bunny(Clone) 2", "drag Brush TopCenterCageBunnies/Bunny(Clone) 4");
            Assert.True(moko.BunnyHappinessController.HappinessScore >= 0.95f);
            PassLine("Look at him", 30f);
            PassLine("You have the knack", 30f);

            // The clock slides in and counts down Opheline's 40 s, then slides out.
            RectTransform clock = Find<RectTransform>("Clock"), hand = Find<RectTransform>("ClockHand");
            Run("wait 5");
            // Five seconds after the last line the clock is in at y 470; 45 s later, past its 40 s
            // countdown, it is out at y 640.
            Assert.Equal(470f, clock.anchoredPosition.y, 1);
            float angle = hand.localEulerAngles.z;
            Run("wait 10");
            Assert.NotEqual(angle, hand.localEulerAngles.z);
            Run("wait 30");
            Assert.Equal(640f, clock.anchoredPosition.y, 1);

            // Opheline: a bunny of hers for the free cage; Moko joins it and four lop-eared babies are born.
            foreach (string line in new[] { "Ha!", "I am", "Opheline", "A gift" }) PassLine(line, 30f);
            // Opheline's bunny is moved into the free top-left cage, and Moko joins it there.
            DragBunny("BottomLeftCageBunnies/Bunny(Clone)", "TopLeftCage");
            PassLine("Good choice", 30f);
            PassLine("Put Moko", 30f);
            DragBunny("TopCenterCageBunnies/Bunny(Clone)", "TopLeftCage");
            CageController left = Find<CageController>("TopLeftCage");
            PassLine("Babies", 30f);
            // Four of the top-left cage's bunnies are not adults.
            Assert.Equal(4, left.BunniesList.Count(b => !b.IsAdult));
            PassLine("Clients pay", 30f);

            // The first order wants a lop-eared baby.
            Run("hover BunniesIcon", "click OrdersIcon");
            PassLine("These are the orders", 30f);
            PassLine("Click on the order", 30f);
            Run("click OrderNote(Clone)");
            PassLine("Then choose", 30f);
            Run("click ConfirmOrderButton");
            PassLine("The checklist", 30f);
            PassLine("Drag a bunny", 30f);
            // Drags the first baby of the top-left cage into the order box.
            DragBunny(BunnyIn("TopLeftCageBunnies", b => !b.IsAdult), "BoxDropZone");
            Run("click ShipButton");
            PassLine("Shipped", 30f);
            Run("click CollectRewardButton");
            PassLine("Not bad", 30f);
            // The reward takes the money from the 0 left after the brush to 100.
            Assert.Equal(100, InventoryManager.Money);
            // Its end is not played again on a later dialogue's outro.
            Assert.DoesNotContain(Handlers(typeof(DialogueManager), nameof(DialogueManager.OnDialogueEvent)), d => d.Target is OphelineInOrderInstructor);

            // Free time: Opheline's straight-eared, sad bunny fills the order that pays in carrots.
            Run("hover BunniesIcon", "click OrdersIcon", "wait 1", "click OrderNote(Clone)#2", "click ConfirmOrderButton", "wait 1");
            // Picks Opheline's bunny by its name from the top-left cage.
            DragBunny(BunnyIn("TopLeftCageBunnies", b => b.Name == "22680"), "BoxDropZone");
            Run("click ShipButton", "wait 2", "click CollectRewardButton", "wait 2", "click FoodTab");
            Assert.Equal("10", Shown("CarrotCount"));

            // The demo's time runs out (the player keeps moving the pointer), then its end: stop here.
            for (int i = 0; i < 12 && !Shown("DialogueText").StartsWith("The day is over"); i++) Run(i % 2 == 0 ? "hover Coin" : "hover MoneyCounter", "wait 25");
            PassLine("The day is over", 30f);
            PassLine("Do you want", 30f);
            // Chooses the Stop here answer to the question.
            Run("click Stop here");
            PassLine("Rest well", 30f);
            PassLine("Thank you", 30f);
            // The closing canvas renders through the main camera.
            Assert.Same(Camera.main, Find<Canvas>("ClosingCanvas(Clone)").worldCamera);
            Run("wait 2");
            // Two seconds later the game is back at the menu.
            Assert.Equal("Menu", Engine.ActiveScene);
        }
    }
}
