/*
 * Runs a newsletter sign-up screen. The game resets once an entry is saved, when the inactivity
 * checker reports the player idle, or while the Debug button is held. A valid address is appended,
 * together with the current screenshot paths, to a JSON list of EmailInfo records in a file under
 * the data path. An invalid address shows the error text instead. The input field is focused at
 * start so typing goes straight into it, and Return submits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using JetBrains.Annotations;
using Managers;
using Newtonsoft.Json;
using Tools;
using UnityEngine;

namespace UI.Menu
{
    public class NewsletterController : MonoBehaviour
    {
        #region Private fields

        [SerializeField]
        private TMPro.TMP_InputField newsletterInputField;
        [SerializeField]
        private TMPro.TextMeshProUGUI errorText;

        private PlayerActivityChecker playerActivityChecker;

        private bool isErrorTextEnabled;
        private string newsletterPath;

        #endregion Private fields

        #region MonoBehaviour methods

        private void Awake()
        {
            // The label's current state is cached first, so EnableErrorText's change check starts
            // from the real state.
            isErrorTextEnabled = errorText.enabled;
            EnableErrorText(false);
            // The checker is polled every frame in Update, and HandlePlayerInactivity resets the
            // game when it fires.
            playerActivityChecker = new PlayerActivityChecker(this, 60f);
            playerActivityChecker.RestartInactivityCall();
            playerActivityChecker.OnInactive += HandlePlayerInactivity;
            newsletterPath = Application.dataPath + "/Database/NewsletterEmails.json";
        }

        private void Start()
        {
            newsletterInputField.Select();
            newsletterInputField.ActivateInputField();
        }

        private void Update()
        {
            if(Input.GetKeyDown(KeyCode.Return))
            {
                SubmitNewsletterEntry();
            }

            // GetButton is true on every frame the button is held, not only on the first.
            if(Input.GetButton("Debug"))
            {
                SceneSwitcher.ResetGame();
            }

            playerActivityChecker.CheckForInactivity();
        }

        #endregion MonoBehaviour methods

        #region Private methods

        private void HandlePlayerInactivity()
        {
            SceneSwitcher.ResetGame();
        }

        #endregion Private methods

        #region Public methods

        [UsedImplicitly]
        public void SubmitNewsletterEntry()
        {
            string email = newsletterInputField.text;

            if(!IsEmailValid(email))
            {
                EnableErrorText(true);
            }
            else
            {
                // The whole file is read, extended by one entry and rewritten, so the file must
                // already hold a JSON array.
                string emailsContent = File.ReadAllText(newsletterPath);
                List<EmailInfo> emails = JsonConvert.DeserializeObject<List<EmailInfo>>(emailsContent);

                // The screenshot paths are copied into a new list, so the record keeps them as
                // they are now.
                emails.Add(new EmailInfo(email, new List<string>(SceneSwitcher.ScreenshotPaths)));

                string allEmailsInfo = JsonConvert.SerializeObject(emails, Formatting.Indented);

                File.WriteAllText(newsletterPath, allEmailsInfo);
                SceneSwitcher.ResetGame();
            }
        }

        private static bool IsEmailValid(string email)
        {
            try
            {
                MailAddress emailAddress = new MailAddress(email);

                // Parsing alone accepts forms such as a display name followed by an address in
                // angle brackets; requiring Address to equal the input rejects those. A parse
                // failure throws, which also counts as invalid.
                return emailAddress.Address == email;
            }
            catch(Exception)
            {
                return false;
            }
        }

        public void EnableErrorText(bool enable)
        {
            // The component is touched only when the state actually changes.
            if(isErrorTextEnabled != enable)
            {
                isErrorTextEnabled = enable;
                errorText.enabled = enable;
            }
        }

        #endregion Public methods
    }
}
