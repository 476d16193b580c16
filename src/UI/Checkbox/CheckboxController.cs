/*
 * Shows a two-state checkbox on top of a button: each click flips the stored state, swaps the
 * sprite and then raises OnToggleChange, while Init sets the state and sprite without raising the
 * event.
 */
using System;
using UI.Button;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Checkbox {
    public class CheckboxController : MonoBehaviour {
        [SerializeField] private ButtonController button;
        [SerializeField] private Image checkboxImage;
        [SerializeField] private Sprite tickSprite;
        [SerializeField] private Sprite emptySprite;
        public event Action<bool> OnToggleChange = _ => { };

        private bool isToggled;
        
        private void Awake()
        {
            // Subscribing in Awake means clicks are handled even before Init, with the state
            // starting as false.
            button.OnClick += HandleClick;
        }

        public void Init(bool isToggled)
        {
            this.isToggled = isToggled;
            UpdateImage();
        }

        private void HandleClick()
        {
            isToggled = !isToggled;
            UpdateImage();
            OnToggleChange?.Invoke(isToggled);
        }

        private void UpdateImage()
        {
            checkboxImage.sprite = isToggled ? tickSprite : emptySprite;
        }

        private void OnDestroy()
        {
            // Unsubscribe only while the button still exists, since Unity reports destroyed
            // objects as null.
            if (button != null)
            {
                button.OnClick -= HandleClick;
            }
        }
    }
}
