// Stand-in for the outside package Facepunch.Steamworks (Steamworks), a plain stand-in: a Steam client that
// is never running here, so Init fails and the game takes its paths without Steam.
using System;

namespace Steamworks
{
    public static class SteamClient
    {
        /// <summary>
        /// False: no client ever starts here.
        /// </summary>
        public static bool IsValid => false;

        public static void Init(uint appid, bool asyncCallbacks)
        {
            throw new Exception("Steam client is not running: could not start Steam for app " + appid + ".");
        }

        /// <summary>
        /// Delivers the pending client callbacks: there are none without a client.
        /// </summary>
        public static void RunCallbacks()
        {
        }

        /// <summary>
        /// Closes the client connection: there is none to close.
        /// </summary>
        public static void Shutdown()
        {
        }

        internal static Exception NotRunning() => new InvalidOperationException("Steam client is not running.");
    }

    public static class SteamApps
    {
        /// <summary>
        /// The language the player picked in the client, which does not run here.
        /// </summary>
        public static string GameLanguage => throw SteamClient.NotRunning();
    }

    public static class SteamFriends
    {
        public static void OpenWebOverlay(string url)
        {
            throw SteamClient.NotRunning();
        }
    }
}
