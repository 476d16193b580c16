/*
 * Serializable per-shop container of ShopController references, assigned in the inspector.
 */
namespace Shop {
    using System;

    [Serializable]
    public class ShopTypesListOfShopControllers : ShopTypesListOf<ShopController> {
        public ShopTypesListOfShopControllers() {
        }
    }
}
