/*
 * Bridges the menu's options panel to a shared OptionsController. The panel's background and close
 * buttons forward their clicks to that controller. Its async-setting events are raised again here
 * so the menu can show or hide a loading screen. The close button raises OnClose before handing
 * the closing to the controller. RefreshOptions is how the menu asks the controller to reload its
 * displayed values.
 */
using System;
using Settings.UI;
using UI.Button;
using UnityEngine;

namespace UI.Menu
{
    public class MenuOptionsController : MonoBehaviour
    {
        #region Private fields

        [SerializeField]
        private OptionsController optionsController;
        [SerializeField]
        private ButtonController backgroundButton;
        [SerializeField]
        private ButtonController closeButton;

        #endregion Private fields

        #region Events

        /// <summary>
        /// Each event starts with an empty handler, so Invoke never meets a null delegate.
        /// </summary>
        public event Action OnClose = () => {};
        public event Action OnAsyncSettingChangeStart = () => {};
        public event Action OnAsyncSettingChangeEnd = () => {};

        #endregion Events

        #region MonoBehaviour methods

        private void Awake()
        {
            optionsController.OnAsyncSettingChangeStart += HandleAsyncSettingChangeStart;
            optionsController.OnAsyncSettingChangeEnd += HandleAsyncSettingChangeEnd;
            backgroundButton.OnClick += HandleClickAway;
            closeButton.OnClick += HandleCloseClick;
        }

        #endregion MonoBehaviour methods

        #region Private methods

        private void HandleAsyncSettingChangeStart()
        {
            OnAsyncSettingChangeStart.Invoke();
        }

        private void HandleAsyncSettingChangeEnd()
        {
            OnAsyncSettingChangeEnd.Invoke();
        }

        #endregion Private methods

        #region Public methods

        public void RefreshOptions()
        {
            optionsController.Refresh();
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// A click on backgroundButton is passed on to the controller as a click-away.
        /// </summary>
        private void HandleClickAway()
        {
            optionsController.HandleClickAway();
        }

        private void HandleCloseClick()
        {
            // OnClose is raised first, so the menu starts its exit animation before the controller
            // closes.
            OnClose.Invoke();
            optionsController.HandleClose();
        }

        private void OnDestroy()
        {
            // The null checks skip references that Unity has already destroyed during teardown.
            if(optionsController != null)
            {
                optionsController.OnAsyncSettingChangeStart -= HandleAsyncSettingChangeStart;
                optionsController.OnAsyncSettingChangeEnd -= HandleAsyncSettingChangeEnd;
            }

            if(backgroundButton != null)
            {
                backgroundButton.OnClick -= HandleClickAway;
            }

            if(closeButton != null)
            {
                closeButton.OnClick -= HandleCloseClick;
            }
        }

        #endregion Private methods
    }
}
