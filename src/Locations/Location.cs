/*
 * Four game locations, with Bunnies first, so it is the default value.
 */
namespace Locations
{
    public enum Location
    {
        Bunnies,
        Shop,
        Orders,
        Achievements
    }
}
