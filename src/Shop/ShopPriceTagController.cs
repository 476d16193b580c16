/*
 * Tints the coin image and the price text grey when darkened and white otherwise.
 */
namespace Shop {
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;

    public class ShopPriceTagController : MonoBehaviour {
        [SerializeField] Image coinImage;
        [SerializeField] TextMeshProUGUI priceTag;

        public void DarkenImage(bool darken) {
            if (darken) {
                coinImage.color = Color.gray;
                priceTag.color = Color.gray;
            } else {
                coinImage.color = Color.white;
                priceTag.color = Color.white;
            }
        }
    }
}
