/*
 * Passes an out-of-bounds break on to the referenced poo, which clears it as a click would.
 */
using Cages;
using Tools;

namespace Bunnies.Poo {
    public class PooControllerReferencer : MonoBehaviourReferencer<PooController>, IOutOfBoundsHandleable {
        public void HandleOutOfBoundsBreaking() {
            this.Reference.HandleInteraction();
        }
    }
}
