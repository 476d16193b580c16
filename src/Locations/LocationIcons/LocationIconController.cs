/*
 * Colours one location icon and handles its clicks. Pointer enter and exit, location changes and
 * bunny drag ends all lead to ResetColor, which takes its colours from the parent
 * LocationIconsGroupController. A click moves LocationsManager to the icon's destination.
 * Subclasses override ResetColor and HandlePointerClick to change both behaviours.
 */
using Bunnies;
using Inputs.MouseInteractions;
using UI.TutorialArrow;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Locations.LocationIcons
{
    public class LocationIconController : MonoBehaviour, ITutorialArrowOwner,
        IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Image image;
        [SerializeField]
        private GameObject arrow;
        [SerializeField]
        private Location destination;
        /// <summary>
        /// Serialized so an icon can start disabled. Enable toggles it afterwards.
        /// </summary>
        [SerializeField]
        private bool isDisabled;
        protected LocationIconsGroupController locationIconsGroupController;
        protected bool isCursorOverIcon;
        public Animator Animator => animator;
        protected Image Image => image;

        protected virtual void Awake()
        {
            isCursorOverIcon = false;
            // Must be found before the ResetColor call below, which reads its colours.
            locationIconsGroupController = transform.GetComponentInParent<LocationIconsGroupController>();
            ResetColor(LocationsManager.CurrentLocation);
            LocationsManager.OnLocationChange += ResetColor;
            MouseInteractionsManager.OnBunnyDragEnd += HandleBunnyDragEnd;
        }
        /// <summary>
        /// The hover colour is suppressed while a bunny is dragged, so the icon is recoloured when
        /// the drag ends in case the cursor is still over it.
        /// </summary>
        private void HandleBunnyDragEnd(BunnyController bunny)
        {
            ResetColor(LocationsManager.CurrentLocation);
        }
        public virtual void Enable(bool enable)
        {
            isDisabled = !enable;
            ResetColor(LocationsManager.CurrentLocation);
        }
        public void EnableRaycast(bool enable) => image.raycastTarget = enable;
        /// <summary>
        /// Priority is disabled, then hover, then selected or base. For example, with the cursor
        /// over the icon of the current location the result is SelectedColor, not HoverColor.
        /// </summary>
        protected virtual void ResetColor(Location currentLocation)
        {
            if (isDisabled)
            {
                SetIconColor(locationIconsGroupController.DisabledColor);
                return;
            }
            if (destination != currentLocation && isCursorOverIcon &&
                !MouseInteractionsManager.IsBunnyBeingDragged)
            {
                SetIconColor(locationIconsGroupController.HoverColor);
            }
            else
            {
                SetIconColor(destination == currentLocation
                    ? locationIconsGroupController.SelectedColor
                    : locationIconsGroupController.BaseColor);
            }
        }
        /// <summary>
        /// Only RGB is replaced; the image keeps its current alpha.
        /// </summary>
        protected void SetIconColor(Color color) =>
            image.color = new Color(color.r, color.g, color.b, image.color.a);
        #region CURSOR INTERACTIONS
        public void OnPointerEnter(PointerEventData eventData)
        {
            isCursorOverIcon = true;
            ResetColor(LocationsManager.CurrentLocation);
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            isCursorOverIcon = false;
            ResetColor(LocationsManager.CurrentLocation);
        }
        /// <summary>
        /// Does nothing when the icon's destination is already the current location or when the
        /// icon is disabled.
        /// </summary>
        protected virtual void HandlePointerClick()
        {
            if (destination != LocationsManager.CurrentLocation &&
                !isDisabled)
            {
                LocationsManager.ChangeCurrentLocation(destination);
            }
        }
        /// <summary>
        /// Routes to the virtual method so subclasses can replace the click behaviour.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            HandlePointerClick();
        }
        #endregion
        #region TUTORIAL
        public void ShowArrow() => arrow.SetActive(true);
        public void HideArrow() => arrow.SetActive(false);
        #endregion
        /// <summary>
        /// The events are static and outlive this object, so its handlers are detached here.
        /// </summary>
        protected virtual void OnDestroy()
        {
            LocationsManager.OnLocationChange -= ResetColor;
            MouseInteractionsManager.OnBunnyDragEnd -= HandleBunnyDragEnd;
        }
    }
}
