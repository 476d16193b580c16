/*
 * Owns the three shop signs and turns a sign selection into a shop change. Awake gives each sign
 * an OnSelect handler that calls ChangeCurrentShopTo for its type. ChangeCurrentShopTo updates
 * every sign's selection and raises OnShopChange, which ShopController and ShopsController listen
 * to. Location changes slide the signs in or out, and entering the shop resyncs the selection from
 * ShopsController.CurrentShopType without raising OnShopChange.
 */
namespace Shop {
    using Locations;
    using Managers;
    using System;
    using Tools;
    using UnityEngine;

    public class ShopSignsController : MonoBehaviour {
        [SerializeField] ShopTypesListOfSignControllers signControllers;
        public ShopTypesListOfSignControllers SignControllers {
            get { return signControllers; }
        }

        /// <summary>
        /// Stores each handler so that OnDestroy can remove the same delegate instance, since a new
        /// lambda would not match.
        /// </summary>
        ShopTypesListOfActions signControllersSelectActions;

        [SerializeField] Animator shopSignsAnimator;
        
        private static readonly int Entering = Animator.StringToHash("entering");

        public event Action<ShopType, bool> OnShopChange = (ShopType a, bool b) => { };

        private void Awake() {
            LocationsManager.OnLocationChange += HandleLocationChange;

            signControllersSelectActions = new ShopTypesListOfActions();
            foreach (ShopType shopType in EnumHelpers.GetValues<ShopType>()) {
                // C# gives each foreach iteration its own shopType variable, so each lambda binds
                // its own type.
                signControllersSelectActions[shopType] = () => ChangeCurrentShopTo(shopType);
                signControllers[shopType].OnSelect += signControllersSelectActions[shopType];
            }
        }

        public void ChangeCurrentShopTo(ShopType shopType, bool isSilent = false) {
            foreach (ShopType otherShopType in EnumHelpers.GetValues<ShopType>()) {
                // Each sign is updated, including the one already selected, for which
                // UpdateSelection fires no trigger.
                signControllers[otherShopType].UpdateSelection(otherShopType == shopType);
            }

            OnShopChange(shopType, isSilent);
        }

        private void HandleLocationChange(Location location) {
            if (location == Location.Shop) {
                MoveShopSignsIn();
                // Reads the current type from ShopsController rather than storing it here.
                var shopType = GameManager.UIController.ShopsController.CurrentShopType;
                foreach (ShopType otherShopType in EnumHelpers.GetValues<ShopType>()) {
                    signControllers[otherShopType].UpdateSelection(otherShopType == shopType);
                }
            } else {
                MoveShopSignsOut();
            }
        }

        private void MoveShopSignsIn() {
            // The animator takes 1 to move the signs in and -1 to move them out.
            shopSignsAnimator.SetFloat(Entering, 1f);
        }

        private void MoveShopSignsOut() {
            shopSignsAnimator.SetFloat(Entering, -1f);
        }

        private void OnDestroy() {
            LocationsManager.OnLocationChange -= HandleLocationChange;
            if (signControllersSelectActions != null && signControllers != null) {
                foreach (ShopType shopType in EnumHelpers.GetValues<ShopType>()) {
                    if (signControllers[shopType] != null && signControllersSelectActions[shopType] != null) {
                        signControllers[shopType].OnSelect -= signControllersSelectActions[shopType];
                    }
                }
            }
        }
    }
}
