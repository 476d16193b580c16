using Bunnies.Hunger;
using UnityEngine;

namespace Bunnies.SubControllers
{
    /// <summary>
    /// Happiness in 0..1, drained by hunger and cage dirt and capped by hunger status.
    /// </summary>
    public class BunnyHappinessController : BunnySubController
    {
        #region Scaling value and thresholds

        #region Constants

        const float MaxHappinessCeil = 1f;

        /// <summary>
        /// Caps gains only: a starving bunny's happiness cannot rise above 0.1 but is not pulled
        /// down to it.
        /// </summary>
        const float HappinessCeilWhenStarving = .1f;
        const float HappinessCeilWhenHungry = .8f;

        public const float HappinessCustomCeilFromEating = .85f;

        #endregion

        #endregion

        #region Events

        public event System.Action OnEuphoriaReached = () => { };

        #endregion

        #region Default values

        /// <summary>
        /// The actual happiness value for the bunny.
        /// </summary>
        public float HappinessScore { get; private set; }

        /// <summary>
        /// A float value multiplied that will be used to compute the natural decrement of happiness.
        /// </summary>
        float happinessNaturalDecrement = .002f;

        // Temporary until last thresholds limitations are'nt there

        float happinessCeil;
        /// <summary>
        /// Update the temporary happiness ceil based on the hunger status.
        /// </summary>
        void UpdateCeil()
        {
            if (bunnyController.BunnyHungerController.HungerStatus == HungerStatus.Starving)
            {
                SetHappinessCeil(HappinessCeilWhenStarving);
            }
            else if (bunnyController.BunnyHungerController.HungerStatus == HungerStatus.Hungry)
            {
                SetHappinessCeil(HappinessCeilWhenHungry);
            }
            else
            {
                SetHappinessCeil(MaxHappinessCeil);
            }
        }

        /// <summary>
        /// Set the new happiness ceil.
        /// </summary>
        /// <param name="ceil"></param>
        void SetHappinessCeil(float ceil)
        {
            happinessCeil = ceil;
        }

        #endregion

        #region Constructors

        public BunnyHappinessController(BunnyController bunnyController) : base(bunnyController)
        {
            HappinessScore = 1f;

            // Temporary
            happinessCeil = MaxHappinessCeil;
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
            // Between "sad and neutral"
            SetHappiness(Random.Range(.4f, .6f));
        }

        #endregion

        #region Updaters

        /// <summary>
        /// Decrease the internal happiness value to the regular decrement value.
        /// </summary>
        public void DoRegularDecrement()
        {
            float happinessIncrement = -(happinessNaturalDecrement * Time.deltaTime);

            // Check if hungry
            float hungerModifier = happinessIncrement;
            // With a hungry and displeased bunny each modifier is half the base, so the drain
            // doubles; an OK, clean bunny drains at the base 0.002 per second.
            if (bunnyController.BunnyHungerController.HungerStatus == HungerStatus.OK)
            {
                hungerModifier = 0;
            }
            else if (bunnyController.BunnyHungerController.HungerStatus == HungerStatus.Hungry)
            {
                hungerModifier *= .5f;
            }
            else if (bunnyController.BunnyHungerController.HungerStatus == HungerStatus.Starving)
            {
                hungerModifier *= 1.25f;
            }

            // Check if hygiene
            float hygieneModifier = happinessIncrement;
            // A displeased bunny drains at half the base again; a disgusted one, at 1.25 times it.
            if (!bunnyController.BunnyHygieneController.IsDispleasedWithCageDirtiness)
            {
                hygieneModifier = 0;
            }
            else if (!bunnyController.BunnyHygieneController.IsDisgustedByCageDirtiness)
            {
                hygieneModifier *= .5f;
            }
            else if (bunnyController.BunnyHygieneController.IsDisgustedByCageDirtiness)
            {
                hygieneModifier *= 1.25f;
            }

            happinessIncrement += hungerModifier + hygieneModifier;
            ChangeHappinessBy(happinessIncrement);
        }

        /// <summary>
        /// Change the happiness score by the given value, setting a specific ceil for the value changes if given.
        /// </summary>
        /// <param name="value">The given value.</param>
        /// <param name="customCeil">Determines the ceil value that should be reached using the passed value. Ceil is set as 1 by default.</param>
        public void ChangeHappinessBy(float value, float customCeil = MaxHappinessCeil)
        {
            UpdateCeil();
            // The upper bound is never below the current score, so a lower ceiling blocks gains
            // but never cuts happiness already above it; decreases stop at 0.
            HappinessScore = Mathf.Clamp(HappinessScore + value, 0, Mathf.Max(HappinessScore, Mathf.Min(happinessCeil, customCeil)));

            // Stock OnEuphoriaReached event
            if (HappinessScore >= .95f)
            {
                OnEuphoriaReached.Invoke();
            }
        }

        /// <summary>
        /// Writes the score directly, skipping clamping, ceiling and the euphoria event.
        /// </summary>
        public void SetHappiness(float value)
        {
            HappinessScore = value;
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
