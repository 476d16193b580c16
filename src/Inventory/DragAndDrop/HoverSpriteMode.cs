/*
 * Two hover sprite modes, named Cage and CageUI, with Cage as default.
 */
namespace Inventory.DragAndDrop
{
    public enum HoverSpriteMode
    {
        Cage,
        CageUI
    }
}
