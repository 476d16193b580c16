using Bunnies.Visuals.BodyParts.Reacts;
using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.FaceShapeGene
{
    /// <summary>
    /// Allele of the face shape gene: its kind, which sets its dominance, and the look it gives.
    /// </summary>
    [CreateAssetMenu(fileName = "NewFaceShapeAllele", menuName = "Genetics/Alleles/FaceShapeAllele")]
    public class FaceShapeAllele : Allele
    {
        [SerializeField] private FaceShapeAlleleType type;
        [SerializeField] private BunnyFacesPack bunnyFacesPack;

        public FaceShapeAlleleType Type => type;
        public BunnyFacesPack BunnyFacesPack => bunnyFacesPack;
    }
}
