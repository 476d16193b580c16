/*
 * Drives one shop icon: it shows the item's price and sprite, tints the icon grey whenever the
 * item is locked or costs more than the player's money, grows a background on hover and buys on
 * click. Awake subscribes to InventoryManager.OnMoneyUpdate, and Initialize must follow before any
 * money update, hover or click, because all of them read inventoryItem. ShopController calls
 * ForceLock after creating each icon to apply the shop's lock state. A purchase goes through
 * InventoryManager and then reports back to the owning ShopManager.
 */
namespace Shop {
    using DG.Tweening;
    using DG.Tweening.Plugins.Options;
    using Dialogues;
    using Inventory;
    using Localization;
    using Managers;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Sirenix.OdinInspector;
    using TMPro;

    public class ShopItemController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
        private bool CanBeBought {
            // Money equal to the price is enough. For example, money 10 and price 10 can buy if
            // the item is unlocked.
            get { return InventoryManager.Money >= inventoryItem.BasePrice && isUnlocked; }
        }

        [SerializeField] TextMeshProUGUI priceTag;
        [SerializeField] ShopPriceTagController priceTagController;
        [SerializeField] Image itemImage;
        [Header("Background")]
        [SerializeField] Transform selectionBackgroundTransform;
        [SerializeField] Image selectionBackgroundImage;
        [SerializeField] Color baseBackgroundColor;
        [SerializeField] Color unavailableBackgroundColor;
        /// <summary>
        /// Growing from scale 0 to this target takes DurationForFullScale seconds, and shorter
        /// changes take proportionally less time.
        /// </summary>
        private const float TargetSelectionScale = 2.3f;
        private const float DurationForFullScale = 0.4f;

        private InventoryItem inventoryItem;
        private ShopManager associatedShopManager;


        private void Awake() {
            InventoryManager.OnMoneyUpdate += HandleMoneyUpdate;
            // Icons start unlocked and stay so until ForceLock is called.
            isUnlocked = true;
            selectionBackgroundImage.color = baseBackgroundColor;
        }

        public void Initialize(InventoryItem inventoryItem, ShopManager associatedShopManager) {
            this.inventoryItem = inventoryItem;
            this.associatedShopManager = associatedShopManager;

            priceTag.text = inventoryItem.BasePrice.ToString();
            itemImage.sprite = inventoryItem.OutlinedSprite;
            itemImage.SetNativeSize();

            // Applies the tint at once instead of waiting for the next money change.
            HandleMoneyUpdate();
        }

        public void ForceLock(bool toLock) {
            // Re-evaluates the tint, since CanBeBought depends on isUnlocked as well as on money.
            isUnlocked = !toLock;
            HandleMoneyUpdate();
        }

        private void HandleMoneyUpdate() {
            if (!CanBeBought) {
                itemImage.color = Color.gray;
                selectionBackgroundImage.color = unavailableBackgroundColor;
                priceTagController.DarkenImage(true);
                return;
            }

            itemImage.color = Color.white;
            selectionBackgroundImage.color = baseBackgroundColor;
            priceTagController.DarkenImage(false);
        }

        bool isUnlocked;

        /// <summary>
        /// Money is removed before the item is added. Non-quantifiable items leave the shop, and
        /// that raises OnContentUpdate, which makes ShopController rebuild the shelves and destroy
        /// this icon. Quantifiable items stay for sale. The purchase is notified last.
        /// </summary>
        private void HandleBuyPress() {
            InventoryManager.RemoveMoneyFromBalance(inventoryItem.BasePrice);
            InventoryManager.AddInventoryItem(inventoryItem);

            if (!inventoryItem.IsQuantifiable) {
                associatedShopManager.RemoveItemForSale(inventoryItem);
            }

            associatedShopManager.NotifyPurchase(inventoryItem);
        }

        public void OnPointerEnter(PointerEventData eventData) {
            // Locked icons neither grow nor show a description, and a description is shown only
            // when the descriptions dictionary has an entry for the item.
            if (isUnlocked) {
                ResetScaleTweener(TargetSelectionScale);

                if (AssetsManager.InventoryItemsDescriptions.Dictionary.ContainsKey(inventoryItem)) {
                    DialogueManager.StartItemDescription(AssetsManager.InventoryItemsDescriptions.Dictionary[inventoryItem]);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData) {
            // Same test as CanBeBought. Locked icons ignore clicks completely, while unlocked
            // icons the player cannot afford report a failed purchase.
            if (InventoryManager.Money >= inventoryItem.BasePrice && isUnlocked) {
                HandleBuyPress();
            } else if (isUnlocked) {
                associatedShopManager.NotifyFailedPurchase();
            }
        }

        public void OnPointerExit(PointerEventData eventData) {
            // Shrinks whatever the lock state is, so the background of an item locked while
            // hovered still collapses.
            ResetScaleTweener(0f);
        }

        private void ResetScaleTweener(float endValue) {
            // The duration is proportional to the remaining distance. Example: from scale 1.15 to
            // 2.3 gives 1.15 × 0.4 / 2.3 = 0.2 s, and from 2.3 down to 0 gives the full 0.4 s.
            var duration = Mathf.Abs(endValue - selectionBackgroundTransform.localScale.x) * DurationForFullScale / TargetSelectionScale;
            // Kills the running tween so two tweens never write the scale at once. The new tween
            // starts from the current scale.
            selectionBackgroundScaleTweener?.Kill();

            selectionBackgroundScaleTweener = DOTween.To(
                () => selectionBackgroundTransform.localScale.x,
                x => selectionBackgroundTransform.localScale = new Vector3(x, x, 0f),
                endValue,
                duration
            ).SetEase(Ease.OutCubic);
        }
        Tweener selectionBackgroundScaleTweener;

        /// <summary>
        /// Stops the tween from writing to the destroyed transform and detaches from the static
        /// money event.
        /// </summary>
        private void OnDestroy() {
            selectionBackgroundScaleTweener?.Kill();
            InventoryManager.OnMoneyUpdate -= HandleMoneyUpdate;
        }
    }
}
