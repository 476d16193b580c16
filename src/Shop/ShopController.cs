/*
 * Shows one shop type's items as icons split over two shelves and keeps them in step with that
 * type's ShopManager. Awake finds the ShopManager through GameManager.ShopsManager and subscribes
 * to its events, so GameManager.ShopsManager and GameManager.UIController must already exist.
 * Content updates destroy and rebuild every icon, while the lock and unlock events only retint the
 * icons already shown. Opening the shop, triggered by the shop signs or by ShopsController, starts
 * the dialogue stored through SetShopOpeningDialogue, or ends the current dialogue when no
 * dialogue is stored and the static flag allows it.
 */
namespace Shop {
    using Dialogues;
    using Dialogues.Data;
    using Inventory;
    using Localization;
    using Locations;
    using Managers;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class ShopController : MonoBehaviour {
        /// <summary>
        /// Static, so one call to EnableDialogueCancel changes every shop controller at once. When
        /// true, opening a shop with no opening dialogue ends the running dialogue.
        /// </summary>
        private static bool stopsDialoguesOnOpen = true;

        [SerializeField] ShopType shopType;
        public ShopType ShopType {
            get { return shopType; }
        }

        [SerializeField] Transform upperShelf;
        [SerializeField] Transform lowerShelf;
        private Dictionary<InventoryItem, ShopItemController> shopItems;

        private ShopManager associatedShopManager;

        private void Awake() {
            openingDialogue = null;
            shopItems = new Dictionary<InventoryItem, ShopItemController>();
            GameManager.UIController.ShopSignsController.OnShopChange += HandleShopTypeChange;
            // The indexer throws ArgumentOutOfRangeException if shopType is not Commodities,
            // Advanced or Cosmetics.
            associatedShopManager = GameManager.ShopsManager.Shops[shopType];
            associatedShopManager.OnContentUpdate += HandleShopContentUpdate;
            associatedShopManager.OnAllItemsLock += HandleAllItemsLock;
            associatedShopManager.OnAllItemsUnlock += HandleAllItemsUnlock;
            associatedShopManager.OnItemUnlock += HandleItemUnlock;
        }

        public static void EnableDialogueCancel(bool toEnable) {
            ShopController.stopsDialoguesOnOpen = toEnable;
        }

        private void HandleShopContentUpdate() {
            UpdateDisplayedItems(associatedShopManager.ItemsForSale);
        }

        /// <summary>
        /// The parameter shadows the field, so this.shopType is the controller's own type. isSilent
        /// is not used here.
        /// </summary>
        private void HandleShopTypeChange(ShopType shopType, bool isSilent) {
            if (this.shopType == shopType) {
                HandleShopOpening();
            }
        }

        /// <summary>
        /// The bool in each entry means unlocked, so it is inverted for ForceLock. Example with
        /// five items: itemCount reaches 1, 2 and 3 for the first three, which go to the upper
        /// shelf, and 4 and 5 for the last two, which go to the lower shelf.
        /// </summary>
        private void UpdateDisplayedItems(IReadOnlyDictionary<InventoryItem, bool> itemsForSale) {
            ClearDisplayedItems();

            var itemCount = 0;
            foreach (var itemForSale in itemsForSale) {
                itemCount++;
                var shopItemController = itemForSale.Key.InstantiateShopIcon(associatedShopManager, itemCount <= 3 ? upperShelf : lowerShelf);
                shopItemController.ForceLock(!itemForSale.Value);
                shopItems.Add(itemForSale.Key, shopItemController);
            }
        }

        private void ClearDisplayedItems() {
            foreach (Transform child in upperShelf) {
                Destroy(child.gameObject);
            }

            foreach (Transform child in lowerShelf) {
                Destroy(child.gameObject);
            }

            // A new dictionary replaces the old one, so the rebuild can Add every key without a
            // duplicate-key exception.
            shopItems = new Dictionary<InventoryItem, ShopItemController>();
        }

        /// <summary>
        /// A stored dialogue takes priority. Otherwise the dialogue is ended only while
        /// stopsDialoguesOnOpen is true, and with the flag false nothing happens.
        /// </summary>
        public void HandleShopOpening() {
            if (openingDialogue != null) {
                DialogueManager.StartDialogue(openingDialogue);
            } else if (ShopController.stopsDialoguesOnOpen) {
                DialogueManager.EndDialogue();
            }
        }

        Dialogue openingDialogue;
        public void SetShopOpeningDialogue(Dialogue dialogue) {
            this.openingDialogue = dialogue;
        }

        /// <summary>
        /// Only the shown icons change here. ShopManager updates its own unlocked flags after
        /// raising the event.
        /// </summary>
        private void HandleAllItemsLock() {
            foreach (var shopItemController in shopItems.Values) {
                shopItemController.ForceLock(toLock: true);
            }
        }

        private void HandleAllItemsUnlock() {
            foreach (var shopItemController in shopItems.Values) {
                shopItemController.ForceLock(toLock: false);
            }
        }

        /// <summary>
        /// Items without a shown icon are ignored.
        /// </summary>
        private void HandleItemUnlock(InventoryItem inventoryItem) {
            if (shopItems.TryGetValue(inventoryItem, out var shopItemController)) {
                shopItemController.ForceLock(toLock: false);
            }
        }

        /// <summary>
        /// Each unsubscription is skipped when the object it would reach is null.
        /// </summary>
        private void OnDestroy() {
            if (associatedShopManager != null) {
                associatedShopManager.OnContentUpdate -= HandleShopContentUpdate;
                associatedShopManager.OnAllItemsLock -= HandleAllItemsLock;
                associatedShopManager.OnAllItemsUnlock -= HandleAllItemsUnlock;
                associatedShopManager.OnItemUnlock -= HandleItemUnlock;
            }

            var uiController = GameManager.UIController;
            if (uiController != null && uiController.ShopSignsController != null) {
                uiController.ShopSignsController.OnShopChange -= HandleShopTypeChange;
            }
        }
    }
}
