/*
 * Shows an order on a note. The image uses the order's cached preview sprite, or one generated in
 * a coroutine when none exists yet, and the reward widget is updated immediately.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Orders
{
    public class OrderNoteController : MonoBehaviour
    {
        [SerializeField]
        protected Image orderImage;

        [SerializeField]
        protected Reward.OrderRewardController orderRewardController;

        [SerializeField]
        protected GameObject overlay;

        public Order Order { get; private set; }

        public void SetOrder(Order order)
        {
            Order = order;

            if (order.PreviewSprite == null)
            {
                StartCoroutine(AddSprite(order));
            }
            else
            {
                orderImage.sprite = order.PreviewSprite;
            }
            
            orderRewardController.UpdateOrderReward(order.OrderReward);
        }

        private IEnumerator AddSprite(Order order)
        {
            yield return order.SetPreviewSprite();
            // The note may be destroyed while the sprite generates; Unity's null check on the
            // destroyed Image then skips the assignment.
            if (orderImage != null)
            {
                orderImage.sprite = order.PreviewSprite;    
            }
        }
    }
}
