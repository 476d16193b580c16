/*
 * Names a serializable pair of BoolAllele values; the constructor hands both alleles, left first,
 * to the AllelesPair base.
 */
using System;
using Genetics.Architecture;

namespace Genetics.Diversity.BoolGene
{
    [Serializable]
    public class BoolAllelesPair : AllelesPair<BoolAllele>
    {
        public BoolAllelesPair(BoolAllele leftAllele, BoolAllele rightAllele) : base(leftAllele, rightAllele) { }
    }
}
