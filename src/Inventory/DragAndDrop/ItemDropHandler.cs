/*
 * A cage drop target that spawns dropped items inside a box area and shows a hover sprite while an
 * item is dragged over it. IconController finds it by raycast, checks IsAvailable, sets the hover
 * sprite's sorting layer and toggles the sprite. HandleDrop instantiates the prefab under
 * itemsHolder and passes the new object to the serialized referer.
 */
using System;
using Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Inventory.DragAndDrop
{
    public class ItemDropHandler : MonoBehaviour
    {
        public bool IsAvailable { get; private set; }

        [SerializeField] private BoxCollider2D dropSpawn;
        [SerializeField] private Transform itemsHolder;
        /// <summary>
        /// Serialized as a plain MonoBehaviour and cast to IItemDropHandlerReferer in HandleDrop; a
        /// component that does not implement that interface makes the cast throw.
        /// </summary>
        [SerializeField] private MonoBehaviour itemDropHandlerReferer;
        [SerializeField] private GameObject hoverSprite;
        [SerializeField] private SpriteRenderer hoverSpriteRenderer;
        [SerializeField] private Camera associatedCamera;

        // Optimisation
        private Bounds dropSpawnBounds;
        private int cageSortingLayerID;
        private int cageUISortingLayerID;
        public Camera AssociatedCamera => associatedCamera;

        private void Awake()
        {
            IsAvailable = true;

            // Optimisation
            cageSortingLayerID = SortingLayer.NameToID("Cage");
            cageUISortingLayerID = SortingLayer.NameToID("CageUI");

            // Disable the camera required for screenshots, otherwise it impacts performance
            associatedCamera.enabled = false;

            // Optimisation
            dropSpawnBounds = dropSpawn.bounds;
        }

        public void SetAvailability(bool isAvailable)
        {
            IsAvailable = isAvailable;
        }

        public void HandleDrop(GameObject prefabToSpawn)
        {
            GameObject spawnedInventoryItem = Instantiate(prefabToSpawn, GetPrefabSpawnPosition(), Quaternion.identity,
                itemsHolder);
            ((IItemDropHandlerReferer)itemDropHandlerReferer).NotifyItemDrop(spawnedInventoryItem);
        }

        /// <summary>
        /// Picks a uniform random point within the cached x and y ranges. For example, bounds from
        /// (-1,-2) to (1,2) give x in [-1,1] and y in [-2,2].
        /// </summary>
        private Vector2 GetPrefabSpawnPosition()
        {
            return new Vector2(UnityEngine.Random.Range(dropSpawnBounds.min.x, dropSpawnBounds.max.x),
                UnityEngine.Random.Range(dropSpawnBounds.min.y, dropSpawnBounds.max.y));
        }

        public void ChangeHoverSpriteSortingLayer(HoverSpriteMode hoverSpriteMode)
        {
            // Only CageUI selects the CageUI layer; every other mode uses Cage.
            hoverSpriteRenderer.sortingLayerID =
                hoverSpriteMode == HoverSpriteMode.CageUI ? cageUISortingLayerID : cageSortingLayerID;
        }

        public void NotifyMouseDragOverStart()
        {
            hoverSprite.SetActive(true);
        }

        public void NotifyMouseDragOverEnd()
        {
            hoverSprite.SetActive(false);
        }
    }
}
