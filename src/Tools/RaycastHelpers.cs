using Managers;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// 2D physics queries at world positions or under the mouse, filtered by the game's layers.
    /// </summary>
    public static class RaycastHelpers
    {
        #region PROPERTIES
        /// <summary>
        /// Layer of the colliders that react to the mouse (bunnies, poos).
        /// </summary>
        public static int MouseInteractLayerMask => LayerMask.GetMask("MouseInteract");
        /// <summary>
        /// Layer of the colliders that accept drops (cages, box, item drop zones).
        /// </summary>
        public static int DropInteractLayerMask => LayerMask.GetMask("DropInteract");
        #endregion
        #region BASIC METHODS
        public static Collider2D HitColliderAtInGamePosition(Vector2 position, int layerMask)
        {
            return Physics2D.OverlapPoint(position, layerMask);
        }

        public static Collider2D CircleHitColliderAtInGamePosition(int layerMask, Vector2 position, float radius)
        {
            return Physics2D.OverlapCircle(position, radius, layerMask);
        }

        /// <summary>
        /// The collider under the mouse cursor, seen through the main camera.
        /// </summary>
        public static Collider2D HitColliderThroughClick(int layerMask)
        {
            return HitColliderAtInGamePosition(GameManager.MainCamera.ScreenToWorldPoint(Input.mousePosition), layerMask);
        }
        #endregion
    }
}
