/*
 * Holds the bunny's base color and its list of texture layers. The two constructors not used by
 * JSON copy each layer through BunnyTextureData's copy constructor, so the new list shares no
 * entries with its source.
 */
using System.Collections.Generic;
using Managers;
using Newtonsoft.Json;
using UnityEngine;

namespace Bunnies.Data
{
    /// <summary>
    /// Data of the visuals of a bunny
    /// </summary>
    public class BunnyVisualsData
    {
        public Color baseColor;

        public List<BunnyTextureData> bunnyTextures;

        /// <summary>
        /// Json.NET fills the public fields after this runs. Built directly, it gives green with no
        /// list.
        /// </summary>
        [JsonConstructor]
        public BunnyVisualsData()
        {
            baseColor = Color.green;
            bunnyTextures = null;
        }

        /// <summary>
        /// bunnyTextures must be non-null, because it is iterated.
        /// </summary>
        public BunnyVisualsData(Color baseColor, IReadOnlyCollection<BunnyTextureData> bunnyTextures)
        {
            this.baseColor = baseColor;

            this.bunnyTextures = new List<BunnyTextureData>();
            foreach (BunnyTextureData bunnyTextureData in bunnyTextures)
                this.bunnyTextures.Add(new(bunnyTextureData));
        }

        public BunnyVisualsData(BunnyVisualsData bunnyVisualsData)
        {
            baseColor = bunnyVisualsData.baseColor;

            bunnyTextures = new List<BunnyTextureData>();
            foreach (BunnyTextureData bunnyTextureData in bunnyVisualsData.bunnyTextures)
                bunnyTextures.Add(new(bunnyTextureData));
        }
    }
}
