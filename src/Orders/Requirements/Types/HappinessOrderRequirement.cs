/*
 * Order requirement on a bunny's happiness score: Happy needs a score above 0.7 and Sad needs a
 * score below 0.3, and both bounds are exclusive. It also supplies a checklist label and can force
 * the matching emotion on a bunny.
 */
using Bunnies;
using Bunnies.Visuals.BodyParts.Reacts;
using System;
using UnityEngine;

namespace Orders.Requirements.Types
{
    [Serializable]
    public class HappinessOrderRequirement : IOrderRequirement
    {
        [SerializeField] private HappinessOrderRequirementType type;

        public bool CheckRequirement(BunnyController bunnyController)
        {
            switch (type)
            {
                case HappinessOrderRequirementType.Happy:
                    return bunnyController.BunnyHappinessController.HappinessScore > .7f;
                case HappinessOrderRequirementType.Sad:
                    return bunnyController.BunnyHappinessController.HappinessScore < .3f;
                // A score of 0.5 meets neither type, a score of exactly 0.7 is not happy, and an
                // unlisted type never passes.
                default:
                    return false;
            }
        }

        public string GetChecklistString()
        {
            switch (type)
            {
                case HappinessOrderRequirementType.Happy:
                    return Managers.AssetsManager.OrderCriteriaStringsDictionary["happy"];
                case HappinessOrderRequirementType.Sad:
                    return Managers.AssetsManager.OrderCriteriaStringsDictionary["sad"];
                default:
                    // Unlisted types get this fixed text instead of a dictionary lookup.
                    return "invalid_happiness_type";
            }
        }

        public void ApplyRequirementToBunny(BunnyController bunnyController)
        {
            // Unlisted types fall back to the Emotion enum's default value.
            bunnyController.BunnyEmotionController.SetForcedEmotion(type == HappinessOrderRequirementType.Happy ? Emotion.Happy : type == HappinessOrderRequirementType.Sad ? Emotion.Sad : default(Emotion));
        }
    }
}
