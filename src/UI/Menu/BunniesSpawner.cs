/*
 * Spawns decorative bunnies without end at random points inside a box-collider area. Each bunny is
 * parented under a holder and set up as a dragged adult with random visuals and a spawn sound.
 * SetReference must run before StartBunniesSpawning, since the loop instantiates the prefab it
 * fetches. StopBunniesSpawning halts the most recently started loop.
 */
using System.Collections;
using Bunnies;
using Managers;
using Tools;
using UnityEngine;

namespace UI.Menu
{
    public class BunniesSpawner : MonoBehaviour
    {
        #region Private fields

        [SerializeField]
        private float frequency = 1f;
        [SerializeField]
        private BoxColliderBoundsHelper boxColliderBoundsHelper;
        [SerializeField]
        private Transform bunniesHolder;

        /// <summary>
        /// Fetched from AssetsManager.Prefabs by key in SetReference; it stays null until then.
        /// </summary>
        private GameObject bunnyPrefab;
        private Coroutine spawningCoroutine;

        #endregion Private fields

        #region Public methods

        public void SetReference()
        {
            bunnyPrefab = AssetsManager.Prefabs["TrailerBunny"];
        }

        #endregion Public methods

        #region Private methods

        private IEnumerator StartSpawningBunnies()
        {
            while(true)
            {
                // The wait is a random 0.5 to 2 seconds divided by frequency. With frequency 2, a
                // bunny appears every 0.25 to 1 second.
                yield return new WaitForSeconds(Random.Range(0.5f, 2f) / frequency);

                GameObject bunny = Instantiate(
                    bunnyPrefab,
                    boxColliderBoundsHelper.GetRandomPositionInBounds(),
                    Quaternion.identity,
                    bunniesHolder
                );

                // GetComponentInChildren searches the root and its children, so the controller may
                // sit on either.
                BunnyController bunnyController = bunny
                    .GetComponentInChildren<BunnyController>();

                bunnyController.RandomizeVisuals(false);
                bunnyController.SetAdulthood(true);
                bunnyController.BunnyVisualsController.SetMaskInteraction(SpriteMaskInteraction.None);
                bunnyController.BunnyAnimationController.SetForcedDraggedState(true);
                bunnyController.BunnyAnimationController.SetRandomDragOffset();
                bunnyController.BunnyAudioControllers.Spawn.PlaySpawnAudioClip();
            }
        }

        #endregion Private methods

        #region Public methods

        public void StartBunniesSpawning()
        {
            // Only the latest handle is kept; it is the loop that StopBunniesSpawning stops.
            spawningCoroutine = StartCoroutine(StartSpawningBunnies());
        }

        public void StopBunniesSpawning()
        {
            StopCoroutine(spawningCoroutine);
        }

        #endregion Public methods
    }
}
