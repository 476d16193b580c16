/*
 * Two kinds of mouse interaction handler: one for poo and one for bunnies.
 */
namespace Inputs.MouseInteractions
{
    public enum MouseInteractionHandlerType
    {
        Poo,
        Bunny
    }
}
