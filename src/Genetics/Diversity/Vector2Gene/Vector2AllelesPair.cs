/*
 * Names a serializable pair of Vector2Allele values; the constructor adds nothing of its own and
 * hands both alleles, left first, to the AllelesPair base.
 */
using System;
using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.Vector2Gene
{
    [Serializable]
    public class Vector2AllelesPair : AllelesPair<Vector2Allele>
    {
        public Vector2AllelesPair(Vector2Allele leftAllele, Vector2Allele rightAllele) : base(leftAllele,
            rightAllele) { }
    }
}
