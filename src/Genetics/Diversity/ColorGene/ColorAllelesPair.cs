/*
 * Names a serializable pair of ColorAllele values; the constructor hands both alleles, left first,
 * to the AllelesPair base.
 */
using System;
using Genetics.Architecture;

namespace Genetics.Diversity.ColorGene
{
    [Serializable]
    public class ColorAllelesPair : AllelesPair<ColorAllele>
    {
        public ColorAllelesPair(ColorAllele leftAllele, ColorAllele rightAllele) : base(leftAllele, rightAllele) { }
    }
}
