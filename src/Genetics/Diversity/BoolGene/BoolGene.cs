using System;
using Genetics.Architecture;

namespace Genetics.Diversity.BoolGene
{
    /// <summary>
    /// A BoolGene and its two alleles; built from the left and right allele it pairs.
    /// </summary>
    [Serializable]
    public class BoolGene : Gene<BoolAllele, BoolAllelesPair, BoolGeneExpressionData>
    {
        public BoolGene(BoolAllele leftAllele, BoolAllele rightAllele) : base(new BoolAllelesPair(leftAllele, rightAllele)) { }

        /// <summary>
        /// Codominant: both flags show, so a builder can count them.
        /// </summary>
        public override BoolGeneExpressionData GetExpressionData()
        {
            return new BoolGeneExpressionData(allelesPair.LeftAllele.Value, allelesPair.RightAllele.Value);
        }
    }

    /// <summary>
    /// What a BoolGene expresses, read by the phenotype builders.
    /// </summary>
    public class BoolGeneExpressionData : GeneExpressionData
    {
        public readonly bool LeftValue;
        public readonly bool RightValue;

        public BoolGeneExpressionData(bool leftValue, bool rightValue)
        {
            LeftValue = leftValue;
            RightValue = rightValue;
        }
    }
}
