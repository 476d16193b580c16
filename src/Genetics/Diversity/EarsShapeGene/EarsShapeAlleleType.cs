/*
 * Four ear shape alleles: Lop, Long, Small and Fuzzy.
 */
namespace Genetics.Diversity.EarsShapeGene
{
    public enum EarsShapeAlleleType
    {
        Lop,
        Long,
        Small,
        Fuzzy
    }
}
