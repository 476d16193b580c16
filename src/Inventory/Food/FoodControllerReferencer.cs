/*
 * Lets out-of-bounds handling destroy the referenced food through HandleDestruction.
 */
using Bunnies;
using Tools;

namespace Inventory.Food
{
    public class FoodControllerReferencer : MonoBehaviourReferencer<FoodController>, IOutOfBoundsHandleable
    {
        public void HandleOutOfBoundsBreaking()
        {
            Reference.HandleDestruction();
        }
    }
}
