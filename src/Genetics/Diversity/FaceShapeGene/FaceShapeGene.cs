using System;
using Genetics.Architecture;

namespace Genetics.Diversity.FaceShapeGene
{
    /// <summary>
    /// A FaceShapeGene and its two alleles; built from the left and right allele it pairs.
    /// </summary>
    [Serializable]
    public class FaceShapeGene : Gene<FaceShapeAllele, FaceShapeAllelesPair, FaceShapeGeneExpressionData>
    {
        public FaceShapeGene(FaceShapeAllele leftAllele, FaceShapeAllele rightAllele) : base(new FaceShapeAllelesPair(leftAllele, rightAllele)) { }

        /// <summary>
        /// FaceShapeAlleleType lists a dominance series: the allele whose type comes first is
        /// expressed, the left one when both types are the same.
        /// </summary>
        public override FaceShapeGeneExpressionData GetExpressionData()
        {
            return new FaceShapeGeneExpressionData(allelesPair.RightAllele.Type < allelesPair.LeftAllele.Type ? allelesPair.RightAllele : allelesPair.LeftAllele);
        }
    }

    /// <summary>
    /// What a FaceShapeGene expresses, read by the phenotype builders.
    /// </summary>
    public class FaceShapeGeneExpressionData : GeneExpressionData
    {
        public readonly FaceShapeAllele ExpressedAllele;

        public FaceShapeGeneExpressionData(FaceShapeAllele expressedAllele)
        {
            ExpressedAllele = expressedAllele;
        }
    }
}
