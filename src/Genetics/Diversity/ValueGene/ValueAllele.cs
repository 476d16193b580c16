using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.ValueGene
{
    /// <summary>
    /// Allele carrying one number: a colour control, a texture zoom or a texture rotation.
    /// </summary>
    [CreateAssetMenu(fileName = "NewValueAllele", menuName = "Genetics/Alleles/ValueAllele")]
    public class ValueAllele : Allele
    {
        [SerializeField] private float value;

        public float Value => value;
    }
}
