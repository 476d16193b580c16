/*
 * Holds one font collection per supported script and lets callers read or replace each one by
 * FontsCollectionEnum through an indexer. Reads and writes go through matching switches, and
 * because the property setters are private, the indexer is the only way to assign a collection
 * from outside. A new enum member needs a case in both switches to get its own slot.
 */
namespace UI.Fonts {
    public class FontsCollectionList {
        /// <summary>
        /// Each slot is null until assigned through the indexer.
        /// </summary>
        public FontsCollection LatinFontsCollection { get; private set; }
        public FontsCollection RussianFontsCollection { get; private set; }
        public FontsCollection KoreanFontsCollection { get; private set; }
        public FontsCollection JapaneseFontsCollection { get; private set; }
        public FontsCollection SimplifiedChineseFontsCollection { get; private set; }
        public FontsCollection TraditionalChineseFontsCollection { get; private set; }

        /// <summary>
        /// Example: list[FontsCollectionEnum.Korean] = c stores c in KoreanFontsCollection, and
        /// list[FontsCollectionEnum.Korean] then returns c.
        /// </summary>
        public FontsCollection this[FontsCollectionEnum fontsCollectionEnum] {
            get { return GetFontsCollection(fontsCollectionEnum); }
            set { SetFontsCollection(fontsCollectionEnum, value); }
        }

        private FontsCollection GetFontsCollection(FontsCollectionEnum fontsCollectionEnum)
        {
            switch (fontsCollectionEnum)
            {
                case FontsCollectionEnum.Latin:
                    return LatinFontsCollection;
                case FontsCollectionEnum.Russian:
                    return RussianFontsCollection;
                case FontsCollectionEnum.Korean:
                    return KoreanFontsCollection;
                case FontsCollectionEnum.Japanese:
                    return JapaneseFontsCollection;
                case FontsCollectionEnum.SimplifiedChinese:
                    return SimplifiedChineseFontsCollection;
                case FontsCollectionEnum.TraditionalChinese:
                    return TraditionalChineseFontsCollection;
                // An unlisted value, such as a cast integer outside the named members, reads the
                // Latin collection.
                default:
                    return LatinFontsCollection;
            }
        }

        private void SetFontsCollection(FontsCollectionEnum fontsCollectionEnum, FontsCollection fontsCollection)
        {
            switch (fontsCollectionEnum)
            {
                case FontsCollectionEnum.Latin:
                    LatinFontsCollection = fontsCollection;
                    break;
                case FontsCollectionEnum.Russian:
                    RussianFontsCollection = fontsCollection;
                    break;
                case FontsCollectionEnum.Korean:
                    KoreanFontsCollection = fontsCollection;
                    break;
                case FontsCollectionEnum.Japanese:
                    JapaneseFontsCollection = fontsCollection;
                    break;
                case FontsCollectionEnum.SimplifiedChinese:
                    SimplifiedChineseFontsCollection = fontsCollection;
                    break;
                case FontsCollectionEnum.TraditionalChinese:
                    TraditionalChineseFontsCollection = fontsCollection;
                    break;
                // Writes with an unlisted value overwrite the Latin collection, matching the read
                // fallback, so a set followed by a get with the same value returns what was
                // stored.
                default:
                    LatinFontsCollection = fontsCollection;
                    break;
            }
        }
    }
}
