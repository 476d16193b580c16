using System;
using System.Collections.Generic;
using System.Reflection;
using Host;
using Inventory;
using Inventory.Food;
using Inventory.Tabs;
using Locations;
using Locations.LocationIcons;
using Managers;
using Orders;
using Orders.Box;
using Orders.Reward;
using Shop;
using TMPro;
using UI;
using UI.Button;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class InventoryTests : IDisposable
    {
        private readonly HashSet<GameObject> rootsBefore = new HashSet<GameObject>(Engine.RootObjects());

        /// <summary>
        /// Destroys the objects that the test built, so later tests' frames never run them.
        /// </summary>
        public void Dispose()
        {
            foreach (GameObject root in Engine.RootObjects())
                if (!rootsBefore.Contains(root))
                    UnityEngine.Object.DestroyImmediate(root);
        }

        [Fact]
        public void BuyingAnAffordableUnlockedItemPaysItsPriceAndStoresIt()
        {
            InventoryManager.Initialize();
            InventoryManager.AddMoneyToBalance(50);
            FoodInventoryItem hay = Item(30);
            ShopManager shop = new ShopManager();
            shop.AddItemForSale(hay);
            InventoryItem bought = null;
            shop.OnPurchase += item => bought = item;

            Click(ShopIcon(hay, shop).gameObject);

            Assert.Equal(20, InventoryManager.Money);
            Assert.Equal(1, InventoryManager.GetStoreContent(InventoryStoreType.Food)[hay]);
            Assert.Same(hay, bought);
        }

        [Fact]
        public void BuyingAnItemDearerThanTheMoneyIsRefused()
        {
            InventoryManager.Initialize();
            InventoryManager.AddMoneyToBalance(10);
            FoodInventoryItem hay = Item(30);
            ShopManager shop = new ShopManager();
            shop.AddItemForSale(hay);
            bool failed = false;
            shop.OnFailedPurchase += () => failed = true;

            Click(ShopIcon(hay, shop).gameObject);

            Assert.Equal(10, InventoryManager.Money);
            Assert.Empty(InventoryManager.GetStoreContent(InventoryStoreType.Food));
            Assert.True(failed);
        }

        [Fact]
        public void ChoosingATabSelectsItAndDeselectsTheOthers()
        {
            TabsManager.Initialize();
            var tabs = new InventoryStoreTypesList<TabButtonController>();
            Engine.Build(() =>
            {
                foreach (InventoryStoreType store in Enum.GetValues(typeof(InventoryStoreType)))
                    Make.Set(tabs, store.ToString().ToLower(), Tab(store));
                Make.Set(new GameObject("Tabs").AddComponent<TabButtonsGroupController>(), "tabButtonControllersList", tabs);
            });

            Click(tabs[InventoryStoreType.Food].gameObject);
            Click(tabs[InventoryStoreType.Toolbox].gameObject);

            Assert.True(IsSelected(tabs[InventoryStoreType.Toolbox]));
            Assert.False(IsSelected(tabs[InventoryStoreType.Food]));
            Assert.False(IsSelected(tabs[InventoryStoreType.Laboratory]));
        }

        [Fact]
        public void CollectingAnOrdersRewardAddsItsMoneyAndItems()
        {
            InventoryManager.Initialize();
            FoodInventoryItem carrot = Item(5);

            CollectReward(new OrderReward { isMoney = true, quantity = 40 });
            CollectReward(new OrderReward { isMoney = false, quantity = 3, inventoryItem = carrot });

            Assert.Equal(40, InventoryManager.Money);
            Assert.Equal(3, InventoryManager.GetStoreContent(InventoryStoreType.Food)[carrot]);
        }

        private static FoodInventoryItem Item(int price)
        {
            FoodInventoryItem item = ScriptableObject.CreateInstance<FoodInventoryItem>();
            item.name = "Hay";
            Make.Set(item, "basePrice", price);
            return item;
        }

        private static ShopItemController ShopIcon(InventoryItem item, ShopManager shop)
        {
            ShopItemController icon = null;
            Engine.Build(() =>
            {
                icon = new GameObject("ShopItem").AddComponent<ShopItemController>();
                var priceTag = new GameObject("PriceTag").AddComponent<ShopPriceTagController>();
                Make.Set(priceTag, "coinImage", new GameObject("Coin").AddComponent<Image>());
                Make.Set(priceTag, "priceTag", new GameObject("Price").AddComponent<TextMeshProUGUI>());
                Make.Set(icon, "priceTag", new GameObject("PriceText").AddComponent<TextMeshProUGUI>());
                Make.Set(icon, "priceTagController", priceTag);
                Make.Set(icon, "itemImage", new GameObject("Item").AddComponent<Image>());
                Make.Set(icon, "selectionBackgroundTransform", new GameObject("Background").transform);
                Make.Set(icon, "selectionBackgroundImage", new GameObject("BackgroundImage").AddComponent<Image>());
            });
            icon.Initialize(item, shop);
            return icon;
        }

        private static TabButtonController Tab(InventoryStoreType store)
        {
            var gameObject = new GameObject(store + "Tab");
            var tab = gameObject.AddComponent<TabButtonController>();
            Make.Set(tab, "inventoryStore", store);
            Make.Set(tab, "button", gameObject.AddComponent<ButtonController>());
            var panel = new GameObject(store + "Panel");
            panel.transform.SetParent(gameObject.transform);
            Make.Set(tab, "storePanel", panel);
            Make.Set(tab, "arrow", new GameObject(store + "Arrow"));
            return tab;
        }

        /// <summary>
        /// A selected tab looks selected and shows its store's panel.
        /// </summary>
        private static bool IsSelected(TabButtonController tab)
        {
            bool isPanelShown = tab.transform.GetChild(0).gameObject.activeSelf;
            Assert.Equal(tab.GetComponent<ButtonController>().IsSelected, isPanelShown);
            return isPanelShown;
        }

        /// <summary>
        /// Ships an order without requirements and collects its reward, as the orders screen, the
        /// box and the reward popup tell the OrdersController; those panels stay asleep.
        /// </summary>
        private static void CollectReward(OrderReward reward)
        {
            LocationsManager.Initialize();
            Order order = ScriptableObject.CreateInstance<Order>();
            Make.Set(order, "orderReward", reward);
            UIController ui = Asleep<UIController>();
            OrdersCanvasController ordersCanvas = Asleep<OrdersCanvasController>();
            Make.Set(ui, "ordersCanvasController", ordersCanvas);
            Make.Set(ui, "backButtonIconController", Asleep<BackButtonIconController>());
            Make.Set(ordersCanvas, "orderPrecisionsController", Asleep<OrderPrecisionsController>());
            Make.Set(ordersCanvas, "orderRewardPopupController", Asleep<OrderRewardPopupController>());
            var locationIcons = new LocationsListOfLocationIconControllers();
            Engine.Build(() =>
            {
                var group = new GameObject("LocationIcons").AddComponent<LocationIconsGroupController>();
                foreach (string location in new[] { "bunnies", "shop", "orders", "achievements" })
                {
                    var icon = new GameObject(location + "Icon").AddComponent<LocationIconController>();
                    icon.transform.SetParent(group.transform);
                    Make.Set(icon, "image", icon.gameObject.AddComponent<Image>());
                    Make.Set(locationIcons, location, icon);
                }
            });
            var locationIconExtension = Asleep<LocationIconExtensionController>();
            Make.Set(locationIconExtension, "locationIconControllers", locationIcons);
            Make.Set(ui, "locationIconExtensionController", locationIconExtension);
            typeof(GameManager).GetProperty(nameof(GameManager.UIController)).SetValue(null, ui);
            GameManager.BoxOrderController = Asleep<BoxOrderController>();
            new OrdersController();

            Raise(ordersCanvas.OrderPrecisionsController, "OnConfirmSelection", order);
            Raise(GameManager.BoxOrderController, "OnOrderConfirm", Asleep<Bunnies.BunnyController>());
            Raise(ordersCanvas.OrderRewardPopupController, "OnRewardCollected");
        }

        /// <summary>
        /// A component on an inactive object, so it neither wakes nor needs its own references.
        /// </summary>
        private static T Asleep<T>() where T : Component
        {
            var gameObject = new GameObject(typeof(T).Name);
            gameObject.SetActive(false);
            return gameObject.AddComponent<T>();
        }

        private static void Raise(object source, string eventName, params object[] arguments)
        {
            FieldInfo field = source.GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
            ((Delegate)field.GetValue(source)).DynamicInvoke(arguments);
        }

        private static void Click(GameObject target) =>
            EventSystem.Execute<IPointerClickHandler>(target, handler => handler.OnPointerClick(new PointerEventData(null)));

    }
}
