using System;
using Genetics.Architecture;

namespace Genetics.Diversity.HeadShapeGene
{
    /// <summary>
    /// A HeadShapeGene and its two alleles; built from the left and right allele it pairs.
    /// </summary>
    [Serializable]
    public class HeadShapeGene : Gene<HeadShapeAllele, HeadShapeAllelesPair, HeadShapeGeneExpressionData>
    {
        public HeadShapeGene(HeadShapeAllele leftAllele, HeadShapeAllele rightAllele) : base(new HeadShapeAllelesPair(leftAllele, rightAllele)) { }

        /// <summary>
        /// HeadShapeAlleleType lists a dominance series: the allele whose type comes first is
        /// expressed, the left one when both types are the same.
        /// </summary>
        public override HeadShapeGeneExpressionData GetExpressionData()
        {
            return new HeadShapeGeneExpressionData(allelesPair.RightAllele.Type < allelesPair.LeftAllele.Type ? allelesPair.RightAllele : allelesPair.LeftAllele);
        }
    }

    /// <summary>
    /// What a HeadShapeGene expresses, read by the phenotype builders.
    /// </summary>
    public class HeadShapeGeneExpressionData : GeneExpressionData
    {
        public readonly HeadShapeAllele ExpressedAllele;

        public HeadShapeGeneExpressionData(HeadShapeAllele expressedAllele)
        {
            ExpressedAllele = expressedAllele;
        }
    }
}
