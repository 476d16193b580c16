/*
 * Builds random bunnies in two ways from the tables AssetsManager holds. GenerateRandomBunnyGenome
 * draws two alleles per gene and returns a new Genome asset, whose look comes later from gene
 * expression. GenerateRandomBunnyDataContent skips genes and picks the finished look directly.
 * Both only read shared asset tables and keep no state of their own, so those tables must be
 * loaded first.
 */
using System.Collections.Generic;
using Bunnies;
using Bunnies.Data;
using Bunnies.Visuals.BodyParts;
using Bunnies.Visuals.BodyParts.Ears;
using Genetics.Architecture;
using Genetics.Diversity.BoolGene;
using Genetics.Diversity.ColorGene;
using Genetics.Diversity.EarsShapeGene;
using Genetics.Diversity.FaceShapeGene;
using Genetics.Diversity.HeadShapeGene;
using Genetics.Diversity.TextureGene;
using Genetics.Diversity.ValueGene;
using Genetics.Diversity.Vector2Gene;
using Managers;
using UnityEngine;
using static Tools.DictionaryHelpers;

namespace Genetics
{
    /// <summary>
    /// Makes random bunnies from the loaded assets, either as a genome or directly as a look.
    /// </summary>
    public static class BunnyGenerator
    {
        #region PUBLIC METHODS

        /// <summary>
        /// A new genome whose every allele is drawn at random from the allele table of its gene.
        /// </summary>
        public static Genome GenerateRandomBunnyGenome()
        {
            // Every table read below must already be loaded, since GeneticAssetsList leaves each
            // one null until it is set.
            GeneticAssetsList alleles = AssetsManager.GeneticAssets;
            // The genome is a ScriptableObject, so it is made with CreateInstance rather than new,
            // and Init then fills it.
            Genome genome = ScriptableObject.CreateInstance<Genome>();
            // Init takes eighteen genes by position, and several slots share a type (seven
            // ValueGenes, three ColorGenes), so a swapped argument still compiles; keep this order
            // in step with Init. The two alleles of each gene are drawn independently, so the same
            // allele can land twice and give a homozygous pair.
            genome.Init(
                new ColorGene(GetRandomValue(alleles.ColorAlleles), GetRandomValue(alleles.ColorAlleles)),
                new ValueGene(GetRandomValue(alleles.ColorModifierAlleles), GetRandomValue(alleles.ColorModifierAlleles)),
                new BoolGene(GetRandomValue(alleles.TextureIncrementAlleles), GetRandomValue(alleles.TextureIncrementAlleles)),
                new TextureGene(GetRandomValue(alleles.TextureAlleles), GetRandomValue(alleles.TextureAlleles)),
                new TextureGene(GetRandomValue(alleles.TextureAlleles), GetRandomValue(alleles.TextureAlleles)),
                new ColorGene(GetRandomValue(alleles.ColorAlleles), GetRandomValue(alleles.ColorAlleles)),
                new ColorGene(GetRandomValue(alleles.ColorAlleles), GetRandomValue(alleles.ColorAlleles)),
                new ValueGene(GetRandomValue(alleles.ColorModifierAlleles), GetRandomValue(alleles.ColorModifierAlleles)),
                new ValueGene(GetRandomValue(alleles.ColorModifierAlleles), GetRandomValue(alleles.ColorModifierAlleles)),
                new ValueGene(GetRandomValue(alleles.TextureZoomAlleles), GetRandomValue(alleles.TextureZoomAlleles)),
                new ValueGene(GetRandomValue(alleles.TextureZoomAlleles), GetRandomValue(alleles.TextureZoomAlleles)),
                new ValueGene(GetRandomValue(alleles.TextureRotationAlleles), GetRandomValue(alleles.TextureRotationAlleles)),
                new ValueGene(GetRandomValue(alleles.TextureRotationAlleles), GetRandomValue(alleles.TextureRotationAlleles)),
                new Vector2Gene(GetRandomValue(alleles.TextureOffsetAlleles), GetRandomValue(alleles.TextureOffsetAlleles)),
                new Vector2Gene(GetRandomValue(alleles.TextureOffsetAlleles), GetRandomValue(alleles.TextureOffsetAlleles)),
                new EarsShapeGene(GetRandomValue(alleles.EarsShapeAlleles), GetRandomValue(alleles.EarsShapeAlleles)),
                new HeadShapeGene(GetRandomValue(alleles.HeadShapeAlleles), GetRandomValue(alleles.HeadShapeAlleles)),
                new FaceShapeGene(GetRandomValue(alleles.FaceShapeAlleles), GetRandomValue(alleles.FaceShapeAlleles)));
            return genome;
        }

