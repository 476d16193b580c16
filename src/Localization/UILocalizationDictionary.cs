using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Asset holding one table of localized strings by key, for one language; Odin serializes the
    /// dictionary, which Unity cannot.
    /// </summary>
    [CreateAssetMenu(fileName = "NewUILocalizationDictionary", menuName = "UILocalizationDictionary")]
    public class UILocalizationDictionary : SerializedScriptableObject
    {
        [SerializeField]
        private Dictionary<string, string> dictionary = new Dictionary<string, string>();

        public Dictionary<string, string> Dictionary => dictionary;
    }
}
