/*
 * Builds a preview image for an order by staging it in a newly instantiated order cage, either as
 * a random bunny reshaped by the requirements or as a dropped item prefab. It then captures the
 * cage's camera and turns the texture into a sprite. Construction stages the scene, and
 * DoSpriteGeneration must then run as a coroutine; Sprite is set and the cage destroyed only when
 * it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bunnies;
using Cages;
using Genetics;
using Inventory.DragAndDrop;
using Managers;
using Orders.Requirements;
using Tools.Capture;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Orders
{
    public class OrderNoteSpriteGenerator
    {
        public Sprite Sprite { get; private set; }

        /// <summary>
        /// Shared across all generators; it only grows and is used to spread cages vertically.
        /// </summary>
        private static int numberOfOrderCagesGenerated;
        
        private readonly CageController orderCageController;

        private OrderNoteSpriteGenerator()
        {
            // Cages stack at y = 5 × (count mod 10): the first ten land at 0, 5, …, 45, and the
            // eleventh wraps back to 0.
            orderCageController = Object
                .Instantiate(
                    AssetsManager.Prefabs["OrderCage"],
                    new Vector3(
                        GameManager.OrderCagesHolder.position.x,
                        5 * (numberOfOrderCagesGenerated % 10), 
                        0),
                    Quaternion.identity,
                    GameManager.OrderCagesHolder)
                .GetComponent<CageController>();
            
            numberOfOrderCagesGenerated++;
        }

        public OrderNoteSpriteGenerator(IReadOnlyList<IOrderRequirement> orderRequirements) : this()
        {
            var bunny = GenerateBaseBunny(orderCageController);
            foreach (var orderRequirement in orderRequirements)
            {
                // Customize current bunny until it fits the requirements
                orderRequirement.ApplyRequirementToBunny(bunny);
            }

            // Expressed after every requirement is applied, so the visible bunny reflects the
            // final genome.
            bunny.BunnyGeneticsController.ExpressGenes();
        }
        
        public OrderNoteSpriteGenerator(GameObject prefab) : this()
        {
            var itemDropHandler = orderCageController.GetComponentInChildren<ItemDropHandler>();
            itemDropHandler.HandleDrop(prefab);
        }
        
        public IEnumerator DoSpriteGeneration()
        {
            // Waits 0.2 seconds of scaled game time after staging before capturing.
            yield return new WaitForSeconds(0.2f);
            var screenshotUtility = new ScreenshotUtility(
                orderCageController.AssociatedCamera, 
                500,
                400,
                false,
                true,
                false, 
                true,
                2);
            yield return screenshotUtility.DoScreenshot();
            var screenshot = screenshotUtility.ScreenshotInfo.InGameTexture;
            // Pivot at the centre; the rect covers the whole captured texture.
            Sprite = Sprite.Create(screenshot, new Rect(0.0f, 0.0f, screenshot.width, screenshot.height), new Vector2(0.5f, 0.5f));
            
            // Get rid of generated bunny
            Object.Destroy(orderCageController.gameObject);
        }

        private static Bunnies.BunnyController GenerateBaseBunny(CageController cageController)
        {
            var bunny = cageController.InstantiateNewBunny();
            // Freezes the bunny's simulation state so it stays in place in the cage for the
            // capture.
            bunny.SetInManualMode(true);
            bunny.EnableBodilyFunctions(false);
            bunny.EnableMovement(false);
            bunny.BunnyHappinessController.SetHappiness(1);
            bunny.BunnyHungerController.SetHunger(1);
            cageController.DoBunnyDrop(bunny, false);
            bunny.BunnyMouseInteractionController.InitializeBunnyDropDefaulter(cageController);
            
            // Give the bunny a proper genome
            bunny.BunnyGeneticsController.SetGenome(BunnyGenerator.GenerateRandomBunnyGenome());
            return bunny;
        }
    }
}
