/*
 * Describes how one shape texture is laid over a body part: the texture, its color, zoom, offset
 * and rotation. Each optional value has an Is...Null flag, so an unset value can be told apart
 * from a default one. The flags are left out of JSON, and the ShouldSerialize methods drop unset
 * values from the output. On reading, those values arrive as null constructor arguments and the
 * flags are rebuilt. The texture is saved only by name and is looked up again among the bunny
 * textures after deserialization.
 */
using Managers;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Bunnies.Data
{
    /// <summary>
    /// Data that gives the visual configuration of a specific group of shapes for a bunny's body part
    /// The texture is a black and white texture, where white determines which texels are affected by the shape's color
    /// </summary>
    public class BunnyBodyPartTextureData
    {
        [JsonIgnore]
        public Texture2D ShapesTexture;

        /// <summary>
        /// Written in place of the texture: OnSerializing fills it and OnDeserialized resolves it
        /// back.
        /// </summary>
        public string ShapesTextureName;

        [JsonIgnore]
        public bool IsShapesTextureNull;

        public Color ShapesColor;

        [JsonIgnore]
        public bool IsShapesColorNull;

        public float Zoom;

        [JsonIgnore]
        public bool IsZoomNull;

        public Vector2 Offset;

        [JsonIgnore]
        public bool IsOffsetNull;

        public float Rotation;

        [JsonIgnore]
        public bool IsRotationNull;

        /// <summary>
        /// Json.NET calls ShouldSerialize&lt;Member&gt; before writing that member, and false omits
        /// it, so an unset color stays unset across a save and load.
        /// </summary>
        public bool ShouldSerializeShapesColor()
        {
            return !IsShapesColorNull;
        }

        public bool ShouldSerializeZoom()
        {
            return !IsZoomNull;
        }

        public bool ShouldSerializeOffset()
        {
            return !IsOffsetNull;
        }

        public bool ShouldSerializeRotation()
        {
            return !IsRotationNull;
        }

        /// <summary>
        /// A null argument raises the matching flag and leaves the field at its default; for
        /// example, a null zoom gives IsZoomNull true and Zoom 0.
        /// </summary>
        [JsonConstructor]
        public BunnyBodyPartTextureData(Texture2D shapesTexture, Color? shapesColor, float? zoom, Vector2? offset, float? rotation)
        {
            IsShapesTextureNull = shapesTexture == null;
            ShapesTexture = shapesTexture;

            IsShapesColorNull = shapesColor == null;
            if (shapesColor.HasValue)
                ShapesColor = shapesColor.Value;

            IsZoomNull = zoom == null;
            if (zoom.HasValue)
                Zoom = zoom.Value;

            IsOffsetNull = offset == null;
            if (offset.HasValue)
                Offset = offset.Value;

            IsRotationNull = rotation == null;
            if (rotation.HasValue)
                Rotation = rotation.Value;
        }

        /// <summary>
        /// Copies values and flags field by field. The texture is shared by reference, not
        /// duplicated, and ShapesTextureName is not copied, so it is filled only when the copy
        /// itself is serialized.
        /// </summary>
        public BunnyBodyPartTextureData(BunnyBodyPartTextureData bunnyTextureData)
        {
            ShapesTexture = bunnyTextureData.ShapesTexture;
            IsShapesTextureNull = bunnyTextureData.IsShapesTextureNull;

            ShapesColor = bunnyTextureData.ShapesColor;
            IsShapesColorNull = bunnyTextureData.IsShapesColorNull;

            Zoom = bunnyTextureData.Zoom;
            IsZoomNull = bunnyTextureData.IsZoomNull;

            Offset = bunnyTextureData.Offset;
            IsOffsetNull = bunnyTextureData.IsOffsetNull;

            Rotation = bunnyTextureData.Rotation;
            IsRotationNull = bunnyTextureData.IsRotationNull;
        }

        [System.Runtime.Serialization.OnSerializing]
        private void OnSerializing(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // With no texture, an earlier name is left as it was, not cleared.
            if (ShapesTexture != null)
                ShapesTextureName = ShapesTexture.name;
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // A null name leaves no texture, and the flag follows whatever this line produced.
            ShapesTexture = ShapesTextureName == null ? null : AssetsManager.BunnyTextures[ShapesTextureName];
            IsShapesTextureNull = ShapesTexture == null;
        }
    }
}
