/*
 * Two kinds of happiness requirement for orders: Happy or Sad.
 */
namespace Orders.Requirements.Types
{
    public enum HappinessOrderRequirementType
    {
        Happy,
        Sad
    }
}
