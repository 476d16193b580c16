/*
 * Checks that the graphics settings reset a saved resolution index they don't accept to the
 * smallest one, and resize the screen to match.
 */
using System;
using System.IO;
using Settings.Backend;
using UnityEngine;
using Xunit;
using Resolution = Settings.Backend.Resolution;

namespace Tests
{
    [Collection("Engine")]
    public class SettingsTests
    {
        public SettingsTests()
        {
            // xUnit builds a new instance per test, so each gets its own temporary data folder.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "settings-tests-" + Guid.NewGuid());
        }

        [Fact]
        public void SavedResolutionOutOfRangeIsResetToTheSmallest()
        {
            PlayerPrefs.SetInt("resolution", 12);

            GraphicalSettingsManager.CheckPlayerPreferences();

            Assert.Equal(Resolution.XS, GraphicalSettingsManager.CurrentResolution);
            Assert.Equal(0, PlayerPrefs.GetInt("resolution"));
            Assert.Equal(1024, Screen.width);
        }
    }
}
