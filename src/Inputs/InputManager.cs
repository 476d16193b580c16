using UnityEngine;

namespace Inputs
{
    /// <summary>
    /// Reads the devices once per frame and derives each input's down, hold and up from the
    /// previous frame's. InitializeInputs must run before the first CollectInputs.
    /// </summary>
    public static class InputManager
    {
        #region LOCAL VARIABLES
        private const int LeftMouseButton = 0;
        private const KeyCode PauseKey = KeyCode.Escape;
        private const KeyCode DialoguePassKey = KeyCode.Return;
        private const KeyCode ScreenshotKey = KeyCode.F12;
        /// <summary>
        /// A virtual button of the input settings, also read by the newsletter screen.
        /// </summary>
        private const string DebugButton = "Debug";
        private static DetailedPlayerInputs lastFrameInputs;
        #endregion
        #region INITIALIZE
        /// <summary>
        /// Takes the current state as the first frame, so a key already held counts as a fresh
        /// down.
        /// </summary>
        public static void InitializeInputs()
        {
            lastFrameInputs = ReadInputs(null);
        }
        #endregion
        #region BASIC METHODS
        /// <summary>
        /// Call once per frame: each call moves the inputs one frame on.
        /// </summary>
        public static DetailedPlayerInputs CollectInputs()
        {
            lastFrameInputs = ReadInputs(lastFrameInputs);
            return lastFrameInputs;
        }

        private static DetailedPlayerInputs ReadInputs(DetailedPlayerInputs lastFrame)
        {
            return new DetailedPlayerInputs(
                Detail(Input.mousePosition, Input.GetMouseButton(LeftMouseButton), lastFrame?.LeftClick),
                Detail(Input.GetKey(PauseKey), Input.GetKey(PauseKey), lastFrame?.Pause),
                Detail(Input.GetKey(DialoguePassKey), Input.GetKey(DialoguePassKey), lastFrame?.DialoguePass),
                Detail(Input.GetButton(DebugButton), Input.GetButton(DebugButton), lastFrame?.Debug),
                Detail(Input.GetKey(ScreenshotKey), Input.GetKey(ScreenshotKey), lastFrame?.Screenshot));
        }

        private static DetailedPlayerInput<T> Detail<T>(T value, bool isPressed, DetailedPlayerInput<T> lastFrame)
        {
            return lastFrame == null
                ? new DetailedPlayerInput<T>(value, isPressed)
                : new DetailedPlayerInput<T>(value, isPressed, lastFrame);
        }
        #endregion
    }
}
