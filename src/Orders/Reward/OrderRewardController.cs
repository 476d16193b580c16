/*
 * Shows an order reward as a sprite and a counter text.
 */
using Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Orders.Reward
{
    public class OrderRewardController : MonoBehaviour
    {
        [SerializeField] private bool addX = true;

        [SerializeField] private Image rewardImage;
        [SerializeField] private TextMeshProUGUI rewardCounter;

        public void UpdateOrderReward(OrderReward orderReward)
        {
            rewardImage.sprite = GetRewardImage(orderReward);
            // Resizes the image to the new sprite's native size, since the coin and item sprites
            // can differ.
            rewardImage.SetNativeSize();
            rewardCounter.text = GetRewardCounterAmount(orderReward);
        }

        private static Sprite GetRewardImage(OrderReward orderReward)
        {
            return orderReward.isMoney ? AssetsManager.Sprites["Coin"] : orderReward.inventoryItem.OutlinedSprite;
        }

        private string GetRewardCounterAmount(OrderReward orderReward)
        {
            // Money and quantifiable items show a count; for example, quantity 5 with addX gives a
            // small "x " followed by 5. Other items show no text.
            if (orderReward.isMoney || orderReward.inventoryItem.IsQuantifiable)
            {
                return addX ? $"<size=\"20px\">x </size>{orderReward.quantity}" : $"{orderReward.quantity}";
            }
            return "";
        }
    }
}
