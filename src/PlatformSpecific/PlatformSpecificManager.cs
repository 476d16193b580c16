using Localization;
using Managers;
using UnityEngine;

namespace PlatformSpecific
{
    public static class PlatformSpecificManager
    {
        public static void Init()
        {
#if UNITY_STANDALONE_WIN
            if (AssetsManager.BuildConfig.IsSteamBuild)
            {
                SteamworksManager.InstantiateSteamworksManager();
            }
#endif
        }

        // Used to query the platform for a default language
        // Returned value is true if Supported language was correctly
        // filled with a platform provided language or a fallback
        // value.
        public static bool TryGetPlatformDefaultLanguage(out SupportedLanguage supportedLanguage)
        {
#if UNITY_STANDALONE_WIN
            if (AssetsManager.BuildConfig.IsSteamBuild && SteamworksManager.IsValid)
            {
                supportedLanguage = SteamworksManager.GetSteamLanguage();
                return true;
            }
#endif
            
            supportedLanguage = SupportedLanguage.English;
            return false;
        }

        public static void OpenPlatformStorePage()
        {
#if UNITY_STANDALONE_WIN
            if (AssetsManager.BuildConfig.IsSteamBuild && SteamworksManager.IsValid)
            {
                SteamworksManager.OpenStorePageOverlay();
                return;
            }
#endif
            
            // Default to steam link if not on steam
            Application.OpenURL(SteamworksManager.StoreURL);
        }
    }
}
