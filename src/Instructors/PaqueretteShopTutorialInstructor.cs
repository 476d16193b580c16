/*
 * Runs the shop tutorial. Init restricts the player to the commodities shop, restocks it with five
 * items, turns off item descriptions in the dialogue and starts the dialogue. "receiveMoney" pays
 * the player 75, unlocks only the brush and waits for it to be bought. The brush purchase, or the
 * debug key, sends "brushBought", and "afterPurchase" unlocks every item. "outro" reopens the
 * Bunnies location and ends the instructor.
 */
using Dialogues;
using Inventory;
using Locations;
using Managers;
using Shop;
using UnityEngine;

namespace Instructors
{
    public class PaqueretteShopTutorialInstructor : AbstractInstructor
    {
        private InventoryItem brush;

        /// <summary>
        /// The amount credited to the balance at "receiveMoney".
        /// </summary>
        private const int MoneyGivenByPaquerette = 75;

        private ShopManager commoditiesShopManager;

        public void Init()
        {
            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Shop].HideArrow();

            // Do not let the player go to other shops
            GameManager.UIController.ShopSignsController.SignControllers[ShopType.Commodities].EnableContent(true);
            // Sign content stays disabled for the other two shops.
            GameManager.UIController.ShopSignsController.SignControllers[ShopType.Advanced].EnableContent(false);
            GameManager.UIController.ShopSignsController.SignControllers[ShopType.Cosmetics].EnableContent(false);

            brush = AssetsManager.InventoryItems["Brush"];

            commoditiesShopManager = GameManager.ShopsManager.Shops[ShopType.Commodities];

            // Reset the commodities shop store
            commoditiesShopManager.WipeStore();

            // All five items are added with the same false flag; only the brush is unlocked at
            // "receiveMoney", and the rest at "afterPurchase".
            commoditiesShopManager.AddItemForSale(AssetsManager.InventoryItems["Hay"], false);
            commoditiesShopManager.AddItemForSale(AssetsManager.InventoryItems["Carrot"], false);
            commoditiesShopManager.AddItemForSale(AssetsManager.InventoryItems["PooShovel"], false);
            commoditiesShopManager.AddItemForSale(brush, false);
            commoditiesShopManager.AddItemForSale(AssetsManager.InventoryItems["Camera"], false);

            // Only Shop stays enabled until the outro enables Bunnies.
            LocationsManager.DisableLocationsExcept(Location.Shop);
            DialogueManager.OnDialogueEvent += HandleDialogueEvent;

            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
            DialogueManager.StartDialogue(AssetsManager.Dialogues["DemoDialogue2-PaqueretteShop"]);

            DialogueManager.IgnoreItemDescriptions(true);
        }

        private void HandleDialogueEvent(string dialogueEvent)
        {
            switch (dialogueEvent)
            {
                case "receiveMoney":
                    InventoryManager.AddMoneyToBalance(MoneyGivenByPaquerette);
                    GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();
                    commoditiesShopManager.UnlockItem(brush);
                    GameManager.OnDebugKeyPress += HandleDebugKeyPress;
                    commoditiesShopManager.OnPurchase += HandlePurchase;
                    break;
                case "afterPurchase":
                    GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts();
                    commoditiesShopManager.UnlockAllItems();
                    break;
                case "outro":
                    HandleShopDialogueEnd();
                    break;
            }
        }

        /// <summary>
        /// Simulates buying the brush.
        /// </summary>
        private void HandleDebugKeyPress()
        {
            HandlePurchase(brush);
        }

        /// <summary>
        /// Purchases of other items are ignored, and the handlers stay attached until the brush is
        /// bought. Both the debug key and purchase handlers are then removed, so "brushBought" is
        /// sent once.
        /// </summary>
        private void HandlePurchase(InventoryItem inventoryItem)
        {
            if (inventoryItem == brush)
            {
                GameManager.OnDebugKeyPress -= HandleDebugKeyPress;
                commoditiesShopManager.OnPurchase -= HandlePurchase;
                Dialogues.DialogueManager.NotifyEvent("brushBought");
            }
        }

        /// <summary>
        /// Bunnies is enabled and pointed at before the dialogue ends, since Init left only Shop
        /// enabled.
        /// </summary>
        private void HandleShopDialogueEnd()
        {
            DialogueManager.OnDialogueEvent -= HandleDialogueEvent;
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts();

            GameManager.UIController.LocationIconExtensionController.LocationIconControllers[Location.Bunnies].ShowArrow();
            Locations.LocationsManager.EnableLocation(Location.Bunnies);
            DialogueManager.EndDialogue();

            NotifyInstructorOver();
        }
    }
}
