using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start, in place of the Unity player: registers the scene builders and the assets, loads the first
    /// scene (the first argument: a build index or a scene name, 0 by default), then runs frames and reads one
    /// command a line from standard input: wait S, key K, click NAME, drag NAME NAME [S], hover NAME, show [NAME],
    /// quit.
    /// </summary>
    public static class Program
    {
        public const float Frame = 1f / 60f;

        public static int Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "0");
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                try { Execute(line); }
                catch (Exception e) when (e is ArgumentException || e is FormatException) { Console.WriteLine("[host] " + e.Message); }
            }
            if (!Engine.QuitRequested) Engine.Quit();
            Console.WriteLine("[host] quit");
            return 0;
        }

        /// <summary>Sets the game's folders, registers the scenes and the assets, and loads the first scene.</summary>
        public static void Start(string scene, string persistentDataPath = null)
        {
            Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
            Application.persistentDataPath = persistentDataPath ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
            // The programs the game starts (Windows Explorer, for the photo gallery) are found beside the host first.
            string path = Environment.GetEnvironmentVariable("PATH") ?? "";
            if (!path.StartsWith(AppContext.BaseDirectory)) Environment.SetEnvironmentVariable("PATH", AppContext.BaseDirectory + Path.PathSeparator + path);
            // The same draws at each start, so a session's commands play out alike.
            UnityEngine.Random.InitState(1);
            Scenes.Register();
            GameAssets.Register();
            string name = int.TryParse(scene, out int index) ? Engine.SceneName(index) : scene;
            if (name == null) throw new ArgumentException("No scene " + scene);
            Engine.Load(name);
            Engine.Step(Frame);
        }

        /// <summary>Runs one command line.</summary>
        public static void Execute(string line)
        {
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "key":
                    Pointer.Key(rest);
                    break;
                case "click":
                    Pointer.Click(rest);
                    break;
                case "drag":
                    string[] names = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (names.Length != 2 && names.Length != 3) throw new ArgumentException("drag takes two names (and seconds to rub over the second)");
                    Pointer.Drag(names[0], names[1], names.Length == 3 ? float.Parse(names[2], CultureInfo.InvariantCulture) : 0f);
                    break;
                case "hover":
                    Pointer.MoveOver(rest);
                    break;
                case "show":
                    Console.Write(Display.Show(rest));
                    break;
                case "quit":
                    Engine.Quit();
                    break;
                default:
                    throw new ArgumentException("Unknown command " + words[0] + " (wait, key, click, drag, hover, show, quit)");
            }
        }
    }
}
