/*
 * Builds one parent's gamete by drawing one allele from each of the genome's eighteen genes.
 * Fertilization later pairs it with another parent's gamete.
 */
using Genetics.Architecture;

namespace Genetics.Reproduction
{
    /// <summary>
    /// Makes a parent's gamete: one allele per gene, each picked at random apart from the others.
    /// </summary>
    public static class Gametogenesis
    {
        public static GameteGenome GenerateGamete(Genome genome)
        {
            // Alleles are passed by position in the order Fertilization reads them back by name. A
            // new gene must therefore be added here, to the GameteGenome constructor and to
            // Genome.Init in matching places.
            return new GameteGenome(
                genome.ColorGene.GetRandomAllele(),
                genome.ColorControlGene.GetRandomAllele(),
                genome.TextureIncrementGene.GetRandomAllele(),
                genome.Texture1Gene.GetRandomAllele(), genome.Texture2Gene.GetRandomAllele(),
                genome.Texture1ColorGene.GetRandomAllele(), genome.Texture2ColorGene.GetRandomAllele(),
                genome.Texture1ColorControlGene.GetRandomAllele(), genome.Texture2ColorControlGene.GetRandomAllele(),
                genome.Texture1ZoomGene.GetRandomAllele(), genome.Texture2ZoomGene.GetRandomAllele(),
                genome.Texture1RotationGene.GetRandomAllele(), genome.Texture2RotationGene.GetRandomAllele(),
                genome.Texture1OffsetGene.GetRandomAllele(), genome.Texture2OffsetGene.GetRandomAllele(),
                genome.EarsShapeGene.GetRandomAllele(),
                genome.HeadShapeGene.GetRandomAllele(),
                genome.FaceShapeGene.GetRandomAllele());
        }
    }
}
