/*
 * Drives the menu scene through host commands and checks what it does. The loading canvas, music
 * and menu bunnies are covered, as are language, saved display and volume options, the credits
 * panel and quitting. The social buttons and the newsletter form are checked too. StartMenu starts
 * a run and waits two seconds for loading to finish. Calling it again restarts on the same
 * persistent folder, so only saved settings carry over. Logged swaps the engine's log for a list,
 * which lets tests read the host's log lines for opened links and scene loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Audio;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Pointer = Host.Pointer;

namespace Tests
{
    /// <summary>
    /// The menu as the host builds it (scene 0), driven by the host's commands, each test from a fresh
    /// persistent data folder.
    /// </summary>
    [Collection("Engine")]
    public class MenuTests : HostRun
    {

        /// <summary>
        /// Two seconds is enough for the loading canvas to hide, as the first test shows.
        /// </summary>
        private void StartMenu()
        {
            Program.Start("Menu", persistentPath);
            Program.Execute("wait 2");
        }

        private static float Value(string name) => Pointer.Find(name).GetComponent<Slider>().value;

        /// <summary>
        /// The engine's log is restored in finally, even if the action throws, so later tests log
        /// as before.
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
        public void TheMenuLoadsBehindItsLoadingCanvasThenPlaysTheThemeAmongBunnies()
        {
            Program.Start("Menu", persistentPath);
            // Read straight after Start, before any wait, so the loading canvas is still shown.
            GameObject loading = Engine.RootObjects().Single(r => r.name == "LoadingCanvas");
            Assert.True(loading.activeInHierarchy);

            Program.Execute("wait 2");

            Assert.False(loading.activeInHierarchy);
            Assert.Contains(MusicManager.MusicPlayerController.gameObject.GetComponents<AudioSource>(),
                s => s.isPlaying && s.clip.name.EndsWith("MainTheme"));
            // The menu shows exactly one bunny under its holder.
            Assert.Single(Pointer.Find("BunniesHolder").transform.Cast<Transform>());
        }

        [Fact]
        public void ANewLanguageChangesTheMenuTexts()
        {
            StartMenu();
            Assert.Equal("Play", Text("StartButtonText"));

            Program.Execute("click OptionsButton");
            Program.Execute("click LanguageDropdownHead");
            // Dropdown options are clicked by their shown label.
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
            // The asserts after the restart expect these drops to leave music at 0.5 and effects
            // at 0.
            Program.Execute("drag MusicVolumeHandle MusicVolumeSlider");
            Program.Execute("drag EffectsVolumeHandle EffectsVolumeLabel");

            // Restarting on the same persistent path shows that the choices come back from saved
            // settings, not from the live scene.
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
            // Opening the credits swaps the two panels' alphas, and closing swaps them back.
            Assert.Equal((1f, 0f), (credits.alpha, Pointer.Find("MainPanel").GetComponent<CanvasGroup>().alpha));

            Program.Execute("click CreditsCloseButton");
            Assert.Equal((0f, 1f), (credits.alpha, Pointer.Find("MainPanel").GetComponent<CanvasGroup>().alpha));
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            StartMenu();

            Program.Execute("click QuitButton");

            // Quit is seen through the engine's flag, so the test process keeps running.
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void EachSocialButtonOpensItsAddress()
        {
            StartMenu();

            // Each button logs one open line, in the order clicked.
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
            // The newsletter file lives under the data folder, not the per-test persistent folder,
            // so its text is kept and written back in finally.
            string file = Path.Combine(Application.dataPath, "Database", "NewsletterEmails.json");
            string before = File.ReadAllText(file);
            try
            {
                foreach (char c in "ann@mail.fr") Program.Execute("key " + c);

                // Return submits the form. The captured log shows the game reloading the menu
                // after a valid address.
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
            // An address with nothing after the @ is rejected, so the file needs no restoring.
            foreach (char c in "ann@") Program.Execute("key " + c);

            Program.Execute("key Return");

            Assert.True(Pointer.Find("NewsletterErrorText").GetComponent<TMP_Text>().enabled);
            Assert.Equal(before, File.ReadAllText(file));
            Assert.Equal("Menu", Engine.ActiveScene);
        }
    }
}
