using Genetics.Diversity.TextureGene;
using UnityEngine;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Gives the texture of the expressed texture allele.
    /// </summary>
    public static class TextureTypePhenotypeBuilder
    {
        public static Texture2D GetTexture(TextureGeneExpressionData textureGene)
        {
            return textureGene.ExpressedAllele.Texture;
        }
    }
}
