using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.BoolGene
{
    /// <summary>
    /// Allele carrying one flag, such as whether it adds a texture layer.
    /// </summary>
    [CreateAssetMenu(fileName = "NewBoolAllele", menuName = "Genetics/Alleles/BoolAllele")]
    public class BoolAllele : Allele
    {
        [SerializeField] private bool value;

        public bool Value => value;
    }
}
