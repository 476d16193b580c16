/*
 * Turns a dragged brush into brushing of bunnies. On each drag frame it checks a circle of the
 * given radius at the brush for a brushable bunny. If one is found, it raises OnBrush, raises
 * OnBrushStart on the first such frame, and tells the bunny it is being brushed. If none is found,
 * or the drag ends, OnBrushEnd fires once if brushing was in progress.
 */
using System;
using Bunnies;
using Bunnies.SubControllers;
using Inputs.MouseInteractions;
using Inventory.DragAndDrop;
using Tools;
using UnityEngine;

namespace Inventory.Items.Brush
{
    public class BrushController : MonoBehaviour
    {
        public event Action OnBrushStart = () => { };
        public event Action OnBrush = () => { };
        public event Action OnBrushEnd = () => { };

        [SerializeField] private float radius;
        [SerializeField] private ItemDragHandler itemDragHandler;

        /// <summary>
        /// True while the previous drag frame hit a brushable bunny, so the start and end events
        /// fire only on changes.
        /// </summary>
        private bool isBrushing;

        private void Awake()
        {
            itemDragHandler.OnDragAction += OnDrag;
            itemDragHandler.OnAfterEndDragAction += OnEndDrag;
            isBrushing = false;
        }

        private void OnDrag()
        {
            // Get the bunny the brush is hovering, if no bunny is hovered then reset
            Collider2D hoveredCollider =
                RaycastHelpers.CircleHitColliderAtInGamePosition(RaycastHelpers.MouseInteractLayerMask,
                    transform.position, radius);
            if (hoveredCollider && hoveredCollider.TryGetComponent(out BunnyMouseInteractionHandler bunnyInteractions)
                                && bunnyInteractions.BunnyController.BunnyBrushingController.IsBrushable)
            {
                // Tell hovered bunny it's getting brushed
                HandleBrush(bunnyInteractions);
            }
            else
            {
                if (isBrushing)
                    OnBrushEnd();
                isBrushing = false;
            }
        }

        private void OnEndDrag()
        {
            if (isBrushing)
                OnBrushEnd();
            isBrushing = false;
        }

        private void HandleBrush(BunnyMouseInteractionHandler bunnyMouseInteractionHandler)
        {
            // Raised on every brushing frame, before OnBrushStart on the first one.
            OnBrush();

            if (!isBrushing)
            {
                isBrushing = true;
                OnBrushStart();
            }

            bunnyMouseInteractionHandler.HandleBrush();
        }

        private void OnDestroy()
        {
            if (itemDragHandler != null)
            {
                itemDragHandler.OnDragAction -= OnDrag;
                itemDragHandler.OnAfterEndDragAction -= OnEndDrag;
            }
        }
    }
}
