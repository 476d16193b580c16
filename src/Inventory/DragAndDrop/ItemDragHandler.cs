/*
 * Moves a UI item with the pointer during an EventSystem drag and puts it back afterwards. On
 * begin-drag it records the local position and sibling index, reparents the item to the drag
 * canvas and notifies the mouse-interactions manager. On each drag frame it places the item at the
 * pointer in world space. On end-drag it raises the drop event, restores the item and raises the
 * after-end event. ForceEndDrag restores the item early and sets a flag that makes the rest of the
 * gesture do nothing.
 */
using System;
using Inputs.MouseInteractions;
using Tools;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Inventory.DragAndDrop
{
    public class ItemDragHandler : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
    {
        /// <summary>
        /// Captured once in Awake rather than at each begin-drag, so the item always returns to the
        /// parent it started under.
        /// </summary>
        private Transform beforeDragParent;
        private Vector2 beforeDragLocalPosition;
        private int beforeDragSiblingIndex;

        private bool isForceReset;

        public event Action OnBeginDragAction = () => { };

        public event Action OnDragAction = () => { };

        public event Action OnEndDragAction = () => { };

        public event Action OnAfterEndDragAction = () => { };

        private void Awake()
        {
            isForceReset = false;
            beforeDragParent = transform.parent;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            isForceReset = false;
            beforeDragLocalPosition = transform.localPosition;
            beforeDragSiblingIndex = transform.GetSiblingIndex();
            SetItemParent(Managers.GameManager.DragCanvas.transform);
            MouseInteractionsManager.NotifyBeginItemDrag(this);
            OnBeginDragAction();
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!isForceReset)
            {
                Vector3 mousePos = eventData.position;
                // ScreenToWorldPoint needs a depth; z = 10 puts the item ten units in front of the
                // main camera.
                mousePos.z = 10f;
                transform.position = Managers.GameManager.MainCamera.ScreenToWorldPoint(mousePos);
                OnDragAction();
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Drop logic runs while the item and its hover state are still in place, before the
            // reset and the after-end cleanup; after a forced end, the gesture's end drops nothing.
            if (!isForceReset)
            {
                OnEndDragAction();
                ResetItem();
                OnAfterEndDragAction();
            }
        }

        /// <summary>
        /// The flag stays set until the next OnBeginDrag clears it.
        /// </summary>
        public void ForceEndDrag()
        {
            isForceReset = true;
            ResetItem();
            OnAfterEndDragAction();
        }

        private void ResetItem()
        {
            SetItemParent(beforeDragParent);
            transform.localPosition = beforeDragLocalPosition;
            transform.SetSiblingIndex(beforeDragSiblingIndex);
            beforeDragLocalPosition = Vector2.zero;
            MouseInteractionsManager.NotifyEndItemDrag();
        }

        private void SetItemParent(Transform newParent)
        {
            transform.SetParent(newParent);
        }
    }
}
