/*
 * Three bunny sorting modes: Default, plus one each for Drag and Box.
 */
namespace Bunnies.Visuals
{
    public enum BunnySortingMode
    {
        Default,
        Drag,
        Box
    }
}
