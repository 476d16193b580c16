using Genetics.Diversity.ColorGene;
using Genetics.Diversity.ValueGene;
using UnityEngine;

namespace Genetics.PhenotypeBuilders
{
    /// <summary>
    /// Turns a colour gene and its colour control gene into a colour: the control value scales
    /// the brightness (1 keeps the colour, 0 gives black), alpha is kept.
    /// </summary>
    public static class ColorPhenotypeBuilder
    {
        public static Color GetColor(ColorGeneExpressionData colorGene, ValueGeneExpressionData colorModifierGene)
        {
            Color color = colorGene.Color;
            float modifier = colorModifierGene.Value;
            return new Color(color.r * modifier, color.g * modifier, color.b * modifier, color.a);
        }
    }
}
