/*
 * Names a serializable pair of FaceShapeAllele values; the constructor hands both alleles, left
 * first, to the generic AllelesPair base.
 */
using System;
using Genetics.Architecture;

namespace Genetics.Diversity.FaceShapeGene
{
    [Serializable]
    public class FaceShapeAllelesPair : AllelesPair<FaceShapeAllele>
    {
        public FaceShapeAllelesPair(FaceShapeAllele leftAllele, FaceShapeAllele rightAllele) : base(leftAllele, rightAllele) { }
    }
}
