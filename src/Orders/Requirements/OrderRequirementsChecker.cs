/*
 * Evaluates an order's requirements against a bunny and writes the results into the bunnies
 * overlay checklist. A hover check fills the checklist with real results and sets a shared flag.
 * While that flag is set, a reset leaves the checklist alone; otherwise the reset shows every
 * requirement unchecked. ResetBunnyHoverFlag clears the flag.
 */
using Bunnies;
using System.Collections.Generic;

namespace Orders.Requirements
{
    public static class OrderRequirementsChecker
    {
        private static bool hoveredOverABunnyThisFrame;

        static OrderRequirementsChecker()
        {
            ResetBunnyHoverFlag();
        }

        /// <summary>
        /// Sets the flag before writing the checkboxes, so any reset that comes before the flag is
        /// cleared keeps this bunny's results visible.
        /// </summary>
        public static void HandleBunnyHoverCheck(BunnyController bunnyController, Order order)
        {
            hoveredOverABunnyThisFrame = true;
            OrderRequirementCheckResult checkResult = CheckRequirementsOn(bunnyController, order);
            Managers.GameManager.UIController.OrdersCanvasController.BunniesOrderOverlayController.ChecklistController.SetCheckboxes(checkResult.RequirementChecks);
        }

        public static void ResetOrderRequirements(Order order)
        {
            if (!hoveredOverABunnyThisFrame)
            {
                var requirementChecks = new Dictionary<IOrderRequirement, bool>();
                // Each requirement is shown as unmet, which keeps the checklist rows in the
                // order's requirement order.
                foreach (IOrderRequirement requirement in order.OrderRequirements)
                {
                    requirementChecks.Add(requirement, false);
                }
                Managers.GameManager.UIController.OrdersCanvasController.BunniesOrderOverlayController.ChecklistController.SetCheckboxes(requirementChecks);
            }
        }

        /// <summary>
        /// Every requirement is evaluated with no early exit, so the checklist gets a value for
        /// each one. An order with no requirements counts as all met, and a requirement listed
        /// twice makes Dictionary.Add throw.
        /// </summary>
        public static OrderRequirementCheckResult CheckRequirementsOn(BunnyController bunnyController, Order order)
        {
            var requirementChecks = new Dictionary<IOrderRequirement, bool>();

            bool areAllRequirementsMet = true;
            foreach (IOrderRequirement orderRequirement in order.OrderRequirements)
            {
                bool checkResult = orderRequirement.CheckRequirement(bunnyController);
                requirementChecks.Add(orderRequirement, checkResult);

                if (!checkResult)
                {
                    areAllRequirementsMet = false;
                }
            }

            return new OrderRequirementCheckResult(requirementChecks, areAllRequirementsMet);
        }

        public static void ResetBunnyHoverFlag() { hoveredOverABunnyThisFrame = false; }
    }
}
