/*
 * A ScriptableObject asset, creatable from the Genetics/Genome menu, that holds the full set of
 * genes. These are body colour and colour control, a texture-increment gene, two texture layers
 * with texture, colour, colour control, zoom, rotation and offset genes, and head, ears and face
 * shape. Genes can be set one at a time through the setters, all at once through the long Init, or
 * copied from another genome through Init(Genome). ExpressionData builds a fresh
 * GenomeExpressionData on each read by asking every gene for its expression data. Every gene field
 * must therefore be set before that property is read.
 */
using Genetics.Diversity.BoolGene;
using Genetics.Diversity.ColorGene;
using Genetics.Diversity.EarsShapeGene;
using Genetics.Diversity.HeadShapeGene;
using Genetics.Diversity.FaceShapeGene;
using Genetics.Diversity.TextureGene;
using Genetics.Diversity.ValueGene;
using Genetics.Diversity.Vector2Gene;
using UnityEngine;

namespace Genetics.Architecture
{
    /// <summary>
    /// Unity serializes the SerializeField gene fields with the asset, and the menu entry names a
    /// newly created asset NewGenome by default.
    /// </summary>
    [CreateAssetMenu(fileName = "NewGenome", menuName = "Genetics/Genome", order = 0)]
    public class Genome : ScriptableObject
    {
        /// <summary>
        /// The colour control and texture colour control genes are read into fields named
        /// ColorModifierAllele in GameteGenome; the names differ but refer to the same gene.
        /// </summary>
        [SerializeField] private ColorGene colorGene;
        [SerializeField] private ValueGene colorControlGene;

        [SerializeField] private BoolGene textureIncrementGene;
        /// <summary>
        /// Texture genes come in layer 1 and layer 2 pairs of the same type, so each layer 2 field
        /// mirrors the layer 1 field of the same kind.
        /// </summary>
        [SerializeField] private TextureGene texture1Gene;
        [SerializeField] private TextureGene texture2Gene;
        [SerializeField] private ColorGene texture1ColorGene;
        [SerializeField] private ColorGene texture2ColorGene;
        [SerializeField] private ValueGene texture1ColorControlGene;
        [SerializeField] private ValueGene texture2ColorControlGene;
        [SerializeField] private ValueGene texture1ZoomGene;
        [SerializeField] private ValueGene texture2ZoomGene;
        [SerializeField] private ValueGene texture1RotationGene;
        [SerializeField] private ValueGene texture2RotationGene;
        [SerializeField] private Vector2Gene texture1OffsetGene;
        [SerializeField] private Vector2Gene texture2OffsetGene;

        /// <summary>
        /// Shape fields are declared head, ears, face, while both Init overloads take ears, head,
        /// face. Assignments go by name, so the layout difference changes nothing, but positional
        /// callers of Init must pass ears before head.
        /// </summary>
        [SerializeField] private HeadShapeGene headShapeGene;
        [SerializeField] private EarsShapeGene earsShapeGene;
        [SerializeField] private FaceShapeGene faceShapeGene;
        /// <summary>
        /// Computed on every read, so each access creates a new GenomeExpressionData and calls
        /// GetExpressionData on all eighteen genes again. Keep the result if it is needed more than
        /// once.
        /// </summary>
        public GenomeExpressionData ExpressionData => new GenomeExpressionData(this);

        public ColorGene ColorGene => colorGene;
        /// <summary>
        /// Each setter replaces exactly one gene reference without any check. A null passed here is
        /// stored, and ExpressionData then throws when it dereferences that gene.
        /// </summary>
        public void SetColorGene(ColorGene colorGene)
        {
            this.colorGene = colorGene;
        }

        public ValueGene ColorControlGene => colorControlGene;
        public void SetColorControlGene(ValueGene colorControlGene)
        {
            this.colorControlGene = colorControlGene;
        }

        public BoolGene TextureIncrementGene => textureIncrementGene;
        public void SetTextureIncrementGene(BoolGene textureIncrementGene)
        {
            this.textureIncrementGene = textureIncrementGene;
        }

        public TextureGene Texture1Gene => texture1Gene;
        public void SetTexture1Gene(TextureGene texture1Gene)
        {
            this.texture1Gene = texture1Gene;
        }

        public TextureGene Texture2Gene => texture2Gene;
        public void SetTexture2Gene(TextureGene texture2Gene)
        {
            this.texture2Gene = texture2Gene;
        }

        public ColorGene Texture1ColorGene => texture1ColorGene;
        public void SetTexture1ColorGene(ColorGene texture1ColorGene)
        {
            this.texture1ColorGene = texture1ColorGene;
        }

        public ColorGene Texture2ColorGene => texture2ColorGene;
        public void SetTexture2ColorGene(ColorGene texture2ColorGene)
        {
            this.texture2ColorGene = texture2ColorGene;
        }

        public ValueGene Texture1ColorControlGene => texture1ColorControlGene;
        public void SetTexture1ColorControlGene(ValueGene texture1ColorControlGene)
        {
            this.texture1ColorControlGene = texture1ColorControlGene;
        }

        public ValueGene Texture2ColorControlGene => texture2ColorControlGene;
        public void SetTexture2ColorControlGene(ValueGene texture2ColorControlGene)
        {
            this.texture2ColorControlGene = texture2ColorControlGene;
        }

