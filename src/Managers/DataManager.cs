/*
 * Persists bunny data as an indented JSON list at a fixed path under Application.dataPath.
 * LoadData reads the file into BunnyDataController wrappers. Each save method builds a fresh list
 * from copies of those wrappers, changes it and overwrites the whole file. Saves leave the
 * in-memory list alone, so it matches the file only as of the last LoadData.
 */
using Bunnies.Data;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Managers
{
    public static class DataManager
    {
        private static readonly string BunnyDataSavePath;
        private static List<BunnyDataController> bunniesDataControllers;
        /// <summary>
        /// Returns -1 both when nothing is loaded and when the list is empty, so the first new
        /// bunny gets id 0. Example: ids 0, 3 and 5 give 5, and the next bunny gets 6.
        /// </summary>
        private static int HighestId
        {
            get
            {
                if (bunniesDataControllers == null)
                {
                    Debug.LogWarning("HighestId of bunnies data is accessed while " +
                        "said data is not loaded.");
                    return -1;
                }

                return bunniesDataControllers.Count == 0 //If there are no saved entities
                    ? -1
                    : bunniesDataControllers.Max(controller => controller.Id);
            }
        }
        public static bool AreThereBunniesDataControllers => bunniesDataControllers != null && bunniesDataControllers.Count > 0;
        /// <summary>
        /// Null until LoadData has run.
        /// </summary>
        public static IReadOnlyList<BunnyDataController> BunniesDataControllers => bunniesDataControllers?.AsReadOnly();

        static DataManager() => BunnyDataSavePath = Application.dataPath + "/Database/EditorBunnyDataSave.json";

        private static void SaveData(List<BunnyData> bunniesData)
        {
            string serializedData = JsonConvert.SerializeObject(bunniesData, Formatting.Indented);
            File.WriteAllText(BunnyDataSavePath, serializedData);
        }

        /// <summary>
        /// Writes an empty JSON array; the loaded list keeps its entries.
        /// </summary>
        public static void DeleteAllSavedBunnies() => SaveData(new List<BunnyData>());

        /// <summary>
        /// Replaces any list loaded earlier. File.ReadAllText throws if the file does not exist.
        /// </summary>
        public static void LoadData()
        {
            string jsonData = File.ReadAllText(BunnyDataSavePath);
            List<BunnyData> bunniesData = JsonConvert.DeserializeObject<List<BunnyData>>(jsonData);

            bunniesDataControllers = new List<BunnyDataController>();
            foreach (BunnyData bunnyData in bunniesData)
            {
                bunniesDataControllers.Add(new BunnyDataController(bunnyData));
            }
        }

        /// <summary>
        /// Linear search that returns the first match, or null if no controller has that id.
        /// LoadData must have run first.
        /// </summary>
        public static BunnyDataController GetSpecificBunnyDataController(int id)
        {
            foreach (BunnyDataController controller in bunniesDataControllers)
            {
                if (controller.Id == id)
                {
                    return controller;
                }
            }
            return null;
        }

        /// <summary>
        /// Example: with loaded ids 0 to 4, the new entry gets id 5 and the file then holds six
        /// entries.
        /// </summary>
        public static void SaveWithNewBunnyData(BunnyDataContent bunnyDataContent)
        {
            BunnyData bunnyData = new BunnyData(HighestId + 1, bunnyDataContent);

            List<BunnyData> bunniesData = bunniesDataControllers
                .Select(controller => controller.GetBunnyDataCopy())
                .ToList();
            bunniesData.Add(bunnyData);

            SaveData(bunniesData);
        }

        /// <summary>
        /// index is a position in the loaded list, not a bunny id. Positions outside 0..Count-1
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public static void OverrideBunnyData(int index, BunnyData bunnyData)
        {
            List<BunnyData> bunniesData = bunniesDataControllers
                .Select(controller => controller.GetBunnyDataCopy())
                .ToList();

            bunniesData[index] = bunnyData;

            SaveData(bunniesData);
        }
    }
}
