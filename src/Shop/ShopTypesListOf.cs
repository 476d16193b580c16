/*
 * Holds one value of T per shop type, in three serialized fields. The indexer reads and writes
 * through GetPart and SetPart, which throw ArgumentOutOfRangeException for any other ShopType
 * value.
 */
namespace Shop {
    using Inventory;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [Serializable]
    public class ShopTypesListOf<T> {
        [SerializeField] protected T commodities;
        public T Commodities => commodities;
        [SerializeField] protected T advanced;
        public T Advanced => advanced;
        [SerializeField] protected T cosmetics;
        public T Cosmetics => cosmetics;

        public T this[ShopType shopType] {
            get { return GetPart(shopType); }
            set { SetPart(shopType, value); }
        }

        /// <summary>
        /// A public GetEnumerator lets foreach work by pattern without implementing IEnumerable. It
        /// always yields Commodities, then Advanced, then Cosmetics.
        /// </summary>
        public IEnumerator<T> GetEnumerator() {
            yield return commodities;
            yield return advanced;
            yield return cosmetics;
        }

        public ShopTypesListOf() { }

        /// <summary>
        /// The arguments go in the same order the enumerator yields them.
        /// </summary>
        public ShopTypesListOf(T commodities, T advanced, T cosmetics) {
            this.commodities = commodities;
            this.advanced = advanced;
            this.cosmetics = cosmetics;
        }

        public T GetPart(ShopType shopType) {
            switch (shopType) {
                case ShopType.Commodities: return commodities;
                case ShopType.Advanced: return advanced;
                case ShopType.Cosmetics: return cosmetics;
                default: throw new ArgumentOutOfRangeException(nameof(shopType), shopType, null);
            }
        }

        public void SetPart(ShopType shopType, T value) {
            switch (shopType) {
                case ShopType.Commodities:
                    commodities = value;
                    break;
                case ShopType.Advanced:
                    advanced = value;
                    break;
                case ShopType.Cosmetics:
                    cosmetics = value;
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(shopType), shopType, null);
            }
        }
    }
}
