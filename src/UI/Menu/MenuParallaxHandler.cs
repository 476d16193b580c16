/*
 * Shifts a menu element according to the mouse position to give a parallax effect. Awake stores
 * the starting position, using the RectTransform when one is assigned. Each Update then offsets
 * that stored position by a mouse-derived amount scaled by parallaxStrength.
 */
using Tools;
using UnityEngine;

namespace UI.Menu
{
    public class MenuParallaxHandler : MonoBehaviour
    {
        #region Private fields

        [SerializeField]
        private float parallaxStrength = 1f;
        [SerializeField]
        private RectTransform rect;
        [SerializeField]
        private Transform trans;

        /// <summary>
        /// The offset is always applied to this stored value rather than to the current position,
        /// so it does not build up from frame to frame.
        /// </summary>
        private Vector2 initialPosition;
        private bool usingRect;

        #endregion Private fields

        #region MonoBehaviour methods

        private void Awake()
        {
            usingRect = false;

            if(rect != null)
            {
                initialPosition = rect.anchoredPosition;
                usingRect = true;
            }
            else if(trans != null)
            {
                initialPosition = trans.localPosition;
            }
        }

        private void Update()
        {
            Vector2 pos = Input.mousePosition;
            Vector2 screen = new Vector2(Screen.width, Screen.height);
            // Screen size is read every frame, so a resized window is taken into account. Each
            // axis passes the mouse coordinate to MathHelpers.Map and negates the result.
            Vector2 parallax = new Vector2(
                -MathHelpers.Map(-1f, 1f, 0f, screen.x, pos.x),
                -MathHelpers.Map(-1f, 1f, 0f, screen.y, pos.y)
            );

            Vector2 newPosition = initialPosition + parallaxStrength * parallax;

            if(usingRect)
            {
                rect.anchoredPosition = newPosition;
            }
            else
            {
                // Only x and y change; the z depth is kept.
                trans.localPosition = new Vector3(newPosition.x, newPosition.y, trans.localPosition.z);
            }
        }

        #endregion MonoBehaviour methods
    }
}
