/*
 * Moves its object along a direction at speed units per second and shows a random sprite from
 * spriteList. A spawner may set speed and direction through Initialize. Called right after
 * instantiation, that runs before Start, so Start normalizes whichever direction is in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class SlidingController : MonoBehaviour
    {
        private Transform objectTransform;
        
        [SerializeField] private List<Sprite> spriteList = new List<Sprite>();

        [SerializeField] private Image image;

        [SerializeField] private float speed = 10f;

        [SerializeField] private Vector3 direction = Vector3.right;
        
        private void Awake()
        {
            if (spriteList.Count == 0)
            {
                Debug.LogError("sprite(s) missing in " + gameObject.name);
                Destroy(gameObject);
            }

            if (!image)
            {
                image = GetComponent<Image>();
            }
        }

        private void Start()
        {
            // The int overload excludes the upper bound, so any index from 0 to Count-1 can be
            // picked.
            image.sprite = spriteList[Random.Range(0, spriteList.Count)];
            direction = Vector3.Normalize(direction);
            objectTransform = transform;
        }

        private void Update()
        {
            objectTransform.Translate(direction * Time.deltaTime * speed);
        }

        public void Initialize(float speed, Vector3 direction)
        {
            this.speed = speed;
            this.direction = direction;
        }
    }
}
