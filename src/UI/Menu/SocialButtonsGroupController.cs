/*
 * Opens a fixed web page for each of four social buttons. Awake subscribes one static handler per
 * button, and each handler passes its constant URL to Application.OpenURL. OnDestroy removes the
 * handlers again.
 */
using UI.Button;
using UnityEngine;

namespace UI.Menu
{
    public class SocialButtonsGroupController : MonoBehaviour
    {
        #region Private fields

        [SerializeField]
        private ButtonController facebookButton;
        [SerializeField]
        private ButtonController twitterButton;
        [SerializeField]
        private ButtonController instagramButton;
        [SerializeField]
        private ButtonController discordButton;

        /// <summary>
        /// The page addresses are compile-time constants, so changing one means editing it here.
        /// </summary>
        private const string FacebookLink = "https://facebook.com/ExampleGame";
        private const string TwitterLink = "https://twitter.com/ExampleGame";
        private const string InstagramLink = "https://instagram.com/ExampleGame";
        private const string DiscordLink = "https://discord.gg/example";

        #endregion Private fields

        #region MonoBehaviour methods

        private void Awake()
        {
            // Static methods can be added and later removed like instance ones, because delegate
            // equality compares the target method.
            facebookButton.OnClick += HandleFacebookClick;
            twitterButton.OnClick += HandleTwitterClick;
            instagramButton.OnClick += HandleInstagramClick;
            discordButton.OnClick += HandleDiscordClick;
        }

        #endregion MonoBehaviour methods

        #region Private methods

        /// <summary>
        /// The handlers use only constants, so they are static and need no instance.
        /// </summary>
        private static void HandleFacebookClick()
        {
            Application.OpenURL(FacebookLink);
        }

        private static void HandleTwitterClick()
        {
            Application.OpenURL(TwitterLink);
        }

        private static void HandleInstagramClick()
        {
            Application.OpenURL(InstagramLink);
        }

        private static void HandleDiscordClick()
        {
            Application.OpenURL(DiscordLink);
        }

        private void OnDestroy()
        {
            // Each button is checked first because Unity may already have destroyed it when this
            // component is torn down, and a destroyed object compares equal to null.
            if(facebookButton != null)
            {
                facebookButton.OnClick -= HandleFacebookClick;
            }

            if(twitterButton != null)
            {
                twitterButton.OnClick -= HandleTwitterClick;
            }

            if(instagramButton != null)
            {
                instagramButton.OnClick -= HandleInstagramClick;
            }

            if(discordButton != null)
            {
                discordButton.OnClick -= HandleDiscordClick;
            }
        }

        #endregion Private methods
    }
}
