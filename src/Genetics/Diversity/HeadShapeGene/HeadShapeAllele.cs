using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.HeadShapeGene
{
    /// <summary>
    /// Allele of the head shape gene: its kind, which sets its dominance, and the look it gives.
    /// </summary>
    [CreateAssetMenu(fileName = "NewHeadShapeAllele", menuName = "Genetics/Alleles/HeadShapeAllele")]
    public class HeadShapeAllele : Allele
    {
        [SerializeField] private HeadShapeAlleleType type;
        [SerializeField] private Sprite sprite;

        public HeadShapeAlleleType Type => type;
        public Sprite Sprite => sprite;
    }
}
