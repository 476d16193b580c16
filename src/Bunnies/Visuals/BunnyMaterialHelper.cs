/*
 * Gives every bunny body-part sprite renderer its own copy of the shared bunny material. Each copy
 * is then filled with shader values from the bunny data. Per-part values override the bunny-wide
 * ones, field by field. When a pimples controller is passed, body pimples receive the Body part's
 * settings and head pimples the Head part's settings. Each pimple keeps its own sprite.
 */
using Bunnies.Visuals.BodyParts;
using Bunnies.Visuals.ShaderProperties;
using Managers;
using Tools;
using UnityEngine;

namespace Bunnies.Visuals
{
    public static class BunnyMaterialHelper
    {
        public static void UpdateMaterial(BunnyVisualsReferencesHolder bunnyVisualsReferencesHolder, Data.BunnyDataContent bunnyData, BunnyPimplesController bunnyPimplesController = null)
        {
            // Assigns the shared bunny material and copies it into a new Material, so per-part
            // settings never change the shared asset. Each call creates a new material instance.
            void UpdateSpriteRenderer(SpriteRenderer sr, Data.BunnyBodyPartVisualsData bunnyBodyPartVisualsData, Sprite sprite)
            {
                sr.material = AssetsManager.BunnyMaterial;

                Material mat = new Material(sr.sharedMaterial);

                sr.sprite = sprite;

                // The part's own base color wins unless it is flagged null, in which case the
                // bunny-wide color is used.
                mat.SetColor(BunnyVisualsShaderProperties.BackgroundColor, bunnyBodyPartVisualsData.isBaseColorNull ? bunnyData.bunnyVisualsData.baseColor : bunnyBodyPartVisualsData.BaseColor);
                // The shader is told how many bunny-wide textures exist, even when the part
                // supplies a different number.
                mat.SetFloat(BunnyVisualsShaderProperties.NumberOfTextures, bunnyData.bunnyVisualsData.bunnyTextures.Count);

                // A part with its own texture list fills shader slots from it, but never more
                // slots than the bunny-wide list has. Each field falls back to the bunny-wide
                // entry at the same index when flagged null. Example: bunny-wide 2, part 3, so
                // slots 0 and 1 are set and the loop breaks at the third. With part 1, only slot 0
                // is set, and slot 1 keeps the value copied from the shared material.
                if (bunnyBodyPartVisualsData.BunnyTextures != null && bunnyBodyPartVisualsData.BunnyTextures.Count > 0)
                {
                    int shaderTexturesCount = 0;
                    foreach (var texture in bunnyBodyPartVisualsData.BunnyTextures)
                    {
                        if (shaderTexturesCount >= bunnyData.bunnyVisualsData.bunnyTextures.Count)
                        {
                            break;
                        }

                        Texture2D shapeTexture = texture.IsShapesTextureNull
                            ? bunnyData.bunnyVisualsData.bunnyTextures[shaderTexturesCount].ShapesTexture
                            : texture.ShapesTexture;

                        mat.SetTexture(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Texture], shapeTexture);

                        Color shapesColor = texture.IsShapesColorNull
                            ? bunnyData.bunnyVisualsData.bunnyTextures[shaderTexturesCount].shapesColor
                            : texture.ShapesColor;
                        
                        mat.SetColor(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Color], shapesColor);
                        
                        float textureZoom = texture.IsZoomNull ? bunnyData.bunnyVisualsData.bunnyTextures[shaderTexturesCount].zoom : texture.Zoom;
                        
                        mat.SetFloat(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Zoom], textureZoom);
                        
                        var textureOffset =  texture.IsOffsetNull ? bunnyData.bunnyVisualsData.bunnyTextures[shaderTexturesCount].offset : texture.Offset;
                        
                        mat.SetVector(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Offset], textureOffset);
                        
                        var textureRotation = texture.IsRotationNull ? bunnyData.bunnyVisualsData.bunnyTextures[shaderTexturesCount].rotation : texture.Rotation;
                        
                        mat.SetFloat(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Rotation], textureRotation);
                        
                        shaderTexturesCount++;
                    }
                }
                else
                {
                    // With no per-part textures, every bunny-wide texture fills its own slot, in
                    // order. TextureProperties needs at least that many entries.
                    var shaderTexturesCount = 0;
                    foreach (var textureData in bunnyData.bunnyVisualsData.bunnyTextures)
                    {
                        mat.SetTexture(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Texture], textureData.ShapesTexture);
                        mat.SetColor(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Color], textureData.shapesColor);
                        mat.SetFloat(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Zoom], textureData.zoom);
                        mat.SetVector(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Offset], textureData.offset);
                        mat.SetFloat(BunnyVisualsShaderProperties.TextureProperties[shaderTexturesCount][BunnyVisualsShaderProperty.Rotation], textureData.rotation);
                        
                        shaderTexturesCount++;
                    }
                }

                // Assigning the copy as the shared material gives this renderer its own configured
                // instance.
                sr.sharedMaterial = mat;
            }
            
            // Body Parts
            foreach (var bunnyBodyPart in EnumHelpers.GetValues<BunnyBodyPart>())
            {
                var bodyPartSR = bunnyVisualsReferencesHolder.BunnyBodyPartsListOfSpriteRenderers[bunnyBodyPart];
                var bodyData = bunnyData.bunnyBodyPartsListOfVisualsData[bunnyBodyPart];
                
                UpdateSpriteRenderer(bodyPartSR, bodyData, bodyData.Sprite);
            }

            // Pimples
            if (bunnyPimplesController != null)
            {
                foreach (var pimple in bunnyPimplesController.BodyPimples)
                {
                    var bodyData = bunnyData.bunnyBodyPartsListOfVisualsData[BunnyBodyPart.Body];
                
                    UpdateSpriteRenderer(pimple, bodyData, pimple.sprite);
                }

                foreach (var pimple in bunnyPimplesController.HeadPimples)
                {
                    var headData = bunnyData.bunnyBodyPartsListOfVisualsData[BunnyBodyPart.Head];
                
                    UpdateSpriteRenderer(pimple, headData, pimple.sprite);
                }
            }
        }
    }
}
