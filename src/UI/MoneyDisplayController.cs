/*
 * Shows the player's money. The counter animates whenever InventoryManager reports an update and
 * flashes when a shop purchase fails. The money tween counts from the last shown value to the
 * current total while the font briefly thickens. The failed-purchase effect pulses the counter's
 * scale and color, and both are reset to base values before each new run.
 */
using DG.Tweening;
using Inventory;
using Managers;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MoneyDisplayController : MonoBehaviour
    {
        [SerializeField] private Transform moneyCounterTransform;
        [SerializeField] private TextMeshProUGUI moneyCounter;
        
        /// <summary>
        /// Holds the number currently on screen, even mid-tween. A new update therefore counts on
        /// from that intermediate value instead of jumping.
        /// </summary>
        private int displayedMoney;

        private Sequence displayedMoneySequence;

        private static readonly Color BaseFontColor = new Color(53f / 255f, 53f / 255f, 53f / 255f);
        private static readonly Color FailedPurchaseFontColor = new Color(110f / 255f, 36f / 255f, 36f / 255f);

        private Sequence failedPurchaseSequence;
        
        private void Awake()
        {
            displayedMoney = 0;
            InventoryManager.OnMoneyUpdate += HandleMoneyUpdate;
            GameManager.ShopsManager.OnFailedPurchase += HandleFailedPurchase;
        }

        private void HandleMoneyUpdate()
        {
            displayedMoneySequence?.Kill();

            displayedMoneySequence = DOTween.Sequence();
            // The int tween counts over 0.5 seconds with OutCubic. Going from 0 to 120, the text
            // shows rising integers that slow as they near 120.
            displayedMoneySequence.Append(DOTween
                .To(() => displayedMoney, UpdateDisplayedMoney, InventoryManager.Money, 0.5f)
                .SetEase(Ease.OutCubic)).Join(DOTween
                .To(() => 0f, SetFontWeight, 0.15f, 0.5f)
                .SetEase(Ease.InOutFlash, 2f));
        }

        private void HandleFailedPurchase()
        {
            // Resetting scale and color first makes the new tweens start from scale 1 and the base
            // color. With six flashes they also end there.
            KillFailedPurchaseSequence();
            
            failedPurchaseSequence = DOTween.Sequence();
            failedPurchaseSequence.Append(DOTween
                .To(() => moneyCounterTransform.localScale,
                    UpdateTextScale,
                    Vector3.one * 1.3f, 0.5f)
                .SetEase(Ease.InOutFlash, 6f)
            ).Join(DOTween
                .To(() => moneyCounter.color,
                    UpdateTextColor,
                    FailedPurchaseFontColor, 0.5f)
                .SetEase(Ease.InOutFlash, 6f)
            );
        }

        private void KillFailedPurchaseSequence()
        {
            failedPurchaseSequence?.Kill();
            UpdateTextScale(Vector3.one);
            UpdateTextColor(BaseFontColor);
        }

        private void SetFontWeight(float weight)
        {
            moneyCounter.fontMaterial.SetFloat(ShaderUtilities.ID_FaceDilate, weight);
        }

        private void UpdateDisplayedMoney(int valueToDisplay)
        {
            displayedMoney = valueToDisplay;
            moneyCounter.text = valueToDisplay.ToString();
        }

        private void UpdateTextScale(Vector3 scale)
        {
            moneyCounterTransform.localScale = scale;
        }
        
        private void UpdateTextColor(Color color)
        {
            moneyCounter.color = color;
        }

        private void OnDestroy()
        {
            displayedMoneySequence?.Kill();
            failedPurchaseSequence?.Kill();
            InventoryManager.OnMoneyUpdate -= HandleMoneyUpdate;
            if (GameManager.ShopsManager != null)
            {
                GameManager.ShopsManager.OnFailedPurchase -= HandleFailedPurchase;
            }
        }
    }
}
