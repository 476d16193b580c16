/*
 * Keeps a bunny's shadow on its cage floor and shrinks it as the body rises. Each frame the shadow
 * is pinned just above the cage's bottom anchor while keeping its x and z. Its scale is then set
 * from the body's height above it. With no cage set, the shadow is left unchanged.
 */
using Bunnies;
using Cages;
using Tools;
using UnityEngine;

namespace Bunnies
{
    public class ShadowProjectionController : MonoBehaviour
    {
        [SerializeField] private Transform bodyTransform;
        
        private CageController cageController;
        private bool isCageControllerSet;
        private Transform shadowTransform;

        private void Awake()
        {
            shadowTransform = transform;
            
            if (cageController != null)
            {
                isCageControllerSet = true;
            }
        }

        /// <summary>
        /// A null cage stops all updates, freezing the shadow's position and scale.
        /// </summary>
        public void SetShadowVerticalPosition(CageController cageController)
        {
            this.cageController = cageController;
            isCageControllerSet = cageController != null;
        }

        private void Update()
        {
            UpdateShadow();
        }

        public void UpdateShadow()
        {
            if (isCageControllerSet)
            {
                var shadowPos = shadowTransform.position;
                var shadowScale = shadowTransform.localScale;
                
                // The 0.024 offset sits the shadow slightly above the bottom anchor.
                shadowTransform.position = new Vector3(shadowPos.x, cageController.BottomAnchorVerticalPosition + 0.024f, shadowPos.z);

                // Measured from the shadow's new height on the floor.
                float distanceFromGround = bodyTransform.position.y - shadowTransform.position.y;
                
                // A body below the shadow is treated as distance 1, which maps to the smallest
                // scale, 0.1.
                if (distanceFromGround < 0f)
                {
                    distanceFromGround = 1f;
                }
                
                // Map takes a distance from 1 down to 0 onto a scale from 0.1 up to 1, so a
                // distance of 0.55 gives a scale of about 0.5.
                float newScale = MathHelpers.Map(0.1f, 1f, 1f, 0f, distanceFromGround);
                // Only x and y scale change; z keeps its current value.
                shadowTransform.localScale = new Vector3(newScale, newScale, shadowScale.z);
            }
        }
    }
}
