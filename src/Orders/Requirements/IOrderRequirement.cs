/*
 * One order condition: it checks a bunny against the condition, gives a checklist string for it,
 * and can apply it to a bunny.
 */
using Bunnies;
using UnityEngine;

namespace Orders.Requirements
{
    public interface IOrderRequirement
    {
        public bool CheckRequirement(BunnyController bunnyController);

        public string GetChecklistString();

        public void ApplyRequirementToBunny(BunnyController bunnyController);
    }
}
