/*
 * Registers the main scene's prefabs and turns the compact Dialogues table into Dialogue assets.
 * Six character emotions and two voice clips are built first. Then each dialogue's lines are read
 * in order, and each becomes one DialogueLine carrying its localization key, its events, how it
 * ends and the speaker in force at that point. The speaker carries over from line to line, so a
 * line without an @ mark reuses the previous line's emotion. Prefabs and dialogues go through the
 * Label helper of the other GameAssets part, landing at "Prefabs/name" and "Dialogues/name".
 */
using System.Collections.Generic;
using System.Linq;
using Dialogues.Characters;
using Dialogues.Data;
using UnityEngine;
using Font = UI.Fonts.Font;

namespace Host
{
    /// <summary>
    /// The main scene's own assets: the prefabs its scripts instantiate, and the tutorial's dialogues (their lines'
    /// words are the "Dict_-_NAME" tables of Localization/main_*.json, keyed line1, line2...).
    /// </summary>
    public static partial class GameAssets
    {
        /// <summary>
        /// Each dialogue's lines, one string a line, of space-separated marks: +event sent when the line shows,
        /// -event sent once it is passed, ?event the line waits for instead of a click, ! the line passes by itself
        /// after a moment, @emotion who speaks and how (the dialogue's first speaker otherwise).
        /// </summary>
        private static readonly (string name, string[] lines)[] Dialogues =
        {
            ("DemoDialogue1-PaqueretteIntro", new[] { "@PaqueretteHey", "-spawnBunny", "@PaqueretteAngry +yellStart -yellEnd", "-feedBunny",
                "@PaqueretteBossy ?finishedEating", "-cleanBunny", "@PaqueretteBossy ?finishedCleaning", "+afterClean", "-outro" }),
            ("DemoDialogue2-PaqueretteShop", new[] { "@PaqueretteHey", "-receiveMoney", "@PaqueretteBossy ?brushBought", "+afterPurchase", "-outro" }),
            ("DemoDialogue3-PaqueretteBrush", new[] { "@Paquerette", "-brushBunny", "@PaqueretteBossy ?brushReleased", "?euphoria" }),
            ("DemoDialogue3-PaqueretteAfterBrush", new[] { "@PaqueretteHey", "-outro" }),
            ("DemoDialogue3A-WaitingForOpheline", new[] { "@Paquerette !" }),
            ("DemoDialogue4-OphelineIntro", new[] { "@OphelineLaughing", "@Opheline", "@Paquerette", "@Opheline -pickBunny", "@Opheline ?bunnyChosen" }),
            ("DemoDialogue4A-OphelineBunny1Description", new[] { "@Opheline !" }),
            ("DemoDialogue4A-OphelineBunny2Description", new[] { "@Opheline !" }),
            ("DemoDialogue4A-OphelineBunny3Description", new[] { "@OphelineLaughing !" }),
            ("DemoDialogue5-OphelineAfterReproduction", new[] { "@Opheline", "-reproduceBunnies", "?bunniesReproduced", "@OphelineLaughing", "@Opheline -outro" }),
            ("DemoDialogue6-OphelineOnOrdersScreen", new[] { "@Opheline", "-clickOnOrder", "?orderClicked", "-outro" }),
            ("DemoDialogue7-OphelineDuringOrder", new[] { "@Opheline", "-deliverBunny", "?bunnyDelivered", "-collectReward", "?rewardCollected", "@OphelineLaughing -outro" }),
            ("DemoDialogue7A-ShopAfterOphelineEnd", new[] { "@Paquerette !" }),
            ("DemoDialogue7A-OrdersAfterOphelineEnd", new[] { "@Opheline !" }),
            ("DemoDialogue7A-OrdersAfterAllComplete", new[] { "@OphelineLaughing !" }),
            ("DemoDialogue8-DemoEndChoice", new[] { "@Paquerette", "-displayChoice", "?choiceMade" }),
            ("DemoDialogue8-DemoEndChoiceYes", new[] { "@PaqueretteHey", "-outro" }),
            ("DemoDialogue8-DemoEndChoiceYesFinal", new[] { "@Paquerette", "-outro" }),
            ("DemoDialogue8-DemoEndChoiceNo", new[] { "@Paquerette", "-outro" }),
            ("DemoDialogue9-SpecialOrder", new[] { "@Opheline", "-goToShop", "@PaqueretteAngry", "@OphelineLaughing -outro" }),
            ("DemoDialogue9A-StillClosed", new[] { "@Paquerette !" }),
        };

