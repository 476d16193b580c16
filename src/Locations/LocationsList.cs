/*
 * Holds one value of type T per location, serialized as four fields so they can be set in the
 * inspector. Code reaches them by property, by Location index or by foreach. An unknown Location
 * value logs a warning; reads then return default(T) and writes are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Locations
{
    [Serializable]
    public class LocationsList<T>
    {
        [SerializeField]
        private T bunnies;
        [SerializeField]
        private T shop;
        [SerializeField]
        private T orders;
        [SerializeField]
        private T achievements;

        public T Bunnies => bunnies;
        public T Shop => shop;
        public T Orders => orders;
        public T Achievements => achievements;

        public T this[Location location]
        {
            get => GetPart(location);
            set => SetPart(location, value);
        }

        /// <summary>
        /// A public GetEnumerator is enough for foreach. It yields in this fixed order whatever the
        /// enum's declaration order is.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            yield return Bunnies;
            yield return Shop;
            yield return Orders;
            yield return Achievements;
        }

        private T GetPart(Location location)
        {
            switch (location)
            {
                case Location.Bunnies:
                    return Bunnies;
                case Location.Shop:
                    return Shop;
                case Location.Orders:
                    return Orders;
                case Location.Achievements:
                    return Achievements;
                default:
                    Debug.LogWarning(
                        $"A attempt to get a location was made with an invalid enum ({location})");
                    // default(T) is null for reference types, so indexing with an unmapped value
                    // gives callers null.
                    return default;
            }
        }

        private void SetPart(Location location, T value)
        {
            switch (location)
            {
                case Location.Bunnies:
                    bunnies = value;
                    break;
                case Location.Shop:
                    shop = value;
                    break;
                case Location.Orders:
                    orders = value;
                    break;
                case Location.Achievements:
                    achievements = value;
                    break;
                default:
                    Debug.LogWarning(
                        $"A attempt to set a location was made with an invalid enum ({location})");
                    return;
            }
        }
    }
}
