/*
 * Spawns one decorative bunny per Spawn call at a random point inside a randomly chosen bounds
 * helper, parented under bunniesHolder. It then sets the bunny to a passive state: adult, no mouse
 * interaction, bodily functions off, happiness 0.7, hunger 0.5 and excitement 0. Its sprites also
 * ignore sprite masks.
 */
using System.Collections.Generic;
using Bunnies;
using Managers;
using Tools;
using UnityEngine;

namespace Misc
{
    public class MenuBunniesSpawner : MonoBehaviour
    {
        [SerializeField] private List<BoxColliderBoundsHelper> spawnBoundsHelpers;
        [SerializeField] private Transform bunniesHolder;

        public void Spawn()
        {
            // The integer Random.Range excludes its upper bound, so with 3 helpers the index is 0,
            // 1 or 2. The list must hold at least one helper.
            BoxColliderBoundsHelper spawnBoundsHelper = spawnBoundsHelpers[Random.Range(0, spawnBoundsHelpers.Count)];
            GameObject bunnyObject = Instantiate(AssetsManager.Prefabs["Bunny"], spawnBoundsHelper.GetRandomPositionInBounds(), Quaternion.identity, bunniesHolder);
            // Searched in children because the controller need not sit on the prefab's root
            // object.
            BunnyController bunnyController = bunnyObject.GetComponentInChildren<BunnyController>();
            bunnyController.HandleBirth(AssetsManager.Genomes["MokoGenome"]);
            bunnyController.BunnyMouseInteractionController.ForceInteractionStateChange(false);
            bunnyController.SetAdulthood(true);
            bunnyController.EnableBodilyFunctions(false);
            bunnyController.BunnyHappinessController.SetHappiness(0.7f);
            bunnyController.BunnyHungerController.SetHunger(0.5f);
            bunnyController.BunnyReproductionController.SetExcitement(0f);
            bunnyController.SetLocationToFlex();
            bunnyController.BunnyVisualsController.SetMaskInteraction(SpriteMaskInteraction.None);
        }
    }
}
