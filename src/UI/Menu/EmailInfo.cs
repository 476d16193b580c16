/*
 * Newsletter record that pairs an entered email address with the names of the screenshots saved
 * for it, written and read as JSON by Newtonsoft.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UI.Menu
{
    public class EmailInfo
    {
        [JsonProperty]
        private string address;
        [JsonProperty]
        private List<string> screenshotsNames;

        /// <summary>
        /// Newtonsoft matches these parameter names to the stored JSON keys when reading entries
        /// back.
        /// </summary>
        [JsonConstructor]
        public EmailInfo(string address, List<string> screenshotsNames)
        {
            this.address = address;
            this.screenshotsNames = screenshotsNames;
        }
    }
}
