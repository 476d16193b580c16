/*
 * Drives one shop sign button. Hover sets the animator's isHovered bool, and a click raises
 * OnSelect only while the sign is not selected. UpdateSelection fires the block or idle animator
 * trigger only when the selection actually changes, then stores the new state.
 */
namespace Shop {
    using System;
    using UI.Button;
    using UnityEngine;
    using UnityEngine.UI;

    public class ShopSignController : MonoBehaviour {
        [SerializeField] GameObject content;
        [SerializeField] Animator animator;
        
        [SerializeField] ButtonController button;
        bool isSelected;

        private static readonly int Idle = Animator.StringToHash("idle");
        private static readonly int IsHovered = Animator.StringToHash("isHovered");
        private static readonly int Block = Animator.StringToHash("block");

        public event Action OnSelect = () => { };

        private void Awake() {
            button.OnEnter += HandleEnter;
            button.OnExit += HandleExit;
            button.OnClick += HandleClick;

            isSelected = false;
        }

        private void HandleEnter() {
            animator.SetBool(IsHovered, true);
        }

        private void HandleExit() {
            animator.SetBool(IsHovered, false);
        }

        private void HandleClick() {
            // Clicking the sign that is already selected does nothing.
            if (!isSelected) {
                OnSelect?.Invoke();
            }
        }

        public void UpdateSelection(bool isSelected) {
            // Fires a trigger only on a change: false to true fires block, true to false fires
            // idle, and an unchanged value fires nothing.
            if (this.isSelected && !isSelected) {
                animator.SetTrigger(Idle);
            } else if (!this.isSelected && isSelected) {
                animator.SetTrigger(Block);
            }

            this.isSelected = isSelected;
        }

        public void EnableContent(bool toEnable) {
            content.SetActive(toEnable);
        }

        private void OnDestroy() {
            if (button != null) {
                button.OnEnter -= HandleEnter;
                button.OnExit -= HandleExit;
                button.OnClick -= HandleClick;
            }
        }
    }
}
