/*
 * Lets out-of-bounds zones reset the referenced bunny by repeating its default drop.
 */
using Tools;

namespace Bunnies
{
    public class BunnyControllerReferencer : MonoBehaviourReferencer<BunnyController>, IOutOfBoundsHandleable
    {
        public void HandleOutOfBoundsBreaking()
        {
            Reference.BunnyMouseInteractionController.DoDefaultDrop();
        }
    }
}
