/*
 * Holds the result of one requirement check: each requirement mapped to whether the bunny met it,
 * plus whether every requirement was met; both values are set once.
 */
using System.Collections.Generic;

namespace Orders.Requirements
{
    public class OrderRequirementCheckResult
    {
        public readonly IReadOnlyDictionary<IOrderRequirement, bool> RequirementChecks;

        public readonly bool AreAllRequirementsMet;

        public OrderRequirementCheckResult(IReadOnlyDictionary<IOrderRequirement, bool> requirementChecks, bool areAllRequirementsMet)
        {
            RequirementChecks = requirementChecks;
            AreAllRequirementsMet = areAllRequirementsMet;
        }
    }
}
