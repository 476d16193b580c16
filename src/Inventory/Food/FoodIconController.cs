/*
 * Food icon behaviour. While dragged, it highlights drop targets using the Cage sorting layer.
 * When released over one, it hides the highlight, has the target spawn the prefab set by
 * SetInGameFoodPrefab, and raises the successful-drop event.
 */
using Inventory.DragAndDrop;
using UnityEngine;
using UnityEngine.Serialization;

namespace Inventory.Food
{
    public class FoodIconController : IconController
    {
        private GameObject inGameFoodPrefab;

        private new void Awake()
        {
            base.Awake();
        }

        public void SetInGameFoodPrefab(GameObject prefab)
        {
            inGameFoodPrefab = prefab;
        }

        protected override void OnBeginDrag()
        {
        }

        protected override void OnDrag()
        {
            HoverOverDropHandlers(HoverSpriteMode.Cage);
        }

        protected override void OnEndDrag()
        {
            if (HoveredItemDropHandler != null)
            {
                HoveredItemDropHandler.NotifyMouseDragOverEnd();
                HoveredItemDropHandler.HandleDrop(inGameFoodPrefab);
                // Cleared so the base after-end cleanup does not hide the hover a second time.
                HoveredItemDropHandler = null;
                InvokeSuccessfulDropEvent();
            }
        }

        protected override void OnAfterEndDrag()
        {
        }
    }
}
