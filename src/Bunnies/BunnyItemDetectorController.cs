/*
 * Tracks which foods are within the bunny's trigger reach and raises OnFoodOutOfReach when one
 * leaves. A food may have several child colliders, so each food keeps a count of its colliders
 * inside the trigger, found through GetComponentInParent. It stays available until that count
 * drops to zero.
 */
using System;
using System.Collections.Generic;
using Inventory.Food;
using Tools;
using UnityEngine;

namespace Bunnies
{
    public class BunnyItemDetectorController : MonoBehaviour
    {
        public event Action<FoodController> OnFoodOutOfReach = delegate {  };
        
        private List<FoodController> availableFood;
        /// <summary>
        /// Example: a food with two colliders reaches 2 after both enter, drops to 1 when one exits
        /// and stays listed, and is removed when the second exits.
        /// </summary>
        private Dictionary<FoodController, int> collidersInReach;
        /// <summary>
        /// Read-only wrapper over the live list, so it reflects later enters and exits.
        /// </summary>
        public IReadOnlyCollection<FoodController> AvailableFood => availableFood.AsReadOnly();

        private void Awake()
        {
            availableFood = new List<FoodController>();
            collidersInReach = new Dictionary<FoodController, int>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other != null)
            {
                var collidingFoodController = other.GetComponentInParent<FoodController>();
                if (collidingFoodController)
                {
                    collidersInReach[collidingFoodController] = collidersInReach.GetValueOrDefault(collidingFoodController) + 1;
                }
                
                // The Contains check keeps a food listed once no matter how many of its colliders
                // enter.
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
                // The food stays in reach while another of its colliders is still inside.
                if (collidingFoodController != null && (collidersInReach[collidingFoodController] = collidersInReach.GetValueOrDefault(collidingFoodController) - 1) <= 0)
                {
                    collidersInReach.Remove(collidingFoodController);
                    availableFood.Remove(collidingFoodController);
                    OnFoodOutOfReach(collidingFoodController);
                }
            }
        }
    }
}
