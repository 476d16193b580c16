/*
 * Passes TabsManager's selected-store change to the tab of every store. The matching tab is
 * selected and all the others are deselected, so one panel shows at a time.
 */
using Tools;
using UnityEngine;

namespace Inventory.Tabs
{
    /// <summary>
    /// Owns one tab button per store and keeps exactly the chosen one selected.
    /// </summary>
    public class TabButtonsGroupController : MonoBehaviour
    {
        [SerializeField]
        private InventoryStoreTypesList<TabButtonController> tabButtonControllersList;

        public InventoryStoreTypesList<TabButtonController> TabButtonControllersList => tabButtonControllersList;

        private void Awake()
        {
            TabsManager.OnSelectedTabChange += HandleSelectedTabChange;
        }

        private void HandleSelectedTabChange(InventoryStoreType selectedTab)
        {
            // Each enum value is looked up in the inspector list, so every store needs a tab
            // assigned. The indexer throws for a value outside its three slots.
            foreach (InventoryStoreType inventoryStore in EnumHelpers.GetValues<InventoryStoreType>())
            {
                tabButtonControllersList[inventoryStore].UpdateSelection(inventoryStore == selectedTab);
            }
        }

        private void OnDestroy()
        {
            // TabsManager's event is static and outlives this object, so the handler is removed
            // here.
            TabsManager.OnSelectedTabChange -= HandleSelectedTabChange;
        }
    }
}
