/*
 * Derives the bunny's displayed emotion on each UpdateEmotion call. A forced emotion set through
 * SetForcedEmotion wins; otherwise happiness below 0.3 gives Sad and anything else gives None.
 * OnEmotionChange fires only when the result differs from the previous call.
 */
using Bunnies.Visuals.BodyParts.Reacts;
using Managers;

using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyEmotionController : BunnySubController
    {
        #region Events

        public event System.Action<Emotion, bool> OnEmotionChange = (_, _) => { };

        #endregion

        #region Values

        Emotion lastFrameEmotion;
        public Emotion CurrentEmotion;

        /// <summary>
        /// Null means no override.
        /// </summary>
        Emotion? forcedEmotion;

        #endregion 

        #region Constructors

        public BunnyEmotionController(BunnyController bunnyController) : base(bunnyController)
        {
            lastFrameEmotion = Emotion.None;
            CurrentEmotion = Emotion.None;

            forcedEmotion = null;
        }

        #endregion

        #region Setters

        public void SetForcedEmotion(Emotion? emotion)
        {
            forcedEmotion = emotion;
            // Re-evaluates at once, so clearing the override with null can also raise a change
            // flagged as forced.
            UpdateEmotion(true);
        }

        #endregion

        #region Updaters

        public void UpdateEmotion(bool isForced = false)
        {
            // Holds the previous call's result, used only to detect a change.
            lastFrameEmotion = CurrentEmotion;

            if (forcedEmotion != null) // Forced emotion
            {
                CurrentEmotion = forcedEmotion.Value;
            }
            // Else, handle regular emotion
            else if (bunnyController.BunnyHappinessController.HappinessScore < .3f)
            {
                // The threshold is strict: a score of 0.29 gives Sad, while 0.3 gives None.
                CurrentEmotion = Emotion.Sad;
            }
            else
            {
                CurrentEmotion = Emotion.None;
            }

            if (lastFrameEmotion != CurrentEmotion)
            {
                OnEmotionChange.Invoke(CurrentEmotion, isForced);
            }
        }

        #endregion
    }
}
