/*
 * Serializable per-shop container holding one list of inventory items for each shop type.
 */
namespace Shop {
    using Inventory;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ShopTypesListOfInventoryItemLists : ShopTypesListOf<List<InventoryItem>> {
        public ShopTypesListOfInventoryItemLists() {
        }
    }
}
