using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.ColorGene
{
    /// <summary>
    /// Allele carrying one colour, used for the coat and for the texture colours.
    /// </summary>
    [CreateAssetMenu(fileName = "NewColorAllele", menuName = "Genetics/Alleles/ColorAllele")]
    public class ColorAllele : Allele
    {
        [SerializeField] private Color color;

        public Color Color => color;
    }
}
