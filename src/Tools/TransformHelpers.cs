using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Transform and RectTransform utilities.
    /// </summary>
    public static class TransformHelpers
    {
        /// <summary>
        /// Depth-first search of every descendant for the first one named name; null if none.
        /// </summary>
        public static Transform RecursiveFind(this Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    return child;
                }
                Transform found = child.RecursiveFind(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the inset from the parent's right edge, as the inspector's Right field does.
        /// </summary>
        public static void SetRight(this RectTransform rectTransform, float right)
        {
            rectTransform.offsetMax = new Vector2(-right, rectTransform.offsetMax.y);
        }
    }
}
