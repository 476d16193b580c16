using System.Collections;
using Inventory.Items.CameraItem;
using Managers;
using Tools.Capture;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Takes the screenshot key's pictures: the whole screen is saved, its path recorded for the
    /// newsletter, and the photo shown in game.
    /// </summary>
    public static class ScreenshotHelper
    {
        /// <summary>
        /// The capture runs on the photo controller that shows it, so it needs the main scene's UI.
        /// </summary>
        public static void TakeFullScreenshot()
        {
            PhotoController photoController = GameManager.UIController.PhotoController;
            photoController.StartCoroutine(DoFullScreenshot(photoController));
        }

        private static IEnumerator DoFullScreenshot(PhotoController photoController)
        {
            ScreenshotUtility screenshotUtility = new ScreenshotUtility(GameManager.MainCamera, Screen.width, Screen.height,
                true, true, true, false, 1);
            yield return screenshotUtility.DoScreenshot();
            SceneSwitcher.AddScreenshotPathToList(screenshotUtility.ScreenshotInfo.Path);
            photoController.ReceivePhoto(screenshotUtility.ScreenshotInfo);
        }
    }
}
