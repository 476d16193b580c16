/*
 * Three texture alleles, named A to C, with A as default.
 */
namespace Genetics.Diversity.TextureGene
{
    public enum TextureAlleleType
    {
        A,
        B,
        C
    }
}