        static partial void RegisterMain()
        {
            // The six prefabs made by MainScene's factory methods land under the same Prefabs
            // label as the shared prefabs, each at "Prefabs/" plus its own name.
            foreach (GameObject prefab in new[] { MainScene.OrderCagePrefab(), MainScene.OrderNotePrefab(), MainScene.ChecklistPointPrefab(),
                MainScene.ChecklistLinePrefab(), MainScene.ShopItemPrefab(), MainScene.ClosingCanvasPrefab() })
                Label("Prefabs", prefab);

            // The speakers' poses: the headshot sprite, the gestures it shows, and the font of the words.
            CharacterEmotion Emotion(string name, Character character, params string[] gestures) => Make.Asset<CharacterEmotion>(name,
                "character", character, "sprite", Make.Sprite(name), "font", character == Character.Paquerette ? Font.Paquerette : Font.Opheline,
                "triggersHeyHand", gestures.Contains("hey"), "triggersBossyFinger", gestures.Contains("bossy"),
                "triggersAngryHashtag", gestures.Contains("angry"), "triggersLaughing", gestures.Contains("laughing"));
            // Keyed by each emotion's asset name, so every @ mark in Dialogues must name one of
            // these six exactly; an unknown name makes the dictionary lookup throw
            // KeyNotFoundException.
            var emotions = new[]
            {
                Emotion("Paquerette", Character.Paquerette), Emotion("PaqueretteHey", Character.Paquerette, "hey"),
                Emotion("PaqueretteBossy", Character.Paquerette, "bossy"), Emotion("PaqueretteAngry", Character.Paquerette, "angry"),
                Emotion("Opheline", Character.Opheline), Emotion("OphelineLaughing", Character.Opheline, "laughing"),
            }.ToDictionary(e => e.name);
            // One voice clip per character, shared by all that character's lines: a line's clip is
            // picked by its speaker's character, so PaqueretteBossy and PaqueretteHey use the same
            // clip.
            var voices = new[] { Character.Paquerette, Character.Opheline }.ToDictionary(c => c, c => Make.Clip(c + "Voice", 1.5f));

            foreach (var (name, lines) in Dialogues)
            {
                // The opening speaker is the first word of the first line minus its leading
                // character, so every dialogue's first line must begin with an @ mark:
                // "@PaqueretteAngry +yellStart" gives "PaqueretteAngry", while a first line such
                // as "-outro" would look up "outro" and throw.
                CharacterEmotion speaker = emotions[lines[0].Split(' ')[0].Substring(1)];
                var dialogueLines = new List<DialogueLine>();
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] marks = lines[i].Split(' ');
                    // Returns what follows the first mark of the given kind, or "" when there is
                    // none: for "@PaqueretteAngry +yellStart -yellEnd", '+' gives "yellStart", '-'
                    // gives "yellEnd" and '?' gives "". A mark needs at least one character after
                    // its sign.
                    string Mark(char kind) => marks.FirstOrDefault(m => m.Length > 1 && m[0] == kind)?.Substring(1) ?? "";
                    // Without an @ mark the speaker stays as it was: in DemoDialogue1 the second
                    // line, "-spawnBunny", is still spoken as PaqueretteHey.
                    if (Mark('@').Length > 0) speaker = emotions[Mark('@')];
                    // Keys count from 1 (line1, line2...) to match the localization tables.
                    // waitForClick is false only when the line holds a bare "!", and every line
                    // gets the same fixedTimeToWaitAtEnd of 3.
                    dialogueLines.Add(Make.Set(new DialogueLine(), "key", "line" + (i + 1), "startEventName", Mark('+'), "endEventName", Mark('-'),
                        "waitForEvent", Mark('?'), "waitForClick", !marks.Contains("!"), "fixedTimeToWaitAtEnd", 3f,
                        "characterEmotion", speaker, "voiceLine", voices[speaker.Character]));
                }
                // Only names ending in "Intro" get an intro emotion, that of their first line:
                // PaqueretteHey for DemoDialogue1-PaqueretteIntro and OphelineLaughing for
                // DemoDialogue4-OphelineIntro. Every other dialogue gets null.
                Label("Dialogues", Make.Asset<Dialogue>(name, "dialogueLines", dialogueLines,
                    "introCharacterEmotion", name.EndsWith("Intro") ? dialogueLines[0].CharacterEmotion : null));
            }
        }
    }
}
