using Genetics.Diversity.ValueGene;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Gives a texture layer's zoom from its zoom gene.
    /// </summary>
    public static class TextureZoomPhenotypeBuilder
    {
        public static float GetZoom(ValueGeneExpressionData zoomGene)
        {
            return zoomGene.Value;
        }
    }
}
