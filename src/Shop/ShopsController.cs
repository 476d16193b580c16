/*
 * Runs the shop screen as a whole. Entering the shop location runs the current shop's opening,
 * plays the group animation forward and raises OnShopOpen. Leaving closes the screen and ends any
 * dialogue, but only if the screen was open. Shop changes from the signs record the new
 * CurrentShopType and tween the group vertically over 0.5 s: Advanced uses an offset computed once
 * in Awake, and Commodities and Cosmetics both use the base position. Awake needs
 * GameManager.UIController to exist.
 */
namespace Shop {
    using DG.Tweening;
    using Locations;
    using System;
    using Tools;
    using UnityEngine;
    using Managers;
    using Dialogues;

    public class ShopsController : MonoBehaviour {
        [SerializeField] ShopTypesListOfShopControllers shopControllers;
        public ShopTypesListOfShopControllers Shops {
            get { return shopControllers; }
        }
        [SerializeField] Animator groupAnimator;
        [SerializeField] RectTransform groupTransform;
        public ShopType CurrentShopType { get; private set; }

        /// <summary>
        /// Local y of the group when Commodities or Cosmetics is shown.
        /// </summary>
        private const float BaseShopsPosition = -66.8f;
        private float advancedShopPosition;
        
        private static readonly int Transition = Animator.StringToHash("transition");

        private bool isShopScreenOpen;

        public event Action<ShopType> OnShopOpen = (ShopType a) => { };

        Tweener scrollTweener;


        private void Awake() {
            isShopScreenOpen = false;
            CurrentShopType = ShopType.Commodities;
            // Moves the group by the Advanced shop's own local y. Example: if that y is -200,
            // advancedShopPosition is -66.8 + 200 = 133.2. The value is computed once, so later
            // moves of the Advanced shop are not reflected.
            advancedShopPosition = BaseShopsPosition - shopControllers[ShopType.Advanced].GetComponent<Transform>().localPosition.y;

            LocationsManager.OnLocationChange += HandleLocationChange;
            GameManager.UIController.ShopSignsController.OnShopChange += HandleShopChange;
        }

        private void HandleShopChange(ShopType shopType, bool isSilent) {
            CurrentShopType = shopType;
            // Killing the previous tween lets a quick second change take over from the current
            // position.
            scrollTweener?.Kill();
            this.scrollTweener = DOTween.To(
                () => groupTransform.localPosition.y,
                (float y) => {
                    var position = groupTransform.localPosition;
                    groupTransform.localPosition = new Vector3(position.x, y, position.z);
                },
                shopType == ShopType.Advanced ? advancedShopPosition : BaseShopsPosition,
                0.5f
            );
        }

        private void HandleLocationChange(Location location) {
            // Opens again on every shop location event. Closing happens only from the open state.
            if (location == Location.Shop) {
                OpenShops();
            } else if (isShopScreenOpen) {
                CloseShops();
            }
        }

        private void OpenShops() {
            this.isShopScreenOpen = true;

            // The shop's opening dialogue is handled before OnShopOpen listeners run.
            shopControllers[CurrentShopType].HandleShopOpening();
            groupAnimator.SetFloat(Transition, 1f);

            OnShopOpen?.Invoke(CurrentShopType);
        }

        private void CloseShops() {
            this.isShopScreenOpen = false;
            groupAnimator.SetFloat(Transition, -1f);
            DialogueManager.EndDialogue();
        }

        private void OnDestroy() {
            LocationsManager.OnLocationChange -= HandleLocationChange;
            if (GameManager.UIController != null && GameManager.UIController.ShopSignsController != null) {
                GameManager.UIController.ShopSignsController.OnShopChange -= HandleShopChange;
            }
        }
    }
}
