using UnityEngine;

namespace Tools.Capture
{
    /// <summary>
    /// Result of a ScreenshotUtility capture: the texture kept for in-game use and the saved file.
    /// </summary>
    public class ScreenshotInfo
    {
        /// <summary>
        /// Null when the capture was not kept in game.
        /// </summary>
        public Texture2D InGameTexture { get; }
        /// <summary>
        /// Full path of the PNG file; null when the capture was not saved.
        /// </summary>
        public string Path { get; }

        public ScreenshotInfo(Texture2D inGameTexture, string path)
        {
            InGameTexture = inGameTexture;
            Path = path;
        }
    }
}
