/*
 * Caches the bunny material's shader property IDs once, at static initialisation, so materials are
 * set by integer ID rather than by name on each call. The per-texture IDs are private and
 * reachable only through TextureProperties. That list holds three dictionaries, where index 0, 1
 * and 2 hold the IDs for shapes texture 1, 2 and 3, keyed by property kind. The base colour,
 * texture count and blink IDs are public on their own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bunnies.Visuals.ShaderProperties
{
    public static class BunnyVisualsShaderProperties
    {
        #region Shader property names

        public static readonly int BackgroundColor = Shader.PropertyToID("_BaseColor");

        public static readonly int NumberOfTextures = Shader.PropertyToID("_NumberOfShapesTextures");

        #region Shapes textures

        #region Texture 1

        private static readonly int ShapesTextureColor1 = Shader.PropertyToID("_ShapesTextureColor1");

        private static readonly int ShapesTexture1 = Shader.PropertyToID("_ShapesTexture1");

        private static readonly int ShapesTextureZoom1 = Shader.PropertyToID("_ShapesTextureZoom1");

        private static readonly int ShapesTextureOffset1 = Shader.PropertyToID("_ShapesTextureOffset1");

        private static readonly int ShapesTextureRotation1 = Shader.PropertyToID("_ShapesTextureRotationDegrees1");

        #endregion

        #region Texture 2

        private static readonly int ShapesTextureColor2 = Shader.PropertyToID("_ShapesTextureColor2");

        private static readonly int ShapesTexture2 = Shader.PropertyToID("_ShapesTexture2");

        private static readonly int ShapesTextureZoom2 = Shader.PropertyToID("_ShapesTextureZoom2");

        private static readonly int ShapesTextureOffset2 = Shader.PropertyToID("_ShapesTextureOffset2");

        private static readonly int ShapesTextureRotation2 = Shader.PropertyToID("_ShapesTextureRotationDegrees2");

        #endregion

        #region Texture 3

        private static readonly int ShapesTextureColor3 = Shader.PropertyToID("_ShapesTextureColor3");

        private static readonly int ShapesTexture3 = Shader.PropertyToID("_ShapesTexture3");

        private static readonly int ShapesTextureZoom3 = Shader.PropertyToID("_ShapesTextureZoom3");

        private static readonly int ShapesTextureOffset3 = Shader.PropertyToID("_ShapesTextureOffset3");

        private static readonly int ShapesTextureRotation3 = Shader.PropertyToID("_ShapesTextureRotationDegrees3");

        #endregion

        #endregion

        #region Others

        /// <summary>
        /// SetBlinking in BunnyVisualsController writes the current time here and 0 or 1 to
        /// IsBlinking.
        /// </summary>
        public static readonly int InitialBlinkTime = Shader.PropertyToID("_InitialBlinkTime");

        public static readonly int IsBlinking = Shader.PropertyToID("_IsBlinking");

        #endregion

        #endregion

        /// <summary>
        /// Static field initialisers run in textual order, so this list must stay below the ID
        /// fields it reads; placed above them, it would capture zeros. Example:
        /// TextureProperties[1][BunnyVisualsShaderProperty.Zoom] is the ID of
        /// "_ShapesTextureZoom2". readonly stops the list from being reassigned but does not stop
        /// its dictionaries from being changed.
        /// </summary>
        public static readonly List<Dictionary<BunnyVisualsShaderProperty, int>> TextureProperties =
            new()
            {
                new Dictionary<BunnyVisualsShaderProperty, int>
                {
                    { BunnyVisualsShaderProperty.Texture, ShapesTexture1 },
                    { BunnyVisualsShaderProperty.Color, ShapesTextureColor1 },
                    { BunnyVisualsShaderProperty.Zoom, ShapesTextureZoom1 },
                    { BunnyVisualsShaderProperty.Offset, ShapesTextureOffset1 },
                    { BunnyVisualsShaderProperty.Rotation, ShapesTextureRotation1 },
                },
                new Dictionary<BunnyVisualsShaderProperty, int>
                {
                    { BunnyVisualsShaderProperty.Texture, ShapesTexture2 },
                    { BunnyVisualsShaderProperty.Color, ShapesTextureColor2 },
                    { BunnyVisualsShaderProperty.Zoom, ShapesTextureZoom2 },
                    { BunnyVisualsShaderProperty.Offset, ShapesTextureOffset2 },
                    { BunnyVisualsShaderProperty.Rotation, ShapesTextureRotation2 },
                },
                new Dictionary<BunnyVisualsShaderProperty, int>
                {
                    { BunnyVisualsShaderProperty.Texture, ShapesTexture3 },
                    { BunnyVisualsShaderProperty.Color, ShapesTextureColor3 },
                    { BunnyVisualsShaderProperty.Zoom, ShapesTextureZoom3 },
                    { BunnyVisualsShaderProperty.Offset, ShapesTextureOffset3 },
                    { BunnyVisualsShaderProperty.Rotation, ShapesTextureRotation3 },
                }
            };
    }

}
