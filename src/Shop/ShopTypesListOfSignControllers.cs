/*
 * Serializable per-shop container of ShopSignController references, assigned in the inspector.
 */
namespace Shop {
    using System;

    [Serializable]
    public class ShopTypesListOfSignControllers : ShopTypesListOf<ShopSignController> {
        public ShopTypesListOfSignControllers() {
        }
    }
}
