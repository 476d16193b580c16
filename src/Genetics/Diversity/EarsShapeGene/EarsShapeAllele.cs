using Bunnies.Visuals.BodyParts.Ears;
using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.EarsShapeGene
{
    /// <summary>
    /// Allele of the ears shape gene: its kind, which sets its dominance, and the look it gives.
    /// </summary>
    [CreateAssetMenu(fileName = "NewEarsShapeAllele", menuName = "Genetics/Alleles/EarsShapeAllele")]
    public class EarsShapeAllele : Allele
    {
        [SerializeField] private EarsShapeAlleleType type;
        [SerializeField] private BunnyEarsPack bunnyEarsPack;

        public EarsShapeAlleleType Type => type;
        public BunnyEarsPack BunnyEarsPack => bunnyEarsPack;
    }
}
