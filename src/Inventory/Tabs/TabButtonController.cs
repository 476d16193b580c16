/*
 * A click only reports this tab's store to TabsManager. The tab's look changes through
 * UpdateSelection, which TabButtonsGroupController calls on every tab when TabsManager reports a
 * new selection.
 */
using UI.Button;
using UI.TutorialArrow;
using UnityEngine;

namespace Inventory.Tabs
{
    /// <summary>
    /// One inventory tab: a click chooses its store, and its store's panel shows only while the
    /// tab is selected.
    /// </summary>
    public class TabButtonController : MonoBehaviour, ITutorialArrowOwner
    {
        [SerializeField]
        private InventoryStoreType inventoryStore;
        [SerializeField]
        private ButtonController button;
        [SerializeField]
        private GameObject storePanel;
        [SerializeField]
        private GameObject arrow;

        private void Awake()
        {
            button.OnClick += HandleClick;
        }

        /// <summary>
        /// The click does not select the tab itself; selection waits for UpdateSelection.
        /// </summary>
        private void HandleClick() => TabsManager.ChangeSelectedTabButton(inventoryStore);

        public void UpdateSelection(bool isSelected)
        {
            button.Select(isSelected);
            // Tying the panel to the selection keeps only the chosen store's panel visible.
            storePanel.SetActive(isSelected);
        }

        #region TUTORIAL
        public void ShowArrow() => arrow.SetActive(true);
        public void HideArrow() => arrow.SetActive(false);
        #endregion

        private void OnDestroy()
        {
            // Unity reports an already destroyed button as null here, so it is checked before
            // unsubscribing.
            if (button != null)
            {
                button.OnClick -= HandleClick;
            }
        }
    }
}
