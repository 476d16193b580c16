/*
 * Opens the Screenshots folder under the persistent data path in Windows Explorer when its button
 * is clicked.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using UI.Button;
using UnityEngine;

namespace Inventory.Items.CameraItem
{
    public class PhotoGalleryButtonController : MonoBehaviour
    {
        [SerializeField] private ButtonController buttonController;

        private void Awake()
        {
            buttonController.OnClick += HandleClick;
        }

        private void HandleClick()
        {
            var dirExists = false;

            // Replace slashes with backslashes for windows
            var dir = $"{Application.persistentDataPath}/Screenshots".Replace("/", "\\");
            if (Directory.Exists(dir)) dirExists = true;

            try
            {
                // If the folder exists, /root opens Explorer at it; otherwise /select asks
                // Explorer to show the path within its parent. A Win32Exception from Process.Start
                // is caught and ignored, so the click has no effect.
                Process.Start("explorer.exe", dirExists ? $"/root,{dir}" : $"/select,{dir}");
            }
            catch (Win32Exception)
            {
                // tried to open win explorer in mac
                // just silently skip error
            }
        }

        private void OnDestroy()
        {
            buttonController.OnClick -= HandleClick;
        }
    }
}
