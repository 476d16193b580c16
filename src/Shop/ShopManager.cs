/*
 * Holds the model of one shop: the items for sale, each with an unlocked flag, plus events that
 * ShopController and the icons react to. Every change to the set of items raises OnContentUpdate,
 * and lock changes raise their own events. Purchases and failed purchases are only relayed from
 * the icons through the Notify methods. Every event starts with an empty delegate.
 */
namespace Shop {
    using Inventory;
    using System;
    using System.Collections.Generic;

    public class ShopManager {
        /// <summary>
        /// The value is true when the item is unlocked.
        /// </summary>
        private Dictionary<InventoryItem, bool> itemsForSale;
        public IReadOnlyDictionary<InventoryItem, bool> ItemsForSale {
            get { return itemsForSale; }
        }

        public event Action OnContentUpdate = () => { };

        public event Action<InventoryItem> OnPurchase = (InventoryItem a) => { };
        public event Action OnFailedPurchase = () => { };
        public event Action OnAllItemsLock = () => { };
        public event Action OnAllItemsUnlock = () => { };
        public event Action<InventoryItem> OnItemUnlock = (InventoryItem a) => { };

        public ShopManager() {
            this.itemsForSale = new Dictionary<InventoryItem, bool>();
        }

        public void NotifyPurchase(InventoryItem inventoryItem) {
            OnPurchase?.Invoke(inventoryItem);
        }

        public void NotifyFailedPurchase() {
            OnFailedPurchase?.Invoke();
        }
        
        public void LockAllItems() {
            // The event fires before the flags change, so handlers still see the old values in
            // ItemsForSale. UnlockItem does the opposite and fires after the change.
            OnAllItemsLock?.Invoke();

            // Iterates over a copy of the keys so the loop never enumerates the dictionary while
            // writing to it.
            var inventoryItems = new List<InventoryItem>(itemsForSale.Keys);
            foreach (var inventoryItem in inventoryItems) {
                itemsForSale[inventoryItem] = false;
            }
        }
        
        public void UnlockAllItems() {
            OnAllItemsUnlock?.Invoke();

            var inventoryItems = new List<InventoryItem>(itemsForSale.Keys);
            foreach (var inventoryItem in inventoryItems) {
                itemsForSale[inventoryItem] = true;
            }
        }
        
        public void UnlockItem(InventoryItem inventoryItem) {
            // Unknown items are ignored, and no event fires for them.
            if (!itemsForSale.ContainsKey(inventoryItem)) return;
            
            itemsForSale[inventoryItem] = true;

            OnItemUnlock?.Invoke(inventoryItem);
        }
        
        public void AddItemForSale(InventoryItem itemForSale, bool isUnlocked = true) {
            // Adding an item already for sale changes nothing, not even its lock flag, and raises
            // no event.
            if (!itemsForSale.ContainsKey(itemForSale)) {
                itemsForSale.Add(itemForSale, isUnlocked);
                OnContentUpdate?.Invoke();
            }
        }
        
        public void RemoveItemForSale(InventoryItem itemForSale) {
            // Raises OnContentUpdate even when the item was not for sale.
            itemsForSale.Remove(itemForSale);
            OnContentUpdate?.Invoke();
        }

        public void WipeStore() {
            // Readers that already hold ItemsForSale keep a reference to the old dictionary.
            itemsForSale = new Dictionary<InventoryItem, bool>();
            OnContentUpdate?.Invoke();
        }
    }
}
