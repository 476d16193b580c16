using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Host;
using Inventory;
using Localization;
using Managers;
using Settings;
using Settings.UI;
using TMPro;
using UI.Button;
using UI.Checkbox;
using UI.Dropdown;
using UI.Fonts;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// Runs the coroutines that the tests start.
    /// </summary>
    public class TestCoroutineRunner : MonoBehaviour
    {
    }

    /// <summary>
    /// Builds the assets and the options menu objects that the Unity editor would have saved, for the
    /// localization and UI tests; the objects are destroyed on Dispose.
    /// </summary>
    public abstract class UIWorld : IDisposable
    {
        private readonly List<GameObject> roots = new List<GameObject>();

        protected UIWorld()
        {
            // A fresh folder each test, so no language is saved yet.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "loc-tests-" + Guid.NewGuid());
            Addressables.Register("CommonVariablesDictionary", Table());
            Addressables.Register("BuildConfig", ScriptableObject.CreateInstance<BuildConfig>());
            Addressables.Register("ItemsDescriptions", ScriptableObject.CreateInstance<ItemsDescriptions>());
            foreach (FontsCollectionEnum fonts in Enum.GetValues(typeof(FontsCollectionEnum)))
                Addressables.Register(fonts.GetFontsCollectionName(), ScriptableObject.CreateInstance<FontsCollection>());
            foreach (var (suffix, play) in new[] { ("_en", "Play"), ("_fr", "Jouer") })
            {
                Addressables.Register("UIDictionary" + suffix, Table("play", play));
                foreach (string name in new[] { "DemoDictionary", "OrderCriteriaDictionary", "DialogueVariablesDictionary", "ItemsDescriptionsDictionary" })
                    Addressables.Register(name + suffix, Table());
            }
            Run(AssetsManager.LoadAddressables());
            Run(LocalizationManager.ChangeLocale(SupportedLanguage.English));
        }

        public void Dispose()
        {
            foreach (GameObject root in roots)
                Object.DestroyImmediate(root);
        }

        private static UILocalizationDictionary Table(params string[] keysAndValues)
        {
            var table = ScriptableObject.CreateInstance<UILocalizationDictionary>();
            for (int i = 0; i < keysAndValues.Length; i += 2)
                table.Dictionary[keysAndValues[i]] = keysAndValues[i + 1];
            return table;
        }


        protected T Add<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            if (parent == null) roots.Add(go);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Runs the routine on the engine's frame step until it is done.
        /// </summary>
        protected void Run(IEnumerator routine)
        {
            Add<TestCoroutineRunner>("Runner").StartCoroutine(routine);
            Engine.Run(0.1f);
        }

        protected static void Click(Component target) =>
            EventSystem.Execute<IPointerClickHandler>(target.gameObject, h => h.OnPointerClick(new PointerEventData(EventSystem.current)));

        protected TextMeshProUGUI LocalizedText(string key)
        {
            TextMeshProUGUI text = null;
            Engine.Build(() =>
            {
                text = Add<TextMeshProUGUI>("LocalizedText");
                var updater = text.gameObject.AddComponent<UILocalizationUpdater>();
                Make.Set(updater, "textComponentToUpdate", text);
                Make.Set(updater, "dictionaryKey", key);
            });
            return text;
        }

        protected ButtonController Button(string name, Transform parent) => Add<ButtonController>(name, parent);

        /// <summary>
        /// The options menu as OptionsController needs it: both dropdowns, the fullscreen checkbox and
        /// the four volume sliders.
        /// </summary>
        protected OptionsController Options()
        {
            OptionsController options = null;
            Engine.Build(() =>
            {
                options = Add<OptionsController>("Options");
                Make.Set(options, "languageDropdownPilot", Dropdown<LanguageDropdownPilot>("LanguageDropdown", options.transform));
                Make.Set(options, "resolutionDropdownPilot", Dropdown<ResolutionDropdownPilot>("ResolutionDropdown", options.transform));
                Make.Set(options, "fullscreenCheckbox", Checkbox(options.transform));
                foreach (string slider in new[] { "masterVolumeSlider", "fxVolumeSlider", "musicVolumeSlider", "voicesVolumeSlider" })
                    Make.Set(options, slider, Add<Slider>(slider, options.transform));
            });
            return options;
        }

        protected CheckboxController Checkbox(Transform parent)
        {
            var checkbox = Add<CheckboxController>("FullscreenCheckbox", parent);
            Make.Set(checkbox, "button", checkbox.gameObject.AddComponent<ButtonController>());
            Make.Set(checkbox, "checkboxImage", checkbox.gameObject.AddComponent<Image>());
            return checkbox;
        }

        private T Dropdown<T>(string name, Transform parent) where T : DropdownPilot
        {
            var pilot = Add<T>(name, parent);
            var dropdownParent = Add<DropdownParent>("Parent", pilot.transform);
            var optionsList = new GameObject("Options").transform;
            optionsList.SetParent(dropdownParent.transform, false);
            var element = Engine.MakeAsset(new GameObject("Option")).AddComponent<DropdownElement>();
            var elementText = element.gameObject.AddComponent<TextMeshProUGUI>();
            var fontUpdater = element.gameObject.AddComponent<FontUpdater>();
            Make.Set(fontUpdater, "textComponentToUpdate", elementText);
            Make.Set(element, "button", element.gameObject.AddComponent<ButtonController>());
            Make.Set(element, "textComponent", elementText);
            Make.Set(element, "fontUpdater", fontUpdater);
            Make.Set(dropdownParent, "headButton", Button("Head", dropdownParent.transform));
            Make.Set(dropdownParent, "headTextComponent", Add<TextMeshProUGUI>("HeadText", dropdownParent.transform));
            Make.Set(dropdownParent, "optionsList", optionsList.gameObject);
            Make.Set(dropdownParent, "optionsParent", optionsList);
            Make.Set(dropdownParent, "dropdownElementPrefab", element);
            Make.Set(pilot, "dropdownParent", dropdownParent);
            return pilot;
        }
    }

    [Collection("Engine")]
    public class LocalizationTests : UIWorld
    {
        [Fact]
        public void ChoosingALanguageSavesItReloadsTheTablesAndUpdatesTheTexts()
        {
            OptionsController options = Options();
            TextMeshProUGUI text = LocalizedText("play");
            int localeChanges = 0;
            Action countChange = () => localeChanges++;
            LocalizationManager.OnLocaleChange += countChange;
            options.LanguageDropdownPilot.Refresh();
            Assert.Equal("Play", text.text);

            Click(options.LanguageDropdownPilot.DropdownParent.transform.Find("Head"));
            Click(Array.Find(options.LanguageDropdownPilot.GetComponentsInChildren<DropdownElement>(),
                e => e.GetComponent<TextMeshProUGUI>().text == "Français").Button);
            Engine.Run(0.1f);
            LocalizationManager.OnLocaleChange -= countChange;

            Assert.Equal(SupportedLanguage.French, LocalizationManager.CurrentLanguage);
            Assert.Equal(SupportedLanguage.French, AssetsManager.LanguageLocalizedAssetsLoadedIn);
            Assert.Equal(1, localeChanges);
            Assert.Equal("Jouer", text.text);
            // The saved language wins over the platform's default at the next start.
            Run(LocalizationManager.ChangeLocale(SupportedLanguage.English));
            Run(LocalizationManager.CheckPlayerPreferences());
            Assert.Equal(SupportedLanguage.French, LocalizationManager.CurrentLanguage);
        }

        [Fact]
        public void WithNoSavedLanguageThePlatformDefaultIsUsed()
        {
            TextMeshProUGUI text = LocalizedText("play");
            Run(LocalizationManager.ChangeLocale(SupportedLanguage.French));
            Assert.Equal("Jouer", text.text);

            Run(LocalizationManager.CheckPlayerPreferences());

            // Without a running Steam client the platform's default is English.
            Assert.Equal(SupportedLanguage.English, LocalizationManager.CurrentLanguage);
            Assert.Equal("Play", text.text);
        }
    }
}
