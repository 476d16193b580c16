/*
 * A food item in a cage that bunnies eat down and that removes itself when used up. Health starts
 * from the Food asset, and HandleConsumption subtracts from it. At zero or below,
 * HandleDestruction unsubscribes from the cage, cancels each subscribed feeder's coroutine,
 * removes itself from each targeter and destroys the object. SetCageController must be called
 * before destruction, because the cage reference starts as null.
 */
using System.Collections.Generic;
using Bunnies;
using Bunnies.SubControllers;
using Cages;
using UnityEngine;

namespace Inventory.Food
{
    public class FoodController : MonoBehaviour, IBunnyTargetable
    {
        private CageController cageController;
        [SerializeField] private Food food;
        private float health;

        // Feeders
        private List<BunnyFeedingController> feeders;

        //Targeters
        private List<BunnyMovementsController> targeters;
        /// <summary>
        /// Set while HandleDestruction loops over the lists. Any unsubscribe call that arrives
        /// during those loops then leaves the lists unchanged, since changing a List inside foreach
        /// throws.
        /// </summary>
        private bool isBeingDestroyed;

        public Food Food => food;

        private void Awake()
        {
            cageController = null;
            health = food.Health;
            isBeingDestroyed = false;
            
            feeders = new List<BunnyFeedingController>();
            targeters = new List<BunnyMovementsController>();
        }

        public void SetCageController(CageController cageController)
        {
            this.cageController = cageController;
        }

        public void SubscribeFeedingController(BunnyFeedingController bunnyFeedingController)
        {
            feeders.Add(bunnyFeedingController);
        }

        public void UnsubscribeFeedingController(BunnyFeedingController bunnyFeedingController)
        {
            if (!isBeingDestroyed)
                feeders.Remove(bunnyFeedingController);
        }

        public void SubscribeTargeter(BunnyMovementsController bunnyMovementsController)
        {
            targeters.Add(bunnyMovementsController);
        }

        public void UnsubscribeTargeter(BunnyMovementsController bunnyMovementsController)
        {
            if (!isBeingDestroyed)
                targeters.Remove(bunnyMovementsController);
        }

        public void HandleConsumption(float damage)
        {
            health -= damage;

            // For example, 2 health and 0.5 damage per call reach zero on the fourth call.
            if (health <= 0)
            {
                HandleDestruction();
            }
        }

        public void HandleDestruction()
        {
            isBeingDestroyed = true;
            cageController.UnsubscribeFood(this);

            foreach (BunnyFeedingController feeder in feeders)
                feeder.CancelCurrentFeedingCoroutine();
            foreach (BunnyMovementsController targeter in targeters)
                targeter.RemoveTarget(this);

            Destroy(gameObject);
        }

        public Vector2 GetPosition()
        {
            return transform.position;
        }
    }
}
