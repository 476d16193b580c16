using System;
using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.ColorGene
{
    /// <summary>
    /// A ColorGene and its two alleles; built from the left and right allele it pairs.
    /// </summary>
    [Serializable]
    public class ColorGene : Gene<ColorAllele, ColorAllelesPair, ColorGeneExpressionData>
    {
        public ColorGene(ColorAllele leftAllele, ColorAllele rightAllele) : base(new ColorAllelesPair(leftAllele, rightAllele)) { }

        /// <summary>
        /// Codominant: both colours show, mixed half and half.
        /// </summary>
        public override ColorGeneExpressionData GetExpressionData()
        {
            return new ColorGeneExpressionData(Color.Lerp(allelesPair.LeftAllele.Color, allelesPair.RightAllele.Color, 0.5f));
        }
    }

    /// <summary>
    /// What a ColorGene expresses, read by the phenotype builders.
    /// </summary>
    public class ColorGeneExpressionData : GeneExpressionData
    {
        public readonly Color Color;

        public ColorGeneExpressionData(Color color)
        {
            Color = color;
        }
    }
}
