/*
 * Something bunnies can target: it gives its 2D position and lets BunnyMovementsController
 * instances subscribe and unsubscribe as targeters.
 */
using Bunnies.SubControllers;
using UnityEngine;

namespace Bunnies
{
    public interface IBunnyTargetable
    {
        public Vector2 GetPosition();

        public void SubscribeTargeter(BunnyMovementsController bunnyMovementsController);

        public void UnsubscribeTargeter(BunnyMovementsController bunnyMovementsController);
    }
}
