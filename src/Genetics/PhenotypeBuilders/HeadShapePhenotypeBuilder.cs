using Genetics.Diversity.HeadShapeGene;
using UnityEngine;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Gives the head sprite of the expressed head shape allele.
    /// </summary>
    public static class HeadShapePhenotypeBuilder
    {
        public static Sprite GetSprite(HeadShapeGeneExpressionData headShapeGene)
        {
            return headShapeGene.ExpressedAllele.Sprite;
        }
    }
}
