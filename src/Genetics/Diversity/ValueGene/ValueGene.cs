using System;
using Genetics.Architecture;

namespace Genetics.Diversity.ValueGene
{
    /// <summary>
    /// A ValueGene and its two alleles; built from the left and right allele it pairs.
    /// </summary>
    [Serializable]
    public class ValueGene : Gene<ValueAllele, ValueAllelesPair, ValueGeneExpressionData>
    {
        public ValueGene(ValueAllele leftAllele, ValueAllele rightAllele) : base(new ValueAllelesPair(leftAllele, rightAllele)) { }

        /// <summary>
        /// Codominant: the expressed value is the mean of both alleles.
        /// </summary>
        public override ValueGeneExpressionData GetExpressionData()
        {
            return new ValueGeneExpressionData((allelesPair.LeftAllele.Value + allelesPair.RightAllele.Value) / 2f);
        }
    }

    /// <summary>
    /// What a ValueGene expresses, read by the phenotype builders.
    /// </summary>
    public class ValueGeneExpressionData : GeneExpressionData
    {
        public readonly float Value;

        public ValueGeneExpressionData(float value)
        {
            Value = value;
        }
    }
}
