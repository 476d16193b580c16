using System;
using System.Collections.Generic;
using Inventory.Food;
using Tools;
using UnityEngine;

namespace Bunnies
{
    /// <summary>
    /// Keeps the food whose colliders are inside this trigger.
    /// </summary>
    public class BunnyItemDetectorController : MonoBehaviour
    {
        public event Action<FoodController> OnFoodOutOfReach = delegate {  };
        
        private List<FoodController> availableFood;
        public IReadOnlyCollection<FoodController> AvailableFood => availableFood.AsReadOnly();

        private void Awake()
        {
            availableFood = new List<FoodController>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other != null)
            {
                var collidingFoodController = other.GetComponentInParent<FoodController>();
                
                // The Contains check stops food with several colliders from being listed twice.
                if (collidingFoodController && !availableFood.Contains(collidingFoodController))
                {
                    availableFood.Add(collidingFoodController);
                }
            }
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if (other != null)
            {
                var collidingFoodController = other.GetComponentInParent<FoodController>();
                // OnFoodOutOfReach fires on each collider exit, even while another collider of the
                // same food is still inside.
                if (collidingFoodController != null)
                {
                    availableFood.Remove(collidingFoodController);
                    OnFoodOutOfReach(collidingFoodController);
                }
            }
        }
    }
}
