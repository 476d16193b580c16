/*
 * Two fashion item types for bunnies: head and face accessories.
 */
namespace Bunnies.Visuals.Fashion
{
    public enum BunnyFashionItemType
    {
        HeadAccessory,
        FaceAccessory
    }
}
