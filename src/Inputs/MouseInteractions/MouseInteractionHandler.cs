using System;
using UnityEngine;

namespace Inputs.MouseInteractions
{
    /// <summary>
    /// Sits on a collider of the mouse interaction layer; MouseInteractionsManager raises its events
    /// when the cursor enters or leaves that collider, or clicks it.
    /// </summary>
    public class MouseInteractionHandler : MonoBehaviour
    {
        #region PROPERTIES
        public event Action OnClick = delegate { };
        public event Action OnEnter = delegate { };
        public event Action OnExit = delegate { };

        /// <summary>
        /// A plain handler is a poo's; BunnyMouseInteractionHandler overrides it.
        /// </summary>
        public virtual MouseInteractionHandlerType HandlerType => MouseInteractionHandlerType.Poo;
        #endregion
        #region BASIC METHODS
        public void HandleClick() => OnClick();
        public void HandleEnter() => OnEnter();
        public void HandleExit() => OnExit();
        #endregion
    }
}
