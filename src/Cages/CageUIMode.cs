/*
 * Two cage UI modes: Normal, which is the default value, and Hover.
 */
namespace Cages
{
    public enum CageUIMode
    {
        Normal,
        Hover
    }
}
