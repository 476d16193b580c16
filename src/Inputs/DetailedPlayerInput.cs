/*
 * Derives one input's key state for the current frame from whether it is pressed now and from the
 * previous frame's record, so callers build a chain of instances, one per frame, each given the
 * one before. A press with no earlier down or hold gives a down. The next pressed frame turns it
 * into a hold whose TimeHeld starts at Time.deltaTime and grows by it each frame. The first
 * released frame reports an up that carries the final TimeHeld, and later released frames are all
 * false with zero time.
 */
using UnityEngine;

namespace Inputs
{
    /// <summary>
    /// POCO class describing to the player, what happened between the last frame input and this frame
    /// </summary>
    public class DetailedPlayerInput<T>
    {
        public readonly T Value;
        public readonly bool IsKeyPress;
        public readonly bool IsKeyDown;
        public readonly bool IsKeyHold;
        public readonly bool IsKeyUp;
        public readonly float TimeHeld;
    
        /// <summary>
        /// First-frame constructor: a pressed key counts as a fresh down with no hold time.
        /// </summary>
        public DetailedPlayerInput(T value, bool isKeyPress)
        {
            Value = value;
            IsKeyPress = isKeyPress;
            IsKeyDown = isKeyPress;
            IsKeyUp = false;
            IsKeyHold = false;
            TimeHeld = 0;
        }

        /// <summary>
        /// The previous record must not be null, since both branches read it. The chained
        /// constructor sets defaults that the body then overwrites. Example at 60 fps: down (0),
        /// hold (0.0167), hold (0.0333), up (0.0333), idle (0).
        /// </summary>
        public DetailedPlayerInput(T value, bool isKeyPressed, DetailedPlayerInput<T> lastFramePlayerDetailedInput) : this(
            value, isKeyPressed)
        {
            if (isKeyPressed)
            {
                IsKeyPress = true;
                IsKeyUp = false;
            
                if (lastFramePlayerDetailedInput.IsKeyDown)
                {
                    IsKeyDown = false;
                    IsKeyHold = true;
                    TimeHeld = Time.deltaTime;
                }
                else if (lastFramePlayerDetailedInput.IsKeyHold)
                {
                    IsKeyDown = false;
                    IsKeyHold = true;
                    TimeHeld = lastFramePlayerDetailedInput.TimeHeld + Time.deltaTime;
                }
                else
                {
                    IsKeyDown = true;
                    IsKeyHold = false;
                    TimeHeld = 0;
                }
            }
            else
            {
                IsKeyPress = false;
                IsKeyDown = false;
                IsKeyHold = false;

                if (lastFramePlayerDetailedInput.IsKeyDown || lastFramePlayerDetailedInput.IsKeyHold)
                {
                    IsKeyUp = true;
                    TimeHeld = lastFramePlayerDetailedInput.TimeHeld;
                }
                else
                {
                    IsKeyUp = false;
                    TimeHeld = 0;
                }
            }
        }
    }
}
