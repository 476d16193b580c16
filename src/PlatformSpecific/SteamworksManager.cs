/*
 * Starts the Steam client once per run by creating a persistent manager object, pumps Steam
 * callbacks every frame while that object lives, and shuts the client down when the object is
 * disabled or the application quits. It also maps Steam's game language code to a supported
 * language. It opens the store page either in the Steam overlay or in a browser.
 */
using System;
using Localization;
using Managers;
using UnityEngine;
using Steamworks;

namespace PlatformSpecific
{
    // ReSharper disable once InconsistentNaming
    public class SteamworksManager : MonoBehaviour
    {
        // ReSharper disable once InconsistentNaming
        private const uint AppID = 0;

        // ReSharper disable once InconsistentNaming
        private const uint DemoAppID = 0;
        
        public const string StoreURL = "https://store.steampowered.com/app/0/Horribunnies/";

        /// <summary>
        /// Set when the manager object is created, before SteamClient.Init is attempted, so it
        /// stays true even if Init throws; Update and OpenStorePageOverlay check it.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitlyAttribute]
        private static bool isInitialized;
        
        public static bool IsValid => SteamClient.IsValid;

        [JetBrains.Annotations.UsedImplicitlyAttribute]
        public static void InstantiateSteamworksManager()
        {
            if (isInitialized) return;
            
            // DontDestroyOnLoad keeps the callback-pumping object alive across scene loads.
            DontDestroyOnLoad(Instantiate(AssetsManager.Prefabs[nameof(SteamworksManager)]));
            isInitialized = true;
            
            OnApplicationStart();
        }

        private static void OnApplicationStart()
        {
            try
            {
                // Chooses the demo app id when the build config says so; any exception from Init
                // is caught below, so callers test IsValid before using Steam.
                SteamClient.Init(AssetsManager.BuildConfig.HasSteamDemoAppID ? DemoAppID : AppID, true);
            }
            catch (Exception _)
            {
                // Failed to init
                // Make sure the steam client is running
            }
        }

        public static SupportedLanguage GetSteamLanguage()
        {
            // Several Steam codes can map to one language, for example "latam" to Spanish and
            // "portuguese" to Brazilian; any unlisted code falls back to English.
            return SteamApps.GameLanguage switch
            {
                "french" => SupportedLanguage.French,
                "english" => SupportedLanguage.English,
                "spanish" or "latam" => SupportedLanguage.Spanish,
                "portuguese" or "brazilian" => SupportedLanguage.Brazilian,
                "russian" => SupportedLanguage.Russian,
                "schinese" => SupportedLanguage.SimplifiedChinese,
                "tchinese" => SupportedLanguage.TraditionalChinese,
                "polish" => SupportedLanguage.Polish,
                "japanese" => SupportedLanguage.Japanese,
                "italian" => SupportedLanguage.Italian,
                "german" => SupportedLanguage.German,
                "koreana" => SupportedLanguage.Korean,
                "turkish" => SupportedLanguage.Turkish,
                _ => SupportedLanguage.English
            };
        }

        public static void OpenStorePageOverlay()
        {
            if (isInitialized)
            {
                SteamFriends.OpenWebOverlay(StoreURL);    
            }
            else
            {
                // If Steam is not running, for example on a demo version, we just open a browser window
                Application.OpenURL(StoreURL);
            }
        }

        private void Update()
        {
            if (isInitialized)
            {
                SteamClient.RunCallbacks();   
            }
        }

        private void OnDisable()
        {
            SteamClient.Shutdown();
        }

        private void OnApplicationQuit()
        {
            SteamClient.Shutdown();
        }
    }
}
