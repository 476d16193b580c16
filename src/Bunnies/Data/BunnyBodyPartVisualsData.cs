/*
 * Describes one body part's look: a sprite, an optional base color and a list of shape texture
 * layers. The sprite is saved by name and looked up again among the loaded body-part sprites after
 * reading. An unset base color is tracked by isBaseColorNull and omitted from JSON.
 */
using System.Collections.Generic;
using Bunnies.Visuals.BodyParts;
using Managers;
using Newtonsoft.Json;
using UnityEngine;

namespace Bunnies.Data
{
    /// <summary>
    /// Configuration of the visuals of a bunny's body part
    /// </summary>
    public class BunnyBodyPartVisualsData
    {
        [JsonIgnore]
        public Sprite Sprite;

        public string SpriteName;

        public Color BaseColor;

        [JsonIgnore]
        public bool isBaseColorNull;

        public List<BunnyBodyPartTextureData> BunnyTextures;

        public bool ShouldSerializeBaseColor()
        {
            return !isBaseColorNull;
        }

        /// <summary>
        /// Keeps the given list instance as it is. Passing a List picks this overload over the
        /// copying one, because List is an exact match, so the list is shared.
        /// </summary>
        [JsonConstructor]
        public BunnyBodyPartVisualsData(Sprite sprite, Color? baseColor, List<BunnyBodyPartTextureData> bunnyTextures)
        {
            Sprite = sprite;

            isBaseColorNull = baseColor == null;
            if (baseColor.HasValue)
                BaseColor = baseColor.Value;

            BunnyTextures = bunnyTextures;
        }

        /// <summary>
        /// Copies each layer through its copy constructor, so edits to the new layers don't reach
        /// the source. A null collection stays null instead of becoming empty.
        /// </summary>
        public BunnyBodyPartVisualsData(Sprite sprite, Color? baseColor = null, IReadOnlyCollection<BunnyBodyPartTextureData> bunnyTextures = null)
        {
            Sprite = sprite;

            isBaseColorNull = baseColor == null;
            if (baseColor.HasValue)
                BaseColor = baseColor.Value;

            if (bunnyTextures != null)
            {
                BunnyTextures = new List<BunnyBodyPartTextureData>();
                foreach (BunnyBodyPartTextureData bunnyTextureData in bunnyTextures)
                    BunnyTextures.Add(new(bunnyTextureData));
            }
            else
            {
                BunnyTextures = null;
            }
        }

        [System.Runtime.Serialization.OnSerializing]
        private void OnSerializing(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // A null sprite also clears the stored name.
            SpriteName = Sprite == null ? null : Sprite.name;
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // Runs after Json.NET has filled the fields, so SpriteName is already read back here.
            Sprite = SpriteName == null ? null : AssetsManager.BunnyBodyParts[SpriteName];
        }
    }
}
