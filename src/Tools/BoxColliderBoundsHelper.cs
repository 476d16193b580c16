using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Gives random positions inside a BoxCollider2D zone and tells whether a position lies in it.
    /// </summary>
    public class BoxColliderBoundsHelper : MonoBehaviour
    {
        #region LOCAL VARIABLES
        [SerializeField]
        private BoxCollider2D boxCollider;
        #endregion
        #region BASIC METHODS
        public Vector2 GetRandomPositionInBounds()
        {
            Bounds bounds = boxCollider.bounds;
            return new Vector2(Random.Range(bounds.min.x, bounds.max.x), Random.Range(bounds.min.y, bounds.max.y));
        }

        /// <summary>
        /// Only x and y are compared; the edges count as inside.
        /// </summary>
        public bool IsPositionWithinBounds(Vector2 position)
        {
            Bounds bounds = boxCollider.bounds;
            return position.x >= bounds.min.x && position.x <= bounds.max.x
                && position.y >= bounds.min.y && position.y <= bounds.max.y;
        }
        #endregion
    }
}
