using Bunnies.Visuals.BodyParts.Reacts;
using Genetics.Diversity.FaceShapeGene;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Gives the faces pack of the expressed face shape allele.
    /// </summary>
    public static class FaceShapePhenotypeBuilder
    {
        public static BunnyFacesPack GetBunnyFacesPack(FaceShapeGeneExpressionData faceShapeGene)
        {
            return faceShapeGene.ExpressedAllele.BunnyFacesPack;
        }
    }
}
