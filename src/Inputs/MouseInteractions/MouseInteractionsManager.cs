using System;
using Bunnies;
using Inventory.DragAndDrop;
using Managers;
using Tools;
using UnityEngine;

namespace Inputs.MouseInteractions
{
    /// <summary>
    /// Turns the per-frame left click into hover, click and drop events on the world's mouse
    /// handlers, tracks the bunny or inventory item being dragged and sets the cursor to match.
    /// </summary>
    public static class MouseInteractionsManager
    {
        #region LOCAL VARIABLES
        private const string DefaultCursorName = "Default";
        private const string HoverCursorName = "Hover";
        private const string DragCursorName = "Drag";
        private static MouseInteractionHandler hoveredHandler;
        private static BunnyController draggedBunny;
        private static ItemDragHandler draggedItem;
        private static Texture2D defaultCursor;
        private static Texture2D hoverCursor;
        private static Texture2D dragCursor;
        private static Texture2D currentCursor;
        #endregion
        #region PROPERTIES
        public static bool IsBunnyBeingDragged => draggedBunny != null;
        public static bool IsItemBeingDragged => draggedItem != null;
        /// <summary>
        /// Bunnies only take hover while nothing is carried.
        /// </summary>
        public static bool TriggersBunnyHovering => !IsBunnyBeingDragged && !IsItemBeingDragged;
        public static event Action<BunnyController> OnBunnyDragStart = delegate { };
        public static event Action<BunnyController> OnBunnyDrop = delegate { };
        public static event Action<BunnyController> OnBunnyDragEnd = delegate { };
        /// <summary>
        /// Raised when the cursor leaves any bunny.
        /// </summary>
        public static event Action OnBunnyExit = delegate { };
        public static event Action OnItemDragEnd = delegate { };
        #endregion
        #region INITIALIZE
        /// <summary>
        /// Also clears the subscribers and drags left over from a previous scene, because they are
        /// static.
        /// </summary>
        public static void Initialize()
        {
            OnBunnyDragStart = delegate { };
            OnBunnyDrop = delegate { };
            OnBunnyDragEnd = delegate { };
            OnBunnyExit = delegate { };
            OnItemDragEnd = delegate { };
            hoveredHandler = null;
            draggedBunny = null;
            draggedItem = null;
            currentCursor = null;
        }

        /// <summary>
        /// Needs the loaded cursors, named Default, Hover and Drag.
        /// </summary>
        public static void SetReferences()
        {
            defaultCursor = AssetsManager.Cursors[DefaultCursorName];
            hoverCursor = AssetsManager.Cursors[HoverCursorName];
            dragCursor = AssetsManager.Cursors[DragCursorName];
            UpdateCursor();
        }
        #endregion
        #region UPDATE
        /// <summary>
        /// Hover first, so a click goes to the handler under the cursor this frame; a carried bunny
        /// is dropped as soon as the button is no longer pressed.
        /// </summary>
        public static void Update(DetailedPlayerInput<Vector3> leftClick)
        {
            UpdateHoveredHandler(leftClick.Value);
            if (leftClick.IsKeyDown && hoveredHandler)
            {
                hoveredHandler.HandleClick();
            }
            if (!leftClick.IsKeyPress && IsBunnyBeingDragged)
            {
                EndBunnyDrag();
            }
            UpdateCursor();
        }

        private static void UpdateHoveredHandler(Vector3 mousePosition)
        {
            Collider2D hoveredCollider = RaycastHelpers.HitColliderAtInGamePosition(
                GameManager.MainCamera.ScreenToWorldPoint(mousePosition), RaycastHelpers.MouseInteractLayerMask);
            MouseInteractionHandler newHoveredHandler = hoveredCollider ? hoveredCollider.GetComponent<MouseInteractionHandler>() : null;
            // A destroyed handler equals null, so it leaves without an exit.
            if (newHoveredHandler == hoveredHandler)
            {
                return;
            }
            if (hoveredHandler)
            {
                hoveredHandler.HandleExit();
                if (hoveredHandler.HandlerType == MouseInteractionHandlerType.Bunny)
                {
                    OnBunnyExit();
                }
            }
            hoveredHandler = newHoveredHandler;
            if (hoveredHandler)
            {
                hoveredHandler.HandleEnter();
            }
        }

        private static void UpdateCursor()
        {
            Texture2D cursor = IsBunnyBeingDragged || IsItemBeingDragged ? dragCursor : hoveredHandler ? hoverCursor : defaultCursor;
            if (cursor != currentCursor)
            {
                currentCursor = cursor;
                Cursor.SetCursor(cursor, Vector2.zero, CursorMode.Auto);
            }
        }
        #endregion
        #region BASIC METHODS
        public static void NotifyBeginBunnyDrag(BunnyController bunnyController)
        {
            draggedBunny = bunnyController;
            OnBunnyDragStart(bunnyController);
        }

        public static void NotifyBeginItemDrag(ItemDragHandler itemDragHandler)
        {
            draggedItem = itemDragHandler;
        }

        public static void NotifyEndItemDrag()
        {
            draggedItem = null;
            OnItemDragEnd();
        }

        /// <summary>
        /// A carried bunny is dropped where it is; a carried item goes back without a drop.
        /// </summary>
        public static void ForceEndDrag()
        {
            if (IsBunnyBeingDragged)
            {
                EndBunnyDrag();
            }
            if (IsItemBeingDragged)
            {
                draggedItem.ForceEndDrag();
            }
        }

        /// <summary>
        /// Listeners run after the bunny has landed, so they see where it went.
        /// </summary>
        private static void EndBunnyDrag()
        {
            BunnyController bunnyController = draggedBunny;
            draggedBunny = null;
            bunnyController.BunnyMouseInteractionController.OnEndDrag();
            OnBunnyDrop(bunnyController);
            OnBunnyDragEnd(bunnyController);
        }
        #endregion
    }
}
