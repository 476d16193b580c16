/*
 * Holds a bunny's name, face and ear packs and visuals, and is the base of BunnyData. The packs
 * are saved by name only: OnSerializing records each pack's name, and OnDeserialized looks the
 * pack up again in the loaded assets, leaving it null when no name was stored. The constructor
 * wraps the visuals and the body-part list in new instances, and the visuals' texture list is
 * rebuilt with copied entries.
 */
using Bunnies.Visuals.BodyParts.Ears;
using Bunnies.Visuals.BodyParts.Reacts;
using Managers;
using Newtonsoft.Json;
using UnityEngine;

namespace Bunnies.Data
{
    /// <summary>
    /// Content of the bunny's data
    /// </summary>
    public class BunnyDataContent
    {
        public string name;

        [JsonIgnore]
        public BunnyFacesPack BunnyFacesPack;

        public string bunnyFacesPackName;

        [JsonIgnore]
        public BunnyEarsPack BunnyEarsPack;

        public string bunnyEarsPackName;

        public BunnyVisualsData bunnyVisualsData;

        public BunnyBodyPartsListOfVisualsData bunnyBodyPartsListOfVisualsData;

        public BunnyDataContent(string name, BunnyFacesPack bunnyFacesPack, BunnyEarsPack bunnyEarsPack, BunnyVisualsData bunnyVisualsData,
                                BunnyBodyPartsListOfVisualsData bunnyBodyPartsListOfVisualsData)
        {
            this.name = name;

            BunnyFacesPack = bunnyFacesPack;
            BunnyEarsPack = bunnyEarsPack;
            // bunnyVisualsData must be non-null, because its copy constructor reads its fields.
            this.bunnyVisualsData = new(bunnyVisualsData);
            this.bunnyBodyPartsListOfVisualsData = new(bunnyBodyPartsListOfVisualsData);
        }

        [System.Runtime.Serialization.OnSerializing]
        private void OnSerializing(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // Called by Json.NET just before writing, so the stored names match the current packs.
            bunnyFacesPackName = BunnyFacesPack == null ? null : BunnyFacesPack.name;
            bunnyEarsPackName = BunnyEarsPack == null ? null : BunnyEarsPack.name;
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            BunnyFacesPack = bunnyFacesPackName == null ? null : AssetsManager.BunnyFacesPacks[bunnyFacesPackName];
            BunnyEarsPack = bunnyEarsPackName == null ? null : AssetsManager.BunnyEarsPacks[bunnyEarsPackName];
        }
    }
}
