using System;
using UnityEngine;

namespace Inventory
{
    /// <summary>
    /// One slot of type T per InventoryStoreType, serializable so each slot can be set in the
    /// inspector.
    /// </summary>
    [Serializable]
    public class InventoryStoreTypesList<T>
    {
        [SerializeField]
        private T food;
        [SerializeField]
        private T toolbox;
        [SerializeField]
        private T laboratory;

        /// <summary>
        /// Throws for any value outside the three known stores.
        /// </summary>
        public T this[InventoryStoreType inventoryStore]
        {
            get
            {
                switch (inventoryStore)
                {
                    case InventoryStoreType.Food:
                        return food;
                    case InventoryStoreType.Toolbox:
                        return toolbox;
                    case InventoryStoreType.Laboratory:
                        return laboratory;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(inventoryStore), inventoryStore, null);
                }
            }
        }
    }
}
