using System.Collections.Generic;
using System.Linq;
using Settings.UI;
using TMPro;
using UI.Button;
using UI.Checkbox;
using UI.Dropdown;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class UITests : UIWorld
    {
        [Fact]
        public void AClickRaisesOnClickButNoneWhileTheButtonIsDisabled()
        {
            CheckboxController checkbox = null;
            Engine.Build(() => checkbox = Checkbox(null));
            var toggles = new List<bool>();
            checkbox.OnToggleChange += toggles.Add;
            ButtonController button = checkbox.GetComponent<ButtonController>();

            Click(button);
            button.Enable(false);
            Click(button);

            Assert.Equal(new[] { true }, toggles);
        }

        [Fact]
        public void TheLanguageDropdownListsEverySupportedLanguageUnderItsOptionName()
        {
            OptionsController options = Options();

            options.LanguageDropdownPilot.Refresh();

            Assert.Equal(new[]
                {
                    "English", "Français", "Español", "Português (Brasil)", "日本語", "한국어", "简体中文", "繁體中文",
                    "Italiano", "Polski", "Русский", "Türkçe", "Deutsch"
                },
                options.LanguageDropdownPilot.GetComponentsInChildren<DropdownElement>(true).Select(e => e.GetComponent<TextMeshProUGUI>().text));
            Assert.Equal("English", options.LanguageDropdownPilot.DropdownParent.transform.Find("HeadText").GetComponent<TextMeshProUGUI>().text);
        }
    }
}
