/*
 * Spawns and tracks pimple sprites on a bunny's head and body. AddPimples splits a count between
 * the two areas at random. Each pimple is cloned from a prefab shared by all instances and placed
 * at a random point inside the matching collider, under that area's parent. It then gets a random
 * sprite, rotation and scale plus a fixed sorting order. SetReference must run before any pimple
 * is added, because the static prefab field starts null. RemoveAllPimples clears both lists and
 * destroys the parents' children, and ShowPimples toggles both parents together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bunnies.Visuals.BodyParts
{
    public class BunnyPimplesController
    {
        private readonly BunnyVisualsReferencesHolder bunnyVisualsReferencesHolder;
        private readonly List<SpriteRenderer> headPimples;
        private readonly List<SpriteRenderer> bodyPimples;
        /// <summary>
        /// Shared by every instance and filled by SetReference from the asset manager's prefab
        /// table.
        /// </summary>
        private static GameObject pimplePrefab;
        /// <summary>
        /// Within one sorting layer, a higher order draws on top, so head pimples (31) render above
        /// body pimples (11).
        /// </summary>
        private const int BodyPimpleSortingOrder = 11;
        private const int HeadPimpleSortingOrder = 31;

        /// <summary>
        /// AsReadOnly wraps the live list, so callers see later additions but cannot modify the
        /// list.
        /// </summary>
        public IReadOnlyList<SpriteRenderer> HeadPimples => headPimples.AsReadOnly();
        public IReadOnlyList<SpriteRenderer> BodyPimples => bodyPimples.AsReadOnly();

        public BunnyPimplesController(BunnyVisualsReferencesHolder bunnyVisualsReferencesHolder)
        {
            this.bunnyVisualsReferencesHolder = bunnyVisualsReferencesHolder;
            headPimples = new List<SpriteRenderer>();
            bodyPimples = new List<SpriteRenderer>();
        }

        public static void SetReference()
        {
            pimplePrefab = Managers.AssetsManager.Prefabs["Pimple"];
        }
        
        public void AddPimples(int numberOfPimples)
        {
            for (int i = 0; i < numberOfPimples; i++)
            {
                // The int overload of Random.Range excludes its maximum, so this yields 0 or 1: an
                // even split per pimple. A zero or negative count adds nothing.
                if (Random.Range(0, 2) == 0) AddHeadPimple();
                else                         AddBodyPimple();
            }
        }
        
        public void AddHeadPimple()
        {
            SpriteRenderer pimple = InstantiatePimple(bunnyVisualsReferencesHolder.HeadPimplesParent, HeadPimpleSortingOrder, bunnyVisualsReferencesHolder.HeadCollider);
            headPimples.Add(pimple);
        }
        public void AddBodyPimple()
        {
            SpriteRenderer pimple = InstantiatePimple(bunnyVisualsReferencesHolder.BodyPimplesParent, BodyPimpleSortingOrder, bunnyVisualsReferencesHolder.BodyCollider);
            bodyPimples.Add(pimple);
        }
        
        public void RemoveAllPimples()
        {
            headPimples.Clear();
            bodyPimples.Clear();
            // Destroys every child of each parent, including any not in the lists. Object.Destroy
            // is deferred, so the objects remain until the end of the frame.
            foreach (Transform child in bunnyVisualsReferencesHolder.BodyPimplesParent) Object.Destroy(child.gameObject);
            foreach (Transform child in bunnyVisualsReferencesHolder.HeadPimplesParent) Object.Destroy(child.gameObject);
        }
        
        public void ShowPimples(bool arePimplesShown)
        {
            bunnyVisualsReferencesHolder.BodyPimplesParent.gameObject.SetActive(arePimplesShown);
            bunnyVisualsReferencesHolder.HeadPimplesParent.gameObject.SetActive(arePimplesShown);
        }
        
        private static SpriteRenderer InstantiatePimple(Transform parent, int sortingOrder, Collider2D collider)
        {
            // The position given to Instantiate with a parent is in world space, and localScale is
            // overwritten afterwards.
            SpriteRenderer pimpleSpriteRenderer = Object.Instantiate(pimplePrefab, GetRandomPimplePosition(collider),
                GetRandomPimpleRotation(), parent).GetComponent<SpriteRenderer>();
            pimpleSpriteRenderer.sprite = GetRandomPimpleSprite();
            pimpleSpriteRenderer.sortingOrder = sortingOrder;
            pimpleSpriteRenderer.GetComponent<Transform>().localScale = GetRandomScale();
            return pimpleSpriteRenderer;
        }
        /// <summary>
        /// Rejection sampling: it draws points in the collider's axis-aligned bounds until
        /// OverlapPoint confirms one lies inside the actual shape, for example a circle within its
        /// square bounds. The loop has no retry limit.
        /// </summary>
        private static Vector2 GetRandomPimplePosition(Collider2D collider)
        {
            Bounds spawnBounds = collider.bounds;
            Vector2 TryPosition() => new(Random.Range(spawnBounds.min.x, spawnBounds.max.x)
                , Random.Range(spawnBounds.min.y, spawnBounds.max.y));
            
            Vector2 position = TryPosition();
            while (!collider.OverlapPoint(position)) position = TryPosition();
            
            return position;
        }
        private static Quaternion GetRandomPimpleRotation() => Quaternion.Euler(0f , 0f, Random.Range(0f, 360f));
        private static Sprite GetRandomPimpleSprite() => Tools.DictionaryHelpers.GetRandomValue(Managers.AssetsManager.Pimples);
        private static Vector3 GetRandomScale()
        {
            // Gives a uniform x and y scale between 0.2 and 0.6; z stays 1.
            float scale = Random.Range(0.2f, 0.6f);
            return new Vector3(scale, scale, 1f);
        }
       
    }
}
