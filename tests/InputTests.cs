/*
 * Checks the key phases the input manager reports for Escape across five frames: the frame it goes
 * down, a held frame, the release frame and the frame after it. NextFrame steps the engine by one
 * 1/60 s frame and then collects inputs, so each snapshot reflects the key state set just before
 * it.
 */
using Inputs;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class InputTests
    {
        private const float Frame = 1f / 60f;

        public InputTests()
        {
            Time.timeScale = 1f;
        }

        [Fact]
        public void HeldKeyGivesDownThenHoldThenUp()
        {
            InputManager.InitializeInputs();
            Input.SetKey(KeyCode.Escape, true);
            DetailedPlayerInput<bool> down = NextFrame().Pause;
            NextFrame();
            DetailedPlayerInput<bool> hold = NextFrame().Pause;
            Input.SetKey(KeyCode.Escape, false);
            DetailedPlayerInput<bool> up = NextFrame().Pause;
            DetailedPlayerInput<bool> after = NextFrame().Pause;

            Assert.True(down.IsKeyDown && !down.IsKeyHold);
            Assert.True(hold.IsKeyHold && !hold.IsKeyDown);
            Assert.True(up.IsKeyUp && !up.IsKeyPress);
            Assert.False(after.IsKeyUp || after.IsKeyPress);
        }

        private static DetailedPlayerInputs NextFrame()
        {
            Engine.Step(Frame);
            return InputManager.CollectInputs();
        }
    }
}
