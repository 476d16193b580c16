/*
 * Keeps eating noises going for as long as the bunny eats. The eat-start event records the food
 * and raises a flag. While the flag is up and nothing is playing, Update plays a random clip from
 * that food's eating noises each frame. The eat-stop event lowers the flag, so no new clip starts,
 * but the clip already playing runs to its end.
 */
using System;
using Audio.SourceControl;
using Inventory.Food;
using UnityEngine;

namespace Bunnies.Audio
{
    public class BunnyEatAudioController : AudioSourceController, IBunnyAudioController
    {
        BunnyController bunnyController;

        Food currentFood;
        bool shouldBePlaying;

        private void Awake()
        {
            shouldBePlaying = false;
        }

        public void Init(BunnyController bunnyController)
        {
            this.bunnyController = bunnyController;
            bunnyController.BunnyFeedingController.OnEatStart += HandleEatStart;
            bunnyController.BunnyFeedingController.OnEatStop += HandleEatStop;
        }

        private void HandleEatStart(Food food)
        {
            currentFood = food;
            shouldBePlaying = true;
        }

        private void HandleEatStop(FoodController food)
        {
            currentFood = null;
            shouldBePlaying = false;
        }

        private void Update()
        {
            // Checked every frame, so a new clip follows as soon as the last one ends.
            if (shouldBePlaying && !AudioSource.isPlaying)
            {
                AudioSource.clip = PickRandomEatAudioClip();
                AudioSource.Play();
            }
        }

        private AudioClip PickRandomEatAudioClip()
        {
            // The integer Range excludes its upper bound, so the index runs from 0 to Count - 1.
            // An empty list gives a null clip, and no sound is heard.
            return currentFood.EatingNoises.Count == 0 ? null : currentFood.EatingNoises[UnityEngine.Random.Range(0, currentFood.EatingNoises.Count)];
        }

        private void OnDestroy()
        {
            if (bunnyController != null && bunnyController.BunnyFeedingController != null)
            {
                bunnyController.BunnyFeedingController.OnEatStart -= HandleEatStart;
                bunnyController.BunnyFeedingController.OnEatStop -= HandleEatStop;
            }
        }
    }
}
