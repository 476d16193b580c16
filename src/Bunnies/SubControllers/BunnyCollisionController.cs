/*
 * Switches the bunny's 2D collider to a trigger while it is dragged, and back to a solid collider
 * when it is dropped into a cage, so a dragged bunny gets no physical contacts.
 */
using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyCollisionController : BunnySubController
    {
        private readonly Collider2D bunnyCollider;

        public BunnyCollisionController(BunnyController bunnyController, Collider2D bunnyCollider) 
            : base(bunnyController)
        {
            this.bunnyCollider = bunnyCollider;
        }

        public override void InitSubscribers()
        {
            bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;
            bunnyController.OnDropInCage += HandleDropInCage;
        }
        
        /// <summary>
        /// Only a cage drop restores the solid collider; other drops leave it as a trigger.
        /// </summary>
        private void HandleDragStart() => SetColliderTriggerState(true);
        private void HandleDropInCage(Cages.CageController cageController) => SetColliderTriggerState(false);

        private void SetColliderTriggerState(bool isTrigger) => bunnyCollider.isTrigger = isTrigger;
        
        /// <summary>
        /// The null checks let teardown run after the bunny controller or its mouse controller is
        /// gone.
        /// </summary>
        protected override void OnBunnyDestruction()
        {
            if (bunnyController != null)
            {
                bunnyController.OnDropInCage -= HandleDropInCage;
                if (bunnyController.BunnyMouseInteractionController != null) 
                    bunnyController.BunnyMouseInteractionController.OnDragStart -= HandleDragStart;
            }
        }
    }
}
