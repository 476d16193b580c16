using UnityEngine;

namespace Inputs
{
    /// <summary>
    /// The inputs the game reads in one frame. LeftClick carries the mouse position in screen
    /// pixels; the keys carry whether they are pressed.
    /// </summary>
    public class DetailedPlayerInputs
    {
        public readonly DetailedPlayerInput<Vector3> LeftClick;
        public readonly DetailedPlayerInput<bool> Pause;
        public readonly DetailedPlayerInput<bool> DialoguePass;
        public readonly DetailedPlayerInput<bool> Debug;
        public readonly DetailedPlayerInput<bool> Screenshot;

        public DetailedPlayerInputs(DetailedPlayerInput<Vector3> leftClick, DetailedPlayerInput<bool> pause,
            DetailedPlayerInput<bool> dialoguePass, DetailedPlayerInput<bool> debug, DetailedPlayerInput<bool> screenshot)
        {
            LeftClick = leftClick;
            Pause = pause;
            DialoguePass = dialoguePass;
            Debug = debug;
            Screenshot = screenshot;
        }
    }
}
