/*
 * Seeds a session from inspector data in this order: items for sale in each shop, starting
 * inventory, starting money, then initial orders. GameManager runs it after assets load when the
 * tutorial is off. GameManager.ShopsManager and OrdersController must already exist by then.
 */
using Inventory;
using Orders;
using Shop;
using System.Collections.Generic;
using Tools;
using UnityEngine;

namespace Managers
{
    public class EditorInitializer : MonoBehaviour
    {
        [SerializeField]
        private ShopTypesListOfInventoryItemLists initialShopItems;
        [SerializeField]
        private List<InventoryInitializerField> initialInventoryItems;
        [SerializeField]
        private List<Order> initialOrders;
        [SerializeField]
        private int initialMoney;

        public void Initialize()
        {
            //Shops
            foreach (ShopType type in EnumHelpers.GetValues<ShopType>())
            {
                // Every ShopType value is looked up in both ShopsManager.Shops and
                // initialShopItems, so both need an entry for each type.
                ShopManager shop = GameManager.ShopsManager.Shops[type];

                foreach (InventoryItem item in initialShopItems[type])
                {
                    shop.AddItemForSale(item, true);
                }
            }

            //Items
            foreach (InventoryInitializerField inventoryItemField in initialInventoryItems)
            {
                InventoryManager.AddInventoryItem(inventoryItemField.InventoryItem, inventoryItemField.Quantity);
            }

            //Money
            InventoryManager.AddMoneyToBalance(initialMoney);

            //Orders
            foreach (Order order in initialOrders)
            {
                GameManager.OrdersController.AddOrder(order);
            }
        }

        /// <summary>
        /// Inspector pair of an item and how many of it to add.
        /// </summary>
        [System.Serializable]
        private class InventoryInitializerField
        {
            [SerializeField]
            private InventoryItem inventoryItem;
            [SerializeField]
            private int quantity;

            public InventoryItem InventoryItem => inventoryItem;
            public int Quantity => quantity;
        }
    }
}
