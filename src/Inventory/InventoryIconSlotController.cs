using Inventory.DragAndDrop;
using Inventory.Food;
using TMPro;
using UnityEngine;

namespace Inventory
{
    /// <summary>
    /// One item's place in an inventory panel: shows its icon and quantity while the item is
    /// owned, hands a food icon the prefab it spawns, and takes one item out of the inventory for
    /// each successful drop.
    /// </summary>
    public class InventoryIconSlotController : MonoBehaviour
    {
        #region LOCAL VARIABLES
        [SerializeField]
        private InventoryItem inventoryItem;
        [SerializeField]
        private GameObject icon;
        [SerializeField]
        private TextMeshProUGUI quantityText;

        private IconController iconController;
        #endregion

        #region INITIALIZE
        /// <summary>
        /// Must wake after InventoryManager.Initialize, which clears the update event.
        /// </summary>
        private void Awake()
        {
            iconController = icon.GetComponent<IconController>();
            if (iconController != null)
            {
                iconController.OnSuccessfulDrop += HandleSuccessfulDrop;
            }
            if (iconController is FoodIconController foodIconController)
            {
                foodIconController.SetInGameFoodPrefab(((FoodInventoryItem)inventoryItem).InGamePrefab);
            }
            InventoryManager.OnInventoryUpdate += Refresh;
            Refresh();
        }
        #endregion

        #region BASIC METHODS
        private void HandleSuccessfulDrop() => InventoryManager.RemoveInventoryItem(inventoryItem);

        private void Refresh()
        {
            InventoryManager.GetStoreContent(inventoryItem.InventoryStore).TryGetValue(inventoryItem, out int quantity);
            icon.SetActive(quantity > 0);
            quantityText.text = inventoryItem.IsQuantifiable && quantity > 0 ? quantity.ToString() : "";
        }
        #endregion

        private void OnDestroy()
        {
            InventoryManager.OnInventoryUpdate -= Refresh;
            if (iconController != null)
            {
                iconController.OnSuccessfulDrop -= HandleSuccessfulDrop;
            }
        }
    }
}
