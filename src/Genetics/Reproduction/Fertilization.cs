/*
 * Creates a child Genome from two GameteGenome halves. Each of its eighteen genes is built from
 * the matching allele of both gametes and passed to Genome.Init. The gametes have the same shape
 * as those Gametogenesis.GenerateGamete produces.
 */
using Genetics.Architecture;
using Genetics.Diversity.BoolGene;
using Genetics.Diversity.ColorGene;
using Genetics.Diversity.EarsShapeGene;
using Genetics.Diversity.FaceShapeGene;
using Genetics.Diversity.HeadShapeGene;
using Genetics.Diversity.TextureGene;
using Genetics.Diversity.ValueGene;
using Genetics.Diversity.Vector2Gene;
using UnityEngine;

namespace Genetics.Reproduction
{
    /// <summary>
    /// Joins two gametes into a new genome: every gene gets the first gamete's allele on the left
    /// and the second's on the right.
    /// </summary>
    public static class Fertilization
    {
        public static Genome Fertilize(GameteGenome gamete1, GameteGenome gamete2)
        {
            // Genome is a ScriptableObject, so it is created with CreateInstance rather than a
            // constructor, and Init fills it afterwards.
            Genome genome = ScriptableObject.CreateInstance<Genome>();
            // Arguments are positional and must follow Init's parameter order. Six ValueGenes run
            // in a row (the two colour modifiers, zooms and rotations), so swapping two of them
            // would still compile but give one texture trait another's alleles.
            genome.Init(
                new ColorGene(gamete1.ColorAllele, gamete2.ColorAllele),
                new ValueGene(gamete1.ColorModifierAllele, gamete2.ColorModifierAllele),
                new BoolGene(gamete1.TextureIncrementAllele, gamete2.TextureIncrementAllele),
                new TextureGene(gamete1.Texture1Allele, gamete2.Texture1Allele),
                new TextureGene(gamete1.Texture2Allele, gamete2.Texture2Allele),
                new ColorGene(gamete1.Texture1ColorAllele, gamete2.Texture1ColorAllele),
                new ColorGene(gamete1.Texture2ColorAllele, gamete2.Texture2ColorAllele),
                new ValueGene(gamete1.Texture1ColorModifierAllele, gamete2.Texture1ColorModifierAllele),
                new ValueGene(gamete1.Texture2ColorModifierAllele, gamete2.Texture2ColorModifierAllele),
                new ValueGene(gamete1.Texture1ZoomAllele, gamete2.Texture1ZoomAllele),
                new ValueGene(gamete1.Texture2ZoomAllele, gamete2.Texture2ZoomAllele),
                new ValueGene(gamete1.Texture1RotationAllele, gamete2.Texture1RotationAllele),
                new ValueGene(gamete1.Texture2RotationAllele, gamete2.Texture2RotationAllele),
                new Vector2Gene(gamete1.Texture1OffsetAllele, gamete2.Texture1OffsetAllele),
                new Vector2Gene(gamete1.Texture2OffsetAllele, gamete2.Texture2OffsetAllele),
                new EarsShapeGene(gamete1.EarsShapeAllele, gamete2.EarsShapeAllele),
                new HeadShapeGene(gamete1.HeadShapeAllele, gamete2.HeadShapeAllele),
                new FaceShapeGene(gamete1.FaceShapeAllele, gamete2.FaceShapeAllele));
            // No step runs between Init and return, so each gene holds exactly the two alleles it
            // was built from.
            return genome;
        }
    }
}
