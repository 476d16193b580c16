/*
 * Raises OnTouchGround once per drag, at the first collision with a cage floor after the drag
 * starts.
 */
using System;
using Cages;
using Inventory.Food;
using Tools;
using UnityEngine;

namespace Bunnies
{
    public class BunnyHitboxController : MonoBehaviour
    {
        public event Action OnTouchGround = delegate { };

        /// <summary>
        /// Latch: starts false, so the first floor contact before any drag also fires the event.
        /// </summary>
        private bool isOnGround = false;

        public void InitSubscribers(BunnyController bunnyController)
        {
            bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;
        }

        private void HandleDragStart()
        {
            isOnGround = false;
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (!isOnGround && other != null && other.gameObject != null && other.gameObject.TryGetComponent<CageFloorController>(out _))
            {
                isOnGround = true;
                OnTouchGround();
            }
        }
    }
}
