/*
 * Adds a numeric id to the bunny content. It has a Json.NET constructor, a copy constructor and
 * one that pairs an id with existing content.
 */
using Bunnies.Visuals.BodyParts.Ears;
using Bunnies.Visuals.BodyParts.Reacts;
using Newtonsoft.Json;
using UnityEngine;

namespace Bunnies.Data
{
    /// <summary>
    /// Data of a bunny
    /// </summary>
    public class BunnyData : BunnyDataContent
    {
        public int id;

        [JsonConstructor]
        public BunnyData(int id, string name, BunnyFacesPack bunnyFacesPack, BunnyEarsPack bunnyEarsPack, BunnyVisualsData bunnyVisualsData,
                         BunnyBodyPartsListOfVisualsData bunnyBodyPartsListOfVisualsData) : base(name, bunnyFacesPack, bunnyEarsPack, bunnyVisualsData,
                                                                                                 bunnyBodyPartsListOfVisualsData) => this.id = id;

        /// <summary>
        /// Goes through the base constructor, which builds new visuals and body-part list objects,
        /// while the face and ear packs stay shared references.
        /// </summary>
        public BunnyData(BunnyData bunnyData) : base(bunnyData.name, bunnyData.BunnyFacesPack, bunnyData.BunnyEarsPack, bunnyData.bunnyVisualsData, bunnyData.bunnyBodyPartsListOfVisualsData)
                                                => id = bunnyData.id;

        /// <summary>
        /// Builds the same new objects from plain content and attaches the given id.
        /// </summary>
        public BunnyData(int id, BunnyDataContent bunnyDataContent) : base(bunnyDataContent.name, bunnyDataContent.BunnyFacesPack, bunnyDataContent.BunnyEarsPack, bunnyDataContent.bunnyVisualsData,
                                                                           bunnyDataContent.bunnyBodyPartsListOfVisualsData) => this.id = id;
    }
}
