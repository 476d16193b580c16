using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.Vector2Gene
{
    /// <summary>
    /// Allele carrying one 2D value, a texture offset.
    /// </summary>
    [CreateAssetMenu(fileName = "NewVector2Allele", menuName = "Genetics/Alleles/Vector2Allele")]
    public class Vector2Allele : Allele
    {
        [SerializeField] private Vector2 value;

        public Vector2 Value => value;
    }
}
