/*
 * Base for genes that hold a serialized pair of alleles. Subclasses turn the pair into expression
 * data, and GetRandomAllele returns one of the two alleles with even odds.
 */
using UnityEngine;

namespace Genetics.Architecture
{
    [System.Serializable]
    public abstract class Gene<TAllele, TAllelesPair, TGeneExpressionData> 
        where TAllele : Allele
        where TAllelesPair : AllelesPair<TAllele>
    {
        [SerializeField] protected TAllelesPair allelesPair;
        public abstract TGeneExpressionData GetExpressionData();
        public TAllelesPair AllelesPair => allelesPair;

        protected Gene(TAllelesPair allelesPair)
        {
            this.allelesPair = allelesPair;
        }

        public TAllele GetRandomAllele()
        {
            // Unity's int Random.Range excludes the upper bound, so it yields 0 or 1, and 1 picks
            // the right allele.
            return Random.Range(0, 2) > 0
                ? allelesPair.RightAllele
                : allelesPair.LeftAllele;
        }
    }

    public abstract class GeneExpressionData
    { }
}
