/*
 * Turns a bunny's genome into its appearance when the bunny's OnBirth event fires. ExpressGenes
 * reads the genome's expression data and runs each gene through its phenotype builder to get body
 * color, zero to two textures, and face, ear and head shapes. It packs these, along with body, leg
 * and tail sprites from AssetsManager, into a BunnyDataContent and passes that to UpdateVisuals.
 * SetGenome must be called before birth, since ExpressGenes dereferences Genome directly.
 */
using Bunnies.Data;
using Bunnies.Visuals.BodyParts;
using Bunnies.Visuals.BodyParts.Ears;
using Bunnies.Visuals.BodyParts.Reacts;
using Genetics.Architecture;
using Genetics.Diversity.ColorGene;
using Genetics.Diversity.TextureGene;
using Genetics.Diversity.ValueGene;
using Genetics.Diversity.Vector2Gene;
using Genetics.PhenotypeBuilders;
using Managers;
using Newtonsoft.Json;
using System.Collections.Generic;
using Tools;
using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyGeneticsController : BunnySubController
    {
        #region Values

        /// <summary>
        /// Set only through SetGenome.
        /// </summary>
        public Genome Genome { get; private set; }

        #endregion

        #region Constructors

        public BunnyGeneticsController(BunnyController bunnyController) : base(bunnyController) { }

        #endregion

        #region SubControllers

        public override void InitSubscribers()
        {
            bunnyController.OnBirth += ExpressGenes;
        }

        #endregion

        #region Setters

        public void SetGenome(Genome genome)
        {
            Genome = genome;
        }

        #endregion

        #region Genetics handling

        public void ExpressGenes()
        {
            GenomeExpressionData bunnyGenomeExpressionData = Genome.ExpressionData;

            // These are local functions, so each texture is built only when the chosen count needs
            // it.
            BunnyTextureData BuildFirstTexture() => BuildTexture(bunnyGenomeExpressionData.Texture1, bunnyGenomeExpressionData.Texture1Color, bunnyGenomeExpressionData.Texture1ColorControl, bunnyGenomeExpressionData.Texture1Zoom, bunnyGenomeExpressionData.Texture1Offset, bunnyGenomeExpressionData.Texture1Rotation);

            BunnyTextureData BuildSecondTexture() => BuildTexture(bunnyGenomeExpressionData.Texture2, bunnyGenomeExpressionData.Texture2Color, bunnyGenomeExpressionData.Texture2ColorControl, bunnyGenomeExpressionData.Texture2Zoom, bunnyGenomeExpressionData.Texture2Offset, bunnyGenomeExpressionData.Texture2Rotation);

            Color color = ColorPhenotypeBuilder.GetColor(bunnyGenomeExpressionData.Color, bunnyGenomeExpressionData.ColorControl);

            // A count of 1 builds the first texture, 2 builds both, and any other value leaves the
            // bunny with no textures.
            List<BunnyTextureData> textures = TextureIncrementPhenotypeBuilder.GetNumberOfTextures(bunnyGenomeExpressionData) switch
            {
                1 => new()
                {
                    BuildFirstTexture()
                },

                2 => new()
                {
                    BuildFirstTexture(),
                    BuildSecondTexture()
                },

                _ => new()
            };

            // Face, ears and head come from genes. The ears pack also supplies the left and right
            // ear sprites used below.
            BunnyFacesPack facesPack = FaceShapePhenotypeBuilder.GetBunnyFacesPack(bunnyGenomeExpressionData.FaceShape);
            BunnyEarsPack earsPack = EarsShapePhenotypeBuilder.GetBunnyEarsPack(bunnyGenomeExpressionData.EarsShape);
            Sprite headSprite = HeadShapePhenotypeBuilder.GetSprite(bunnyGenomeExpressionData.HeadShape);

            // Body, front legs, back leg and tail sprites are taken from
            // AssetsManager.DetailedBunnyBodyParts through DictionaryHelpers.GetRandomValue, not
            // from the genome.
            BunnyDataContent bunnyDataContent = new(
                "test",
                facesPack,
                earsPack,
                new(color, textures),
                new(
                    new(earsPack.BunnyEarsDataPair.Left.Sprite),
                    new(earsPack.BunnyEarsDataPair.Right.Sprite),

                    new(headSprite),

                    new(DictionaryHelpers.GetRandomValue(AssetsManager.DetailedBunnyBodyParts[BunnyBodyPart.Body])),

                    new(DictionaryHelpers.GetRandomValue(AssetsManager.DetailedBunnyBodyParts[BunnyBodyPart.LeftFrontLeg])),
                    new(DictionaryHelpers.GetRandomValue(AssetsManager.DetailedBunnyBodyParts[BunnyBodyPart.RightFrontLeg])),

                    new(DictionaryHelpers.GetRandomValue(AssetsManager.DetailedBunnyBodyParts[BunnyBodyPart.BackLeg])),

                    new(DictionaryHelpers.GetRandomValue(AssetsManager.DetailedBunnyBodyParts[BunnyBodyPart.Tail]))
                    )
                );

            // ExpressGenes is public, so calling it again rebuilds the data from the same genome
            // and reapplies it.
            bunnyController.UpdateVisuals(bunnyDataContent);
        }


        // Functions

        static BunnyTextureData BuildTexture(TextureGeneExpressionData textureGene, ColorGeneExpressionData colorGene, ValueGeneExpressionData colorModifierGene, ValueGeneExpressionData zoomGene, Vector2GeneExpressionData offsetGene, ValueGeneExpressionData rotationGene)
        {
            // Each of the five gene values goes through its own builder: texture type, color
            // tinted by its control gene, zoom, offset and rotation.
            return new(
                TextureTypePhenotypeBuilder.GetTexture(textureGene),
                ColorPhenotypeBuilder.GetColor(colorGene, colorModifierGene),
                TextureZoomPhenotypeBuilder.GetZoom(zoomGene),
                TextureOffsetPhenotypeBuilder.GetOffset(offsetGene),
                TextureRotationPhenotypeBuilder.GetRotation(rotationGene)
                );
        }

        #endregion

        #region Destruction

        /// <summary>
        /// The null check covers a controller already destroyed.
        /// </summary>
        protected override void OnBunnyDestruction()
        {
            if (bunnyController != null)
            {
                bunnyController.OnBirth -= ExpressGenes;
            }
        }

        #endregion
    }
}
