/*
 * Loads the game's content through Unity Addressables into static properties, mostly read-only
 * dictionaries keyed by asset name, plus some single assets and enum-indexed lists.
 * LoadAddressables starts every load at once and registers a Completed callback that stores each
 * result. It then yields each handle in turn, so the calling coroutine resumes only after every
 * load has finished. LoadLocalizedData loads the string dictionaries for the current language and
 * pushes them into Dialogues and InventoryItemsDescriptions, so it needs LoadAddressables to have
 * completed first. Each property stays null until its own load completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Bunnies.Poo;
using Cages;
using Dialogues.Characters;
using Dialogues.Data;
using Genetics;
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
using Localization;
using Orders;
using Settings;
using UI.Fonts;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.ResourceManagement.AsyncOperations;
using Bunnies;
using Bunnies.Visuals;
using Bunnies.Visuals.BodyParts;
using Bunnies.Visuals.BodyParts.Ears;
using Bunnies.Visuals.BodyParts.Reacts;
using UnityEngine.AddressableAssets;
using Object = UnityEngine.Object;

namespace Managers
{
   public static class AssetsManager
   {
      #region Fields
      /// <summary>
      /// Set to true before any load starts. A second call to LoadAddressables therefore returns at
      /// once, even while the first call's loads are still running.
      /// </summary>
      private static bool areAssetsLoaded;
      /// <summary>
      /// Keys are the assets' own names, as built by AssetsLoaded. The same holds for every
      /// ReadOnlyDictionary property filled from a label load below.
      /// </summary>
      public static ReadOnlyDictionary<string, BunnyFacesPack> BunnyFacesPacks { get; private set; }
      public static ReadOnlyDictionary<string, Texture2D> BunnyTextures { get; private set; }
      public static ReadOnlyDictionary<string, Sprite> BunnyBodyParts { get; private set; }
      /// <summary>
      /// Holds one name-keyed sprite dictionary per body part. The seven per-part labels loaded in
      /// LoadAddressables fill its entries.
      /// </summary>
      public static BunnyBodyPartsList<ReadOnlyDictionary<string, Sprite>> DetailedBunnyBodyParts { get; private set; }
      public static ReadOnlyDictionary<string, BunnyEarsPack> BunnyEarsPacks { get; private set; }
      public static Material BunnyMaterial { get; private set; }
      public static ReadOnlyDictionary<string, GameObject> Prefabs { get; private set; }
      public static ReadOnlyDictionary<string, Dialogue> Dialogues { get; private set; }
      public static ReadOnlyDictionary<string, string> CommonVariables { get; private set; }
      public static ReadOnlyDictionary<string, BunnyColorsPalette> BunnyColorsPalettes { get; private set; }
      public static ReadOnlyDictionary<string, Genome> Genomes { get; private set; }
      public static ReadOnlyDictionary<string, Sprite> Sprites { get; private set; }
      public static ReadOnlyDictionary<string, Order> Orders { get; private set; }
      public static ReadOnlyDictionary<string, InventoryItem> InventoryItems { get; private set; }
      public static ItemsDescriptions InventoryItemsDescriptions { get; private set; }
      public static ReadOnlyDictionary<string, Sprite> CageBackgrounds { get; private set; }
      public static ReadOnlyDictionary<string, CageBorder> CageBorders { get; private set; }
      /// <summary>
      /// Only the Paquerette and Opheline entries are assigned here, each from a single animator
      /// asset.
      /// </summary>
      public static CharactersList<RuntimeAnimatorController> HeadshotAnimators { get; private set; }
      public static ReadOnlyDictionary<string, Sprite> Pimples { get; private set; }
      public static ReadOnlyDictionary<string, string> UIStringsDictionary { get; private set; }
      public static ReadOnlyDictionary<string, string> DemoStringsDictionary { get; private set; }
      public static ReadOnlyDictionary<string, string> OrderCriteriaStringsDictionary { get; private set; }
      public static ReadOnlyDictionary<string, string> DialogueVariablesStringsDictionary { get; private set; }
      public static FontsCollectionList FontsCollectionList { get; private set; }
      public static ReadOnlyDictionary<string, AudioMixer> AudioMixers { get; private set; }
      public static ReadOnlyDictionary<string, Texture2D> Cursors { get; private set; }
      public static ReadOnlyDictionary<string, AudioClip> Musics { get; private set; }
      public static GeneticAssetsList GeneticAssets { get; private set; }
      public static ReadOnlyDictionary<string, Sprite> BackgroundBottoms { get; private set; }
      public static ReadOnlyDictionary<string, PooSpritesDuo> PooSpritesDuos { get; private set; }
      /// <summary>
      /// Stays null until LoadLocalizedData first runs. After that it records the language whose
      /// strings are loaded, so a repeat call for the same language can be skipped.
      /// </summary>
      public static SupportedLanguage? LanguageLocalizedAssetsLoadedIn { get; private set; }
      public static BuildConfig BuildConfig { get; private set; }
      #endregion

      #region Public methods
      /// <summary>
      /// A coroutine that loads all language-independent content once per run. Callers should run
      /// it to completion before reading any property or calling LoadLocalizedData.
      /// </summary>
      public static IEnumerator LoadAddressables()
      {
         if (areAssetsLoaded)
            yield break;
         areAssetsLoaded = true;
         // These containers are created before any load starts because the completion callbacks
         // write into their indexers. If they were created later, a fast-completing handle could
         // index into null.
         DetailedBunnyBodyParts = new BunnyBodyPartsList<ReadOnlyDictionary<string, Sprite>>();
         HeadshotAnimators = new CharactersList<RuntimeAnimatorController>();
         GeneticAssets = new GeneticAssetsList();
         FontsCollectionList = new FontsCollectionList();
         // Collects every handle so the coroutine can wait on each one after all loads have been
         // started in parallel.
         List<AsyncOperationHandle> tasks = new List<AsyncOperationHandle>();
         // LoadAssets fetches every asset under a key as a list. AssetsLoaded then turns that list
         // into a name-keyed dictionary and assigns it to the property.
         tasks.Add(LoadAssets<BunnyFacesPack>("BunnyFacesPacks", handle => BunnyFacesPacks = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Texture2D>("BunnyTextures", handle => BunnyTextures = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyBodyParts", handle => BunnyBodyParts = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyLeftEars", handle => DetailedBunnyBodyParts[BunnyBodyPart.LeftEar] = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyRightEars", handle => DetailedBunnyBodyParts[BunnyBodyPart.RightEar] = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyHeads", handle => DetailedBunnyBodyParts[BunnyBodyPart.Head] = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyBodies", handle => DetailedBunnyBodyParts[BunnyBodyPart.Body] = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyLeftFrontLegs", handle => DetailedBunnyBodyParts[BunnyBodyPart.LeftFrontLeg] = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyRightFrontLegs", handle => DetailedBunnyBodyParts[BunnyBodyPart.RightFrontLeg] = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyBackLegs", handle => DetailedBunnyBodyParts[BunnyBodyPart.BackLeg] = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BunnyTails", handle => DetailedBunnyBodyParts[BunnyBodyPart.Tail] = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<BunnyEarsPack>("BunnyEarsPacks", handle => BunnyEarsPacks = AssetsLoaded(handle)));
         // LoadAsset is used where the key names a single asset. The lambda stores that asset's
         // Result directly, with no dictionary.
         tasks.Add(LoadAsset<Material>("BunnyMaterial", handle => BunnyMaterial = AssetLoaded(handle)));
         tasks.Add(LoadAssets<GameObject>("Prefabs", handle => Prefabs = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<BunnyColorsPalette>("BunnyColorsPalettes", handle => BunnyColorsPalettes = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Genome>("Genomes", handle => Genomes = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("Sprites", handle => Sprites = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Order>("Orders", handle => Orders = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<InventoryItem>("InventoryItems", handle => InventoryItems = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("CageBackgrounds", handle => CageBackgrounds = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<CageBorder>("CageBorders", handle => CageBorders = AssetsLoaded(handle)));
         // Each headshot animator is a separate addressable, stored in the character list under
         // its character.
         tasks.Add(LoadAsset<RuntimeAnimatorController>("PaqueretteHeadshotAnimator", handle => HeadshotAnimators[Character.Paquerette] = AssetLoaded(handle)));
         tasks.Add(LoadAsset<RuntimeAnimatorController>("OphelineHeadshotAnimator", handle => HeadshotAnimators[Character.Opheline] = AssetLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("Pimples", handle => Pimples = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<PooSpritesDuo>("PooSpritesDuos", handle => PooSpritesDuos = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<AudioMixer>("AudioMixers", handle => AudioMixers = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Texture2D>("Cursors", handle => Cursors = AssetsLoaded(handle)));
         // Allele lists are not exposed as properties. They are handed to the matching
         // GeneticAssets setter as name-keyed dictionaries.
         tasks.Add(LoadAssets<ColorAllele>("Genetics/ColorAlleles", 
            handle => GeneticAssets.SetColorAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<ValueAllele>("Genetics/ColorModifierAlleles", 
            handle => GeneticAssets.SetColorModifierAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<BoolAllele>("Genetics/TextureIncrementAlleles", 
            handle => GeneticAssets.SetTextureIncrementAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<TextureAllele>("Genetics/TextureAlleles", 
            handle => GeneticAssets.SetTextureAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<ValueAllele>("Genetics/TextureZoomAlleles", 
            handle => GeneticAssets.SetTextureZoomAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<ValueAllele>("Genetics/TextureRotationAlleles", 
            handle => GeneticAssets.SetTextureRotationAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<Vector2Allele>("Genetics/TextureOffsetAlleles", 
            handle => GeneticAssets.SetTextureOffsetAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<EarsShapeAllele>("Genetics/EarsShapeAlleles",
            handle => GeneticAssets.SetEarsShapeAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<HeadShapeAllele>("Genetics/HeadShapeAlleles",
            handle => GeneticAssets.SetHeadShapeAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<FaceShapeAllele>("Genetics/FaceShapeAlleles",
            handle => GeneticAssets.SetFaceShapeAlleles(AssetsLoaded(handle))));
         tasks.Add(LoadAssets<AudioClip>("Musics", handle => Musics = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Dialogue>("Dialogues", handle => Dialogues = AssetsLoaded(handle)));
         tasks.Add(LoadAssets<Sprite>("BackgroundBottoms", handle => BackgroundBottoms = AssetsLoaded(handle)));
         
         // This object is later mutated by LoadLocalizedData, which writes the current language's
         // lines into it through UpdateLinesContent.
         tasks.Add(LoadAsset<ItemsDescriptions>("ItemsDescriptions", handle => InventoryItemsDescriptions = AssetLoaded(handle)));
         // The address comes from the fonts-collection enum, so each of the six collections is
         // loaded by the name GetFontsCollectionName returns and stored under the same enum value.
         tasks.Add(LoadAsset<FontsCollection>(FontsCollectionEnumMethods.GetFontsCollectionName(FontsCollectionEnum.Latin), 
            handle => FontsCollectionList[FontsCollectionEnum.Latin] = AssetLoaded(handle)));
         tasks.Add(LoadAsset<FontsCollection>(FontsCollectionEnumMethods.GetFontsCollectionName(FontsCollectionEnum.Russian), 
            handle => FontsCollectionList[FontsCollectionEnum.Russian] = AssetLoaded(handle)));
         tasks.Add(LoadAsset<FontsCollection>(FontsCollectionEnumMethods.GetFontsCollectionName(FontsCollectionEnum.Japanese),
            handle => FontsCollectionList[FontsCollectionEnum.Japanese] = AssetLoaded(handle)));
         tasks.Add(LoadAsset<FontsCollection>(FontsCollectionEnumMethods.GetFontsCollectionName(FontsCollectionEnum.Korean), 
            handle => FontsCollectionList[FontsCollectionEnum.Korean] = AssetLoaded(handle)));
         tasks.Add(LoadAsset<FontsCollection>(FontsCollectionEnumMethods.GetFontsCollectionName(FontsCollectionEnum.SimplifiedChinese), 
            handle => FontsCollectionList[FontsCollectionEnum.SimplifiedChinese] = AssetLoaded(handle)));
         tasks.Add(LoadAsset<FontsCollection>(FontsCollectionEnumMethods.GetFontsCollectionName(FontsCollectionEnum.TraditionalChinese), 
            handle => FontsCollectionList[FontsCollectionEnum.TraditionalChinese] = AssetLoaded(handle)));
         tasks.Add(LoadAsset<BuildConfig>("BuildConfig", handle => BuildConfig = AssetLoaded(handle)));
         // Unlike the dictionaries in LoadLocalizedData, this key has no language suffix, so these
         // variables are loaded once for all languages. The asset's Dictionary is wrapped
         // read-only instead of being exposed directly.
         tasks.Add(LoadAsset<UILocalizationDictionary>("CommonVariablesDictionary", handle => CommonVariables = new ReadOnlyDictionary<string, string>(AssetLoaded(handle).Dictionary)));
         // Every load is already running, so yielding the handles one by one costs about as long
         // as the slowest load, not the sum of all of them.
         foreach (AsyncOperationHandle task in tasks)
            yield return task;
      }

      /// <summary>
      /// Unwraps the single asset carried by a completed handle.
      /// </summary>
      private static T AssetLoaded<T>(AsyncOperationHandle<T> asset) where T : Object 
         => asset.Result;

      /// <summary>
      /// Builds a name-keyed lookup from a label load. Two assets with the same name under one key
      /// make Dictionary.Add throw inside the completion callback, and the property is then left
      /// unassigned. For example, two sprites both named "Ear" under "BunnyLeftEars" would do this.
      /// An empty list yields an empty dictionary.
      /// </summary>
      private static ReadOnlyDictionary<string, T> AssetsLoaded<T>(AsyncOperationHandle<IList<T>> listAssets) where T : Object
      {
         Dictionary<string, T> dictionary = new Dictionary<string, T>();
         foreach (T asset in listAssets.Result)
            dictionary.Add(asset.name, asset);
         return new ReadOnlyDictionary<string, T>(dictionary);
      }
      
      /// <summary>
      /// A coroutine that loads the strings for LocalizationManager.CurrentLanguage. Call it again
      /// after the language changes. It reads Dialogues and InventoryItemsDescriptions, so
      /// LoadAddressables must have completed first.
      /// </summary>
      public static IEnumerator LoadLocalizedData()
      {
         // Comparing the nullable property with the current language is false on the first call,
         // because null never equals a value. That lets the first load proceed.
         if (LanguageLocalizedAssetsLoadedIn == LocalizationManager.CurrentLanguage)
            yield break;
         // Recorded before the loads finish. A second call for the same language, made while these
         // loads are still pending, returns at once without waiting.
         LanguageLocalizedAssetsLoadedIn = LocalizationManager.CurrentLanguage;
         // The suffix is appended to each base name. With a suffix S, for example, the UI strings
         // come from the address "UIDictionary" + S.
         string suffix = LocalizationManager.CurrentLanguage.GetLocalizationSuffix();
         List<AsyncOperationHandle> tasks = new List<AsyncOperationHandle>();
         tasks.Add(LoadAsset<UILocalizationDictionary>("UIDictionary" + suffix, handle => UIStringsDictionary = new ReadOnlyDictionary<string, string>(AssetLoaded(handle).Dictionary)));
         tasks.Add(LoadAsset<UILocalizationDictionary>("DemoDictionary" + suffix, handle => DemoStringsDictionary = new ReadOnlyDictionary<string, string>(AssetLoaded(handle).Dictionary)));
         tasks.Add(LoadAsset<UILocalizationDictionary>("OrderCriteriaDictionary" + suffix, handle => OrderCriteriaStringsDictionary = new ReadOnlyDictionary<string, string>(AssetLoaded(handle).Dictionary)));
         tasks.Add(LoadAsset<UILocalizationDictionary>("DialogueVariablesDictionary" + suffix, handle => DialogueVariablesStringsDictionary = new ReadOnlyDictionary<string, string>(AssetLoaded(handle).Dictionary)));
         // Rather than replacing the ItemsDescriptions object loaded by LoadAddressables, this
         // updates its lines in place. That object is null if LoadAddressables has not completed.
         tasks.Add(LoadAsset<UILocalizationDictionary>("ItemsDescriptionsDictionary" + suffix, handle => InventoryItemsDescriptions.UpdateLinesContent(AssetLoaded(handle).Dictionary)));
         // One dictionary is loaded per dialogue, with its address supplied by the dialogue itself
         // for the current language. Since C# 5, the foreach variable is fresh on each iteration,
         // so every callback updates its own dialogue rather than the last one.
         foreach (Dialogue dialogue in Dialogues.Values)
            tasks.Add(LoadAsset<UILocalizationDictionary>(dialogue.GetDictionaryName(LocalizationManager.CurrentLanguage), handle => dialogue.UpdateDictionary(AssetLoaded(handle).Dictionary)));
         // As in LoadAddressables, all loads are started before any handle is awaited.
         foreach (AsyncOperationHandle task in tasks)
            yield return task;
      }

      /// <summary>
      /// Starts a load of every asset matching the key and attaches the completion callback. The
      /// optional per-asset callback is forwarded to Addressables and runs once for each asset as
      /// it loads. The handle is returned so the caller can yield on it.
      /// </summary>
      private static AsyncOperationHandle<IList<T>> LoadAssets<T>(string key, Action<AsyncOperationHandle<IList<T>>> completionAction, Action<T> callback = null) where T : Object
      {
         AsyncOperationHandle<IList<T>> loadHandle = Addressables.LoadAssetsAsync(key, callback);
         // The callback is subscribed right after the load starts, which is before the caller
         // yields on the handle. Addressables also invokes Completed for handles that have already
         // finished when the callback is subscribed.
         loadHandle.Completed += completionAction;
         return loadHandle;
      }
      
      /// <summary>
      /// Single-asset counterpart of LoadAssets: it starts the load of the asset at the key,
      /// attaches the callback, and returns the typed handle.
      /// </summary>
      private static AsyncOperationHandle<T> LoadAsset<T>(string key, Action<AsyncOperationHandle<T>> completionAction) where T : Object
      {
         AsyncOperationHandle<T> loadHandle = Addressables.LoadAssetAsync<T>(key);
         loadHandle.Completed += completionAction;
         return loadHandle;
      }
      #endregion
   }
}
