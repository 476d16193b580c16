/*
 * Scatters a set number of bunny copies at random points inside a box collider's bounds, as
 * children of this object, each with its own random tilt, animation speed and phase, a stacked
 * draw order and an added Oscillator. The Animator on this object is driven separately through an
 * entering and an exiting flag. Awake has to run before SpawnBunnies, since it caches the bounds
 * that every spawn position is drawn from.
 */
using UnityEngine;

namespace Misc.SteamTeaserScripts {
    [RequireComponent(typeof(Animator))]
    public class OverflowBunniesSpawner : MonoBehaviour {
        [SerializeField] private GameObject bunnyPrefab;
        [SerializeField] private BoxCollider2D spawnBox;
        [SerializeField] private int numberOfBunnies = 100;

        private static readonly int IsEntering = Animator.StringToHash("isEntering");
        private static readonly int IsExiting = Animator.StringToHash("isExiting");
        private static readonly int Speed = Animator.StringToHash("speed");
        private static readonly int Offset = Animator.StringToHash("offset");

        private Animator animator;
        private Bounds spawnBounds;

        private void Awake() {
            animator = GetComponent<Animator>();
            // The bounds are read only once here, so moving or resizing the box later does not
            // change where bunnies appear.
            spawnBounds = spawnBox.bounds;
        }

        public void StartEntering() {
            animator.SetBool(IsEntering, true);
        }

        public void StartExiting() {
            animator.SetBool(IsExiting, true);
        }

        public void SpawnBunnies() {
            for (int i = 0; i < numberOfBunnies; i++) {
                Vector2 prefabPos = GetPrefabSpawnPosition();
                var newBunny = Instantiate(bunnyPrefab, prefabPos, Quaternion.Euler(0f, 0f, Random.Range(0f, 360f)), transform);
                var newBunnyAnimator = newBunny.GetComponent<Animator>();
                newBunnyAnimator.SetFloat(Speed, Random.Range(0.8f, 1.3f));
                newBunnyAnimator.SetFloat(Offset, Random.Range(0f, 1f));
                // Order i + 1 draws each later bunny above the earlier ones; with the default 100
                // bunnies the orders run from 1 to 100.
                newBunny.GetComponent<SpriteRenderer>().sortingOrder = i + 1;
                var newOscillator = newBunny.AddComponent<Oscillator>();
                newOscillator.SetInitialOffset(prefabPos.x);
            }
        }

        private Vector2 GetPrefabSpawnPosition() {
            return new Vector2(Random.Range(spawnBounds.min.x, spawnBounds.max.x),
                Random.Range(spawnBounds.min.y, spawnBounds.max.y));
        }
    }
}
