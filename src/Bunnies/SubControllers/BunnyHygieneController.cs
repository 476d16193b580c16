/*
 * Rates the bunny's cage by its poo count. Disgust starts at 30 poos and displeasure at 15, so a
 * disgusted bunny is always also displeased.
 */
using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyHygieneController : BunnySubController
    {
        #region Values

        public float CageDirtinessScore { get; private set; }
        public float BunnyCleanlinessScore { get; private set; }
        public bool IsDispleasedWithCageDirtiness { get; private set; }
        public bool IsDisgustedByCageDirtiness { get; private set; }

        #endregion

        #region Constructors

        public BunnyHygieneController(BunnyController bunnyController) : base(bunnyController)
        {
            CageDirtinessScore = 0;
            BunnyCleanlinessScore = 0;
            IsDisgustedByCageDirtiness = false;
            IsDispleasedWithCageDirtiness = false;
        }

        #endregion

        #region Updaters

        public void UpdateScores()
        {
            // Outside a cage nothing is updated, so the last cage's score and flags persist.
            if (bunnyController.CurrentBunnyLocation == BunnyLocationType.InCage)
            {
                // Counts poos, so higher means dirtier.
                CageDirtinessScore = bunnyController.CageController.PoosCounter;
                // While this is true, the defecation controller's timer releases no new poos.
                IsDisgustedByCageDirtiness = CageDirtinessScore >= 30;
                IsDispleasedWithCageDirtiness = CageDirtinessScore >= 15;
            }
        }

        #endregion
    }
}
