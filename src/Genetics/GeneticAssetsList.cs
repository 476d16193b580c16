/*
 * Holds the ten allele tables that BunnyGenerator reads. Each has a public getter and a private
 * setter reached only through its Set method, so the loader fills them one table at a time. The
 * class stores nothing else and does no checks, so whether a table is loaded, empty or null
 * depends wholly on what its setter was given.
 */
using System.Collections.ObjectModel;
using Genetics.Diversity.BoolGene;
using Genetics.Diversity.ColorGene;
using Genetics.Diversity.EarsShapeGene;
using Genetics.Diversity.FaceShapeGene;
using Genetics.Diversity.HeadShapeGene;
using Genetics.Diversity.TextureGene;
using Genetics.Diversity.ValueGene;
using Genetics.Diversity.Vector2Gene;

namespace Genetics
{
    /// <summary>
    /// The allele assets keyed by name, one table per Genetics/* label; each table stays null
    /// until AssetsManager has loaded its label. The texture colour genes draw from the colour
    /// tables.
    /// </summary>
    public class GeneticAssetsList
    {
        #region PROPERTIES

        /// <summary>
        /// Private setters keep writes inside the Set methods below; a ReadOnlyDictionary is a view
        /// over the dictionary it wraps, so later changes to that dictionary still show through
        /// here.
        /// </summary>
        public ReadOnlyDictionary<string, ColorAllele> ColorAlleles { get; private set; }
        /// <summary>
        /// This table, the zoom table and the rotation table all hold ValueAllele, so passing one
        /// to the wrong setter compiles without complaint.
        /// </summary>
        public ReadOnlyDictionary<string, ValueAllele> ColorModifierAlleles { get; private set; }
        public ReadOnlyDictionary<string, BoolAllele> TextureIncrementAlleles { get; private set; }
        public ReadOnlyDictionary<string, TextureAllele> TextureAlleles { get; private set; }
        public ReadOnlyDictionary<string, ValueAllele> TextureZoomAlleles { get; private set; }
        public ReadOnlyDictionary<string, ValueAllele> TextureRotationAlleles { get; private set; }
        public ReadOnlyDictionary<string, Vector2Allele> TextureOffsetAlleles { get; private set; }
        public ReadOnlyDictionary<string, EarsShapeAllele> EarsShapeAlleles { get; private set; }
        public ReadOnlyDictionary<string, HeadShapeAllele> HeadShapeAlleles { get; private set; }
        public ReadOnlyDictionary<string, FaceShapeAllele> FaceShapeAlleles { get; private set; }

        #endregion

        #region SETTERS

        /// <summary>
        /// Each setter replaces the whole table: a second call drops the first, nothing is merged,
        /// and null puts the table back to its unloaded state.
        /// </summary>
        public void SetColorAlleles(ReadOnlyDictionary<string, ColorAllele> colorAlleles)
        {
            ColorAlleles = colorAlleles;
        }

        public void SetColorModifierAlleles(ReadOnlyDictionary<string, ValueAllele> colorModifierAlleles)
        {
            ColorModifierAlleles = colorModifierAlleles;
        }

        public void SetTextureIncrementAlleles(ReadOnlyDictionary<string, BoolAllele> textureIncrementAlleles)
        {
            TextureIncrementAlleles = textureIncrementAlleles;
        }

        public void SetTextureAlleles(ReadOnlyDictionary<string, TextureAllele> textureAlleles)
        {
            TextureAlleles = textureAlleles;
        }

        public void SetTextureZoomAlleles(ReadOnlyDictionary<string, ValueAllele> textureZoomAlleles)
        {
            TextureZoomAlleles = textureZoomAlleles;
        }

        public void SetTextureRotationAlleles(ReadOnlyDictionary<string, ValueAllele> textureRotationAlleles)
        {
            TextureRotationAlleles = textureRotationAlleles;
        }

        public void SetTextureOffsetAlleles(ReadOnlyDictionary<string, Vector2Allele> textureOffsetAlleles)
        {
            TextureOffsetAlleles = textureOffsetAlleles;
        }

        public void SetEarsShapeAlleles(ReadOnlyDictionary<string, EarsShapeAllele> earsShapeAlleles)
        {
            EarsShapeAlleles = earsShapeAlleles;
        }

        public void SetHeadShapeAlleles(ReadOnlyDictionary<string, HeadShapeAllele> headShapeAlleles)
        {
            HeadShapeAlleles = headShapeAlleles;
        }

        /// <summary>
        /// BunnyGenerator reads this table for the face gene, so it must be set before a random
        /// genome is made.
        /// </summary>
        public void SetFaceShapeAlleles(ReadOnlyDictionary<string, FaceShapeAllele> faceShapeAlleles)
        {
            FaceShapeAlleles = faceShapeAlleles;
        }

        #endregion
    }
}
