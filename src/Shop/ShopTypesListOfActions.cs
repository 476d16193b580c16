/*
 * Per-shop container of Action delegates, used for the sign select handlers.
 */
namespace Shop {
    using System;

    public class ShopTypesListOfActions : ShopTypesListOf<Action> {
        public ShopTypesListOfActions() {
        }
    }
}
