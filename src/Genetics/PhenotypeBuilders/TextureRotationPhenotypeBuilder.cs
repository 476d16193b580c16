using Genetics.Diversity.ValueGene;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Gives a texture layer's rotation from its rotation gene.
    /// </summary>
    public static class TextureRotationPhenotypeBuilder
    {
        public static float GetRotation(ValueGeneExpressionData rotationGene)
        {
            return rotationGene.Value;
        }
    }
}
