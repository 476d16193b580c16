using Managers;
using Shop;
using UnityEngine;

namespace Inventory
{
    /// <summary>
    /// An item that can be sold in the shop and kept in the inventory. Items are assets, keyed by
    /// their asset name in AssetsManager.InventoryItems.
    /// </summary>
    [CreateAssetMenu(fileName = "Item", menuName = "InventoryItem/Item")]
    public class InventoryItem : ScriptableObject
    {
        [SerializeField] private int basePrice;
        [SerializeField] private Sprite outlinedSprite;

        public int BasePrice => basePrice;
        public Sprite OutlinedSprite => outlinedSprite;

        /// <summary>
        /// Items are tools kept one of a kind in the toolbox, unless a subclass says otherwise.
        /// </summary>
        public virtual InventoryStoreType InventoryStore => InventoryStoreType.Toolbox;
        public virtual bool IsQuantifiable => false;

        /// <summary>
        /// Creates this item's icon on a shop shelf from the shared "ShopItem" prefab, so
        /// AssetsManager must have loaded its prefabs first.
        /// </summary>
        public ShopItemController InstantiateShopIcon(ShopManager shopManager, Transform shelf)
        {
            ShopItemController shopItemController = Instantiate(AssetsManager.Prefabs["ShopItem"], shelf)
                .GetComponent<ShopItemController>();
            shopItemController.Initialize(this, shopManager);
            return shopItemController;
        }
    }
}
