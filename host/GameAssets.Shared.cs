/*
 * Registers the assets shared by both scenes, building each one in code and chaining them in
 * dependency order. Sprites, textures and small packs come first, and the allele assets wrap them.
 * The four genomes then pick alleles out of the keyed dictionaries, and the Moko genome and the
 * bunny FX mixer go into the bunny prefabs at the end. Items are made before the orders and item
 * descriptions that point at them, and body part sprites pass through a static cache so that a
 * sprite requested by several tables is created and registered once. Most assets go through Label;
 * the material, animators, item descriptions, font collections and build config are registered at
 * their bare name.
 */
using System.Collections.Generic;
using System.Linq;
using Bunnies.Poo;
using Bunnies.Visuals;
using Bunnies.Visuals.BodyParts.Ears;
using Bunnies.Visuals.BodyParts.Reacts;
using Cages;
using Dialogues.Characters;
using Dialogues.Data;
using Genetics.Architecture;
using Genetics.Diversity.BoolGene;
using Genetics.Diversity.ColorGene;
using Genetics.Diversity.EarsShapeGene;
using Genetics.Diversity.FaceShapeGene;
using Genetics.Diversity.HeadShapeGene;
using Genetics.Diversity.TextureGene;
using Genetics.Diversity.ValueGene;
using Genetics.Diversity.Vector2Gene;
using Inventory;
using Inventory.Food;
using Orders;
using Orders.Requirements;
using Orders.Requirements.Types;
using Orders.Reward;
using Settings;
using TMPro;
using UI.Fonts;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Audio;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The assets both scenes load through AssetsManager.LoadAddressables: the bunny's looks and genetics, the
    /// shared prefabs, sprites, orders, items, audio, cursors, fonts and the build config. Label-loaded assets are
    /// keyed by their asset name, which the game's tables use; their address is "label/name" so that assets of
    /// other areas never replace them.
    /// </summary>
    public static partial class GameAssets
    {
        static partial void RegisterShared()
        {
            // Layers 8 to 11 get the names the game looks up; 11, Bunny, is the layer whose
            // collisions with itself are switched off just below.
            Engine.SetLayerName(8, "MouseInteract");
            Engine.SetLayerName(9, "DropInteract");
            Engine.SetLayerName(10, "EditorBunny");
            Engine.SetLayerName(11, "Bunny");
            // The project's collision matrix: the bunnies of the cages walk through one another.
            Physics2D.IgnoreLayerCollision(11, 11);

            // Bunny looks: one sprite per part shape, the faces and ears packs, the texture shapes, the palettes.
            BodyParts("BunnyHeads", "HeadA", "HeadB", "HeadC", "HeadD", "HeadE");
            // Each name becomes one sprite at "BunnyBodyParts/name", carrying both BunnyBodyParts
            // and the part's label. The heads registered just above are fetched again from the
            // cache by the head shape alleles.
            BodyParts("BunnyBodies", "Body1", "Body2");
            BodyParts("BunnyLeftFrontLegs", "LeftFrontLeg1", "LeftFrontLeg2");
            BodyParts("BunnyRightFrontLegs", "RightFrontLeg1", "RightFrontLeg2");
            BodyParts("BunnyBackLegs", "BackLeg1", "BackLeg2");
            BodyParts("BunnyTails", "Tail1", "Tail2");
            // Face packs are keyed "A", "B", "C", the names FaceShapeAlleleType values print as,
            // so faceShapes finds its pack with f.ToString(). Each pack's five sprites are Face,
            // Happyface, Angryface, Eatface and Sadface plus the letter.
            var faces = new[] { "A", "B", "C" }.ToDictionary(f => f, f => Label("BunnyFacesPacks", Make.Asset<BunnyFacesPack>("FacesPack" + f,
                "idleFace", Make.Sprite("Face" + f), "happyFace", Make.Sprite("Happyface" + f), "angryFace", Make.Sprite("Angryface" + f),
                "eatFace", Make.Sprite("Eatface" + f), "sadFace", Make.Sprite("Sadface" + f))));
            // Only the Lop pack is lop and the only one whose idle pose has isBehindHead false.
            // Its angle of -70 turns the left ear to -70 and the right to 70; the other shapes use
            // angles of 10, 15 and 25.
            var ears = new Dictionary<EarsShapeAlleleType, BunnyEarsPack>
            {
                [EarsShapeAlleleType.Lop] = EarsPack("Lop", true, -70f, false),
                [EarsShapeAlleleType.Long] = EarsPack("Long", false, 10f, true),
                [EarsShapeAlleleType.Small] = EarsPack("Small", false, 15f, true),
                [EarsShapeAlleleType.Fuzzy] = EarsPack("Fuzzy", false, 25f, true),
            };
            // Blank 64 by 64 textures named, for example, "SpotsShapesTexture", keyed by the short
            // name so the texture alleles can pick theirs.
            var shapes = new[] { "Spots", "Stripes", "Patches" }.ToDictionary(s => s, s => Label("BunnyTextures", new Texture2D(64, 64) { name = s + "ShapesTexture" }));
            Label("BunnyColorsPalettes", Make.Asset<BunnyColorsPalette>("PastelPalette", "colors", new List<Color> { Color.white, Rgb(0.98f, 0.9f, 0.75f), Rgb(1f, 0.7f, 0.8f), Rgb(0.55f, 0.8f, 1f) }));
            Label("BunnyColorsPalettes", Make.Asset<BunnyColorsPalette>("NaturalPalette", "colors", new List<Color> { Rgb(0.55f, 0.35f, 0.2f), Rgb(0.15f, 0.15f, 0.15f), Rgb(0.6f, 0.6f, 0.62f) }));
            // Registered at its bare address with no label; the shader is found by name at run
            // time.
            Addressables.Register("BunnyMaterial", new Material(Shader.Find("Bunny/BunnyShader")) { name = "BunnyMaterial" });

            // Alleles, a few of each kind, covering every allele type.
            var colors = new Dictionary<string, Color>
            {
                ["White"] = Color.white, ["Cream"] = Rgb(0.98f, 0.9f, 0.75f), ["Brown"] = Rgb(0.55f, 0.35f, 0.2f), ["Black"] = Rgb(0.15f, 0.15f, 0.15f),
                ["Grey"] = Rgb(0.6f, 0.6f, 0.62f), ["Blue"] = Rgb(0.35f, 0.5f, 0.9f), ["Azure"] = Rgb(0.55f, 0.8f, 1f), ["Pink"] = Rgb(1f, 0.7f, 0.8f),
            }.ToDictionary(c => c.Key, c => Label("Genetics/ColorAlleles", Make.Asset<ColorAllele>(c.Key + "ColorAllele", "color", c.Value)));
            // Keys are the short names and the assets carry the suffix: "Dark" maps to
            // "DarkColorModifierAllele", holding 0.6. The zoom and rotation dictionaries below
            // come from Values the same way.
            var modifiers = Values("Genetics/ColorModifierAlleles", "ColorModifierAllele", ("Dark", 0.6f), ("Medium", 0.8f), ("Light", 1f));
            // Keyed by the bool itself, so a genome's true or false picks TextureIncrementAllele
            // or NoTextureIncrementAllele.
            var increments = new[] { true, false }.ToDictionary(b => b, b => Label("Genetics/TextureIncrementAlleles", Make.Asset<BoolAllele>(b ? "TextureIncrementAllele" : "NoTextureIncrementAllele", "value", b)));
            // Spots, Stripes and Patches map to texture types A, B and C and to the shape texture
            // of the same name.
            var textures = new Dictionary<string, TextureAlleleType> { ["Spots"] = TextureAlleleType.A, ["Stripes"] = TextureAlleleType.B, ["Patches"] = TextureAlleleType.C }
                .ToDictionary(t => t.Key, t => Label("Genetics/TextureAlleles", Make.Asset<TextureAllele>(t.Key + "TextureAllele", "type", t.Value, "texture", shapes[t.Key])));
            var zooms = Values("Genetics/TextureZoomAlleles", "ZoomAllele", ("Small", 0.5f), ("Medium", 1f), ("Large", 2f));
            var rotations = Values("Genetics/TextureRotationAlleles", "RotationAllele", ("No", 0f), ("Slant", 45f), ("Quarter", 90f));
            var offsets = new Dictionary<string, Vector2> { ["Center"] = Vector2.zero, ["Left"] = new Vector2(-0.25f, 0f), ["Up"] = new Vector2(0f, 0.25f) }
                .ToDictionary(o => o.Key, o => Label("Genetics/TextureOffsetAlleles", Make.Asset<Vector2Allele>(o.Key + "OffsetAllele", "value", o.Value)));
            // One allele per ears pack, named from the enum (for example "LopEarsAllele") and
            // keyed by the same allele type as its pack.
            var earsShapes = ears.ToDictionary(e => e.Key, e => Label("Genetics/EarsShapeAlleles", Make.Asset<EarsShapeAllele>(e.Key + "EarsAllele", "type", e.Key, "bunnyEarsPack", e.Value)));
            // Each head sprite comes from the BodyPart cache: "HeadA" was already made by the
            // BunnyHeads call, so no second sprite or registration happens.
            var headShapes = new[] { HeadShapeAlleleType.A, HeadShapeAlleleType.B, HeadShapeAlleleType.C, HeadShapeAlleleType.D, HeadShapeAlleleType.E }
                .ToDictionary(h => h, h => Label("Genetics/HeadShapeAlleles", Make.Asset<HeadShapeAllele>("HeadShape" + h + "Allele", "type", h, "sprite", BodyPart("Head" + h))));
            var faceShapes = new[] { FaceShapeAlleleType.A, FaceShapeAlleleType.B, FaceShapeAlleleType.C }
                .ToDictionary(f => f, f => Label("Genetics/FaceShapeAlleles", Make.Asset<FaceShapeAllele>("FaceShape" + f + "Allele", "type", f, "bunnyFacesPack", faces[f.ToString()])));

            // Genomes of the named bunnies: Moko is lop-eared on both alleles, so all its babies have lop ears.
            Genome Genome(string name, string color1, string color2, string modifier, bool increment1, bool increment2, string texture1, string texture2, string textureColor,
                EarsShapeAlleleType ears1, EarsShapeAlleleType ears2, HeadShapeAlleleType head1, HeadShapeAlleleType head2, FaceShapeAlleleType face1, FaceShapeAlleleType face2)
            {
                // Created directly and named before Label uses that name for its address.
                Genome genome = ScriptableObject.CreateInstance<Genome>();
                genome.name = name;
                // Only the first seven genes and the last three follow the parameters. The eight
                // genes between them get the same allele pairs in every genome built here, and the
                // seventh pairs the texture colour with White. Each texture gene is homozygous, so
                // texture1 and texture2 fill two separate genes rather than one pair.
                genome.Init(new ColorGene(colors[color1], colors[color2]), new ValueGene(modifiers[modifier], modifiers[modifier]),
                    new BoolGene(increments[increment1], increments[increment2]),
                    new TextureGene(textures[texture1], textures[texture1]), new TextureGene(textures[texture2], textures[texture2]),
                    new ColorGene(colors[textureColor], colors[textureColor]), new ColorGene(colors[textureColor], colors["White"]),
                    new ValueGene(modifiers["Light"], modifiers["Medium"]), new ValueGene(modifiers["Light"], modifiers["Light"]),
                    new ValueGene(zooms["Medium"], zooms["Small"]), new ValueGene(zooms["Large"], zooms["Medium"]),
                    new ValueGene(rotations["No"], rotations["Slant"]), new ValueGene(rotations["Quarter"], rotations["No"]),
                    new Vector2Gene(offsets["Center"], offsets["Left"]), new Vector2Gene(offsets["Up"], offsets["Center"]),
                    new EarsShapeGene(earsShapes[ears1], earsShapes[ears2]), new HeadShapeGene(headShapes[head1], headShapes[head2]),
                    new FaceShapeGene(faceShapes[face1], faceShapes[face2]));
                return Label("Genomes", genome);
            }
            // Moko is kept because both bunny prefabs are built from its genome; the other three
            // are only registered.
            Genome moko = Genome("MokoGenome", "Cream", "White", "Light", true, false, "Spots", "Spots", "Brown",
                EarsShapeAlleleType.Lop, EarsShapeAlleleType.Lop, HeadShapeAlleleType.A, HeadShapeAlleleType.B, FaceShapeAlleleType.A, FaceShapeAlleleType.A);
            Genome("Cachou22680Genome", "Brown", "Black", "Medium", false, false, "Stripes", "Stripes", "Black",
                EarsShapeAlleleType.Long, EarsShapeAlleleType.Small, HeadShapeAlleleType.C, HeadShapeAlleleType.D, FaceShapeAlleleType.B, FaceShapeAlleleType.C);
            // Bleu252 carries Blue on both colour alleles and Small on both ears alleles.
            Genome("Bleu252Genome", "Blue", "Blue", "Light", true, true, "Stripes", "Patches", "White",
                EarsShapeAlleleType.Small, EarsShapeAlleleType.Small, HeadShapeAlleleType.B, HeadShapeAlleleType.E, FaceShapeAlleleType.C, FaceShapeAlleleType.C);
            Genome("Azur9828Genome", "Azure", "White", "Light", true, false, "Patches", "Spots", "Pink",
                EarsShapeAlleleType.Fuzzy, EarsShapeAlleleType.Long, HeadShapeAlleleType.D, HeadShapeAlleleType.A, FaceShapeAlleleType.B, FaceShapeAlleleType.A);

            // Audio, cursors, music.
            AudioMixer mainMixer = Named(new AudioMixer("Master", "FX", "Music", "Voices"), "MainAudioMixer"), fxMixer = Named(new AudioMixer("Master"), "BunnyFXMixer");
            // mainMixer, built with the names Master, FX, Music and Voices, goes to the music
            // player prefab; fxMixer, with Master alone, goes to both bunny prefabs.
            Label("AudioMixers", mainMixer);
            Label("AudioMixers", fxMixer);
            // Blank 32 by 32 textures, registered at addresses such as "Cursors/Hover".
            foreach (string cursor in new[] { "Default", "Hover", "Drag" }) Label("Cursors", new Texture2D(32, 32) { name = cursor });
            foreach (string music in new[] { "HorribunniesMainTheme", "HorribunniesOphelineTheme", "HorribunniesCalmTheme" }) Label("Musics", Make.Clip(music));

            // Items: the food ones drop their in-game prefab into a cage; the others are tools.
            FoodInventoryItem FoodItem(string name, int price, float health, float nutrition, float happiness) =>
                Label("InventoryItems", Make.Asset<FoodInventoryItem>(name, "basePrice", price, "outlinedSprite", Make.Sprite(name + "Outlined"),
                    "inGamePrefab", Prefabs.Food(name, Make.Asset<Food>(name + "Food", "health", health, "nutritionalValue", nutrition,
                        "happinessValue", happiness, "eatingNoises", new List<AudioClip> { Make.Clip(name + "Eating", 1f) }))));
            // A tool is a plain InventoryItem with a price and an outlined sprite, and no in-game
            // prefab.
            InventoryItem Tool(string name, int price) => Label("InventoryItems", Make.Asset<InventoryItem>(name, "basePrice", price, "outlinedSprite", Make.Sprite(name + "Outlined")));
            // The order of this array matters: the orders below take items[1], the carrot, as a
            // reward and items[2], the steak, as the asked item.
            InventoryItem[] items =
            {
                FoodItem("Hay", 5, 10f, 0.5f, 0.1f), FoodItem("Carrot", 10, 5f, 0.4f, 0.5f), FoodItem("Steak", 30, 5f, 1.5f, 0.2f),
                Tool("Brush", 75), Tool("PooShovel", 40), Tool("Camera", 100),
            };
            // Not labelled on its own: every item description line shares this one emotion.
            CharacterEmotion shopkeeper = Make.Asset<CharacterEmotion>("PaqueretteItemDescription", "character", Character.Paquerette,
                "sprite", Make.Sprite("PaqueretteNeutral"), "font", UI.Fonts.Font.Paquerette);
            // One description line per item, keyed by the item object, with a clip named after the
            // item, such as "HayDescription".
            Addressables.Register("ItemsDescriptions", Make.Asset<ItemsDescriptions>("ItemsDescriptions", "dictionary", items.ToDictionary(i => i,
                i => Make.Set(new ItemDescriptionLine(), "voiceLine", Make.Clip(i.name + "Description", 2f), "characterEmotion", shopkeeper))));

            // Orders: the tutorial's lop-eared baby, then two bunny orders and the meat order, which asks for an item.
            OrderReward Reward(int quantity, InventoryItem item = null) => new OrderReward { isMoney = item == null, quantity = quantity, inventoryItem = item };
            void Order(string name, OrderReward reward, params IOrderRequirement[] requirements) => Label("Orders", Make.Asset<Order>(name,
                "orderRequirements", requirements.ToList(), "orderReward", reward));
            // isMoney is true only when no item is given, so DemoOrder1 and DemoOrder2 pay 100 and
            // 150 in money.
            Order("DemoOrder1", Reward(100), Make.Set(new BabyOrderRequirement(), "isABaby", true), new LopEaredOrderRequirement());
            Order("DemoOrder2", Reward(150), Make.Set(new BabyOrderRequirement(), "isABaby", false), new HappinessOrderRequirement());
            // Reward(5, items[1]) has an item, so isMoney is false and the reward is 5 carrots.
            Order("DemoOrder3", Reward(5, items[1]), Make.Set(new LopEaredOrderRequirement(), "isLopEared", false),
                Make.Set(new HappinessOrderRequirement(), "type", HappinessOrderRequirementType.Sad));
            // Built without the Order helper: a non-bunny order whose asked item is the steak's
            // in-game prefab, cast from items[2]. A non-food item in that slot would make the cast
            // throw.
            Label("Orders", Make.Asset<Order>("DemoOrder4", "isBunnyOrder", false, "orderItem", ((FoodInventoryItem)items[2]).InGamePrefab, "orderReward", Reward(300)));

            // Sprites the scripts read by name, cage looks, pimples and poos.
            foreach (string sprite in new[] { "BoxClosed", "BoxOpenBackground", "BoxOpenForeground", "Coin", "EnvelopeForegroundClosed", "EnvelopeForegroundOpened", "Exit", "Menu" })
                Label("Sprites", Make.Sprite(sprite));
            foreach (string background in new[] { "CageBackgroundOpheline1", "CageBackgroundOpheline2", "CageBackgroundOpheline3" }) Label("CageBackgrounds", Make.Sprite(background));
            Label("CageBorders", Make.Asset<CageBorder>("SteelCageBorder", "sprite", Make.Sprite("SteelCageBorder"), "textColor", Rgb(0.85f, 0.9f, 0.95f)));
            foreach (string bottom in new[] { "BackgroundBottomDeco", "BackgroundBottomDecoOphe" }) Label("BackgroundBottoms", Make.Sprite(bottom));
            foreach (string pimple in new[] { "Pimple1", "Pimple2", "Pimple3" }) Label("Pimples", Make.Sprite(pimple));
            foreach (string poo in new[] { "Poo1", "Poo2" })
                Label("PooSpritesDuos", Make.Asset<PooSpritesDuo>(poo + "Duo", "baseSprite", Make.Sprite(poo), "outlinedSprite", Make.Sprite(poo + "Outlined")));
            // Both animators are empty controllers registered at their bare name.
            Addressables.Register("PaqueretteHeadshotAnimator", Named(new RuntimeAnimatorController(), "PaqueretteHeadshotAnimator"));
            Addressables.Register("OphelineHeadshotAnimator", Named(new RuntimeAnimatorController(), "OphelineHeadshotAnimator"));

            // Fonts, one collection per writing system, and the build config (a Steam demo build, in debug mode).
            foreach (FontsCollectionEnum collection in new[] { FontsCollectionEnum.Latin, FontsCollectionEnum.Russian, FontsCollectionEnum.Korean,
                FontsCollectionEnum.Japanese, FontsCollectionEnum.SimplifiedChinese, FontsCollectionEnum.TraditionalChinese })
            {
                // Font names combine the collection and the role, such as "LatinMenuFont"; each
                // collection gets three fonts and its own reward material.
                TMP_FontAsset Font(string role) => Named(ScriptableObject.CreateInstance<TMP_FontAsset>(), collection + role + "Font");
                string name = collection.GetFontsCollectionName();
                Addressables.Register(name, Make.Asset<FontsCollection>(name, "menuFontAsset", Font("Menu"), "paqueretteFontAsset", Font("Paquerette"),
                    "ophelineFontAsset", Font("Opheline"), "rewardFontMaterial", new Material(Shader.Find("TextMeshPro/Distance Field")) { name = collection + "RewardMaterial" }));
            }
            Addressables.Register("BuildConfig", Make.Asset<BuildConfig>("BuildConfig", "isSteamBuild", true, "hasSteamDemoAppID", true, "isInDebugMode", true));

            // Prefabs.
            Label("Prefabs", Prefabs.Bunny("Bunny", moko, fxMixer, false));
            Label("Prefabs", Prefabs.Bunny("TrailerBunny", moko, fxMixer, true));
            Label("Prefabs", Prefabs.Poo());
            Label("Prefabs", Prefabs.Pimple());
            Label("Prefabs", Prefabs.MusicPlayer(mainMixer));
            Label("Prefabs", Prefabs.Button());
            Label("Prefabs", Prefabs.SteamworksManager());
        }

        /// <summary>Registers an asset under a label, at the address "label/name".</summary>
        private static T Label<T>(string label, T asset) where T : Object
        {
            // The address joins label and name, so assets with the same name under different
            // labels never clash, and the label lets them be loaded as a group.
            Addressables.Register(label + "/" + asset.name, asset, label);
            return asset;
        }

        /// <summary>
        /// Sets the name and returns the same object, so creating, naming and registering fit in
        /// one expression.
        /// </summary>
        private static T Named<T>(T asset, string name) where T : Object
        {
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// Always opaque: the three-argument Color constructor sets alpha to 1.
        /// </summary>
        private static Color Rgb(float r, float g, float b) => new Color(r, g, b);

        /// <summary>Body part sprites are in BunnyBodyParts, and the ones a part's table lists also in that part's label.</summary>
        private static readonly Dictionary<string, Sprite> bodyParts = new Dictionary<string, Sprite>();

        /// <summary>
        /// The first request fixes a sprite's labels, and a later request gets the cached sprite
        /// without adding a label. Heads and ears are always asked for with their part label first;
        /// headShapes asks for "HeadA" without one and only reads the cache.
        /// </summary>
        private static Sprite BodyPart(string name, string partLabel = null)
        {
            // One assignment both caches the new sprite and sets the local returned below.
            if (!bodyParts.TryGetValue(name, out Sprite sprite))
                Addressables.Register("BunnyBodyParts/" + name, bodyParts[name] = sprite = Make.Sprite(name),
                    partLabel == null ? new[] { "BunnyBodyParts" } : new[] { "BunnyBodyParts", partLabel });
            return sprite;
        }

        private static void BodyParts(string partLabel, params string[] names)
        {
            foreach (string name in names) BodyPart(name, partLabel);
        }

        /// <summary>An ears pack: each ear's sprite (also in the ears tables) and its idle, head-accessory and angry poses.</summary>
        private static BunnyEarsPack EarsPack(string shape, bool isLop, float angle, bool isBehindHead)
        {
            // Every pose anchors at height 0.3; only x, rotation and whether the ear sits behind
            // the head change.
            BunnyEarConfiguration Pose(float x, float rotation, bool behind) => Make.Set(new BunnyEarConfiguration(),
                "anchorPosition", new Vector2(x, 0.3f), "anchorRotation", rotation, "isBehindHead", behind);
            // The left ear uses x -0.1 and sign 1, the right x 0.1 and sign -1. For Lop (angle
            // -70) the left ear idles at -70, takes -50 at x -0.15 with a head accessory, and -100
            // when angry; the right ear mirrors these as 70, 50 and 100. Accessory and angry poses
            // are always behind the head.
            BunnyEarData Ear(string side, float x, float sign) => Make.Set(new BunnyEarData(), "sprite", BodyPart(side + "Ear" + shape, "Bunny" + side + "Ears"),
                "idleConfiguration", Pose(x, sign * angle, isBehindHead), "headAccessoryConfiguration", Pose(x * 1.5f, sign * (angle + 20f), true),
                "angryConfiguration", Pose(x, sign * (angle - 30f), true));
            // Registered as "BunnyEarsPacks/LopEarsPack" and so on, one pack per shape.
            return Label("BunnyEarsPacks", Make.Asset<BunnyEarsPack>(shape + "EarsPack", "isLop", isLop,
                "bunnyEarsDataPair", Make.Set(new BunnyEarsDataPair(), "left", Ear("Left", -0.1f, 1f), "right", Ear("Right", 0.1f, -1f))));
        }

        /// <summary>
        /// Turns (name, value) pairs into ValueAllele assets under one label, keyed by the short
        /// name.
        /// </summary>
        private static Dictionary<string, ValueAllele> Values(string label, string suffix, params (string name, float value)[] values) =>
            values.ToDictionary(v => v.name, v => Label(label, Make.Asset<ValueAllele>(v.name + suffix, "value", v.value)));
    }
}
