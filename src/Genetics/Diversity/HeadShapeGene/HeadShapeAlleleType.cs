/*
 * Five head shape alleles, named A to E, with A as default.
 */
namespace Genetics.Diversity.HeadShapeGene
{
    public enum HeadShapeAlleleType
    {
        A,
        B,
        C,
        D,
        E
    }
}
