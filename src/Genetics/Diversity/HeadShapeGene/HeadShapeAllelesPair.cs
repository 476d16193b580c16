/*
 * Names a serializable pair of HeadShapeAllele values; the constructor hands both alleles, left
 * first, to the generic AllelesPair base.
 */
using System;
using Genetics.Architecture;

namespace Genetics.Diversity.HeadShapeGene
{
    [Serializable]
    public class HeadShapeAllelesPair : AllelesPair<HeadShapeAllele>
    {
        public HeadShapeAllelesPair(HeadShapeAllele leftAllele, HeadShapeAllele rightAllele) : base(leftAllele, rightAllele) { }
    }
}
