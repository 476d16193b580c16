/*
 * Holds one language's font set as an asset: three TextMeshPro font assets and a material for
 * reward text. The indexer turns a Font value into the matching asset. FontUpdater reads that
 * asset from LocalizationManager's current collection or from a forced one. The companion
 * extension maps each FontsCollectionEnum value to a collection name string.
 */
using Managers;
using TMPro;
using UI.Menu;
using UnityEngine;

namespace UI.Fonts
{
    [CreateAssetMenu(menuName = "FontsCollection", fileName = "NewFontsCollection")]
    public class FontsCollection : ScriptableObject
    {
        #region Private fields

        [SerializeField]
        private TMP_FontAsset menuFontAsset;
        [SerializeField]
        private TMP_FontAsset paqueretteFontAsset;
        [SerializeField]
        private TMP_FontAsset ophelineFontAsset;
        [SerializeField]
        private Material rewardFontMaterial;

        #endregion Private fields

        #region Public properties

        public TMP_FontAsset MenuFontAsset => menuFontAsset;
        public TMP_FontAsset PaqueretteFontAsset => paqueretteFontAsset;
        public TMP_FontAsset OphelineFontAsset => ophelineFontAsset;
        public Material RewardFontMaterial => rewardFontMaterial;

        #endregion Public properties

        #region Indexer

        /// <summary>
        /// Lets callers write collection[font] instead of picking one of the properties by hand.
        /// </summary>
        public TMP_FontAsset this[Font font] => GetFontAsset(font);

        #endregion Indexer

        #region Private methods

        /// <summary>
        /// Each of the three listed values maps to its own field. Any other Font value falls back
        /// to the menu font, so an unlisted value still gets the menu asset.
        /// </summary>
        private TMP_FontAsset GetFontAsset(Font font)
        {
            switch(font)
            {
                case Font.Menu:
                    return menuFontAsset;
                case Font.Paquerette:
                    return paqueretteFontAsset;
                case Font.Opheline:
                    return ophelineFontAsset;
                default:
                    return menuFontAsset;
            }
        }

        #endregion Private methods
    }

    #region Extension methods

    /// <summary>
    /// Turns a FontsCollectionEnum value into a fixed name string, one per language.
    /// </summary>
    public static class FontsCollectionEnumMethods
    {
        #region Extension methods

        /// <summary>
        /// Each of the six listed values has its own name. Any other value returns the Latin name,
        /// so the result is never null.
        /// </summary>
        public static string GetFontsCollectionName(this FontsCollectionEnum fontsCollectionEnum)
        {
            switch(fontsCollectionEnum)
            {
                case FontsCollectionEnum.Latin:
                    return "LatinFontsCollection";
                case FontsCollectionEnum.Japanese:
                    return "JapaneseFontsCollection";
                case FontsCollectionEnum.Korean:
                    return "KoreanFontsCollection";
                case FontsCollectionEnum.SimplifiedChinese:
                    return "SimplifiedChineseFontsCollection";
                case FontsCollectionEnum.TraditionalChinese:
                    return "TraditionalChineseFontsCollection";
                case FontsCollectionEnum.Russian:
                    return "RussianFontsCollection";
                default:
                    return "LatinFontsCollection";
            }
        }

        #endregion Extension methods
    }

    #endregion Extension methods
}
