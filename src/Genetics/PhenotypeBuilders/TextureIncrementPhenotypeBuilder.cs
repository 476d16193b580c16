using Genetics.Architecture;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Counts the texture layers: each true texture increment allele adds one, so 0 to 2.
    /// </summary>
    public static class TextureIncrementPhenotypeBuilder
    {
        public static int GetNumberOfTextures(GenomeExpressionData genomeExpressionData)
        {
            return (genomeExpressionData.TextureIncrement.LeftValue ? 1 : 0) + (genomeExpressionData.TextureIncrement.RightValue ? 1 : 0);
        }
    }
}
