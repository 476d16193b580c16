/*
 * Describes one shape texture layer over the whole bunny: the texture, its color, zoom, offset and
 * rotation, with no unset state for any of them. The texture is written as its name and looked up
 * again among the bunny textures after reading.
 */
using Managers;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Bunnies.Data
{
    /// <summary>
    /// Data of the texture of a bunny
    /// </summary>
    public class BunnyTextureData
    {
        [JsonIgnore]
        public Texture2D ShapesTexture;

        public string shapesTextureName;

        public Color shapesColor;
        public float zoom;
        public Vector2 offset;
        public float rotation;

        [JsonConstructor]
        public BunnyTextureData(Texture2D shapesTexture, Color shapesColor, float zoom, Vector2 offset, float rotation)
        {
            ShapesTexture = shapesTexture;
            this.shapesColor = shapesColor;
            this.zoom = zoom;
            this.offset = offset;
            this.rotation = rotation;
        }

        /// <summary>
        /// The texture is shared by reference. shapesTextureName is not copied; it is filled again
        /// on the next save.
        /// </summary>
        public BunnyTextureData(BunnyTextureData bunnyTextureData)
        {
            ShapesTexture = bunnyTextureData.ShapesTexture;
            shapesColor = bunnyTextureData.shapesColor;
            zoom = bunnyTextureData.zoom;
            offset = bunnyTextureData.offset;
            rotation = bunnyTextureData.rotation;
        }

        [System.Runtime.Serialization.OnSerializing]
        private void OnSerializing(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // Called by Json.NET just before writing, so the name follows the current texture, and
            // a null texture writes a null name.
            shapesTextureName = ShapesTexture == null ? null : ShapesTexture.name;
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // A null name leaves the layer without a texture.
            ShapesTexture = shapesTextureName == null ? null : AssetsManager.BunnyTextures[shapesTextureName];
        }
    }
}
