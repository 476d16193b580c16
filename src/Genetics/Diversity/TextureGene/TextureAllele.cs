using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.TextureGene
{
    /// <summary>
    /// Allele of the texture gene: its kind, which sets its dominance, and the look it gives.
    /// </summary>
    [CreateAssetMenu(fileName = "NewTextureAllele", menuName = "Genetics/Alleles/TextureAllele")]
    public class TextureAllele : Allele
    {
        [SerializeField] private TextureAlleleType type;
        [SerializeField] private Texture2D texture;

        public TextureAlleleType Type => type;
        public Texture2D Texture => texture;
    }
}
