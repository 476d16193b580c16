using System;
using System.Collections;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Raises OnInactive once the player has given no input (key, mouse button or mouse move) for
    /// the given time. Nothing is checked until RestartInactivityCall first starts the countdown;
    /// CheckForInactivity must then run every frame.
    /// </summary>
    public class PlayerActivityChecker
    {
        #region LOCAL VARIABLES
        private readonly MonoBehaviour owner;
        private readonly float secondsBeforeInactivity;
        private Coroutine inactivityCoroutine;
        private Vector3 lastMousePosition;
        #endregion
        #region INITIALIZE
        public event Action OnInactive = delegate { };

        /// <summary>
        /// The owner runs the countdown coroutine, so the countdown stops with it.
        /// </summary>
        public PlayerActivityChecker(MonoBehaviour owner, float secondsBeforeInactivity)
        {
            this.owner = owner;
            this.secondsBeforeInactivity = secondsBeforeInactivity;
            lastMousePosition = Input.mousePosition;
        }
        #endregion
        #region BASIC METHODS
        public void RestartInactivityCall()
        {
            if (inactivityCoroutine != null)
            {
                owner.StopCoroutine(inactivityCoroutine);
            }
            inactivityCoroutine = owner.StartCoroutine(CallAfterInactivity());
        }

        /// <summary>
        /// Any input restarts the countdown, once it has been started.
        /// </summary>
        public void CheckForInactivity()
        {
            Vector3 mousePosition = Input.mousePosition;
            bool hasInput = Input.anyKey || mousePosition != lastMousePosition;
            lastMousePosition = mousePosition;
            if (hasInput && inactivityCoroutine != null)
            {
                RestartInactivityCall();
            }
        }

        private IEnumerator CallAfterInactivity()
        {
            yield return new WaitForSeconds(secondsBeforeInactivity);
            inactivityCoroutine = null;
            OnInactive.Invoke();
        }
        #endregion
    }
}
