/*
 * Takes a snapshot of a genome's expressed traits. The constructor asks each of the eighteen genes
 * of the given Genome for its expression data once and keeps the results in readonly fields, named
 * after the genes without the Gene suffix. Genome.ExpressionData builds a new instance on every
 * read. Because the fields cannot be reassigned, replacing a gene on the Genome afterwards does
 * not show up in an existing instance, so a new one must be built.
 */
using Genetics.Diversity.BoolGene;
using Genetics.Diversity.ColorGene;
using Genetics.Diversity.EarsShapeGene;
using Genetics.Diversity.HeadShapeGene;
using Genetics.Diversity.FaceShapeGene;
using Genetics.Diversity.TextureGene;
using Genetics.Diversity.ValueGene;
using Genetics.Diversity.Vector2Gene;

namespace Genetics.Architecture
{
	public class GenomeExpressionData
    {
        public readonly ColorGeneExpressionData Color;
        public readonly ValueGeneExpressionData ColorControl;
        
        public readonly BoolGeneExpressionData TextureIncrement;
        public readonly TextureGeneExpressionData Texture1;
        public readonly TextureGeneExpressionData Texture2;
        public readonly ColorGeneExpressionData Texture1Color;
        public readonly ColorGeneExpressionData Texture2Color;
        public readonly ValueGeneExpressionData Texture1ColorControl;
        public readonly ValueGeneExpressionData Texture2ColorControl;
        public readonly ValueGeneExpressionData Texture1Zoom;
        public readonly ValueGeneExpressionData Texture2Zoom;
        public readonly ValueGeneExpressionData Texture1Rotation;
        public readonly ValueGeneExpressionData Texture2Rotation;
        public readonly Vector2GeneExpressionData Texture1Offset;
        public readonly Vector2GeneExpressionData Texture2Offset;
        
        public readonly EarsShapeGeneExpressionData EarsShape;
        public readonly HeadShapeGeneExpressionData HeadShape;
        public readonly FaceShapeGeneExpressionData FaceShape;

        /// <summary>
        /// Each gene getter is dereferenced directly, so every gene on genome must be non-null. The
        /// first null gene throws a NullReferenceException and no instance is produced, and a null
        /// genome throws the same way on its first read.
        /// </summary>
        public GenomeExpressionData(Genome genome)
        {
            Color = genome.ColorGene.GetExpressionData();
            ColorControl = genome.ColorControlGene.GetExpressionData();
            
            TextureIncrement = genome.TextureIncrementGene.GetExpressionData();
            Texture1 = genome.Texture1Gene.GetExpressionData();
            Texture2 = genome.Texture2Gene.GetExpressionData();
            Texture1Color = genome.Texture1ColorGene.GetExpressionData();
            Texture2Color = genome.Texture2ColorGene.GetExpressionData();
            Texture1ColorControl = genome.Texture1ColorControlGene.GetExpressionData();
            Texture2ColorControl = genome.Texture2ColorControlGene.GetExpressionData();
            Texture1Zoom = genome.Texture1ZoomGene.GetExpressionData();
            Texture2Zoom = genome.Texture2ZoomGene.GetExpressionData();
            Texture1Rotation = genome.Texture1RotationGene.GetExpressionData();
            Texture2Rotation = genome.Texture2RotationGene.GetExpressionData();
            Texture1Offset = genome.Texture1OffsetGene.GetExpressionData();
            Texture2Offset = genome.Texture2OffsetGene.GetExpressionData();

            // Shapes are read ears, head, face, matching this class's field order; Genome declares
            // its fields head, ears, face, but that affects layout only.
            EarsShape = genome.EarsShapeGene.GetExpressionData();
            HeadShape = genome.HeadShapeGene.GetExpressionData();
            FaceShape = genome.FaceShapeGene.GetExpressionData();
        }
    }

}