        /// <summary>
        /// A look drawn straight from the asset tables, without genes: random packs, body parts
        /// and zero to two texture layers. Colours come from the colour palettes, or, for a
        /// horrible bunny, from anywhere in RGB.
        /// </summary>
        public static BunnyDataContent GenerateRandomBunnyDataContent(bool isHorrible)
        {
            // This local function runs each time a colour is needed, so the body and every texture
            // layer get their own draw. A horrible bunny takes each channel from Random.value in
            // 0..1, with alpha 1. Otherwise a random palette is picked, then a random colour from
            // it, so two calls may use different palettes.
            Color GetRandomColor() => isHorrible
                ? new Color(Random.value, Random.value, Random.value)
                : GetRandomListValue(GetRandomValue(AssetsManager.BunnyColorsPalettes).Colors);

            List<BunnyTextureData> textures = new List<BunnyTextureData>();
            // Random.Range with ints excludes the maximum, so this gives 0, 1 or 2 layers; the
            // counter only counts down.
            for (int i = Random.Range(0, 3); i > 0; i--)
            {
                // Each layer takes single allele values straight from the tables, so no two-allele
                // mean is taken as in a genome.
                textures.Add(new BunnyTextureData(
                    GetRandomValue(AssetsManager.BunnyTextures),
                    GetRandomColor(),
                    GetRandomValue(AssetsManager.GeneticAssets.TextureZoomAlleles).Value,
                    GetRandomValue(AssetsManager.GeneticAssets.TextureOffsetAlleles).Value,
                    GetRandomValue(AssetsManager.GeneticAssets.TextureRotationAlleles).Value));
            }

            // Kept in a variable because the same pack is passed on and also gives the left and
            // right ear sprites, so the ears match it.
            BunnyEarsPack earsPack = GetRandomValue(AssetsManager.BunnyEarsPacks);
            // The other parts come from the per-part tables in DetailedBunnyBodyParts; the ears
            // are taken from earsPack instead.
            BunnyBodyPartVisualsData GetRandomPart(BunnyBodyPart bodyPart) => new(GetRandomValue(AssetsManager.DetailedBunnyBodyParts[bodyPart]));

            return new BunnyDataContent(
                BunnyNameGenerator.GetRandomName(),
                GetRandomValue(AssetsManager.BunnyFacesPacks),
                earsPack,
                new BunnyVisualsData(GetRandomColor(), textures),
                new BunnyBodyPartsListOfVisualsData(
                    new(earsPack.BunnyEarsDataPair.Left.Sprite),
                    new(earsPack.BunnyEarsDataPair.Right.Sprite),
                    GetRandomPart(BunnyBodyPart.Head),
                    GetRandomPart(BunnyBodyPart.Body),
                    GetRandomPart(BunnyBodyPart.LeftFrontLeg),
                    GetRandomPart(BunnyBodyPart.RightFrontLeg),
                    GetRandomPart(BunnyBodyPart.BackLeg),
                    GetRandomPart(BunnyBodyPart.Tail)));
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// The index runs from 0 to Count - 1, e.g. Count 4 gives 0..3; an empty list makes
        /// Random.Range(0, 0) return 0, and the indexer then throws.
        /// </summary>
        private static T GetRandomListValue<T>(List<T> list) => list[Random.Range(0, list.Count)];

        #endregion
    }
}
