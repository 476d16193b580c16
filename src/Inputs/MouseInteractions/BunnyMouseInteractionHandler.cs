using System;
using Bunnies;
using UnityEngine;

namespace Inputs.MouseInteractions
{
    /// <summary>
    /// A bunny's mouse handler, which the brush also finds under itself to brush the bunny.
    /// </summary>
    public class BunnyMouseInteractionHandler : MouseInteractionHandler
    {
        #region LOCAL VARIABLES
        [SerializeField]
        private BunnyController bunnyController;
        #endregion
        #region PROPERTIES
        public BunnyController BunnyController => bunnyController;
        public override MouseInteractionHandlerType HandlerType => MouseInteractionHandlerType.Bunny;
        /// <summary>
        /// Raised on every frame the brush passes over the bunny.
        /// </summary>
        public event Action OnBrush = delegate { };
        #endregion
        #region BASIC METHODS
        public void HandleBrush() => OnBrush();
        #endregion
    }
}
