using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Audio;
using Host;
using Localization;
using Managers;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// A test through the scenes the host builds: each begins and ends as a new start of the game would, with no
    /// objects, registered assets, loaded tables or chosen language left from other tests, no quit requested, time
    /// running, and a fresh persistent data folder.
    /// </summary>
    public abstract class HostRun : IDisposable
    {
        protected readonly string persistentPath = Path.Combine(Path.GetTempPath(), "host-tests-" + Guid.NewGuid());

        protected HostRun() => NewRun();

        public virtual void Dispose() => NewRun();

        private static void NewRun()
        {
            foreach (GameObject root in Engine.RootObjects().ToArray()) Object.DestroyImmediate(root);
            const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
            // The host's record of what it registered.
            foreach (FieldInfo field in typeof(GameAssets).GetFields(statics))
                if (field.GetValue(null) is IDictionary registeredAssets) registeredAssets.Clear();
            typeof(GameAssets).GetField("registered", statics).SetValue(null, false);
            typeof(AssetsManager).GetField("areAssetsLoaded", statics).SetValue(null, false);
            typeof(AssetsManager).GetProperty(nameof(AssetsManager.LanguageLocalizedAssetsLoadedIn)).SetValue(null, null);
            typeof(LocalizationManager).GetProperty(nameof(LocalizationManager.CurrentLanguage)).SetValue(null, default(SupportedLanguage));
            typeof(MusicManager).GetField("hasMusicPlayer", statics).SetValue(null, false);
            typeof(Engine).GetProperty(nameof(Engine.QuitRequested)).SetValue(null, false);
            Time.timeScale = 1f;
        }

        /// <summary>Starts the game at a scene, as the start command does, and runs the given seconds.</summary>
        protected void Start(string scene, float seconds)
        {
            Program.Start(scene, persistentPath);
            Program.Execute("wait " + seconds);
        }

        protected static string Text(string name) => Host.Pointer.Find(name).GetComponent<TMP_Text>().text;
    }

    /// <summary>A test through the main scene (1), with its tutorial as the demo is saved or without it, as in the editor.</summary>
    public abstract class MainSceneRun : HostRun
    {
        public override void Dispose()
        {
            MainScene.StartTutorial = true;
            base.Dispose();
        }

        protected void StartMain(bool tutorial)
        {
            MainScene.StartTutorial = tutorial;
            Start("1", 2f);
        }

        protected static T Find<T>(string name) => Host.Pointer.Find(name).GetComponent<T>();

        /// <summary>How full a cage's gauge shows: its fill's height against the gauge's 200 pixels.</summary>
        protected static float Fill(string gauge) => ((RectTransform)Host.Pointer.Find(gauge + "GaugeFill").transform).sizeDelta.y / 200f;

        protected static void Until(Func<bool> condition, float seconds)
        {
            for (float t = 0f; t < seconds && !condition(); t += 0.1f) Engine.Run(0.1f);
            Xunit.Assert.True(condition(), "not within " + seconds + " s");
        }

        /// <summary>Lets the line (the one beginning so, if given) type out, then passes it with Return, as a player reads it.</summary>
        protected static void PassLine(string beginning = "", float seconds = 5f)
        {
            TMP_Text text = Find<TMP_Text>("DialogueText");
            Until(() => text.text.Length > 0 && text.GetParsedText().StartsWith(beginning) && text.maxVisibleCharacters >= text.textInfo.characterCount, seconds);
            Program.Execute("wait 0.3");
            Program.Execute("key Return");
            Program.Execute("wait 0.2");
        }
    }
}
