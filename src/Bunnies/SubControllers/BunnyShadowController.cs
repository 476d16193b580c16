/*
 * Hides the bunny's shadow when a drag starts. When the bunny is dropped in a cage, it shows the
 * shadow again and moves it to the height that cage needs.
 */
using Inputs.MouseInteractions;
using Managers;
using UnityEngine;

namespace Bunnies.SubControllers {
    public class BunnyShadowController : BunnySubController {
        private readonly SpriteRenderer shadowSpriteRenderer;

        /// <summary>
        /// White with alpha 1 or 0, so only visibility changes and the sprite's own colours are
        /// kept.
        /// </summary>
        private static readonly Color DisplayedShadowColor = new Color(1f, 1f, 1f, 1f);
        private static readonly Color HiddenShadowColor = new Color(1f, 1f, 1f, 0f);

        public BunnyShadowController(BunnyController bunnyController, GameObject shadow) : base(bunnyController) {
            this.shadowSpriteRenderer = shadow.GetComponent<SpriteRenderer>();
        }

        public override void InitSubscribers() {
            this.bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;
            this.bunnyController.OnDropInCage += HandleDropInCage;
        }

        private void HandleDragStart() {
            this.DisplayShadow(false);
        }

        private void HandleDropInCage(Cages.CageController cageController) {
            this.DisplayShadow(true);
            // The vertical position is set from the cage before UpdateShadow recomputes the
            // projection.
            this.bunnyController.ShadowProjectionController.SetShadowVerticalPosition(cageController);
            this.bunnyController.ShadowProjectionController.UpdateShadow();
        }

        private void DisplayShadow(bool display) {
            this.shadowSpriteRenderer.color = display ? DisplayedShadowColor : HiddenShadowColor;
        }

        /// <summary>
        /// The bunny and its mouse controller are checked for null because they may already be
        /// destroyed.
        /// </summary>
        protected override void OnBunnyDestruction() {
            if (this.bunnyController != null) {
                this.bunnyController.OnDropInCage -= HandleDropInCage;

                if (this.bunnyController.BunnyMouseInteractionController != null) {
                    this.bunnyController.BunnyMouseInteractionController.OnDragStart -= HandleDragStart;
                }
            }
        }
    }
}
