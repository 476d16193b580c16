/*
 * Bundles one allele for each trait a Genome carries: body colour and its modifier, and a
 * texture-increment flag. It also holds two texture layers, each with texture, colour, colour
 * modifier, zoom, rotation and offset alleles, plus ears, head and face shape. Every property is
 * get-only and is assigned only in the constructor, so the allele references cannot be replaced
 * once an instance exists.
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
    /// <summary>
    /// Layer 1 and layer 2 properties share types pairwise, so code that handles one layer can
    /// handle the other by swapping the 1 and 2 properties.
    /// </summary>
    public class GameteGenome
    {
        public ColorAllele ColorAllele { get; }
        public ValueAllele ColorModifierAllele { get; }
        public BoolAllele TextureIncrementAllele { get; }
        public TextureAllele Texture1Allele { get; }
        public TextureAllele Texture2Allele { get; }
        public ColorAllele Texture1ColorAllele { get; }
        public ColorAllele Texture2ColorAllele { get; }
        public ValueAllele Texture1ColorModifierAllele { get; }
        public ValueAllele Texture2ColorModifierAllele { get; }
        public ValueAllele Texture1ZoomAllele { get; }
        public ValueAllele Texture2ZoomAllele { get; }
        public ValueAllele Texture1RotationAllele { get; }
        public ValueAllele Texture2RotationAllele { get; }
        public Vector2Allele Texture1OffsetAllele { get; }
        public Vector2Allele Texture2OffsetAllele { get; }
        public EarsShapeAllele EarsShapeAllele { get; }
        public HeadShapeAllele HeadShapeAllele { get; }
        public FaceShapeAllele FaceShapeAllele { get; }

        /// <summary>
        /// Takes its arguments in property declaration order. Ears, head and face have distinct
        /// types, so mixing them up fails to compile. Same-typed neighbours, such as the seven
        /// ValueAllele parameters, can be swapped without any error, and named arguments guard
        /// against that.
        /// </summary>
        public GameteGenome(ColorAllele colorAllele,
            ValueAllele colorModifierAllele,
            BoolAllele textureIncrementAllele,
            TextureAllele texture1Allele,
            TextureAllele texture2Allele,
            ColorAllele texture1ColorAllele,
            ColorAllele texture2ColorAllele,
            ValueAllele texture1ColorModifierAllele,
            ValueAllele texture2ColorModifierAllele,
            ValueAllele texture1ZoomAllele,
            ValueAllele texture2ZoomAllele,
            ValueAllele texture1RotationAllele,
            ValueAllele texture2RotationAllele,
            Vector2Allele texture1OffsetAllele,
            Vector2Allele texture2OffsetAllele,
            EarsShapeAllele earsShapeAllele,
            HeadShapeAllele headShapeAllele,
            FaceShapeAllele faceShapeAllele)
        {
            // No argument is checked, so a null allele is stored as given and only shows up where
            // that property is later read.
            ColorAllele = colorAllele;
            ColorModifierAllele = colorModifierAllele;
            TextureIncrementAllele = textureIncrementAllele;
            Texture1Allele = texture1Allele;
            Texture2Allele = texture2Allele;
            Texture1ColorAllele = texture1ColorAllele;
            Texture2ColorAllele = texture2ColorAllele;
            Texture1ColorModifierAllele = texture1ColorModifierAllele;
            Texture2ColorModifierAllele = texture2ColorModifierAllele;
            Texture1ZoomAllele = texture1ZoomAllele;
            Texture2ZoomAllele = texture2ZoomAllele;
            Texture1RotationAllele = texture1RotationAllele;
            Texture2RotationAllele = texture2RotationAllele;
            Texture1OffsetAllele = texture1OffsetAllele;
            Texture2OffsetAllele = texture2OffsetAllele;
            EarsShapeAllele = earsShapeAllele;
            HeadShapeAllele = headShapeAllele;
            FaceShapeAllele = faceShapeAllele;
        }
    }
}
