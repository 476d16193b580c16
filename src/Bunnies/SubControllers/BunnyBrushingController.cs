/*
 * Turns per-frame brush events into brushing sessions that raise happiness. HandleBrush marks the
 * current frame as brushed. Update runs once per frame after those events: it either adds brushing
 * time and happiness, or counts the gap since brushing stopped until 1.5 seconds end the session.
 * A new session forces the Happy emotion; a finished one clears the forced emotion and reports the
 * total through OnBrushOver. A brush that comes within the gap resumes the session and keeps
 * timeBrushed.
 */
using System;
using Bunnies.Visuals.BodyParts.Reacts;
using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyBrushingController : BunnySubController
    {
        #region Properties

        public bool IsBrushable { get; private set; }

        /// <summary>
        /// Seconds of brushed frames in the current session. A new session resets it, but a resume
        /// does not.
        /// </summary>
        private float timeBrushed;
        /// <summary>
        /// Seconds of unbrushed frames since brushing last stopped, compared against
        /// TimeToConsiderBrushEnded.
        /// </summary>
        private float timeSinceEndOfBrush;
        private bool isBeingBrushed;
        private bool wasBeingBrushed;
        private bool wasBrushedThisFrame;
        
        private const float TimeToConsiderBrushEnded = 1.5f;
        private const float BrushingHappinessIncrement = 0.055f;

        #endregion

        #region Events

        /// <summary>
        /// Both events start with empty lambdas, so they can be invoked with no null check.
        /// </summary>
        public event Action<float> OnBrushOver = _ => {};
        public event Action<float> OnBrushedFor = _ => {};

        #endregion
        
        public BunnyBrushingController(BunnyController bunnyController) : base(bunnyController)
        {
            timeBrushed = 0f;
            timeSinceEndOfBrush = 0f;
            wasBeingBrushed = false;
            isBeingBrushed = false;
            IsBrushable = true;
        }
        
        public override void InitSubscribers()
        {
            bunnyController.BunnyMouseInteractionHandler.OnBrush += HandleBrush;
        }
        
        /// <summary>
        /// Must run once per frame after the brush events for that frame. wasBrushedThisFrame holds
        /// whether a brush event came this frame and is reset at the end.
        /// </summary>
        public void Update()
        {
            // The first frame without a brush only moves isBeingBrushed to wasBeingBrushed and
            // counts no time. Later unbrushed frames add to the gap until it passes 1.5 s.
            if (!wasBrushedThisFrame)
            {
                if (isBeingBrushed)
                {
                    isBeingBrushed = false;
                    wasBeingBrushed = true;
                }
                else if (wasBeingBrushed)
                {
                    timeSinceEndOfBrush += Time.deltaTime;
                    if (timeSinceEndOfBrush > TimeToConsiderBrushEnded) HandleBrushConsideredOver();
                }
            }
            else
            {
                timeBrushed += Time.deltaTime;

                // Adds 0.055 per second of brushing, scaled by deltaTime, so 2 s adds 0.11 at any
                // frame rate.
                bunnyController.BunnyHappinessController.ChangeHappinessBy(BrushingHappinessIncrement * Time.deltaTime, 1f);

                OnBrushedFor(timeBrushed);
            }

            // Cleared last so the next frame starts unbrushed until a brush event arrives.
            wasBrushedThisFrame = false;
        }

        public void SetBrushability(bool isBrushable) => IsBrushable = isBrushable;

        private void HandleBrushConsideredOver()
        {
            bunnyController.BunnyEmotionController.SetForcedEmotion(null);
            
            // Clearing this makes the next brush start a new session rather than resume this one.
            wasBeingBrushed = false;
            OnBrushOver(timeBrushed);
        }
        
        private void HandleNewBrush()
        {
            timeBrushed = 0f;
            timeSinceEndOfBrush = 0f;
            bunnyController.BunnyEmotionController.SetForcedEmotion(Emotion.Happy);
        }

        private void HandleBrushResume() => timeSinceEndOfBrush = 0f;
        
        /// <summary>
        /// Only the first event after a pause changes state. Later events just keep
        /// wasBrushedThisFrame true.
        /// </summary>
        private void HandleBrush()
        {
            wasBrushedThisFrame = true;

            if (!isBeingBrushed)
            {
                isBeingBrushed = true;

                if (wasBeingBrushed) HandleBrushResume();
                else                 HandleNewBrush();
            }
        }
        
        protected override void OnBunnyDestruction()
        {
            if (bunnyController != null && bunnyController.BunnyMouseInteractionController != null) 
                bunnyController.BunnyMouseInteractionHandler.OnBrush -= HandleBrush;
        }
    }
}
