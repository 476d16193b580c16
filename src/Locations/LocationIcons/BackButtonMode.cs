/*
 * Three back button modes: Burger, BackToHutches and plain Back.
 */
namespace Locations.LocationIcons
{
    public enum BackButtonMode
    {
        Burger,
        BackToHutches,
        Back
    }
}
