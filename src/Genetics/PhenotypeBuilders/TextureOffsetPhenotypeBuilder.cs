using Genetics.Diversity.Vector2Gene;
using UnityEngine;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Gives a texture layer's offset from its offset gene.
    /// </summary>
    public static class TextureOffsetPhenotypeBuilder
    {
        public static Vector2 GetOffset(Vector2GeneExpressionData offsetGene)
        {
            return offsetGene.Value;
        }
    }
}
