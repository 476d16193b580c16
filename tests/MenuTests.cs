using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Audio;
using Host;
using Managers;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Pointer = Host.Pointer;

namespace Tests
{
    /// <summary>
    /// The menu as the host builds it (scene 0), driven by the host's commands, each test from a fresh
    /// persistent data folder.
    /// </summary>
    [Collection("Engine")]
    public class MenuTests : IDisposable
    {
        private readonly string persistentPath = Path.Combine(Path.GetTempPath(), "menu-tests-" + Guid.NewGuid());

        public MenuTests() => NewRun();

        public void Dispose() => NewRun();

        /// <summary>
        /// Begins a new run of the game, as a new start would: no objects, registered assets or loaded tables
        /// left from other tests (which register their own assets), and no quit requested.
        /// </summary>
        private static void NewRun()
        {
            foreach (GameObject root in Engine.RootObjects().ToArray()) Object.DestroyImmediate(root);
            Addressables.Clear();
            const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
            // The host's record of what it registered.
            foreach (FieldInfo field in typeof(GameAssets).GetFields(statics))
                if (field.GetValue(null) is IDictionary registeredAssets) registeredAssets.Clear();
            typeof(GameAssets).GetField("registered", statics).SetValue(null, false);
            typeof(AssetsManager).GetField("areAssetsLoaded", statics).SetValue(null, false);
            typeof(AssetsManager).GetProperty(nameof(AssetsManager.LanguageLocalizedAssetsLoadedIn)).SetValue(null, null);
            typeof(MusicManager).GetField("hasMusicPlayer", statics).SetValue(null, false);
            typeof(Engine).GetProperty(nameof(Engine.QuitRequested)).SetValue(null, false);
        }

        private void StartMenu()
        {
            Program.Start("Menu", persistentPath);
            Program.Execute("wait 2");
        }

        private static string Text(string name) => Pointer.Find(name).GetComponent<TMP_Text>().text;

        private static float Value(string name) => Pointer.Find(name).GetComponent<Slider>().value;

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
        public void TheMenuLoadsBehindItsLoadingCanvasThenPlaysTheThemeAmongBunnies()
        {
            Program.Start("Menu", persistentPath);
            Assert.True(Pointer.Find("LoadingCanvas").activeSelf);

            Program.Execute("wait 2");

            Assert.Throws<ArgumentException>(() => Pointer.Find("LoadingCanvas"));
            Assert.Contains(MusicManager.MusicPlayerController.GetComponents<AudioSource>(),
                s => s.isPlaying && s.clip.name == "HorribunniesMainTheme");
            Assert.Equal(1, Pointer.Find("BunniesHolder").transform.childCount);
        }

        [Fact]
        public void ANewLanguageChangesTheMenuTexts()
        {
            StartMenu();
            Assert.Equal("Play", Text("StartButtonText"));

            Program.Execute("click OptionsButton");
            Program.Execute("click LanguageDropdownHead");
            Program.Execute("click Français");
            Program.Execute("wait 1");

            Assert.Equal("Jouer", Text("StartButtonText"));
            Assert.Equal("Langue", Text("LanguageLabel"));
            Assert.Equal("Français", Text("LanguageDropdownHeadText"));
        }

        [Fact]
        public void ResolutionFullscreenAndVolumesAreSavedAndShownAfterARestart()
        {
            StartMenu();
            Program.Execute("click OptionsButton");
            Program.Execute("click ResolutionDropdownHead");
            Program.Execute("click 1280 x 720");
            Program.Execute("click FullscreenCheckbox");
            Program.Execute("drag MusicVolumeHandle MusicVolumeSlider");
            Program.Execute("drag EffectsVolumeHandle EffectsVolumeLabel");

            StartMenu();
            Program.Execute("click OptionsButton");

            Assert.Equal("1280 x 720", Text("ResolutionDropdownHeadText"));
            Assert.Equal("CheckboxTicked", Pointer.Find("FullscreenCheckMark").GetComponent<Image>().sprite.name);
            Assert.Equal((0.5f, 0f), (Value("MusicVolumeSlider"), Value("EffectsVolumeSlider")));
            Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
        }

        [Fact]
        public void TheCreditsOpenAndClose()
        {
            StartMenu();
            CanvasGroup credits = Pointer.Find("CreditsPanel").GetComponent<CanvasGroup>();

            Program.Execute("click CreditsButton");
            Assert.Equal((1f, 0f), (credits.alpha, Pointer.Find("MainPanel").GetComponent<CanvasGroup>().alpha));

            Program.Execute("click CreditsCloseButton");
            Assert.Equal((0f, 1f), (credits.alpha, Pointer.Find("MainPanel").GetComponent<CanvasGroup>().alpha));
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            StartMenu();

            Program.Execute("click QuitButton");

            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void EachSocialButtonOpensItsAddress()
        {
            StartMenu();

            List<string> lines = Logged(() =>
            {
                foreach (string network in new[] { "Facebook", "Twitter", "Instagram", "Discord" })
                    Program.Execute("click " + network + "Button");
            });

            Assert.Equal(new[] { "[open] https://facebook.com/ExampleGame", "[open] https://twitter.com/ExampleGame",
                "[open] https://instagram.com/ExampleGame", "[open] https://discord.gg/example" }, lines);
        }

        [Fact]
        public void AValidNewsletterAddressIsAppendedAndTheGameResetsToTheMenu()
        {
            StartMenu();
            string file = Path.Combine(Application.dataPath, "Database", "NewsletterEmails.json");
            string before = File.ReadAllText(file);
            try
            {
                foreach (char c in "ann@mail.fr") Program.Execute("key " + c);

                List<string> lines = Logged(() => Program.Execute("key Return"));

                Assert.Contains("[scene] loaded Menu", lines);
                Assert.Contains("\"address\": \"ann@mail.fr\"", File.ReadAllText(file));
                Assert.Contains("\"screenshotsNames\": []", File.ReadAllText(file));
            }
            finally
            {
                File.WriteAllText(file, before);
            }
        }

        [Fact]
        public void AnInvalidNewsletterAddressShowsTheErrorAndWritesNothing()
        {
            StartMenu();
            string file = Path.Combine(Application.dataPath, "Database", "NewsletterEmails.json");
            string before = File.ReadAllText(file);
            foreach (char c in "ann@") Program.Execute("key " + c);

            Program.Execute("key Return");

            Assert.True(Pointer.Find("NewsletterErrorText").GetComponent<TMP_Text>().enabled);
            Assert.Equal(before, File.ReadAllText(file));
            Assert.Equal("Menu", Engine.ActiveScene);
        }

        [Fact]
        public void StartLoadsTheMainScene()
        {
            StartMenu();

            Program.Execute("click StartButton");

            Assert.Equal("Main", Engine.ActiveScene);
        }
    }
}
