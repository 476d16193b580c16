/*
 * Drives a navigation icon whose role follows the game's state. Order and location events choose a
 * BackButtonMode, which sets the sprite: Burger for the menu, Back for the order screens, and
 * BackToHutches after leaving the selection screen. Bunny drag and box events set a disabled flag.
 * ResetColor turns that flag into a colour, and HandlePointerClick uses it to drop clicks. Drag
 * and box handlers are attached only between entering and leaving the bunnies view. SetReferences
 * must have loaded the sprites before any mode change.
 */
using Bunnies;
using Managers;
using Orders;
using Orders.Box;
using System;
using UnityEngine;

namespace Locations.LocationIcons
{
    public class BackButtonIconController : LocationIconController
    {
        /// <summary>
        /// Shared by every instance. Null until SetReferences loads them from
        /// AssetsManager.Sprites.
        /// </summary>
        private static Sprite burgerSprite;
        private static Sprite backSprite;
        private BackButtonMode currentMode;
        /// <summary>
        /// When true, events that would re-enable the back button (order select, drag end) leave
        /// isBackButtonDisabled alone.
        /// </summary>
        private bool stayBackDisabled;
        /// <summary>
        /// Affects colour and clicks only in BackToHutches mode. It is set through the Enable
        /// override rather than the base isDisabled flag.
        /// </summary>
        private bool isHutchesLocationEnabled;
        /// <summary>
        /// Set by drags, box filling and ForceBackButtonToStayDisabled. It is read only in Back
        /// mode.
        /// </summary>
        private bool isBackButtonDisabled;

