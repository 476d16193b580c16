using Bunnies.Visuals.BodyParts.Ears;
using Genetics.Diversity.EarsShapeGene;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Gives the ears pack of the expressed ears shape allele.
    /// </summary>
    public static class EarsShapePhenotypeBuilder
    {
        public static BunnyEarsPack GetBunnyEarsPack(EarsShapeGeneExpressionData earsShapeGene)
        {
            return earsShapeGene.ExpressedAllele.BunnyEarsPack;
        }
    }
}
