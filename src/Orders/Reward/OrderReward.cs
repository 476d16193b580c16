/*
 * Serializable reward data: either an amount of money or a quantity of one inventory item.
 */
using Inventory;
using System;

namespace Orders.Reward
{
    [Serializable]
    public class OrderReward
    {
        public bool isMoney;

        public int quantity;

        public InventoryItem inventoryItem;
    }
}
