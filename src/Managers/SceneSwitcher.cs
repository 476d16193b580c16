/*
 * Keeps screenshot paths for the session and loads the menu scene on reset. Initialize and
 * HandleMainSceneExit pair the OnDebugKeyDown subscription, so the debug key resets only between
 * GameManager's Awake and OnDestroy.
 */
using Inputs;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace Managers
{
    /// <summary>
    /// Handles returning to the menu scene and collecting screenshot paths.
    /// </summary>
    public static class SceneSwitcher
    {
        /// <summary>
        /// Build index passed to SceneManager.LoadScene.
        /// </summary>
        private const int MenuSceneIndex = 0;
        private static List<string> screenshotPaths = new List<string>();
        public static IReadOnlyList<string> ScreenshotPaths => screenshotPaths.AsReadOnly();

        public static void Initialize()
        {
            screenshotPaths = new List<string>();
            GameManager.OnDebugKeyDown += ResetGame;
        }

        public static void AddScreenshotPathToList(string path) => screenshotPaths.Add(path);

        public static void ResetGame() => SceneManager.LoadScene(MenuSceneIndex);

        public static void HandleMainSceneExit() => GameManager.OnDebugKeyDown -= ResetGame;
    }
}
