/*
 * Three face shape alleles, named A to C, with A as default.
 */
namespace Genetics.Diversity.FaceShapeGene
{
    public enum FaceShapeAlleleType
    {
        A,
        B,
        C
    }
}
