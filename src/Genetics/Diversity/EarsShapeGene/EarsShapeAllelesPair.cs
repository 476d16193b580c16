/*
 * Names a serializable pair of EarsShapeAllele values; the constructor hands its left and right
 * shape alleles, in that order, to the AllelesPair base.
 */
using System;
using Genetics.Architecture;

namespace Genetics.Diversity.EarsShapeGene
{
    [Serializable]
    public class EarsShapeAllelesPair : AllelesPair<EarsShapeAllele>
    {
        public EarsShapeAllelesPair(EarsShapeAllele leftShapeAllele, EarsShapeAllele rightShapeAllele) : base(leftShapeAllele, rightShapeAllele) { }
    }
}
