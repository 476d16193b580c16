/*
 * Maps the Character enum to per-character data. The extension methods return a character's key in
 * the dialogue variables dictionary and its font key. CharactersList holds one value per character
 * behind an indexer. Only Paquerette and Opheline get their own case. Any other value falls back
 * to Paquerette's key, the Menu font, or a default slot value, depending on the method.
 */
using UI.Fonts;

namespace Dialogues.Characters
{
    internal static class CharacterMethods
    {
        private const string PaqueretteDialogueVariablesDictionaryKey = "paquerette";
        private const string OphelineDialogueVariablesDictionaryKey = "opheline";
        
        public static string GetDialogueVariablesDictionaryKey(this Character c)
        {
            switch (c)
            {
                // Default is grouped with Paquerette, so any unlisted Character value yields the
                // paquerette key instead of failing.
                default:
                case Character.Paquerette:
                    return PaqueretteDialogueVariablesDictionaryKey;

                case Character.Opheline:
                    return OphelineDialogueVariablesDictionaryKey;
            }
        }
        
        public static Font ConvertToFont(this Character c)
        {
            switch (c)
            {
                case Character.Paquerette:
                    return Font.Paquerette;

                case Character.Opheline:
                    return Font.Opheline;

                // Unlike the key lookup, unlisted characters fall back to the Menu font here, not
                // to Paquerette's.
                default:
                    return Font.Menu;
            }
        }
    }

    /// <summary>
    /// One property per character, routed by the indexer. For a character without a slot, reading
    /// returns default(T) and writing is silently ignored.
    /// </summary>
    public class CharactersList<T>
    {
        public T Paquerette { get; private set; }
        public T Opheline { get; private set; }

        public T this[Character character]
        {
            get => GetForCharacter(character);
            set => SetForCharacter(character, value);
        }

        private T GetForCharacter(Character character)
        {
            switch (character)
            {
                case Character.Paquerette:
                    return Paquerette;
                case Character.Opheline:
                    return Opheline;
            }

            // Reached only for characters other than the two with slots; for a reference T this is
            // null.
            return default;
        }

        private void SetForCharacter(Character character, T asset)
        {
            switch (character)
            {
                case Character.Paquerette:
                    Paquerette = asset;
                    break;
                case Character.Opheline:
                    Opheline = asset;
                    break;
            }
        }
    }
}
