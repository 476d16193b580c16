using System;
using UnityEngine;

namespace Genetics.Architecture
{
    /// <summary>
    /// The two alleles of a gene, one from each parent: left from the first gamete, right from
    /// the second.
    /// </summary>
    [Serializable]
    public class AllelesPair<T> where T : Allele
    {
        [SerializeField] private T leftAllele;
        [SerializeField] private T rightAllele;

        public T LeftAllele => leftAllele;
        public T RightAllele => rightAllele;

        public AllelesPair(T leftAllele, T rightAllele)
        {
            this.leftAllele = leftAllele;
            this.rightAllele = rightAllele;
        }
    }
}
