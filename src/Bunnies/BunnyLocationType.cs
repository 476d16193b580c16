/*
 * Lists four location states for a bunny, including being dragged or boxed.
 */
namespace Bunnies
{
    public enum BunnyLocationType
    {
        Flex,
        InCage,
        BeingDragged,
        InBox
    }
}
