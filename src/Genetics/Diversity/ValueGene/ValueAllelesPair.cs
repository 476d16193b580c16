/*
 * Names a serializable pair of ValueAllele values; the constructor hands both alleles, left first,
 * to the AllelesPair base.
 */
using System;
using Genetics.Architecture;

namespace Genetics.Diversity.ValueGene
{
    [Serializable]
    public class ValueAllelesPair : AllelesPair<ValueAllele>
    {
        public ValueAllelesPair(ValueAllele leftAllele, ValueAllele rightAllele) : base(leftAllele, rightAllele) { }
    }
}
