using System.Collections.Generic;
using Dialogues.Data;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Inventory
{
    /// <summary>
    /// The description line said when an item is hovered in the shop. The texts come from the
    /// localized dictionary, which UpdateLinesContent reads on every language load.
    /// </summary>
    [CreateAssetMenu(fileName = "ItemsDescriptions", menuName = "ItemsDescriptions")]
    public class ItemsDescriptions : SerializedScriptableObject
    {
        [SerializeField] private Dictionary<InventoryItem, ItemDescriptionLine> dictionary = new Dictionary<InventoryItem, ItemDescriptionLine>();

        public IReadOnlyDictionary<InventoryItem, ItemDescriptionLine> Dictionary => dictionary;

        /// <summary>
        /// Each line's text is found under its item's asset name, so every described item needs an
        /// entry in the localized dictionary, or this throws.
        /// </summary>
        public void UpdateLinesContent(Dictionary<string, string> localizedDictionary)
        {
            foreach (KeyValuePair<InventoryItem, ItemDescriptionLine> itemDescription in dictionary)
            {
                itemDescription.Value.SetLineContent(localizedDictionary[itemDescription.Key.name]);
            }
        }
    }
}
