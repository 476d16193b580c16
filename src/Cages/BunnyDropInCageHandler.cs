/*
 * Connects a cage to the bunny drag-and-drop system. It reports whether the cage accepts drops,
 * sends each dropped bunny to the cage controller, and shows a hover sprite while a drag passes
 * over the cage. Awake subscribes to the base class's drag-over events and OnDestroy removes the
 * same handlers. PutBunnyInCageSpawnZone moves a bunny to a random point inside the spawn zone.
 */
using UnityEngine;
using Bunnies;
using Tools;

namespace Cages
{
    public class BunnyDropInCageHandler : BunnyDropHandler
    {
        [SerializeField] private BoxColliderBoundsHelper spawnZone;
        [SerializeField] private BoxColliderBoundsHelper safeDropZone;
        [SerializeField] private GameObject hoverSprite;
        [SerializeField] private CageController cageController;

        /// <summary>
        /// Set to true in Awake; after that only SetAvailabilityForBunnyDrop changes it.
        /// </summary>
        private bool isAvailableForBunnyDrop;

        private void Awake()
        {
            isAvailableForBunnyDrop = true;

            OnMouseDragOverStart += HandleMouseDragOverStart;
            OnMouseDragOverEnd += HandleMouseDragOverEnd;
        }

        public override IBunnyDropDefaulter GetBunnyDropDefaulter()
        {
            return cageController;
        }

        public override bool HandleDrop(BunnyController bunny)
        {
            // Drops outside the safe zone are passed as true to DoBunnyDrop, which then sends the
            // bunny to the spawn zone.
            bool isInSafeDropZone = safeDropZone.IsPositionWithinBounds(bunny.BunnyMovementsController.BunnyPosition);
            cageController.DoBunnyDrop(bunny, !isInSafeDropZone);
            // Every drop counts as handled, whether it landed inside the safe zone or outside it.
            return true;
        }

        public override bool IsAvailableForBunnyDrop()
        {
            return isAvailableForBunnyDrop;
        }

        public void SetAvailabilityForBunnyDrop(bool isAvailable)
        {
            isAvailableForBunnyDrop = isAvailable;
        }

        public void PutBunnyInCageSpawnZone(BunnyController bunny)
        {
            // A new random point is picked on each call, so bunnies put in one after another
            // spread across the zone.
            Vector2 bunnyGoToPosition = spawnZone.GetRandomPositionInBounds();
            bunny.BunnyMovementsController.MoveToPosition(bunnyGoToPosition);
        }

        private void HandleMouseDragOverStart()
        {
            hoverSprite.SetActive(true);
        }

        private void HandleMouseDragOverEnd()
        {
            hoverSprite.SetActive(false);
        }

        private void OnDestroy()
        {
            // Removing the handlers here keeps them off the events once this object is destroyed.
            OnMouseDragOverStart -= HandleMouseDragOverStart;
            OnMouseDragOverEnd -= HandleMouseDragOverEnd;
        }
    }
}
