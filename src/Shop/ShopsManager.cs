/*
 * Creates one ShopManager for each shop type and merges their failed-purchase and content-update
 * events into its own events, so listeners cannot tell which shop raised them. All subscriptions,
 * including the one to GameManager.OnManagerDestroy, are removed when GameManager raises
 * OnManagerDestroy.
 */
namespace Shop {
    using Managers;
    using System;

    public class ShopsManager {
        public readonly ShopTypesListOf<ShopManager> Shops;

        public event Action OnFailedPurchase = () => { };
        public event Action OnContentUpdate = () => { };

        public ShopsManager() {
            GameManager.OnManagerDestroy += HandleManagerDestruction;

            // The constructor order maps these to Commodities, Advanced and Cosmetics.
            Shops = new ShopTypesListOf<ShopManager>(new ShopManager(), new ShopManager(), new ShopManager());
            foreach (var shopManager in Shops) {
                shopManager.OnFailedPurchase += HandleFailedPurchase;
                shopManager.OnContentUpdate += HandleContentUpdate;
            }
        }

        private void HandleFailedPurchase() {
            OnFailedPurchase?.Invoke();
        }

        private void HandleContentUpdate() {
            OnContentUpdate();
        }

        private void HandleManagerDestruction() {
            // Unsubscribes itself first, so later manager destructions no longer reach this
            // instance.
            GameManager.OnManagerDestroy -= HandleManagerDestruction;
            if (Shops != null) {
                foreach (var shopManager in Shops) {
                    shopManager.OnFailedPurchase -= HandleFailedPurchase;
                    shopManager.OnContentUpdate -= HandleContentUpdate;
                }
            }
        }
    }
}
