using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Dictionary utilities for the asset tables of AssetsManager.
    /// </summary>
    public static class DictionaryHelpers
    {
        /// <summary>
        /// One value picked with equal odds among all entries; an empty dictionary throws.
        /// </summary>
        public static TValue GetRandomValue<TKey, TValue>(IReadOnlyDictionary<TKey, TValue> dictionary)
        {
            return dictionary.Values.ElementAt(Random.Range(0, dictionary.Count));
        }
    }
}
