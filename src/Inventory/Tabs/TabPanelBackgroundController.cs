/*
 * Gives the tab panel the inspector-set background sprite of the store TabsManager reports as
 * selected.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Inventory.Tabs
{
    /// <summary>
    /// Gives the tab panel the background of the chosen store.
    /// </summary>
    public class TabPanelBackgroundController : MonoBehaviour
    {
        [SerializeField]
        private Image backgroundImage;
        [SerializeField]
        private InventoryStoreTypesList<Sprite> backgroundSprites;

        private void Awake()
        {
            // Until the first change arrives, the image keeps whatever sprite it already has.
            TabsManager.OnSelectedTabChange += HandleSelectedTabChange;
        }

        private void HandleSelectedTabChange(InventoryStoreType selectedTab)
        {
            // The indexer throws for a store outside food, toolbox and laboratory.
            backgroundImage.sprite = backgroundSprites[selectedTab];
        }

        private void OnDestroy()
        {
            TabsManager.OnSelectedTabChange -= HandleSelectedTabChange;
        }
    }
}
