/*
 * Scales a bunny's body, head and ears to match its age stage.
 */
using Bunnies.Visuals.BodyParts;

using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyGrowthController : BunnySubController
    {
        #region Constructors

        public BunnyGrowthController(BunnyController bunnyController) : base(bunnyController) { }

        #endregion

        #region Updaters

        public void UpdateSize(bool isAdult)
        {
            // Lerp with 0 or 1 picks an endpoint. A juvenile gets body 0.7, head 1.15 and ears
            // 0.75; an adult gets 1 for all three.
            float bunnyAdultStatus = isAdult ? 1 : 0;

            float baseBodyScale = Mathf.Lerp(.7f, 1f, bunnyAdultStatus);
            float headScale = Mathf.Lerp(1.15f, 1f, bunnyAdultStatus);
            float earScale = Mathf.Lerp(.75f, 1f, bunnyAdultStatus);

            // Each factor is applied to both x and y, so proportions are kept, and z stays 1.
            bunnyController.BunnyVisualsReferencesHolder.BunnyScaleGroup.localScale = new(baseBodyScale, baseBodyScale, 1);
            bunnyController.BunnyVisualsReferencesHolder.BunnyBodyPartsAnchors.HeadAnchor.localScale = new(headScale, headScale, 1);
            bunnyController.BunnyVisualsReferencesHolder.BunnyBodyPartsAnchors.LeftEarAnchor.localScale = new(earScale, earScale, 1);
            bunnyController.BunnyVisualsReferencesHolder.BunnyBodyPartsAnchors.RightEarAnchor.localScale = new(earScale, earScale, 1);
        }

        #endregion
    }
}
