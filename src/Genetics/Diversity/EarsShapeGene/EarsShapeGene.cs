using System;
using Genetics.Architecture;

namespace Genetics.Diversity.EarsShapeGene
{
    /// <summary>
    /// A EarsShapeGene and its two alleles; built from the left and right allele it pairs.
    /// </summary>
    [Serializable]
    public class EarsShapeGene : Gene<EarsShapeAllele, EarsShapeAllelesPair, EarsShapeGeneExpressionData>
    {
        public EarsShapeGene(EarsShapeAllele leftAllele, EarsShapeAllele rightAllele) : base(new EarsShapeAllelesPair(leftAllele, rightAllele)) { }

        /// <summary>
        /// EarsShapeAlleleType lists a dominance series: the allele whose type comes first is
        /// expressed, the left one when both types are the same.
        /// </summary>
        public override EarsShapeGeneExpressionData GetExpressionData()
        {
            return new EarsShapeGeneExpressionData(allelesPair.RightAllele.Type < allelesPair.LeftAllele.Type ? allelesPair.RightAllele : allelesPair.LeftAllele);
        }
    }

    /// <summary>
    /// What a EarsShapeGene expresses, read by the phenotype builders.
    /// </summary>
    public class EarsShapeGeneExpressionData : GeneExpressionData
    {
        public readonly EarsShapeAllele ExpressedAllele;

        public EarsShapeGeneExpressionData(EarsShapeAllele expressedAllele)
        {
            ExpressedAllele = expressedAllele;
        }
    }
}
