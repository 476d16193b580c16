/*
 * Spawns random prefabs from slidingObjects at the spawner's position in a self-repeating
 * coroutine. Each object is parented to the spawner and destroyed after objectsLifeTime seconds.
 * Objects with a RectTransform get a random upward offset of up to height. Those with a
 * SlidingController get a randomized speed and the shared direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class SlidingObjectSpawner : MonoBehaviour
    {
        [SerializeField] private Transform spawnerTransform;
        [SerializeField] private List<GameObject> slidingObjects = new List<GameObject>();

        [SerializeField] private float averageSpawnDelay = 5f;
        [Range(0f, 1f)] [SerializeField] private float randomDelayFactor = 0.2f;
        
        [SerializeField] private float averageSpeed = 10f;
        [Min(0.5f)] [SerializeField] private float randomSpeedFactor = 0.2f;

        [SerializeField] private float objectsLifeTime = 30f;

        [Min(0f)] [SerializeField] private float height = 10f;

        [SerializeField] private Vector2 direction = Vector2.right;
        
        private void Awake()
        {
            if (slidingObjects.Count == 0)
            {
                Debug.LogError("slidingObject(s) missing in " + gameObject.name);
                Destroy(gameObject);
            }
            if (!spawnerTransform)
            {
                spawnerTransform = transform;
            }
        }

        private void Start()
        {
            StartCoroutine(SpawnSlidingObject());
        }

        private IEnumerator SpawnSlidingObject()
        {
            GameObject slidingObject = Instantiate(slidingObjects[Random.Range(0, slidingObjects.Count)], spawnerTransform.position, Quaternion.identity, spawnerTransform);
            if (slidingObject.TryGetComponent<RectTransform>(out var rectTransform))
            {
                rectTransform.anchoredPosition += Vector2.up * Random.Range(0f, height);
            }
            if (slidingObject.TryGetComponent<SlidingController>(out var slider))
            {
                // With the default average of 10 and factor of 0.2, the speed falls between 8 and
                // 12.
                float speed = averageSpeed + Random.Range(-averageSpeed * randomSpeedFactor, averageSpeed * randomSpeedFactor);
                slider.Initialize(speed, direction);
            }
            Destroy(slidingObject, objectsLifeTime);

            // With a 5-second average and a factor of 0.2, the next spawn comes 4 to 6 seconds
            // later.
            float delay = averageSpawnDelay +
                          Random.Range(-averageSpawnDelay * randomDelayFactor,
                              averageSpawnDelay * randomDelayFactor);
            yield return new WaitForSeconds(delay);
            // Each run starts a fresh coroutine for the next spawn and then ends. Spawning repeats
            // until this object is destroyed or its GameObject is deactivated.
            StartCoroutine(SpawnSlidingObject());
        }
    }
}
