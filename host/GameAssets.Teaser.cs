/*
 * Builds the teaser's one dialogue: three speaker emotions (Opheline, Paquerette, laughing
 * Opheline) each become a line with a fixed 2-second wait and a voice clip. The dialogue is
 * registered as the asset "Trailer2Dialogue" under the "Dialogues" label.
 */
using System.Collections.Generic;
using System.Linq;
using Dialogues.Characters;
using Dialogues.Data;
using Font = UI.Fonts.Font;

namespace Host
{
    /// <summary>
    /// The teaser scene's own assets: the dialogue its staged scenes play (its lines' words are the
    /// "Dict_-_Trailer2Dialogue" table of Localization/teaser_*.json, keyed line1, line2...).
    /// </summary>
    public static partial class GameAssets
    {
        static partial void RegisterTeaser();

        static partial void RegisterTeaser()
        {
            // The asset name gets a "Teaser" suffix, so "Opheline" becomes OphelineTeaser. Only
            // names ending in "Laughing" set triggersLaughing.
            CharacterEmotion Emotion(string name, Character character, Font font) => Make.Asset<CharacterEmotion>(name + "Teaser",
                "character", character, "sprite", Make.Sprite(name), "font", font, "triggersLaughing", name.EndsWith("Laughing"));
            CharacterEmotion[] speakers =
            {
                Emotion("Opheline", Character.Opheline, Font.Opheline), Emotion("Paquerette", Character.Paquerette, Font.Paquerette),
                Emotion("OphelineLaughing", Character.Opheline, Font.Opheline),
            };
            // Array order sets the keys, so index 0 gets line1 and index 2 gets line3. Each voice
            // clip is named from the speaker's Character plus "TeaserVoice".
            var lines = speakers.Select((speaker, i) => Make.Set(new DialogueLine(), "key", "line" + (i + 1), "fixedTimeToWaitAtEnd", 2f,
                "characterEmotion", speaker, "voiceLine", Make.Clip(speaker.Character + "TeaserVoice", 1.5f))).ToList();
            Label("Dialogues", Make.Asset<Dialogue>("Trailer2Dialogue", "dialogueLines", lines));
        }
    }
}
