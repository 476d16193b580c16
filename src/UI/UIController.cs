/*
 * Holds references to the scene's main UI controllers, assigned in the Inspector, and exposes them
 * as read-only properties so other code can reach them through one component. It has no logic of
 * its own.
 */
using Inventory.Items.CameraItem;
using Inventory.Tabs;
using Locations.LocationIcons;
using Shop;
using Dialogues;
using UnityEngine;

namespace UI
{
    public class UIController : MonoBehaviour
    {
        /// <summary>
        /// Each field is serialized so it can be assigned in the Inspector; if a field is left
        /// unassigned, its property returns null.
        /// </summary>
        [SerializeField]
        private TabPanelBackgroundController tabPanelBackgroundController;
        [SerializeField]
        private TabButtonsGroupController tabButtonsGroupController;
        [SerializeField]
        private ShopSignsController shopSignsController;
        [SerializeField]
        private GameObject tabPanel;
        [SerializeField]
        private LocationIconExtensionController locationIconExtensionController;
        [SerializeField]
        private DialogueUIController dialogueUIController;
        [SerializeField]
        private PhotoController photoController;
        [SerializeField]
        private RaycastBlockCanvasController raycastBlockCanvasController;
        [SerializeField]
        private ShopsController shopsController;
        [SerializeField]
        private Orders.OrdersCanvasController ordersCanvasController;
        [SerializeField]
        private BackButtonIconController backButtonIconController;

        /// <summary>
        /// The properties have no setters, so the references change only through serialization,
        /// never from other code.
        /// </summary>
        public TabPanelBackgroundController TabPanelBackgroundController => tabPanelBackgroundController;
        public TabButtonsGroupController TabButtonsGroupController => tabButtonsGroupController;
        public ShopSignsController ShopSignsController => shopSignsController;
        /// <summary>
        /// The tab panel is exposed as a plain GameObject, so callers can switch it with SetActive
        /// but get no controller methods.
        /// </summary>
        public GameObject TabPanel => tabPanel;
        public LocationIconExtensionController LocationIconExtensionController => locationIconExtensionController;
        public DialogueUIController DialogueUIController => dialogueUIController;
        public PhotoController PhotoController => photoController;
        public RaycastBlockCanvasController RaycastBlockCanvasController => raycastBlockCanvasController;
        public ShopsController ShopsController => shopsController;
        public Orders.OrdersCanvasController OrdersCanvasController => ordersCanvasController;
        public BackButtonIconController BackButtonIconController => backButtonIconController;
    }
}
