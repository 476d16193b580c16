using System;

namespace Inventory.Tabs
{
    /// <summary>
    /// Tells the inventory's tabs which store has been chosen.
    /// </summary>
    public static class TabsManager
    {
        public static event Action<InventoryStoreType> OnSelectedTabChange = delegate { };

        /// <summary>
        /// Clears subscribers left over from a previous scene, because the event is static.
        /// </summary>
        public static void Initialize()
        {
            OnSelectedTabChange = delegate { };
        }

        /// <summary>
        /// Raises OnSelectedTabChange even when the tab is already the selected one.
        /// </summary>
        public static void ChangeSelectedTabButton(InventoryStoreType inventoryStore)
        {
            OnSelectedTabChange.Invoke(inventoryStore);
        }
    }
}
