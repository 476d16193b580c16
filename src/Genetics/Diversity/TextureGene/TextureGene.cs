using System;
using Genetics.Architecture;

namespace Genetics.Diversity.TextureGene
{
    /// <summary>
    /// A TextureGene and its two alleles; built from the left and right allele it pairs.
    /// </summary>
    [Serializable]
    public class TextureGene : Gene<TextureAllele, TextureAllelesPair, TextureGeneExpressionData>
    {
        public TextureGene(TextureAllele leftAllele, TextureAllele rightAllele) : base(new TextureAllelesPair(leftAllele, rightAllele)) { }

        /// <summary>
        /// TextureAlleleType lists a dominance series: the allele whose type comes first is
        /// expressed, the left one when both types are the same.
        /// </summary>
        public override TextureGeneExpressionData GetExpressionData()
        {
            return new TextureGeneExpressionData(allelesPair.RightAllele.Type < allelesPair.LeftAllele.Type ? allelesPair.RightAllele : allelesPair.LeftAllele);
        }
    }

    /// <summary>
    /// What a TextureGene expresses, read by the phenotype builders.
    /// </summary>
    public class TextureGeneExpressionData : GeneExpressionData
    {
        public readonly TextureAllele ExpressedAllele;

        public TextureGeneExpressionData(TextureAllele expressedAllele)
        {
            ExpressedAllele = expressedAllele;
        }
    }
}
