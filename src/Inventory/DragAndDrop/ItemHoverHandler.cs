/*
 * Scales an inventory icon up to 1.1 while the pointer hovers it and back to 1 when it leaves,
 * using a DOTween tween. Pressing snaps the icon to 1, pauses hover scaling until release, and
 * raises OnGrab. isHoverItem keeps tracking whether the pointer is over the icon during a press,
 * so on release the icon grows again only if it is still hovered.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;

namespace Inventory.DragAndDrop
{
    [RequireComponent(typeof(ItemDragHandler))]
    public class ItemHoverHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        private RectTransform iconTransform;

        private bool isReadyForHover;
        private bool isHoverItem;
        private Tweener scaleTweener;
        private float currentMultiplier;

        private const float ScaleMultiplierOnHover = 1.1f;
        private const float DurationForFullScale = 0.5f;

        public event Action OnGrab = () => { };

        private void Awake()
        {
            isReadyForHover = true;
            isHoverItem = false;
            currentMultiplier = 1f;
        }

        private void ResetScaleTweener(float targetScaleMultiplier)
        {
            // The duration follows the remaining distance. From 1 to 1.1 it is 0.1 × 0.5 / 1.1 ≈
            // 0.045 s; from 1.05 back to 1 it is about 0.023 s.
            float duration = Mathf.Abs(targetScaleMultiplier - currentMultiplier) * DurationForFullScale / ScaleMultiplierOnHover;
            // Killing the running tween keeps two tweens from writing currentMultiplier at once.
            scaleTweener?.Kill();
            scaleTweener = DOTween.To(
                    () => currentMultiplier,
                    x =>
                    {
                        currentMultiplier = x;
                        iconTransform.localScale = new Vector3(x, x, 0);
                    },
                    targetScaleMultiplier,
                    duration
                )
                .SetEase(Ease.OutCubic);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            isReadyForHover = false;
            iconTransform.localScale = new Vector3(1, 1, 0);
            OnGrab.Invoke();
        }

        /// <summary>
        /// The icon regrows only if the pointer is still over it; otherwise it stays at the scale
        /// set on press.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            isReadyForHover = true;
            if (isHoverItem)
            {
                ResetScaleTweener(ScaleMultiplierOnHover);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            isHoverItem = true;
            if (isReadyForHover)
            {
                ResetScaleTweener(ScaleMultiplierOnHover);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isHoverItem = false;
            if (isReadyForHover)
            {
                ResetScaleTweener(1f);
            }
        }

        /// <summary>
        /// The tween is killed so its setter no longer writes to iconTransform after the object is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            scaleTweener?.Kill();
        }
    }
}
