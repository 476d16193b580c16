using System;
using System.Collections.Generic;
using Tools;

namespace Inventory
{
    /// <summary>
    /// Holds the player's money and the items owned in each inventory store, and notifies
    /// listeners when the money changes.
    /// </summary>
    public static class InventoryManager
    {
        #region LOCAL VARIABLES
        private static Dictionary<InventoryStoreType, Dictionary<InventoryItem, int>> stores;
        #endregion

        #region PROPERTIES
        public static int Money { get; private set; }

        public static event Action OnMoneyUpdate = delegate { };
        public static event Action OnInventoryUpdate = delegate { };
        #endregion

        #region INITIALIZE
        /// <summary>
        /// Empties the inventory and clears subscribers left over from a previous scene, because
        /// the event is static.
        /// </summary>
        public static void Initialize()
        {
            Money = 0;
            OnMoneyUpdate = delegate { };
            OnInventoryUpdate = delegate { };
            stores = new Dictionary<InventoryStoreType, Dictionary<InventoryItem, int>>();
            foreach (InventoryStoreType store in EnumHelpers.GetValues<InventoryStoreType>())
            {
                stores.Add(store, new Dictionary<InventoryItem, int>());
            }
        }
        #endregion

        #region ITEMS
        /// <summary>
        /// The items kept in a store with the quantity owned of each, as the inventory icons show
        /// them.
        /// </summary>
        public static IReadOnlyDictionary<InventoryItem, int> GetStoreContent(InventoryStoreType store) => stores[store];

        /// <summary>
        /// Quantifiable items stack; any other item is owned once, however many are added.
        /// </summary>
        public static void AddInventoryItem(InventoryItem inventoryItem, int quantity = 1)
        {
            Dictionary<InventoryItem, int> store = stores[inventoryItem.InventoryStore];
            store.TryGetValue(inventoryItem, out int ownedQuantity);
            store[inventoryItem] = inventoryItem.IsQuantifiable ? ownedQuantity + quantity : 1;
            OnInventoryUpdate.Invoke();
        }

        /// <summary>
        /// Takes one of an owned item out of its store, as an item used in game (food put in a
        /// cage); the item leaves the store when none is left.
        /// </summary>
        public static void RemoveInventoryItem(InventoryItem inventoryItem)
        {
            Dictionary<InventoryItem, int> store = stores[inventoryItem.InventoryStore];
            if (store.TryGetValue(inventoryItem, out int ownedQuantity))
            {
                if (ownedQuantity > 1)
                {
                    store[inventoryItem] = ownedQuantity - 1;
                }
                else
                {
                    store.Remove(inventoryItem);
                }
                OnInventoryUpdate.Invoke();
            }
        }
        #endregion

        #region MONEY
        public static void AddMoneyToBalance(int amount) => SetMoneyInBalance(Money + amount);

        /// <summary>
        /// The balance is not checked here: callers make sure it covers the amount.
        /// </summary>
        public static void RemoveMoneyFromBalance(int amount) => SetMoneyInBalance(Money - amount);

        public static void SetMoneyInBalance(int amount)
        {
            Money = amount;
            OnMoneyUpdate.Invoke();
        }
        #endregion
    }
}
