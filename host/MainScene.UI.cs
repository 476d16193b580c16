/*
 * Builds the main scene's interface in code, one canvas per part, and hands the parts to a
 * UIController. UI calls each builder in turn: raycast block, dialogue, place icons, then a HUD
 * canvas holding the inventory, money counter, clock and settings button, then the shops, orders
 * and photo screens. Each builder returns its controller, and some fill extra references through
 * out parameters. Helpers such as Slot, NoteParts, Reward and Checklist build repeated pieces.
 * Every component is wired by passing alternating field-name and value pairs to Make.Add or
 * Make.Set, so each string must match a field of the component it is set on.
 */
using System.Collections.Generic;
using Dialogues;
using Inventory;
using Inventory.DragAndDrop;
using Inventory.Food;
using Inventory.InventoryAnimation;
using Inventory.Items.Brush;
using Inventory.Items.CameraItem;
using Inventory.Tabs;
using Locations;
using Locations.LocationIcons;
using Orders;
using Orders.Checklist;
using Orders.Reward;
using Shop;
using TMPro;
using UI;
using UI.Button;
using UI.Button.Styles;
using UI.Pause;
using UI.TutorialArrow;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>
        /// The canvases over the world and every part the UI controller hands out. Screens away from the bunnies
        /// (shop, orders) sit on canvases in the world, where the camera pans to (both at one place: their
        /// animators slide one in); buttons over the world are placed where no bunny or poo lies under them.
        /// </summary>
        private static UIController UI(out PauseCanvasController pause, out ClockController clock)
        {
            // UIController sits on its own empty object and only receives, at the end, the
            // references the builders below return.
            GameObject uiObject = Make.Go("UIController");
            RaycastBlockCanvasController raycastBlock = RaycastBlock();
            DialogueUIController dialogue = DialogueUI();
            LocationIconExtensionController locations = LocationIcons(out BackButtonIconController back);
            // The HUD canvas parents the inventory, the coin and counter at the upper right, the
            // clock and the pause button.
            Transform hud = Canvas("HudCanvas", 4).transform;
            // The TabPanel image is returned and given to UIController as tabPanel, while its
            // background and tab-group controllers come back through the out parameters.
            GameObject tabPanel = InventoryUI(hud, out TabPanelBackgroundController tabBackground, out TabButtonsGroupController tabButtons);
            Make.Image("Coin", hud, 760f, 480f, 50f, 50f);
            TextMeshProUGUI moneyCounter = Make.Text("MoneyCounter", hud, "0", 840f, 480f);
            // 53/255 on each channel gives an opaque dark grey of about 0.21.
            moneyCounter.color = new Color(53f / 255f, 53f / 255f, 53f / 255f);
            // The money display is added to the HUD canvas object itself and given both the
            // counter's text and its transform.
            Make.Add<MoneyDisplayController>(hud.gameObject, "moneyCounterTransform", moneyCounter.transform, "moneyCounter", moneyCounter);
            ShopsController shops = Shops(out ShopSignsController signs);
            OrdersCanvasController orders = OrdersUI();
            PhotoController photo = PhotoUI();
            // The clock and pause controllers are not handed to UIController; they leave UI only
            // through its out parameters.
            clock = ClockUI(hud);
            pause = PauseUI(hud);
            return Make.Add<UIController>(uiObject, "tabPanelBackgroundController", tabBackground, "tabButtonsGroupController", tabButtons,
                "shopSignsController", signs, "tabPanel", tabPanel, "locationIconExtensionController", locations,
                "dialogueUIController", dialogue, "photoController", photo, "raycastBlockCanvasController", raycastBlock,
                "shopsController", shops, "ordersCanvasController", orders, "backButtonIconController", back);
        }

        /// <summary>The overlay that blocks the world while a dialogue talks: a click on it passes the line.</summary>
        private static RaycastBlockCanvasController RaycastBlock()
        {
            // The overlay canvas starts disabled, so it blocks nothing until its controller turns
            // it on.
            Canvas canvas = Canvas("RaycastBlockCanvas", 5);
            canvas.enabled = false;
            Image block = Make.Image("RaycastBlock", canvas.transform, 0f, 0f, 1920f, 1080f);
            // Black at 0.3 alpha dims the world behind the dialogue without hiding it.
            block.color = new Color(0f, 0f, 0f, 0.3f);
            // The full-screen image also serves as the overlay's button, and an 800 by 300 row
            // spaced 100 apart becomes the parent for any buttons the controller lays out over it.
            return Make.Add<RaycastBlockCanvasController>(canvas.gameObject, "raycastBlockCanvas", canvas,
                "button", block.gameObject.AddComponent<ButtonController>(),
                "buttonsParentTransform", Make.Add<HorizontalLayoutGroup>(Make.Ui("OverlayButtons", canvas.transform, 0f, 0f, 800f, 300f), "spacing", 100f).transform);
        }

        /// <summary>
        /// The dialogue box, along the top of the screen where it covers nothing that a dialogue asks the player to
        /// use: the speaker's headshot with its gestures, name tag, text, click prompt and voice.
        /// </summary>
        private static DialogueUIController DialogueUI()
        {
            Canvas canvas = Canvas("DialogueCanvas", 6);
            // The 1100 by 200 box sits at (100, 400), and its text goes in a 1000 by 160 zone
            // centred inside it, leaving 50 units of margin left and right and 20 above and below.
            GameObject box = Make.Image("DialogueBox", canvas.transform, 100f, 400f, 1100f, 200f).gameObject;
            GameObject zone = Make.Ui("DialogueWritableZone", box.transform, 0f, 0f, 1000f, 160f);
            TextMeshProUGUI text = Make.Text("DialogueText", zone.transform);
            // The click prompt sits toward the box's lower right and the speaker's name toward its
            // upper left.
            TextMeshProUGUI prompt = Make.Text("DialogueClickPrompt", box.transform, "", 450f, -70f);
            TextMeshProUGUI speaker = Make.Text("DialogueSpeaker", box.transform, "", -400f, 80f);
            // The box controller gets the text plus controllers for the writable zone, click
            // prompt and name tag; the zone's controller is handed its own transform.
            DialogueBoxController boxController = Make.Add<DialogueBoxController>(box, "dialogueBoxText", text,
                "dialogueWritableZoneController", Make.Add<DialogueWritableZoneController>(zone, "zoneRect", zone.transform),
                "dialogueClickPromptController", prompt.gameObject.AddComponent<DialogueClickPromptController>(),
                "dialogueNameTagController", Make.Add<DialogueNameTagController>(speaker.gameObject, "nameTagTextComponent", speaker),
                "boxRect", box.transform);
            // The box spans x from -450 to 650 (100 ± 550), so this 250-wide anchor at -650,
            // spanning -775 to -525, stays to its left.
            GameObject anchor = Make.Ui("HeadshotAnchor", canvas.transform, -650f, 380f, 250f, 250f);
            GameObject headshot = Make.Image("Headshot", anchor.transform, 0f, 0f, 250f, 250f).gameObject;
            // All four gestures share one spot, 100 right of and 80 below the headshot's centre.
            GameObject Gesture(string name) => Arrow(name, headshot.transform, 100f, -80f);
            // The head animator is loaded by name, while the anchor's is a slide controller made
            // from its reset and isAway parameters.
            HeadshotController headshotController = Make.Add<HeadshotController>(headshot, "headshot", headshot.GetComponent<Image>(),
                "bossyFinger", Gesture("BossyFinger"), "angryHashtag", Gesture("AngryHashtag"), "laughHand", Gesture("LaughHand"),
                "heyHand", Gesture("HeyHand"), "headAnimator", Animator(headshot, "HeadshotAnimator"),
                "anchorAnimator", Animator(anchor, Make.Slide("HeadshotAnchor", anchor.transform, "reset", "isAway", true)));
            // The voice object gets its audio source here; its VoiceController is added further
            // down, when the dialogue controller is wired.
            GameObject voice = Make.Go("DialogueVoice", canvas.transform, 0f, 0f, true);
            Source(voice);
            // The box and the headshot fade in and out together.
            canvas.gameObject.AddComponent<CanvasGroup>();
            // One behaviour instance is shared by the hidden and shown states, so it runs on entry
            // to either.
            var boxBehaviour = ScriptableObject.CreateInstance<DialogueAnimatorStateBehaviour>();
            // A positive "entering" moves the box to shown and a negative one to hidden.
            Animator boxAnimator = Animator(canvas.gameObject, Make.Controller("DialogueBoxAnimator",
                new[] { GroupState("DialogueBoxHidden", false, boxBehaviour), GroupState("DialogueBoxShown", true, boxBehaviour) },
                (null, "DialogueBoxShown", "entering>0"), (null, "DialogueBoxHidden", "entering<0")));
            return Make.Add<DialogueUIController>(canvas.gameObject, "dialogueBoxAnimator", boxAnimator, "dialogueBoxController", boxController,
                "dialogueVoiceController", voice.AddComponent<VoiceController>(), "headshotController", headshotController);
        }

        /// <summary>
        /// The place icons, top left: the burger/back button, and the strip that slides out with one icon per place
        /// (achievements are not in the demo, so their icon starts disabled).
        /// </summary>
        private static LocationIconExtensionController LocationIcons(out BackButtonIconController back)
        {
            // The place icons get their own canvas, separate from the HUD.
            Canvas canvas = Canvas("LocationIconsCanvas", 15);
            GameObject strip = Make.Ui("LocationIcons", canvas.transform, -700f, 480f, 500f, 100f);
            // Icons are white normally, pink under the pointer, a deeper pink when selected and
            // grey when disabled.
            Make.Add<LocationIconsGroupController>(strip, "baseColor", Color.white, "hoverColor", new Color(1f, 0.85f, 0.9f),
                "selectedColor", new Color(1f, 0.6f, 0.75f), "disabledColor", Color.gray);
            // The strip's 500 by 100 background gets a CanvasGroup so its collapsed and expanded
            // states can show or hide it.
            GameObject background = Make.Image("LocationIconBackground", strip.transform, 0f, 0f, 500f, 100f).gameObject;
            background.AddComponent<CanvasGroup>();
            // An icon shows while forced to, or while the strip is expanded unless forced hidden.
            RuntimeAnimatorController iconController = Make.Controller("LocationIconAnimator", new[] { GroupState("IconShown", true), GroupState("IconHidden", false) },
                ("IconShown", "IconHidden", "forceHide"), ("IconShown", "IconHidden", "expansion<0 !forceShow"),
                ("IconHidden", "IconShown", "forceShow"), ("IconHidden", "IconShown", "expansion>0 !forceHide"));
            // Each 80 by 80 icon gets a CanvasGroup and an animator built from the one shared icon
            // controller, an arrow 70 below it, and its destination. Only callers that pass
            // isDisabled get a disabled icon.
            T Icon<T>(string name, float x, Location destination, bool isDisabled = false) where T : LocationIconController
            {
                Image image = Make.Image(name, strip.transform, x, 0f, 80f, 80f);
                image.gameObject.AddComponent<CanvasGroup>();
                return Make.Add<T>(image.gameObject, "animator", Animator(image.gameObject, iconController), "image", image,
                    "arrow", Arrow(name + "Arrow", image.transform, 0f, -70f), "destination", destination, "isDisabled", isDisabled);
            }
            // The back button is built like the other icons and leads to Bunnies, but its sprite
            // is replaced by "Menu".
            back = Icon<BackButtonIconController>("BackButton", -200f, Location.Bunnies);
            back.GetComponent<Image>().sprite = Make.Sprite("Menu");
            // With icons 100 apart from -100 to 200 and the back button at -200, the five 80-wide
            // icons span -240 to 240, inside the strip's -250 to 250. Only achievements is
            // disabled.
            var icons = Make.Set(new LocationsListOfLocationIconControllers(), "bunnies", Icon<LocationIconController>("BunniesIcon", -100f, Location.Bunnies),
                "shop", Icon<LocationIconController>("ShopIcon", 0f, Location.Shop), "orders", Icon<LocationIconController>("OrdersIcon", 100f, Location.Orders),
                "achievements", Icon<LocationIconController>("AchievementsIcon", 200f, Location.Achievements, true));
            // "forceCollapse" sends the background to collapsed from any state it is in, while
            // expansion above or below zero moves it between collapsed and expanded.
            return Make.Add<LocationIconExtensionController>(strip, "backButtonController", back, "locationIconControllers", icons,
                "locationIconBackgroundTransform", background.transform, "locationIconExtensionAnimator", Animator(background, Make.Controller("LocationIconBackgroundAnimator",
                    new[] { GroupState("IconBackgroundCollapsed", false), GroupState("IconBackgroundExpanded", true) }, (null, "IconBackgroundCollapsed", "forceCollapse"),
                    ("IconBackgroundCollapsed", "IconBackgroundExpanded", "expansion>0"), ("IconBackgroundExpanded", "IconBackgroundCollapsed", "expansion<0"))),
                "locationIconCanvas", canvas, "arrow", Arrow("LocationIconsArrow", strip.transform, -200f, -70f));
        }

        /// <summary>
        /// The inventory, bottom left: one tab per store over its panel, where each item the player owns shows its
        /// icon and quantity; food icons drop food into a cage, the brush brushes the bunnies it passes over.
        /// </summary>
        private static GameObject InventoryUI(Transform hud, out TabPanelBackgroundController tabBackground, out TabButtonsGroupController tabButtons)
        {
            // The inventory is 700 by 260 at (-560, -380); its panel and tab row are both placed
            // relative to it.
            GameObject inventory = Make.Ui("Inventory", hud, -560f, -380f, 700f, 260f);
            // The inventory slides on its "exiting" parameter, with "exiting<0" and "exiting>0"
            // handed to Make.Slide.
            Make.Add<InventoryAnimatorController>(inventory, "animator", Animator(inventory, Make.Slide("Inventory", inventory.transform, "exiting<0", "exiting>0", true)));
            Image panel = Make.Image("TabPanel", inventory.transform, 0f, 0f, 700f, 160f);
            // The panel image shows one of three sprites, one per store; the background controller
            // picks it.
            tabBackground = Make.Add<TabPanelBackgroundController>(panel.gameObject, "backgroundImage", panel, "backgroundSprites",
                Make.Set(new InventoryStoreTypesList<Sprite>(), "food", Make.Sprite("FoodPanel"), "toolbox", Make.Sprite("ToolboxPanel"), "laboratory", Make.Sprite("LaboratoryPanel")));
            // The tab row sits 110 above the panel's centre, so it rests on the panel's top edge.
            GameObject tabs = Make.Ui("Tabs", inventory.transform, 0f, 110f, 700f, 60f);
            // Each store has its own panel under TabPanel with its slots 140 apart from -220;
            // three items land at -220, -80 and 60. Only the Food panel starts active, so food
            // shows first. The tab is labelled with the lower-cased store name, so Food gives
            // "food".
            TabButtonController Tab(InventoryStoreType store, float x, params string[] items)
            {
                GameObject storePanel = Make.Ui(store + "Panel", panel.transform, 0f, 0f, 700f, 160f);
                for (int i = 0; i < items.Length; i++) Slot(storePanel.transform, items[i], -220f + 140f * i);
                storePanel.SetActive(store == InventoryStoreType.Food);
                ButtonController button = Button(store + "Tab", tabs.transform, x, 0f, null, 180f, 60f);
                Label(store + "TabText", button.transform, store.ToString().ToLowerInvariant());
                return Make.Add<TabButtonController>(button.gameObject, "inventoryStore", store, "button", button, "storePanel", storePanel,
                    "arrow", Arrow(store + "TabArrow", button.transform, 0f, 60f));
            }
            // Tabs sit at -220, 0 and 220, and the laboratory tab gets no items, so its panel
            // starts empty.
            tabButtons = Make.Add<TabButtonsGroupController>(tabs, "tabButtonControllersList", Make.Set(new InventoryStoreTypesList<TabButtonController>(),
                "food", Tab(InventoryStoreType.Food, -220f, "Hay", "Carrot", "Steak"),
                "toolbox", Tab(InventoryStoreType.Toolbox, 0f, "Brush", "PooShovel", "Camera"),
                "laboratory", Tab(InventoryStoreType.Laboratory, 220f)));
            // The TabPanel image is returned, not the Inventory root that holds the tabs.
            return panel.gameObject;
        }

        /// <summary>An item's slot: its icon (dragged out of the panel onto the world) and its quantity.</summary>
        private static void Slot(Transform panel, string itemName, float x)
        {
            // The item is looked up by name, and that same name also names the slot, its icon and
            // its sounds.
            InventoryItem item = Items[itemName];
            GameObject slot = Make.Ui(itemName + "Slot", panel, x, 0f, 120f, 120f);
            GameObject icon = Make.Image(itemName, slot.transform, 0f, 0f, 100f, 100f).gameObject;
            // Every icon can be dragged and hovered; the grab sound's controller listens to the
            // hover handler.
            ItemDragHandler drag = icon.AddComponent<ItemDragHandler>();
            ItemHoverHandler hover = Make.Add<ItemHoverHandler>(icon, "iconTransform", icon.transform);
            Sound<ItemGrabAudioController>(Make.Go(itemName + "GrabSound", icon.transform, 0f, 0f, true), "ItemGrab1", "ItemGrab2").Set("itemHoverHandler", hover);
            // Only food items get a FoodIconController, which drives the icon's image.
            if (item is FoodInventoryItem)
                Make.Add<FoodIconController>(icon, "iconImage", icon.GetComponent<Image>());
            // The brush is recognised only by the name "Brush". It gets a 0.5 radius, plus a sound
            // and particles that read the brush controller, both children of the icon.
            if (itemName == "Brush")
            {
                BrushController brush = Make.Add<BrushController>(icon, "radius", 0.5f, "itemDragHandler", drag);
                Sound<BrushAudioController>(Make.Go("BrushSound", icon.transform, 0f, 0f, true), "Brushing1", "Brushing2").Set("brushController", brush);
                Make.Add<BrushParticlesController>(Make.Go("BrushParticles", icon.transform, 0f, 0f, true), "brushController", brush)
                    .gameObject.AddComponent<ParticleSystem>();
            }
            // The quantity text sits at (40, -40), toward the slot's lower right.
            Make.Add<InventoryIconSlotController>(slot, "inventoryItem", item, "icon", icon, "quantityText", Make.Text(itemName + "Count", slot.transform, "", 40f, -40f));
        }

        /// <summary>
        /// The shops' screen: three shops one above the other, a screen apart (the group scrolls to the chosen one,
        /// the others lie out of view), each with its two shelves that the shop's items fill, and the signs that
        /// choose a shop.
        /// </summary>
        private static ShopsController Shops(out ShopSignsController signs)
        {
            // The shops live on a screen-sized canvas in the world.
            Canvas canvas = ScreenInWorld("ShopsCanvas", 2);
            GameObject shops = Make.Ui("Shops", canvas.transform, 0f, 0f, 1400f, 900f);
            // The group is offset by -66.8. Shops are stacked in it at 0, -1100 and -2200: each is
            // 700 high, so 400 units separate one from the next.
            GameObject group = Make.Ui("ShopsGroup", shops.transform, 0f, -66.8f, 1400f, 900f);
            // A shelf is a 1200 by 200 horizontal layout, so the items placed on it are spaced 50
            // apart automatically.
            Transform Shelf(string name, Transform shop, float y) => Make.Add<HorizontalLayoutGroup>(Make.Ui(name, shop, 0f, y, 1200f, 200f), "spacing", 50f).transform;
            // Each 1400 by 700 shop has its upper shelf 150 above centre and its lower shelf 150
            // below.
            ShopController Shop(ShopType type, float y)
            {
                GameObject shop = Make.Image(type + "Shop", group.transform, 0f, y, 1400f, 700f).gameObject;
                return Make.Add<ShopController>(shop, "shopType", type, "upperShelf", Shelf(type + "UpperShelf", shop.transform, 150f),
                    "lowerShelf", Shelf(type + "LowerShelf", shop.transform, -150f));
            }
            var shopList = Make.Set(new ShopTypesListOfShopControllers(), "commodities", Shop(ShopType.Commodities, 0f),
                "advanced", Shop(ShopType.Advanced, -1100f), "cosmetics", Shop(ShopType.Cosmetics, -2200f));
            // The signs column is 250 wide at x 800, spanning 675 to 925 beside the shops' -700 to
            // 700.
            GameObject signsObject = Make.Ui("ShopSigns", canvas.transform, 800f, 0f, 250f, 600f);
            ShopSignController Sign(ShopType type, float y)
            {
                // Signs are 250 by 120 at y 200, 0 and -200. Each has a content child labelled
                // with the lower-cased shop type and an animator loaded by name.
                ButtonController button = Button(type + "Sign", signsObject.transform, 0f, y, null, 250f, 120f);
                GameObject content = Make.Ui(type + "SignContent", button.transform, 0f, 0f, 250f, 120f);
                Label(type + "SignText", content.transform, type.ToString().ToLowerInvariant());
                return Make.Add<ShopSignController>(button.gameObject, "content", content, "animator", Animator(button.gameObject, "ShopSignAnimator"), "button", button);
            }
            signs = Make.Add<ShopSignsController>(signsObject, "signControllers", Make.Set(new ShopTypesListOfSignControllers(),
                "commodities", Sign(ShopType.Commodities, 200f), "advanced", Sign(ShopType.Advanced, 0f), "cosmetics", Sign(ShopType.Cosmetics, -200f)),
                "shopSignsAnimator", Animator(signsObject, Make.Slide("ShopSigns", signsObject.transform, "entering>0", "entering<0")));
            // The group animator slides on "transition" above or below zero. The controller also
            // gets the group's transform, which moves to the chosen shop.
            return Make.Add<ShopsController>(shops, "shopControllers", shopList,
                "groupAnimator", Animator(shops, Make.Slide("ShopsGroup", shops.transform, "transition>0", "transition<0")), "groupTransform", group.transform);
        }

        /// <summary>
        /// The orders' screen: the notes of the orders waiting, the selected order's details with its checklist and
        /// confirm button, the checklist shown over the bunnies while an order is being filled, and the reward popup.
        /// </summary>
        private static OrdersCanvasController OrdersUI()
        {
            // The orders screen is a second canvas in the world, built like the shops' one.
            Canvas canvas = ScreenInWorld("OrdersCanvas", 3);
            GameObject orders = Make.Ui("Orders", canvas.transform, 0f, 0f, 1600f, 900f);
            // The notes holder is a 1400 by 500 horizontal layout at y 100 that spaces the order
            // notes 50 apart.
            Transform notes = Make.Add<HorizontalLayoutGroup>(Make.Ui("OrderNotesHolder", orders.transform, 0f, 100f, 1400f, 500f), "spacing", 50f).transform;
            // The notes slide away when one is chosen (forceExit) and back (forceEnter), as with the screen (entering).
            RuntimeAnimatorController notesSlide = Make.Slide("OrderNotes", notes, "entering>0", "entering<0", false, notes.name);
            // These two transitions are added after Make.Slide has built the controller, and they
            // refer to its states as OrderNotesIn and OrderNotesOut.
            notesSlide.transitions.AddRange(new (string, string, string)[] { (null, "OrderNotesIn", "forceEnter"), (null, "OrderNotesOut", "forceExit") });
            var notesBehaviour = ScriptableObject.CreateInstance<OrderNotesHolderStateMachineBehaviour>();
            // A single behaviour instance is added to every state of the slide controller before
            // the Animator is made from it.
            foreach (AnimatorState state in notesSlide.states) state.behaviours.Add(notesBehaviour);
            // This animator is handed to OrdersCanvasController at the end, not to the precisions
            // panel.
            Animator ordersAnimator = Animator(orders, notesSlide);
            Sound<OrdersAudioController>(Make.Go("OrdersSound", orders.transform, 0f, 0f, true), "OrdersOpen");

            // The 1000 by 700 details panel at y -100 holds the note on the left at -250, with the
            // checklist and confirm button on the right at 250.
            GameObject precisions = Make.Ui("OrderPrecisions", orders.transform, 0f, -100f, 1000f, 700f);
            GameObject note = Make.Image("PrecisionsNote", precisions.transform, -250f, 0f, 400f, 500f).gameObject;
            // The "Precisions" prefix names the note's parts, for example PrecisionsNoteOverlay
            // and PrecisionsReward.
            OrderNoteController noteController = NoteParts<OrderNoteController>(note, "Precisions");
            ButtonController confirm = Button("ConfirmOrderButton", precisions.transform, 250f, -250f, null);
            Label("ConfirmOrderButtonText", confirm.transform, "choose_bunny");
            // Unlike the other slides here, the precisions slide is given the parameter names
            // "entering" and "exiting" with no comparison.
            Make.Add<OrderPrecisionsController>(precisions, "orderNoteController", noteController,
                "animator", Animator(precisions, Make.Slide("OrderPrecisions", precisions.transform, "entering", "exiting")),
                "checklistController", Checklist("PrecisionsChecklist", precisions.transform, 250f), "transitionAudioSource", Source(precisions, "NoteTransition"),
                "confirmButton", confirm, "confirmButtonArrowOwner", Make.Add<SimpleTutorialArrowOwner>(confirm.gameObject, "tutorialArrow", Arrow("ConfirmOrderArrow", confirm.transform, 0f, 60f)));

            // Over the bunnies while an order is filled: a screen canvas that the camera does not move.
            Canvas overlayCanvas = Canvas("BunniesOrderOverlayCanvas", 4);
            // The overlay checklist is 400 by 500 at (700, 200), toward the upper right of its
            // screen canvas.
            GameObject overlay = Make.Ui("BunniesOrderOverlay", overlayCanvas.transform, 700f, 200f, 400f, 500f);
            Make.Add<BunniesOrderOverlayController>(overlay, "checklistController", Checklist("OverlayChecklist", overlay.transform, 0f),
                "animator", Animator(overlay, Make.Slide("BunniesOrderOverlay", overlay.transform, "entering>0", "entering<0")));

            Canvas popupCanvas = Canvas("RewardPopupCanvas", 7);
            GameObject popup = Make.Ui("RewardPopup", popupCanvas.transform, 0f, 0f, 600f, 600f);
            // The light shines behind the rest of the popup.
            Transform light = Make.Image("RewardLight", popup.transform, 0f, 0f, 800f, 800f).transform;
            // The collect button sits 220 below the popup's centre, under the reward.
            ButtonController collect = Button("CollectRewardButton", popup.transform, 0f, -220f, null);
            Label("CollectRewardButtonText", collect.transform, "collect");
            // The popup's CanvasGroup is what lets its hidden and shown states apply.
            popup.AddComponent<CanvasGroup>();
            // "entering" shows the popup and "exiting" hides it. Its reward row, built with the
            // prefix "Popup", sits at the popup's centre.
            OrderRewardPopupController popupController = Make.Add<OrderRewardPopupController>(popup, "canvas", popupCanvas,
                "animator", Animator(popup, Make.Controller("RewardPopupAnimator", new[] { GroupState("RewardPopupHidden", false), GroupState("RewardPopupShown", true) },
                    (null, "RewardPopupShown", "entering"), (null, "RewardPopupHidden", "exiting"))),
                "orderRewardController", Reward("Popup", popup.transform, 0f),
                "bunniesParticleSystem", Make.Go("RewardBunnies", popup.transform, 0f, 0f, true).AddComponent<ParticleSystem>(),
                "lightRect", light, "collectButton", collect,
                "collectButtonArrowOwner", Make.Add<SimpleTutorialArrowOwner>(collect.gameObject, "tutorialArrow", Arrow("CollectRewardArrow", collect.transform, 0f, 60f)));
            // Both popup sounds are linked to the popup controller after it exists, so they can
            // follow its events.
            Sound<OrderRewardPopupCollectAudioSource>(Make.Go("RewardCollectSound", popup.transform, 0f, 0f, true), "RewardCollect1", "RewardCollect2")
                .Set("orderRewardPopupController", popupController);
            Sound<OrderRewardPopupSpawnAudioSource>(Make.Go("RewardSpawnSound", popup.transform, 0f, 0f, true), "RewardSpawn")
                .Set("orderRewardPopupController", popupController);

            // The precisions and overlay controllers were not kept when they were added, so they
            // are fetched back with GetComponent.
            return Make.Add<OrdersCanvasController>(orders, "orderPrecisionsController", precisions.GetComponent<OrderPrecisionsController>(),
                "ordersHolder", notes, "animator", ordersAnimator, "bunniesOrderOverlayController", overlay.GetComponent<BunniesOrderOverlayController>(),
                "orderRewardPopupController", popupController);
        }

        /// <summary>A note's parts: the picture of what the order asks for, its reward, and the hover overlay.</summary>
        private static T NoteParts<T>(GameObject note, string prefix) where T : OrderNoteController
        {
            // The hover overlay covers the whole 400 by 500 note and starts hidden.
            GameObject overlay = Make.Image(prefix + "NoteOverlay", note.transform, 0f, 0f, 400f, 500f).gameObject;
            overlay.SetActive(false);
            // The order's picture (300 by 240) sits 60 above the note's centre and its reward 180
            // below.
            return Make.Add<T>(note, "orderImage", Make.Image(prefix + "NotePicture", note.transform, 0f, 60f, 300f, 240f),
                "orderRewardController", Reward(prefix, note.transform, -180f), "overlay", overlay);
        }

        private static OrderRewardController Reward(string prefix, Transform parent, float y)
        {
            // A 200 by 80 row with the reward's image at -50 and its count at 50.
            GameObject reward = Make.Ui(prefix + "Reward", parent, 0f, y, 200f, 80f);
            return Make.Add<OrderRewardController>(reward, "rewardImage", Make.Image(prefix + "RewardImage", reward.transform, -50f, 0f, 60f, 60f),
                "rewardCounter", Make.Text(prefix + "RewardCounter", reward.transform, "", 50f, 0f));
        }

        private static ChecklistController Checklist(string name, Transform parent, float x)
        {
            GameObject list = Make.Ui(name, parent, x, 0f, 400f, 400f);
            // The points holder is a vertical layout filling the 400 by 400 list. The arrow at
            // -220 lies 20 units left of the list's left edge.
            return Make.Add<ChecklistController>(list, "checklistPointsHolder", Make.Add<VerticalLayoutGroup>(Make.Ui(name + "Points", list.transform, 0f, 0f, 400f, 400f)).transform,
                "tutorialArrow", Arrow(name + "Arrow", list.transform, -220f, 0f));
        }

        /// <summary>The photo taken with the camera, in its envelope, with the buttons to share it or open the gallery.</summary>
        private static PhotoController PhotoUI()
        {
            Canvas canvas = Canvas("PhotoCanvas", 8);
            GameObject content = Make.Ui("Photo", canvas.transform, 0f, 0f, 1200f, 900f);
            // The photo stands in its envelope, between the back and the front; the buttons lie over them.
            Image envelopeBackground = Make.Image("EnvelopeBackground", content.transform, 0f, -100f, 900f, 400f);
            // UI siblings draw in hierarchy order, so the photo, created between them, is drawn
            // over the envelope's back and under its front.
            Image photo = Make.Image("PhotoPicture", content.transform, 0f, 80f, 800f, 450f);
            Image envelopeForeground = Make.Image("EnvelopeForeground", content.transform, 0f, -150f, 900f, 400f);
            // The photo draws with a new material made from the UI/PhotoDevelop shader and named
            // PhotoDevelop.
            photo.material = new Material(Shader.Find("UI/PhotoDevelop")) { name = "PhotoDevelop" };
            Image flash = Make.Image("PhotoFlash", canvas.transform, 0f, 0f, 1920f, 1080f);
            // The flash covers the screen in white at zero alpha and is no raycast target, so it
            // never catches clicks.
            flash.color = new Color(1f, 1f, 1f, 0f);
            flash.raycastTarget = false;
            // The exit button sits at the content's upper right, (500, 380) inside its 1200 by
            // 900.
            ButtonController exit = Button("PhotoExitButton", content.transform, 500f, 380f, null, 80f, 80f);
            Make.Add<PhotoSharingController>(content, "facebookButton", Button("ShareFacebookButton", content.transform, -150f, -350f, null, 80f, 80f),
                "twitterButton", Button("ShareTwitterButton", content.transform, -50f, -350f, null, 80f, 80f));
            ButtonController gallery = Button("PhotoGalleryButton", content.transform, 150f, -350f, null, 160f, 80f);
            Label("PhotoGalleryButtonText", gallery.transform, "gallery");
            Make.Add<PhotoGalleryButtonController>(gallery.gameObject, "buttonController", gallery);
            // The content's CanvasGroup starts neither interactable nor blocking raycasts, so the
            // hidden photo screen takes no clicks.
            return Make.Add<PhotoController>(content, "photo", photo, "envelopeForeground", envelopeForeground,
                "envelopeBackground", envelopeBackground, "flash", flash,
                "animator", Animator(content, Make.Slide("Photo", content.transform, "enter", "reset")), "envelopeContentAnimator", Animator(photo.gameObject, "EnvelopeContentAnimator"),
                "canvasGroup", Make.Add<CanvasGroup>(content, "interactable", false, "blocksRaycasts", false), "exitButton", exit);
        }

        /// <summary>The clock, waiting above the screen until a countdown brings it down.</summary>
        private static ClockController ClockUI(Transform hud)
        {
            // The clock starts at y 640 and is given (0, 470) as its running position, 170 lower.
            GameObject clock = Make.Image("Clock", hud, 0f, 640f, 120f, 120f).gameObject;
            return Make.Add<ClockController>(clock, "clockTransform", clock.transform, "runningPosition", new Vector2(0f, 470f),
                "clockHandTransform", Make.Image("ClockHand", clock.transform, 0f, 0f, 10f, 100f).transform);
        }

        /// <summary>
        /// The settings button (top right) and the pause screen it opens, as Escape does: continue, options (the
        /// options panel the menu also shows), back to the menu, quit.
        /// </summary>
        private static PauseCanvasController PauseUI(Transform hud)
        {
            // The settings button is 80 by 80 at (880, 400), toward the HUD's upper right.
            ButtonController settings = Button("SettingsButton", hud, 880f, 400f, null, 80f, 80f);
            // Its style controller is read from the button object rather than added. On "entering"
            // above zero it turns -45 degrees about z, and it returns to 0 when entering is below
            // zero.
            Make.Add<InGameSettingsButtonController>(settings.gameObject, "buttonController", settings,
                "buttonStyleController", settings.GetComponent<ColorButtonStyleController>(), "animator", Animator(settings.gameObject, Make.Controller("SettingsButtonAnimator",
                    new[] { new AnimatorState { name = "SettingsButtonIdle", values = { ("", "localEulerAngles", Vector3.zero) } },
                        new AnimatorState { name = "SettingsButtonHovered", values = { ("", "localEulerAngles", new Vector3(0f, 0f, -45f)) } } },
                    (null, "SettingsButtonHovered", "entering>0"), (null, "SettingsButtonIdle", "entering<0"))));

            Canvas canvas = Canvas("PauseCanvas", 20);
            GameObject background = Make.Image("PauseBackground", canvas.transform, 0f, 0f, 1920f, 1080f).gameObject;
            GameObject box = Make.Image("PauseBox", background.transform, 0f, 0f, 1100f, 950f).gameObject;
            TextMeshProUGUI header = Make.Text("PauseHeader", box.transform, "", 0f, 420f);
            GameObject main = Make.Ui("PauseMainContent", box.transform, 0f, 0f, 1000f, 800f);
            GameObject options = Make.Ui("PauseOptionsContent", box.transform, 0f, 0f, 1000f, 800f);
            // Alpha, raycast blocking and interactivity all follow "shown", so the main content
            // starts visible and usable while options starts invisible and inert.
            CanvasGroup Group(GameObject go, bool shown)
            {
                CanvasGroup group = go.AddComponent<CanvasGroup>();
                group.alpha = shown ? 1f : 0f;
                group.blocksRaycasts = group.interactable = shown;
                return group;
            }
            // The main buttons are 400 by 90, placed 130 apart at 200, 70, -60 and -190.
            ButtonController MainButton(string name, string key, float y)
            {
                ButtonController button = Button(name, main.transform, 0f, y, null, 400f, 90f);
                Label(name + "Text", button.transform, key);
                return button;
            }
            // The options panel is built by the menu's own builder under the options content,
            // using the pause canvas's sorting order.
            var optionsController = MenuScene.Options(options.transform, canvas.sortingOrder, out ButtonController clickAway, out ButtonController close);
            // Only its close button is kept, as closeButton; the click-away button it also returns
            // is destroyed immediately.
            Object.DestroyImmediate(clickAway.gameObject);
            return Make.Add<PauseCanvasController>(canvas.gameObject, "continueButton", MainButton("ContinueButton", "continue", 200f),
                "optionsButton", MainButton("PauseOptionsButton", "options", 70f), "backToMenuButton", MainButton("BackToMenuButton", "back_to_menu", -60f),
                "quitButton", MainButton("PauseQuitButton", "quit", -190f), "mainContent", Group(main, true), "optionsContent", Group(options, false),
                "optionsController", optionsController, "closeButton", close, "headerTextComponent", header,
                "boxAnimator", Animator(box, Make.Slide("PauseBox", box.transform, "entering>0", "entering<0")), "pauseBackground", background);
        }
    }
}
