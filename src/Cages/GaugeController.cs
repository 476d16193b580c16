/*
 * Draws one vertical gauge. SetFill resizes the fill to a share of the background height and uses
 * the same value to pick the fill color and an optional foreground sprite, with 0.3 as the
 * bad-or-good boundary. SetOverrideColor replaces the threshold color on later SetFill calls until
 * it is cleared. A DOTween sequence pulses the gauge's scale and foreground tint for tutorials,
 * and HideTutorialEffect kills it and restores fixed defaults.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Cages
{
    public class GaugeController : MonoBehaviour
    {
        /// <summary>
        /// A fill at or above this value snaps to the full background height.
        /// </summary>
        private const float FullThreshold = .95f;
        
        [Header("Gauge references")]
        [SerializeField] private Transform gaugeTransform = null;
        [SerializeField] private RectTransform gaugeBackgroundTransform = null;
        [SerializeField] private RectTransform gaugeFillTransform = null;
        [SerializeField] private Image gaugeFillImage = null;
        [SerializeField] private Image gaugeForegroundImage = null;
        [Header("Optional sprites")]
        [SerializeField] private Sprite optionalGoodSprite;
        [SerializeField] private Sprite optionalBadSprite;
        [Header("Colors")]
        [SerializeField] private Color badColor;
        [SerializeField] private Color goodColor;

        private Color overrideColor = Color.white;
        private bool useOverrideColor = false;
        
        private bool isOptionalGoodSpriteSerialized;
        private bool isOptionalBadSpriteSerialized;
        
        static readonly Color ForegroundColorEffect = new Color(1, 1, 0);
        private Sequence tutorialSequence;
        
        private void Awake()
        {
            useOverrideColor = false;
            // Whether each optional sprite is assigned is read once here, so a sprite assigned
            // later is not used by SetOptionalSprite.
            isOptionalGoodSpriteSerialized = optionalGoodSprite != null;
            isOptionalBadSpriteSerialized = optionalBadSprite != null;
        }

        public void SetFill(float fill)
        {
            Vector2 fillSize = gaugeFillTransform.sizeDelta;
            Vector2 backgroundSize = gaugeBackgroundTransform.sizeDelta;
            
            // Only the height changes: with a 200-unit background, fill 0.5 gives 100 and fill
            // 0.96 snaps to 200.
            gaugeFillTransform.sizeDelta = fill >= FullThreshold ?
                new Vector2(fillSize.x, backgroundSize.y) :
                new Vector2(fillSize.x, backgroundSize.y * fill);
            
            gaugeFillImage.color = GetFillColor(fill);
            
            SetOptionalSprite(fill);
        }
        
        /// <summary>
        /// The override takes effect on the next SetFill call, which CageController makes every
        /// frame.
        /// </summary>
        public void SetOverrideColor(Color? color)
        {
            if (color.HasValue)
            {
                overrideColor = color.Value;
                useOverrideColor = true;
            }
            else
            {
                useOverrideColor = false;
            }
        }
        
        private Color GetFillColor(float fill)
        {
            if (!useOverrideColor)
            {
                // Exactly 0.3 counts as bad, the same boundary SetOptionalSprite uses.
                return fill <= .3f ? badColor : goodColor;
            }
            
            return overrideColor;
        }
        
        private void SetOptionalSprite(float fill)
        {
            // When no sprite is assigned for the current range, the foreground keeps whatever
            // sprite it already had.
            if (fill > .3f && isOptionalGoodSpriteSerialized)
            {
                gaugeForegroundImage.sprite = optionalGoodSprite;
            }

            if (fill <= .3f && isOptionalBadSpriteSerialized)
            {
                gaugeForegroundImage.sprite = optionalBadSprite;
            }
        }

        public void ShowTutorialEffect()
        {
            // Killing any running sequence first stops two sequences from writing scale and color
            // at the same time.
            tutorialSequence?.Kill();
            tutorialSequence = DOTween.Sequence();

            // Both tweens run together for 1.5 seconds toward scale 1.2 and the (1, 1, 0) tint.
            // InOutFlash with an overshoot of 8 gives eight flashes, an even count, so both values
            // end back where they started.
            tutorialSequence.Append(DOTween.To(() => gaugeTransform.localScale, UpdateScale, Vector3.one * 1.2f, 1.5f)
                .SetEase(Ease.InOutFlash, 8));
            tutorialSequence.Join(DOTween.To(() => gaugeForegroundImage.color, UpdateColor, ForegroundColorEffect, 1.5f)
                .SetEase(Ease.InOutFlash, 8));
        }

        public void HideTutorialEffect()
        {
            // Restores scale one and white, not the values the gauge had before the effect
            // started.
            tutorialSequence?.Kill();
            
            UpdateScale(Vector3.one);
            UpdateColor(Color.white);
        }
        
        private void UpdateScale(Vector3 scale)
        {
            gaugeTransform.localScale = scale;
        }

        private void UpdateColor(Color newColor)
        {
            gaugeForegroundImage.color = newColor;
        }
    }
}
