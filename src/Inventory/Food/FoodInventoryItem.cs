/*
 * Inventory asset for food: stored in the food store, counted by quantity, and holding the prefab
 * spawned in the cage.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Inventory.Food
{
    [CreateAssetMenu(fileName = "FoodItem", menuName = "InventoryItem/Food")]
    public class FoodInventoryItem : InventoryItem
    {
        [SerializeField] private GameObject inGamePrefab;

        public override InventoryStoreType InventoryStore => InventoryStoreType.Food;
        public GameObject InGamePrefab => inGamePrefab;
        public override bool IsQuantifiable => true;
    }
}
