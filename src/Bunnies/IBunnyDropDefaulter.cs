/*
 * Declares one method that takes the BunnyController of a default drop.
 */
using Bunnies;
using UnityEngine;

namespace Bunnies
{
    public interface IBunnyDropDefaulter
    {
        public void HandleDefaultDrop(BunnyController bunnyController);
    }
}
