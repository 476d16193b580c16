using System;
using System.Collections.Generic;
using System.IO;
using Localization;
using Newtonsoft.Json;
using UnityEngine.AddressableAssets;

namespace Host
{
    /// <summary>
    /// The assets the scripts load through Addressables, registered under their keys and labels as the editor's
    /// groups would hold them. Each part of the game registers its own in a file of this partial class.
    /// </summary>
    public static partial class GameAssets
    {
        private static bool registered;

        public static void Register()
        {
            if (registered) return;
            registered = true;
            RegisterLocalization();
            RegisterShared();
            RegisterMain();
            RegisterTeaser();
        }

        /// <summary>Each part of the game registers its own assets in its own file.</summary>
        static partial void RegisterShared();
        static partial void RegisterMain();

        /// <summary>
        /// The localization tables, from host/Localization/{area}_{language}.json: each file maps table names to
        /// key-value tables. Every language gets every English key, worded in its own file where it has one.
        /// "Dict_-_NAME" tables are a dialogue's lines, registered as "Dict{suffix}_-_NAME"; CommonVariablesDictionary
        /// does not depend on the language.
        /// </summary>
        private static void RegisterLocalization()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Localization");
            Dictionary<string, Dictionary<string, string>> english = Tables(folder, "en");
            foreach (SupportedLanguage language in Enum.GetValues(typeof(SupportedLanguage)))
            {
                string suffix = language.GetLocalizationSuffix();
                Dictionary<string, Dictionary<string, string>> own = Tables(folder, suffix.Substring(1));
                foreach (var table in english)
                {
                    var entries = new Dictionary<string, string>(table.Value);
                    if (own.TryGetValue(table.Key, out var worded))
                        foreach (var entry in worded) entries[entry.Key] = entry.Value;
                    string name = table.Key == "CommonVariablesDictionary" ? table.Key
                        : table.Key.StartsWith("Dict_-_") ? "Dict" + suffix + table.Key.Substring(4)
                        : table.Key + suffix;
                    var asset = Make.Asset<UILocalizationDictionary>(name);
                    foreach (var entry in entries) asset.Dictionary[entry.Key] = entry.Value;
                    Addressables.Register(name, asset);
                }
            }
        }

        private static Dictionary<string, Dictionary<string, string>> Tables(string folder, string language)
        {
            var tables = new Dictionary<string, Dictionary<string, string>>();
            if (!Directory.Exists(folder)) return tables;
            foreach (string file in Directory.GetFiles(folder, "*_" + language + ".json"))
                foreach (var table in JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file)))
                {
                    if (!tables.TryGetValue(table.Key, out var entries)) tables[table.Key] = entries = new Dictionary<string, string>();
                    foreach (var entry in table.Value) entries[entry.Key] = entry.Value;
                }
            return tables;
        }
    }
}
