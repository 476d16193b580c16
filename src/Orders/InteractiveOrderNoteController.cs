/*
 * Adds pointer interaction to an order note: hovering shows the inherited overlay, leaving hides
 * it, and a click raises OnClick with the note's current Order. It also toggles a tutorial arrow
 * object on request.
 */
using System;
using UI.TutorialArrow;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Orders
{
    public class InteractiveOrderNoteController : OrderNoteController, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, ITutorialArrowOwner
    {
        [Header("Tutorial references")]
        [SerializeField]
        private GameObject arrow;

        public void OnPointerEnter(PointerEventData eventData)
        {
            overlay.SetActive(true);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            overlay.SetActive(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClick.Invoke(Order);
        }

        public event Action<Order> OnClick = _ => { };

        /// <summary>
        /// Clears the hover overlay on disable so a re-enabled note never starts with it showing.
        /// </summary>
        private void OnDisable()
        {
            overlay.SetActive(false);
        }

        public void ShowArrow()
        {
            arrow.SetActive(true);
        }

        public void HideArrow()
        {
            arrow.SetActive(false);
        }
    }
}
