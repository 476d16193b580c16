/*
 * Names a serializable pair of TextureAllele values; the constructor hands both alleles, left
 * first, to the generic AllelesPair base.
 */
using System;
using Genetics.Architecture;

namespace Genetics.Diversity.TextureGene
{
    [Serializable]
    public class TextureAllelesPair : AllelesPair<TextureAllele>
    {
        public TextureAllelesPair(TextureAllele leftAllele, TextureAllele rightAllele) : base(leftAllele, rightAllele) { }
    }
}
