/*
 * Shows the bunny's name above it while it is dragged and hides it by fading the canvas group to
 * zero. The canvas is mirrored to match the bunny's facing.
 */
using Managers;
using TMPro;
using UnityEngine;

namespace Bunnies
{
    public class BunnyNameTagController : MonoBehaviour
    {
        [SerializeField] private BunnyController bunnyController;
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private Transform canvasTransform;
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private Canvas canvas;

        private void Awake()
        {
            text.text = "";
            
            canvas.worldCamera = GameManager.MainCamera;

            canvasGroup.alpha = 0f;

            // The drag events belong to a sub-controller created in the bunny's Awake, so
            // subscribing waits for OnBunnyInitialized.
            bunnyController.OnBunnyInitialized += HandleBunnyInitialized; 
        }

        private void HandleBunnyInitialized()
        {
            bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;
            bunnyController.BunnyMouseInteractionController.OnDragEnd += HandleDragEnd;
        }

        private void HandleDragStart()
        {
            // The name is read at each drag start, so a later SetName shows up on the next drag.
            text.text = bunnyController.Name;
            canvasGroup.alpha = 1f;
            RefreshFlip();
        }

        private void HandleDragEnd()
        {
            canvasGroup.alpha = 0f;
        }

        /// <summary>
        /// Keeps the canvas x scale's size but sets its sign from the facing: negative when flipped
        /// right, positive otherwise. For example, x = -0.01 becomes 0.01 when not flipped.
        /// </summary>
        private void RefreshFlip()
        {
            var canvasScale = canvasTransform.localScale;
            canvasScale = new Vector3(Mathf.Abs(canvasScale.x) * (bunnyController.BunnyAnimationController.IsFlippedRight ? -1 : 1), canvasScale.y, canvasScale.z);
            canvasTransform.localScale = canvasScale;
        }

        private void OnDestroy()
        {
            // The mouse interaction controller is null for bunnies in manual mode, so nothing was
            // subscribed.
            if (bunnyController.BunnyMouseInteractionController != null)
            {
                bunnyController.BunnyMouseInteractionController.OnDragStart -= HandleDragStart;
                bunnyController.BunnyMouseInteractionController.OnDragEnd -= HandleDragEnd;
            }
        }
    }
}