        public ValueGene Texture1ZoomGene => texture1ZoomGene;
        public void SetTexture1ZoomGene(ValueGene texture1ZoomGene)
        {
            this.texture1ZoomGene = texture1ZoomGene;
        }

        public ValueGene Texture2ZoomGene => texture2ZoomGene;
        public void SetTexture2ZoomGene(ValueGene texture2ZoomGene)
        {
            this.texture2ZoomGene = texture2ZoomGene;
        }

        public ValueGene Texture1RotationGene => texture1RotationGene;
        public void SetTexture1RotationGene(ValueGene texture1RotationGene)
        {
            this.texture1RotationGene = texture1RotationGene;
        }

        public ValueGene Texture2RotationGene => texture2RotationGene;
        public void SetTexture2RotationGene(ValueGene texture2RotationGene)
        {
            this.texture2RotationGene = texture2RotationGene;
        }

        public Vector2Gene Texture1OffsetGene => texture1OffsetGene;
        public void SetTexture1OffsetGene(Vector2Gene texture1OffsetGene)
        {
            this.texture1OffsetGene = texture1OffsetGene;
        }

        public Vector2Gene Texture2OffsetGene => texture2OffsetGene;
        public void SetTexture2OffsetGene(Vector2Gene texture2OffsetGene)
        {
            this.texture2OffsetGene = texture2OffsetGene;
        }

        public HeadShapeGene HeadShapeGene => headShapeGene;
        public void SetHeadShapeGene(HeadShapeGene headShapeGene)
        {
            this.headShapeGene = headShapeGene;
        }

        public EarsShapeGene EarsShapeGene => earsShapeGene;
        public void SetEarsShapeGene(EarsShapeGene earsShapeGene)
        {
            this.earsShapeGene = earsShapeGene;
        }

        public FaceShapeGene FaceShapeGene => faceShapeGene;
        public void SetFaceShapeGene(FaceShapeGene faceShapeGene)
        {
            this.faceShapeGene = faceShapeGene;
        }

        /// <summary>
        /// Assigns all eighteen genes in one call. The seven ValueGene and three ColorGene
        /// parameters sit close together, so swapping two of them compiles but wires the wrong
        /// gene, and named arguments avoid that.
        /// </summary>
        public void Init(
            ColorGene colorGene,
            ValueGene colorControlGene,
            BoolGene textureIncrementGene,
            TextureGene texture1Gene, TextureGene texture2Gene,
            ColorGene texture1ColorGene, ColorGene texture2ColorGene,
            ValueGene texture1ColorControlGene, ValueGene texture2ColorControlGene,
            ValueGene texture1ZoomGene, ValueGene texture2ZoomGene,
            ValueGene texture1RotationGene, ValueGene texture2RotationGene,
            Vector2Gene texture1OffsetGene, Vector2Gene texture2OffsetGene,
            EarsShapeGene earsShapeGene, HeadShapeGene headShapeGene, FaceShapeGene faceShapeGene)
        {
            this.colorGene = colorGene;
            this.colorControlGene = colorControlGene;
            
            this.textureIncrementGene = textureIncrementGene;
            this.texture1Gene = texture1Gene;
            this.texture2Gene = texture2Gene;
            this.texture1ColorGene = texture1ColorGene;
            this.texture2ColorGene = texture2ColorGene;
            this.texture1ColorControlGene = texture1ColorControlGene;
            this.texture2ColorControlGene = texture2ColorControlGene;
            this.texture1ZoomGene = texture1ZoomGene;
            this.texture2ZoomGene = texture2ZoomGene;
            this.texture1RotationGene = texture1RotationGene;
            this.texture2RotationGene = texture2RotationGene;
            this.texture1OffsetGene = texture1OffsetGene;
            this.texture2OffsetGene = texture2OffsetGene;
            
            this.earsShapeGene = earsShapeGene;
            this.headShapeGene = headShapeGene;
            this.faceShapeGene = faceShapeGene;
        }

        /// <summary>
        /// Reads each of the eighteen genes through genomeCopy's getters and stores the results
        /// field for field, leaving genomeCopy's own fields untouched. A null genomeCopy throws on
        /// the first read, before any field here is changed.
        /// </summary>
        public void Init(Genome genomeCopy)
        {
            colorGene = genomeCopy.ColorGene;
            colorControlGene = genomeCopy.ColorControlGene;

            textureIncrementGene = genomeCopy.TextureIncrementGene;
            texture1Gene = genomeCopy.Texture1Gene;
            texture2Gene = genomeCopy.Texture2Gene;
            texture1ColorGene = genomeCopy.Texture1ColorGene;
            texture2ColorGene = genomeCopy.Texture2ColorGene;
            texture1ColorControlGene = genomeCopy.Texture1ColorControlGene;
            texture2ColorControlGene = genomeCopy.Texture2ColorControlGene;
            texture1ZoomGene = genomeCopy.Texture1ZoomGene;
            texture2ZoomGene  = genomeCopy.Texture2ZoomGene;
            texture1RotationGene = genomeCopy.Texture1RotationGene;
            texture2RotationGene = genomeCopy.Texture2RotationGene;
            texture1OffsetGene = genomeCopy.Texture1OffsetGene;
            texture2OffsetGene = genomeCopy.Texture2OffsetGene;
            
            earsShapeGene = genomeCopy.EarsShapeGene;
            headShapeGene = genomeCopy.HeadShapeGene;
            faceShapeGene = genomeCopy.FaceShapeGene;
        }
    }
}
