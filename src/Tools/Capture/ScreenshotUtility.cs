using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Tools.Capture
{
    /// <summary>
    /// Captures either the whole screen, UI included, or what one camera sees, then keeps the
    /// texture for in-game use and/or saves it as a PNG under the persistent data Screenshots
    /// folder. DoScreenshot is a coroutine: the capture waits for the end of the frame, once
    /// everything is drawn.
    /// </summary>
    public class ScreenshotUtility
    {
        #region LOCAL VARIABLES
        private readonly Camera camera;
        private readonly int width;
        private readonly int height;
        private readonly bool isFullScreen;
        private readonly bool keepInGameTexture;
        private readonly bool saveToFile;
        private readonly bool hasTransparentBackground;
        private readonly int superSize;
        #endregion
        #region PROPERTIES
        /// <summary>
        /// The folder that the gallery button opens.
        /// </summary>
        private static string ScreenshotsFolder => Application.persistentDataPath + "/Screenshots";
        /// <summary>
        /// Null until DoScreenshot has finished.
        /// </summary>
        public ScreenshotInfo ScreenshotInfo { get; private set; }
        #endregion
        #region INITIALIZE
        /// <summary>
        /// A full screen capture ignores camera, width, height and transparency; a camera capture
        /// is rendered at width and height. Both are multiplied by superSize.
        /// </summary>
        public ScreenshotUtility(Camera camera, int width, int height, bool isFullScreen, bool keepInGameTexture,
            bool saveToFile, bool hasTransparentBackground, int superSize)
        {
            this.camera = camera;
            this.width = width;
            this.height = height;
            this.isFullScreen = isFullScreen;
            this.keepInGameTexture = keepInGameTexture;
            this.saveToFile = saveToFile;
            this.hasTransparentBackground = hasTransparentBackground;
            this.superSize = superSize;
        }
        #endregion
        #region BASIC METHODS
        public IEnumerator DoScreenshot()
        {
            yield return new WaitForEndOfFrame();
            Texture2D texture = isFullScreen ? ScreenCapture.CaptureScreenshotAsTexture(superSize) : RenderCamera();
            string path = saveToFile ? SaveToFile(texture) : null;
            if (!keepInGameTexture)
            {
                Object.Destroy(texture);
                texture = null;
            }
            ScreenshotInfo = new ScreenshotInfo(texture, path);
        }

        private Texture2D RenderCamera()
        {
            int textureWidth = width * superSize;
            int textureHeight = height * superSize;
            RenderTexture renderTexture = new RenderTexture(textureWidth, textureHeight, 24);
            Color backgroundColor = camera.backgroundColor;
            if (hasTransparentBackground)
            {
                camera.backgroundColor = Color.clear;
            }
            camera.targetTexture = renderTexture;
            camera.Render();
            RenderTexture.active = renderTexture;
            Texture2D texture = new Texture2D(textureWidth, textureHeight,
                hasTransparentBackground ? TextureFormat.RGBA32 : TextureFormat.RGB24, false);
            texture.ReadPixels(new Rect(0, 0, textureWidth, textureHeight), 0, 0);
            texture.Apply();
            // Puts the camera back as it was, so it draws to the screen again.
            RenderTexture.active = null;
            camera.targetTexture = null;
            camera.backgroundColor = backgroundColor;
            Object.Destroy(renderTexture);
            return texture;
        }

        /// <summary>
        /// Files are named after the capture time, to the millisecond, so they never overwrite.
        /// </summary>
        private static string SaveToFile(Texture2D texture)
        {
            Directory.CreateDirectory(ScreenshotsFolder);
            string path = $"{ScreenshotsFolder}/Screenshot_{DateTime.Now:yyyy-MM-dd_HH-mm-ss-fff}.png";
            File.WriteAllBytes(path, texture.EncodeToPNG());
            return path;
        }
        #endregion
    }
}
