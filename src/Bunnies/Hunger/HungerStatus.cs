/*
 * Three hunger levels, declared in order from OK through Hungry to Starving.
 */
namespace Bunnies.Hunger
{
    public enum HungerStatus
    {
        OK,
        Hungry,
        Starving
    }
}
