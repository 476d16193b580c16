using System.Collections;
using System.Collections.Generic;
using Bunnies;
using UnityEngine;

namespace Misc.SteamTeaserScripts {
    /// <summary>
    /// Spawns baby bunnies at random points of its spawn box, one per interval, for the teaser's
    /// finale; the babies run around once StartMoving has been called.
    /// </summary>
    public class BabyBunniesSpawner : MonoBehaviour {
        [SerializeField] private GameObject babyBunnyPrefab;
        [SerializeField] private BoxCollider2D spawnBox;

        /// <summary>
        /// Every baby spawned so far; the despawner destroys some, which stay listed and compare
        /// equal to null.
        /// </summary>
        [HideInInspector] public List<BunnyController> bunnies = new List<BunnyController>();

        private float spawningInterval;
        private bool isMoving;
        private Coroutine spawningCoroutine;

        /// <summary>
        /// Spawns one baby at once, then one every interval seconds until StopSpawning.
        /// </summary>
        public void StartSpawning(float interval) {
            StopSpawning();
            spawningInterval = interval;
            spawningCoroutine = StartCoroutine(SpawnBunnies());
        }

        /// <summary>
        /// Takes effect after the wait in progress.
        /// </summary>
        public void ChangeSpawningRate(float interval) {
            spawningInterval = interval;
        }

        public void StopSpawning() {
            if (spawningCoroutine != null) {
                StopCoroutine(spawningCoroutine);
                spawningCoroutine = null;
            }
        }

        /// <summary>
        /// Lets the babies already spawned and every later one move.
        /// </summary>
        public void StartMoving() {
            isMoving = true;
            foreach (var bunny in bunnies) {
                if (bunny != null) {
                    bunny.EnableMovement(true);
                }
            }
        }

        private IEnumerator SpawnBunnies() {
            while (true) {
                SpawnBunny();
                yield return new WaitForSeconds(spawningInterval);
            }
        }

        private void SpawnBunny() {
            Bounds spawnBounds = spawnBox.bounds;
            Vector2 spawnPosition = new Vector2(Random.Range(spawnBounds.min.x, spawnBounds.max.x),
                Random.Range(spawnBounds.min.y, spawnBounds.max.y));
            var newBunny = Instantiate(babyBunnyPrefab, spawnPosition, Quaternion.identity, transform)
                .GetComponentInChildren<BunnyController>();
            newBunny.SetAdulthood(false);
            newBunny.EnableBodilyFunctions(false);
            newBunny.EnableMovement(isMoving);
            bunnies.Add(newBunny);
        }
    }
}
