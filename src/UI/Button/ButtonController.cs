using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI.Button
{
    /// <summary>
    /// Turns the pointer's clicks, enters and exits on this UI object into events; while
    /// disabled it raises none, but it still tracks whether it is hovered.
    /// </summary>
    public class ButtonController : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        #region LOCAL VARIABLES

        private bool isEnabled = true;
        private bool isSelected;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Start with empty handlers so invoking them never needs a null check.
        /// </summary>
        public event Action OnClick = () => { };
        public event Action OnEnter = () => { };
        public event Action OnExit = () => { };
        /// <summary>
        /// Raised whenever hover, enabled or selected state changes, for the style controllers.
        /// </summary>
        public event Action OnStateChange = () => { };

        public bool IsHovered { get; private set; }
        public bool IsEnabled => isEnabled;
        public bool IsSelected => isSelected;

        #endregion

        #region POINTER EVENTS

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isEnabled)
            {
                OnClick.Invoke();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            IsHovered = true;
            OnStateChange.Invoke();
            if (isEnabled)
            {
                OnEnter.Invoke();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            IsHovered = false;
            OnStateChange.Invoke();
            if (isEnabled)
            {
                OnExit.Invoke();
            }
        }

        #endregion

        #region PUBLIC METHODS

        public void Enable(bool toEnable)
        {
            isEnabled = toEnable;
            OnStateChange.Invoke();
        }

        public void Show(bool toShow)
        {
            gameObject.SetActive(toShow);
        }

        /// <summary>
        /// Marks the button as the chosen one of its group, as the dropdowns do with their current
        /// option; only its style shows it.
        /// </summary>
        public void Select(bool toSelect)
        {
            isSelected = toSelect;
            OnStateChange.Invoke();
        }

        #endregion
    }
}
