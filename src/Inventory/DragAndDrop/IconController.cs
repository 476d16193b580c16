/*
 * Turns a drag of an inventory icon into hover and drop events on drop targets. On Awake it
 * subscribes to the sibling ItemDragHandler's four drag events and sends them to abstract hooks
 * that subclasses implement. During a drag a subclass calls HoverOverDropHandlers, which keeps
 * HoveredItemDropHandler on whichever available drop handler is under the mouse. The after-end
 * event runs the subclass hook and then clears any hover that is left. Subclasses raise
 * OnSuccessfulDrop through InvokeSuccessfulDropEvent when a drop lands.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Inventory.DragAndDrop
{
    [RequireComponent(typeof(ItemDragHandler))]
    public abstract class IconController : MonoBehaviour
    {
        /// <summary>
        /// Kept up to date by HoverOverDropHandlers. A subclass may set it to null after handling a
        /// drop, so the after-end cleanup does not notify that handler a second time.
        /// </summary>
        public ItemDropHandler HoveredItemDropHandler { get; protected set; }

        [SerializeField] private Image iconImage;

        private ItemDragHandler itemDragHandler;
        public Image IconImage => iconImage;

        /// <summary>
        /// Starts as an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event System.Action OnSuccessfulDrop = () => { };

        protected void Awake()
        {
            HoveredItemDropHandler = null;

            itemDragHandler = GetComponent<ItemDragHandler>();
            itemDragHandler.OnBeginDragAction += OnBeginDrag;
            itemDragHandler.OnDragAction += OnDrag;
            itemDragHandler.OnEndDragAction += OnEndDrag;
            itemDragHandler.OnAfterEndDragAction += HandleAfterEndDrag;
        }

        protected abstract void OnBeginDrag();

        protected abstract void OnDrag();

        protected abstract void OnEndDrag();

        protected void InvokeSuccessfulDropEvent()
        {
            OnSuccessfulDrop();
        }

        /// <summary>
        /// Compares the handler under the mouse with the one remembered. If it is a different
        /// handler, the old hover ends, and the new handler gets its sprite layer from
        /// hoverSpriteMode and shows its hover sprite. If no handler is found, any current hover
        /// ends. If it is the same handler, nothing changes, so calling this every drag frame
        /// toggles nothing.
        /// </summary>
        public void HoverOverDropHandlers(HoverSpriteMode hoverSpriteMode)
        {
            ItemDropHandler currentMouseOverItemDropHandler = RetrieveItemDropHandlerUnderMouse();
            if (currentMouseOverItemDropHandler != null &&
                currentMouseOverItemDropHandler != HoveredItemDropHandler)
            {
                if (HoveredItemDropHandler != null)
                    HoveredItemDropHandler.NotifyMouseDragOverEnd();

                currentMouseOverItemDropHandler.ChangeHoverSpriteSortingLayer(hoverSpriteMode);
                
                currentMouseOverItemDropHandler.NotifyMouseDragOverStart();
                HoveredItemDropHandler = currentMouseOverItemDropHandler;
            }
            else if (currentMouseOverItemDropHandler == null &&
                     HoveredItemDropHandler != null)
            {
                HoveredItemDropHandler.NotifyMouseDragOverEnd();
                HoveredItemDropHandler = null;
            }
        }

        private void EndHoveringOverDropHandlers()
        {
            if (HoveredItemDropHandler != null)
            {
                HoveredItemDropHandler.NotifyMouseDragOverEnd();
                HoveredItemDropHandler = null;
            }
        }

        /// <summary>
        /// The subclass hook runs first, while HoveredItemDropHandler still holds the last target.
        /// </summary>
        private void HandleAfterEndDrag()
        {
            OnAfterEndDrag();
            EndHoveringOverDropHandlers();
        }

        protected abstract void OnAfterEndDrag();

        /// <summary>
        /// Returns null when nothing on the drop layer is hit, when the hit collider has no
        /// ItemDropHandler, or when that handler is unavailable.
        /// </summary>
        private static ItemDropHandler RetrieveItemDropHandlerUnderMouse()
        {
            Collider2D hoveredCollider =
                RaycastHelpers.HitColliderThroughClick(RaycastHelpers.DropInteractLayerMask);
            if (hoveredCollider != null && hoveredCollider.TryGetComponent(out ItemDropHandler hoveredItemDropHandler))
            {
                if (!hoveredItemDropHandler.IsAvailable)
                    return null;
                return hoveredItemDropHandler;
            }

            return null;
        }

        private void OnDestroy()
        {
            if (itemDragHandler != null)
            {
                itemDragHandler.OnBeginDragAction -= OnBeginDrag;
                itemDragHandler.OnDragAction -= OnDrag;
                itemDragHandler.OnEndDragAction -= OnEndDrag;
                itemDragHandler.OnAfterEndDragAction -= HandleAfterEndDrag;
            }
        }
    }
}
