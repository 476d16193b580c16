using System;
using Genetics.Architecture;
using UnityEngine;

namespace Genetics.Diversity.Vector2Gene
{
    /// <summary>
    /// A Vector2Gene and its two alleles; built from the left and right allele it pairs.
    /// </summary>
    [Serializable]
    public class Vector2Gene : Gene<Vector2Allele, Vector2AllelesPair, Vector2GeneExpressionData>
    {
        public Vector2Gene(Vector2Allele leftAllele, Vector2Allele rightAllele) : base(new Vector2AllelesPair(leftAllele, rightAllele)) { }

        /// <summary>
        /// Codominant: the expressed value is the midpoint of both alleles.
        /// </summary>
        public override Vector2GeneExpressionData GetExpressionData()
        {
            return new Vector2GeneExpressionData((allelesPair.LeftAllele.Value + allelesPair.RightAllele.Value) / 2f);
        }
    }

    /// <summary>
    /// What a Vector2Gene expresses, read by the phenotype builders.
    /// </summary>
    public class Vector2GeneExpressionData : GeneExpressionData
    {
        public readonly Vector2 Value;

        public Vector2GeneExpressionData(Vector2 value)
        {
            Value = value;
        }
    }
}
