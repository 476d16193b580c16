/*
 * Tests the demo-end and teaser scenes by starting the game through HostRun.Start, then driving it
 * with the host's text commands (key, click, wait) through Program.Execute. Results are read from
 * scene objects, TMP texts, Engine.Log and Engine.QuitRequested. HostRun resets the engine before
 * and after each test, and gives each test instance a new temporary persistent folder. The
 * save-file test writes the bunny save under Application.dataPath, so it keeps that file's text
 * and writes it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bunnies;
using Bunnies.Data;
using Host;
using Localization;
using Managers;
using Misc.SteamTeaserScripts;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Pointer = Host.Pointer;

namespace Tests
{
    /// <summary>
    /// The demo-end and teaser scenes as the host builds them, driven by the host's commands, each test from a
    /// fresh persistent data folder; and the bunny looks store that the teaser loads.
    /// </summary>
    [Collection("Engine")]
    public class DemoEndTeaserTests : HostRun
    {
        /// <summary>
        /// The single line the host logs when the wishlist button opens the store: the "[open] "
        /// prefix, then the store URL constant.
        /// </summary>
        private const string StoreAddress = "[open] " + PlatformSpecific.SteamworksManager.StoreURL;

        /// <summary>Whether the scene's object of that name is active.</summary>
        private static bool IsShown(string name) =>
            Engine.RootObjects().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).First(t => t.name == name).gameObject.activeInHierarchy;

        /// <summary>
        /// Looked up anew on each access, so after staging or a reload it returns the bunny present
        /// at that moment.
        /// </summary>
        private static BunnyController Moko => Pointer.Find("Moko").GetComponentInChildren<BunnyController>();

        private static string HeadSprite(BunnyController bunny) => bunny.BunnyVisualsReferencesHolder.BunnyBodyPartsListOfSpriteRenderers.Head.sprite.name;

        /// <summary>
        /// Collects every line logged while the action runs; the finally puts the previous logger
        /// back even if the action throws.
        /// </summary>
        private static List<string> Logged(Action action)
        {
            var lines = new List<string>();
            Action<string> log = Engine.Log;
            Engine.Log = lines.Add;
            try { action(); }
            finally { Engine.Log = log; }
            return lines;
        }

        [Fact]
        public void ContinueShowsTheRoadmapThenEscapeQuits()
        {
            Start("DemoEnd", 2f);
            // Escape on the first page must not quit; the same key quits only once Continue has
            // shown the roadmap.
            Program.Execute("key Escape");
            Assert.False(Engine.QuitRequested);

            Program.Execute("click ContinueButton");

            Assert.False(IsShown("DemoEndText") || IsShown("ContinueButton"));
            Assert.Equal("What comes next", Text("RoadmapTitle"));
            Assert.Equal("Press Escape to quit", Text("EscapeMessage"));
            Program.Execute("key Escape");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void TeaserKeysStageAScenePlayItAndReloadTheScene()
        {
            Start("Teaser", 2f);
            Program.Execute("key m");
            Assert.True(IsShown("MokoSyringe"));

            // The Debug key, then three seconds of play, bring up the dialogue line checked below.
            Program.Execute("key Debug");
            Program.Execute("wait 3");
            Assert.Contains("I want a bunny just like it", Text("DialogueText"));
            Program.Execute("key d");
            Assert.False(IsShown("TeaserDialogueBox"));

            // Only the r press is captured, so the list holds the scene-load line it causes; the
            // wait lets the reloaded scene settle.
            List<string> lines = Logged(() => Program.Execute("key r"));
            Program.Execute("wait 2");

            Assert.Contains("[scene] loaded Teaser", lines);
            // The reload clears the staging done by m, and d, which hid the box before, now shows
            // it.
            Assert.False(IsShown("MokoSyringe"));
            Program.Execute("key d");
            Assert.True(IsShown("TeaserDialogueBox"));
        }

        [Fact]
        public void TheFinaleBreaksTheCageAndTheBigBoxDrawsInTheFreedBabies()
        {
            Start("Teaser", 2f);
            Program.Execute("key f");
            // Debug is pressed three times, followed by 3, 5 and 8 seconds of play, 16 s in all.
            foreach (float seconds in new[] { 3f, 5f, 8f })
            {
                Program.Execute("key Debug");
                Program.Execute("wait " + seconds);
            }

            Vector2 centre = Pointer.Find("BigBoxCenter").transform.position;
            // Entries that compare equal to null, as destroyed Unity objects do, are dropped so
            // only live babies are measured.
            List<BunnyController> babies = Object.FindObjectOfType<BabyBunniesSpawner>().bunnies.Where(b => b != null).ToList();
            // Guards against Assert.All passing on an empty list.
            Assert.NotEmpty(babies);
            Assert.All(babies, baby => Assert.True(Vector2.Distance(centre, baby.BunnyRigidbody.position) < 0.01f));
        }

        [Fact]
        public void MokoWearsTheLooksSavedUnderItsTeaserIds()
        {
            Start("Teaser", 2f);
            Assert.Equal("HeadA", HeadSprite(Moko));

            Program.Execute("key m");

            Assert.Equal(31, Moko.SerializationId);
            Assert.Equal("HeadE", HeadSprite(Moko));
        }

        [Fact]
        public void WithoutASteamClientTheGameKeepsEnglishOrTheSavedLanguageAndTheStoreOpensInTheBrowser()
        {
            Start("Menu", 2f);
            Start("DemoEnd", 2f);
            Assert.Equal("Add to wishlist", Text("WishlistButtonText"));
            Assert.Equal(new[] { StoreAddress }, Logged(() => Program.Execute("click WishlistButton")));

            // Saving French as the preference and restarting the scene shows the French label, so
            // a saved language replaces English.
            LocalizationManager.ChangePlayerPreferences(SupportedLanguage.French);
            Start("DemoEnd", 2f);

            Assert.Equal("Ajouter à la liste de souhaits", Text("WishlistButtonText"));
        }

        [Fact]
        public void SavedBunniesGetTheNextIdAreOverriddenInPlaceAndCanAllBeDeleted()
        {
            Start("DemoEnd", 2f);
            string file = Path.Combine(Application.dataPath, "Database", "EditorBunnyDataSave.json");
            string shipped = File.ReadAllText(file);
            try
            {
                DataManager.LoadData();
                BunnyData moko = DataManager.GetSpecificBunnyDataController(15).GetBunnyDataCopy();

                // The new bunny takes the next id: with 15 and 31 loaded, the copy of 15 becomes
                // 32.
                DataManager.SaveWithNewBunnyData(moko);
                DataManager.LoadData();
                Assert.Equal(new[] { 15, 31, 32 }, DataManager.BunniesDataControllers.Select(c => c.Id));

                // Index 1 is the second controller, id 31; data that keeps id 31 leaves the id
                // list unchanged and replaces only its contents, which now carry the copied face
                // pack.
                DataManager.OverrideBunnyData(1, new BunnyData(31, moko));
                DataManager.LoadData();
                Assert.Equal(new[] { 15, 31, 32 }, DataManager.BunniesDataControllers.Select(c => c.Id));
                Assert.Equal("FacesPackA", DataManager.GetSpecificBunnyDataController(31).GetBunnyDataCopy().BunnyFacesPack.name);

                DataManager.DeleteAllSavedBunnies();
                DataManager.LoadData();
                Assert.Empty(DataManager.BunniesDataControllers);
                Assert.False(DataManager.AreThereBunniesDataControllers);
            }
            finally
            {
                File.WriteAllText(file, shipped);
            }
        }
    }
}
