/*
 * Order requirement on a bunny's age: it is met when adulthood is the opposite of isABaby, so
 * isABaby true needs IsAdult false. It also picks the checklist label and can set a bunny's age to
 * match.
 */
using Bunnies;
using Managers;
using System;
using UnityEngine;

namespace Orders.Requirements.Types
{
    [Serializable]
    public class BabyOrderRequirement : IOrderRequirement
    {
        [SerializeField] private bool isABaby;

        public bool CheckRequirement(BunnyController bunnyController)
        {
            return bunnyController.IsAdult != isABaby;
        }

        public string GetChecklistString()
        {
            return isABaby ? AssetsManager.OrderCriteriaStringsDictionary["baby"] : AssetsManager.OrderCriteriaStringsDictionary["adult"];
        }

        public void ApplyRequirementToBunny(BunnyController bunnyController)
        {
            bunnyController.SetAdulthood(!isABaby);
        }
    }
}
