/*
 * Lets a bunny find and eat food. While the bunny is in its cage and not eating, UpdateFoodSearch
 * points the movement controller at the nearest food in the cage. HandleAvailableFood starts
 * eating a random item the item detector reports as within reach. Eating is an endless per-frame
 * coroutine that lowers hunger, raises happiness and consumes the food. It ends only through
 * CancelCurrentFeedingCoroutine, which the detector's out-of-reach event triggers for the food
 * being eaten. currentFeedingCoroutine and currentFood are set and cleared together.
 */
using Cages;
using Inventory.Food;
using Managers;

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Tools;

using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyFeedingController : BunnySubController
    {
        #region Events

        public event System.Action<Food> OnEatStart = (_) => { };
        public event System.Action<FoodController> OnEatStop = (_) => { };

        #endregion

        #region Values

        public bool IsEating => currentFeedingCoroutine != null;

        Coroutine currentFeedingCoroutine;
        FoodController currentFood;

        #endregion

        #region Constructors

        public BunnyFeedingController(BunnyController bunnyController) : base(bunnyController)
        {
            currentFeedingCoroutine = null;
            currentFood = null;
        }

        #endregion

        #region SubControllers

        public override void InitSubscribers()
        {
            bunnyController.BunnyItemDetectorController.OnFoodOutOfReach += HandleFoodOutOfReach;
        }

        #endregion

        #region Handlers

        void HandleFoodOutOfReach(FoodController foodController)
        {
            // Only the food currently being eaten cancels feeding; other food leaving reach is
            // ignored.
            if (currentFeedingCoroutine != null && currentFood == foodController)
            {
                CancelCurrentFeedingCoroutine();
            }
        }

        #endregion

        #region Updaters
        
        public void UpdateFoodSearch()
        {
            if (bunnyController.CurrentBunnyLocation == BunnyLocationType.InCage)
            {
                ReadOnlyCollection<FoodController> foodsInCage = bunnyController.CageController.FoodList;

                // The Count check also keeps foodsInCage[0] from indexing an empty collection.
                if (foodsInCage.Count > 0 && !IsEating)
                {
                    Vector2 position = bunnyController.transform.position;

                    // Search for closest food
                    FoodController food = foodsInCage[0];
                    float distanceFromFood = float.PositiveInfinity;

                    foreach (FoodController foodController in foodsInCage)
                    {
                        float distanceComputed = Vector2.Distance(foodController.transform.position, position);
                        // The strict comparison keeps the earliest listed food when distances tie.
                        if (distanceComputed < distanceFromFood)
                        {
                            food = foodController;
                            distanceFromFood = distanceComputed;
                        }
                    }

                    // Set target
                    bunnyController.BunnyMovementsController.SetTarget(food);
                }
            }
        }

        public void HandleAvailableFood()
        {
            // Handle food
            int available = bunnyController.BunnyItemDetectorController.AvailableFood.Count;

            if (!IsEating && available > 0)
            {
                // Integer Random.Range excludes its maximum, so the index runs from 0 to available
                // - 1.
                FoodController food = bunnyController.BunnyItemDetectorController.AvailableFood.ElementAt(Random.Range(0, available));

                // Eat it !
                StartFeeding(food);
            }
        }

        void StartFeeding(FoodController foodController)
        {
            OnEatStart.Invoke(foodController.Food);
            foodController.SubscribeFeedingController(this);
            currentFood = foodController;
            currentFeedingCoroutine = bunnyController.StartCoroutine(DoFeeding(foodController));
        }

        IEnumerator DoFeeding(FoodController foodBeingEaten)
        {
            while (true)
            {
                // Rates are per second, scaled by frame time: a NutritionalValue of 0.1 lowers
                // hunger by 0.1 over one second of eating. Eating cannot lift happiness above
                // HappinessCustomCeilFromEating, which is 0.85, or the hunger ceiling if that is
                // lower, but it leaves a higher score in place.
                bunnyController.BunnyHungerController.ChangeHungerBy(-foodBeingEaten.Food.NutritionalValue * Time.deltaTime);
                bunnyController.BunnyHappinessController.ChangeHappinessBy(foodBeingEaten.Food.HappinessValue * Time.deltaTime, BunnyHappinessController.HappinessCustomCeilFromEating);

                foodBeingEaten.HandleConsumption(Time.deltaTime);

                // Yielding null resumes next frame; the loop has no exit of its own.
                yield return null;
            }
        }

        /// <summary>
        /// Expects a feeding in progress, since HandleFeedingEnd uses currentFood.
        /// </summary>
        public void CancelCurrentFeedingCoroutine()
        {
            bunnyController.StopCoroutine(currentFeedingCoroutine);
            HandleFeedingEnd();
        }

        // Functions

        void HandleFeedingEnd()
        {
            // The event fires before the fields are cleared, so listeners still receive the food.
            // Clearing currentFeedingCoroutine makes IsEating false, allowing a new meal.
            OnEatStop.Invoke(currentFood);
            currentFood.UnsubscribeFeedingController(this);
            currentFeedingCoroutine = null;
            currentFood = null;
        }

        #endregion

        #region Destruction

        protected override void OnBunnyDestruction()
        {
            if (bunnyController != null && bunnyController.BunnyItemDetectorController != null)
            {
                bunnyController.BunnyItemDetectorController.OnFoodOutOfReach -= HandleFoodOutOfReach;
            }
        }

        #endregion
    }
}
