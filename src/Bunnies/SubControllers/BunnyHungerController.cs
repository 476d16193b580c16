/*
 * Tracks hunger as a score from 0, fed, to 1 and maps it to OK, Hungry or Starving.
 * DoRegularIncrement raises the score each frame. ChangeHungerBy also takes the negative amounts
 * applied while eating, and OnSatiation fires on any change that leaves the score at or below
 * 0.05.
 */
using Bunnies.Visuals.BodyParts.Reacts;
using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyHungerController : BunnySubController
    {
        #region Events

        public event System.Action OnSatiation = () => { };

        #endregion

        #region Values

        public float HungerScore { get; private set; }
        public Hunger.HungerStatus HungerStatus { get; private set; }

        #region Constants

        /// <summary>
        /// Applied per second: starting from 0, the score reaches the 0.4 hungry threshold after
        /// 160 seconds.
        /// </summary>
        float hungerIncrement = .0025f;

        // Thresholds to compare internal hunger score to
        const float hungerMax = 1;
        const float hungerHungerThreshold = .4f;
        const float hungerStarvationThreshold = .8f;

        #endregion

        #endregion

        #region Constructors

        public BunnyHungerController(BunnyController bunnyController) : base(bunnyController)
        {
            HungerStatus = Hunger.HungerStatus.OK;
            HungerScore = 0f;
        }

        #endregion

        #region SubControllers

        public override void InitSubscribers()
        {
            bunnyController.OnBirth += HandleBirth;
        }

        #endregion

        #region Handlers

        void HandleBirth()
        {
            // A newborn's score of 0.4 to 0.6 means it starts either OK or Hungry.
            SetHunger(Random.Range(.4f, .6f)); //Used when a bunny is instanced
        }

        #endregion

        #region Updaters

        public void DoRegularIncrement()
        {
            ChangeHungerBy(hungerIncrement * Time.deltaTime);
        }

        public void ChangeHungerBy(float value)
        {
            // Clamped to 0..1, so eating past empty stops at 0.
            HungerScore = Mathf.Clamp(HungerScore + value, 0, hungerMax);

            // Update status and stock speech event
            UpdateHungerStatus();

            // Fires on every call while the score stays at or below 0.05, such as each frame of
            // continued eating.
            if (HungerScore <= .05f)
            {
                OnSatiation.Invoke();
            }
        }

        void UpdateHungerStatus()
        {
            // Both thresholds are inclusive: 0.4 is OK, 0.5 and 0.8 are Hungry, and 0.81 is
            // Starving.
            if (HungerScore <= hungerHungerThreshold)
            {
                HungerStatus = Hunger.HungerStatus.OK;
            }
            else if (HungerScore <= hungerStarvationThreshold)
            {
                HungerStatus = Hunger.HungerStatus.Hungry;
            }
            else
            {
                HungerStatus = Hunger.HungerStatus.Starving;
            }
        }

        #endregion

        #region Setters

        public void SetHunger(float hungerScore)
        {
            // Unlike ChangeHungerBy, this applies no clamp and does not raise OnSatiation.
            HungerScore = hungerScore;
            UpdateHungerStatus();
        }

        #endregion

        #region Destruction

        protected override void OnBunnyDestruction()
        {
            if (bunnyController != null)
            {
                bunnyController.OnBirth -= HandleBirth;
            }
        }

        #endregion
    }
}
