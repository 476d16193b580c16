/*
 * Handles one poo object: it shows an outlined sprite while the mouse hovers over it, and a click
 * destroys it. Each poo counts once in its cage. SetCageController adds it to the cage's count and
 * HandleInteraction takes it off again. SetPooSpritesDuo has to run before SetCageController or
 * any hover, because both of those read the chosen sprite pair.
 */
using Cages;
using Inputs.MouseInteractions;
using Managers;
using Tools;
using UnityEngine;

namespace Bunnies.Poo {
    public class PooController : MonoBehaviour {
        /// <summary>
        /// The object destroyed on interaction. It can be a different object from the one holding
        /// this component.
        /// </summary>
        [SerializeField] private GameObject poo;
        [SerializeField] private MouseInteractionHandler pooHoveringListener;
        [SerializeField] private SpriteRenderer pooSpriteRenderer;

        public CageController cageController;
        private PooSpritesDuo pooSpritesDuo;

        /// <summary>
        /// Handlers are attached here and detached again in OnDestroy.
        /// </summary>
        private void Awake() {
            this.pooHoveringListener.OnEnter += HandleHoverStart;
            this.pooHoveringListener.OnExit += HandleHoverEnd;
            this.pooHoveringListener.OnClick += HandleInteraction;
        }

        private void HandleHoverStart() {
            this.ShowOutline(true);
        }

        private void HandleHoverEnd() {
            this.ShowOutline(false);
        }

        /// <summary>
        /// Public so that an out-of-bounds break can clear the poo the same way a click does.
        /// </summary>
        public void HandleInteraction() {
            Destroy(this.poo);
            this.cageController.DecreasePoosCounter();
        }

        public void SetCageController(CageController cageController) {
            this.cageController = cageController;

            cageController.IncreasePoosCounter();
            // Calls ShowOutline, which reads pooSpritesDuo, so it throws if SetPooSpritesDuo has
            // not run yet.
            this.ShowOutline(false);
        }

        public void SetPooSpritesDuo() {
            // Chooses one pair at random from all the pairs AssetsManager holds and starts on the
            // plain sprite.
            this.pooSpritesDuo = DictionaryHelpers.GetRandomValue(AssetsManager.PooSpritesDuos);
            this.pooSpriteRenderer.sprite = this.pooSpritesDuo.BaseSprite;
        }

        private void ShowOutline(bool show) {
            this.pooSpriteRenderer.sprite = show ? this.pooSpritesDuo.OutlinedSprite : this.pooSpritesDuo.BaseSprite;
        }

        private void OnDestroy() {
            // The listener may already be gone during teardown, so the handlers are only detached
            // when it still exists.
            if (this.pooHoveringListener != null) {
                this.pooHoveringListener.OnEnter -= HandleHoverStart;
                this.pooHoveringListener.OnExit -= HandleHoverEnd;
                this.pooHoveringListener.OnClick -= HandleInteraction;
            }
        }
    }
}
