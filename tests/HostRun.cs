using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Audio;
using Host;
using Managers;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// A test through the scenes the host builds: each begins and ends as a new start of the game would, with no
    /// objects, registered assets or loaded tables left from other tests (some register their own assets), no quit
    /// requested, and a fresh persistent data folder.
    /// </summary>
    public abstract class HostRun : IDisposable
    {
        protected readonly string persistentPath = Path.Combine(Path.GetTempPath(), "host-tests-" + Guid.NewGuid());

        protected HostRun() => NewRun();

        public virtual void Dispose() => NewRun();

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

        /// <summary>Starts the game at a scene, as the start command does, and runs the given seconds.</summary>
        protected void Start(string scene, float seconds)
        {
            Program.Start(scene, persistentPath);
            Program.Execute("wait " + seconds);
        }

        protected static string Text(string name) => Host.Pointer.Find(name).GetComponent<TMP_Text>().text;
    }
}
