/*
 * Manages a full-screen overlay canvas that blocks pointer input. It raises an event when the
 * overlay is clicked and parents any buttons created on it. Showing the overlay ends any drag and
 * raises the appear event; hiding it raises the disappear event.
 */
using System;
using Inputs.MouseInteractions;
using UI.Button;
using UnityEngine;

namespace UI
{
    public class RaycastBlockCanvasController : MonoBehaviour
    {
        public event Action OnRaycastBlockOverlayAppear = () => { };
        public event Action OnRaycastBlockOverlayDisappear = () => { };
        public event Action OnClickOnRaycastCanvas = () => { };

        [SerializeField] private Canvas raycastBlockCanvas;
        [SerializeField] private ButtonController button;
        [SerializeField] private Transform buttonsParentTransform;

        private bool isActive;
        private bool isScripted;

        private void Awake()
        {
            isActive = false;
            isScripted = false;
            button.OnClick += HandleClickOnCanvas;
        }

        private void HandleClickOnCanvas()
        {
            OnClickOnRaycastCanvas.Invoke();
        }

        public void StartBlockingRaycasts(bool isScripted = false)
        {
            // A scripted start locks the overlay, and once locked only EndBlockingRaycasts(true)
            // removes it. For example, Start(true) then End() leaves it shown, and a following
            // End(true) hides it and clears the lock.
            if (isScripted)
            {
                this.isScripted = true;
            }

            // Repeated starts do not stack: the first raises the appear event, and a single
            // allowed end hides the overlay.
            if (!isActive)
            {
                isActive = true;
                raycastBlockCanvas.enabled = true;
                MouseInteractionsManager.ForceEndDrag();
                OnRaycastBlockOverlayAppear.Invoke();
            }
        }

        public void EndBlockingRaycasts(bool isScripted = false)
        {
            if (isActive && (!this.isScripted || isScripted))
            {
                raycastBlockCanvas.enabled = false;
                OnRaycastBlockOverlayDisappear.Invoke();
                isActive = false;
                this.isScripted = false;
            }
        }

        public void WipeButtons()
        {
            // Unity defers Destroy to the end of the frame, so the children stay in place while
            // this loop walks them.
            foreach (Transform child in buttonsParentTransform)
            {
                Destroy(child.gameObject);
            }
        }

        public ButtonController CreateOverlayButton(string dictionaryKey, bool isDemoKey)
        {
            var overlayButton =
                Instantiate(Managers.AssetsManager.Prefabs["Button"], buttonsParentTransform).GetComponent<ButtonController>();
            overlayButton.GetComponentInChildren<Localization.UILocalizationUpdater>().SetDictionaryKey(dictionaryKey, isDemoKey);
            return overlayButton;
        }

        private void OnDestroy()
        {
            if (button != null)
            {
                button.OnClick -= HandleClickOnCanvas;
            }
        }
    }
}