        #region INITIALIZE
        public event Action OnBackClick = delegate { };
        public event Action OnBurgerClick = delegate { };
        /// <summary>
        /// The flags are set before base.Awake because base.Awake calls the overridden ResetColor,
        /// which reads them. The subscriptions need GameManager's UIController and OrdersController
        /// to be assigned already. base.Awake subscribes ResetColor to OnLocationChange before
        /// HandleLocationChange is added, so on a location change the colour is first computed with
        /// the old mode and then again after the mode switch.
        /// </summary>
        protected override void Awake()
        {
            stayBackDisabled = false;
            isHutchesLocationEnabled = true;
            base.Awake();
            Managers.GameManager.UIController.OrdersCanvasController.OnOrderSelect += HandleOrderSelect;
            Managers.GameManager.UIController.OrdersCanvasController.OnBackFromSelectScreen +=
                HandleBackFromSelectScreen;
            Managers.GameManager.OrdersController.OnShiftToBunniesView += HandleShiftToBunniesView;
            Managers.GameManager.OrdersController.OnShiftBackFromBunniesView += HandleLeaveBunniesView;
            Managers.GameManager.OrdersController.OnOrderShip += HandleOrderShip;
            LocationsManager.OnLocationChange += HandleLocationChange;
        }
        public static void SetReferences()
        {
            burgerSprite = AssetsManager.Sprites["Menu"];
            backSprite = AssetsManager.Sprites["Exit"];
        }
        #endregion
        #region CHANGE MODE METHODS
        /// <summary>
        /// Burger shows the menu sprite, while Back and BackToHutches both use the exit sprite.
        /// Only the sprite and mode change here, so callers recolour afterwards.
        /// </summary>
        private void ChangeBackButtonMode(BackButtonMode newMode)
        {
            Image.sprite = newMode == BackButtonMode.Burger
                ? burgerSprite
                : backSprite;
            currentMode = newMode;
        }
        /// <summary>
        /// Entering Bunnies makes the icon the menu button, and any other location makes it a plain
        /// back button, which also replaces BackToHutches. ResetColor reads
        /// LocationsManager.CurrentLocation, which ChangeCurrentLocation has already set to this
        /// same value.
        /// </summary>
        private void HandleLocationChange(Location location)
        {
            ChangeBackButtonMode(location == Location.Bunnies
                ? BackButtonMode.Burger
                : BackButtonMode.Back);
            ResetColor(LocationsManager.CurrentLocation);
        }
        /// <summary>
        /// Unlike the base version, this leaves isDisabled untouched. Disabling therefore greys out
        /// and blocks the icon only while it is in BackToHutches mode.
        /// </summary>
        public override void Enable(bool enable)
        {
            isHutchesLocationEnabled = enable;
            ResetColor(LocationsManager.CurrentLocation);
        }
        #endregion
        #region PRIVATE METHODS
        /// <summary>
        /// The colour depends on currentMode, not on the location argument. Burger is always
        /// SelectedColor, even under the cursor. A mode outside the three cases leaves the colour
        /// unchanged. The hover colour here ignores bunny dragging, unlike the base class.
        /// </summary>
        protected override void ResetColor(Location currentLocation)
        {
            switch (currentMode)
            {
                default:
                    return;
                case BackButtonMode.Back:
                    if (isBackButtonDisabled)
                    {
                        SetDisabledColor();
                        return;
                    }
                    SetBaseIconColors();
                    return;
                case BackButtonMode.Burger:
                    SetIconColor(locationIconsGroupController.SelectedColor);
                    return;
                case BackButtonMode.BackToHutches:
                    if (isHutchesLocationEnabled)
                    {
                        SetBaseIconColors();
                        return;
                    }
                    SetDisabledColor();
                    return;
            }

            void SetBaseIconColors()
            {
                SetIconColor(isCursorOverIcon
                    ? locationIconsGroupController.HoverColor
                    : locationIconsGroupController.BaseColor);
            }
            void SetDisabledColor()
            {
                SetIconColor(locationIconsGroupController.DisabledColor);
            }
        }
        #endregion
        #region CURSOR INTERACTIONS
        /// <summary>
        /// Passing true forces the disabled state at once. Passing false only lifts the lock, so
        /// the button stays disabled until a later order selection or drag end clears the flag.
        /// </summary>
        public void ForceBackButtonToStayDisabled(bool toDisable)
        {
            stayBackDisabled = toDisable;
            if (stayBackDisabled)
            {
                isBackButtonDisabled = toDisable;
            }
            ResetColor(LocationsManager.CurrentLocation);
        }
        /// <summary>
        /// Selecting an order re-enables the button unless it is locked, then switches to Back
        /// mode.
        /// </summary>
        private void HandleOrderSelect(Order order)
        {
            if (!stayBackDisabled)
            {
                isBackButtonDisabled = false;
            }
            ChangeBackButtonMode(BackButtonMode.Back);
            ResetColor(LocationsManager.CurrentLocation);
        }
        private void HandleBackFromSelectScreen()
        {
            ChangeBackButtonMode(BackButtonMode.BackToHutches);
            ResetColor(LocationsManager.CurrentLocation);
        }
        /// <summary>
        /// The mode is left as it is. The drag and box handlers added here are removed in
        /// HandleLeaveBunniesView.
        /// </summary>
        private void HandleShiftToBunniesView(Order order)
        {
            ResetColor(LocationsManager.CurrentLocation);
            Inputs.MouseInteractions.MouseInteractionsManager.OnBunnyDragStart +=
                HandleBunnyDragStartInBunniesView;
            Inputs.MouseInteractions.MouseInteractionsManager.OnBunnyDragEnd +=
                HandleBunnyDragEndInBunniesView;
            GameManager.OrdersController.OnBunnyPutInBox += HandleBunnyPutInBox;
        }
        /// <summary>
        /// Removing a handler that was never added is a no-op for C# events, so calling this
        /// without a matching shift is harmless.
        /// </summary>
        private void HandleLeaveBunniesView()
        {
            ChangeBackButtonMode(BackButtonMode.BackToHutches);
            ResetColor(LocationsManager.CurrentLocation);
            Inputs.MouseInteractions.MouseInteractionsManager.OnBunnyDragStart -=
                HandleBunnyDragStartInBunniesView;
            Inputs.MouseInteractions.MouseInteractionsManager.OnBunnyDragEnd -=
                HandleBunnyDragEndInBunniesView;
            GameManager.OrdersController.OnBunnyPutInBox -= HandleBunnyPutInBox;
        }
        /// <summary>
        /// Shipping an order is handled like leaving the bunnies view: the icon goes to
        /// BackToHutches mode and the handlers are removed.
        /// </summary>
        private void HandleOrderShip(Order order)
        {
            HandleLeaveBunniesView();
        }
        /// <summary>
        /// A bunny in the box keeps the button disabled, because HandleBunnyDragEndInBunniesView
        /// checks IsThereBunnyInBox before re-enabling.
        /// </summary>
        private void HandleBunnyPutInBox()
        {
            isBackButtonDisabled = true;
            ResetColor(LocationsManager.CurrentLocation);
        }
        private void HandleBunnyDragStartInBunniesView(BunnyController draggedBunnyController)
        {
            isBackButtonDisabled = true;
            ResetColor(LocationsManager.CurrentLocation);
        }
        /// <summary>
        /// Re-enables only when not locked and the box is empty. For example, ending a drag while
        /// another bunny is still in the box leaves the button disabled.
        /// </summary>
        private void HandleBunnyDragEndInBunniesView(BunnyController bunnyController)
        {
            if (!stayBackDisabled && !Managers.GameManager.BoxOrderController.IsThereBunnyInBox)
            {
                isBackButtonDisabled = false;
            }
            ResetColor(LocationsManager.CurrentLocation);
        }
        /// <summary>
        /// Replaces base navigation. BackToHutches with hutches enabled uses the base destination
        /// change, an enabled Back raises OnBackClick, and Burger raises OnBurgerClick. Any other
        /// combination ignores the click.
        /// </summary>
        protected override void HandlePointerClick()
        {
            if (currentMode == BackButtonMode.BackToHutches && isHutchesLocationEnabled)
            {//When disabled it either should be like that or pressing it is unreachable
                base.HandlePointerClick();
                return;
            }
            if (currentMode == BackButtonMode.Back && !isBackButtonDisabled)
            {
                OnBackClick.Invoke();
                return;
            }
            if (currentMode == BackButtonMode.Burger)
            {
                OnBurgerClick.Invoke();
                return;
            }
        }
        /// <summary>
        /// The UI and orders controllers are null-checked before unsubscribing. The drag handlers
        /// are removed unconditionally, which is a no-op if they were never attached.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (Managers.GameManager.UIController != null &&
                Managers.GameManager.UIController.OrdersCanvasController != null)
            {
                Managers.GameManager.UIController.OrdersCanvasController.OnOrderSelect -= HandleOrderSelect;
                Managers.GameManager.UIController.OrdersCanvasController.OnBackFromSelectScreen -=
                    HandleBackFromSelectScreen;
            }
            if (Managers.GameManager.OrdersController != null)
            {
                Managers.GameManager.OrdersController.OnShiftToBunniesView -= HandleShiftToBunniesView;
                Managers.GameManager.OrdersController.OnShiftBackFromBunniesView -= HandleLeaveBunniesView;
                Managers.GameManager.OrdersController.OnOrderShip -= HandleOrderShip;
                Managers.GameManager.OrdersController.OnBunnyPutInBox -= HandleBunnyPutInBox;
            }
            Inputs.MouseInteractions.MouseInteractionsManager.OnBunnyDragStart -=
                HandleBunnyDragStartInBunniesView;
            Inputs.MouseInteractions.MouseInteractionsManager.OnBunnyDragEnd -=
                HandleBunnyDragEndInBunniesView;
            LocationsManager.OnLocationChange -= HandleLocationChange;
        }
        #endregion
    }
}
