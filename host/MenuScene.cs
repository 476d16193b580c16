using System.Collections.Generic;
using System.Linq;
using Localization;
using Misc;
using Settings.UI;
using TMPro;
using Tools;
using UI;
using UI.Button;
using UI.Button.Styles;
using UI.Checkbox;
using UI.Dropdown;
using UI.Fonts;
using UI.Menu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Scene 0, the menu: the camera, the parallax background, the decorative bunnies' spawn areas, the menu
    /// canvas (start, options, credits and quit buttons, social buttons, newsletter), the credits, the options
    /// panel and the loading canvas, as the scene file would hold them.
    /// </summary>
    public static class MenuScene
    {
        private static readonly string[] CreditsRoles = { "credits_design", "credits_art", "credits_music", "credits_programming" };

        public static void Build()
        {
            Make.CameraAndEventSystem();

            // Background layers move against the mouse, the far one less than the near one.
            Transform backgroundLayers = Make.Go("MenuBackground").transform;
            foreach (var (layer, strength) in new[] { ("BackgroundFar", 0.2f), ("BackgroundNear", 0.5f) })
            {
                GameObject go = Make.Go(layer, backgroundLayers);
                go.AddComponent<SpriteRenderer>().sprite = Make.Sprite(layer);
                Make.Add<MenuParallaxHandler>(go, "parallaxStrength", strength, "trans", go.transform);
            }

            // The decorative bunnies land in one of two areas on the floor.
            GameObject bunnies = Make.Go("MenuBunnies");
            var areas = new List<BoxColliderBoundsHelper>();
            foreach (var (area, x) in new[] { ("LeftSpawnArea", -5f), ("RightSpawnArea", 5f) })
            {
                GameObject go = Make.Go(area, bunnies.transform, x, -3f);
                BoxCollider2D box = Make.Add<BoxCollider2D>(go, "size", new Vector2(3f, 1.5f));
                box.isTrigger = true;
                areas.Add(Make.Add<BoxColliderBoundsHelper>(go, "boxCollider", box));
            }
            // The floor they fall onto, under the areas and far past the view's sides, where they may wander.
            Make.Add<BoxCollider2D>(Make.Go("MenuFloor", bunnies.transform, 0f, -4f), "size", new Vector2(60f, 0.5f));
            Transform holder = Make.Go("BunniesHolder", bunnies.transform).transform;
            MenuBunniesSpawner spawner = Make.Add<MenuBunniesSpawner>(bunnies, "spawnBoundsHelpers", areas, "bunniesHolder", holder);

            GameObject canvas = Canvas("MenuCanvas", 0);
            CanvasGroup main = Make.Ui("MainPanel", canvas.transform, 0f, 0f, 1920f, 1080f).AddComponent<CanvasGroup>();
            Make.Image("Logo", main.transform, 0f, 300f, 800f, 300f);
            ButtonController start = Button("StartButton", main.transform, "play", 0f, 50f);
            ButtonController options = Button("OptionsButton", main.transform, "options", 0f, -50f);
            ButtonController credits = Button("CreditsButton", main.transform, "credits", 0f, -150f);
            ButtonController quit = Button("QuitButton", main.transform, "quit", 0f, -250f);

            GameObject social = Make.Ui("SocialButtons", main.transform, -700f, -450f, 400f, 80f);
            string[] networks = { "Facebook", "Twitter", "Instagram", "Discord" };
            ButtonController[] socialButtons = networks.Select((n, i) => Button(n + "Button", social.transform, null, -150f + 100f * i, 0f, 80f)).ToArray();
            Make.Add<SocialButtonsGroupController>(social, "facebookButton", socialButtons[0], "twitterButton", socialButtons[1],
                "instagramButton", socialButtons[2], "discordButton", socialButtons[3]);

            GameObject newsletter = Make.Ui("Newsletter", main.transform, 600f, -380f, 600f, 250f);
            Label("NewsletterText", newsletter.transform, "newsletter", 0f, 80f);
            Image field = Make.Image("NewsletterInputField", newsletter.transform, 0f, 0f, 500f, 60f);
            TMP_InputField input = Make.Add<TMP_InputField>(field.gameObject, "textComponent", Make.Text("NewsletterInputText", field.transform));
            TextMeshProUGUI error = Label("NewsletterErrorText", newsletter.transform, "newsletter_error", 0f, -70f);
            error.enabled = false;
            Make.Add<NewsletterController>(newsletter, "newsletterInputField", input, "errorText", error);

            // The credits are shown by fading the main panel out and them in.
            CanvasGroup creditsGroup = Make.Ui("CreditsPanel", canvas.transform, 0f, 0f, 1920f, 1080f).AddComponent<CanvasGroup>();
            Make.Set(creditsGroup, "alpha", 0f, "interactable", false, "blocksRaycasts", false);
            Label("CreditsTitle", creditsGroup.transform, "credits", 0f, 400f);
            Transform lines = Make.Ui("CreditsLines", creditsGroup.transform, 0f, 0f, 1200f, 600f).transform;
            for (int i = 0; i < CreditsRoles.Length; i++)
            {
                GameObject line = Make.Ui("CreditsLine" + (i + 1), lines, 0f, 225f - 150f * i, 1200f, 120f);
                Make.Add<Animator>(Make.Image("HeadImage", line.transform, -450f, 0f, 120f, 120f).gameObject,
                    "runtimeAnimatorController", new RuntimeAnimatorController { name = "CreditsHeadAnimator" });
                Label("CreditsRole" + (i + 1), line.transform, CreditsRoles[i], 100f, 0f);
            }
            Make.Add<CreditsAnimator>(creditsGroup.gameObject, "linesParentTransform", lines);
            ButtonController creditsClose = Button("CreditsCloseButton", creditsGroup.transform, "close", 0f, -430f);

            GameObject optionsPanel = Make.Ui("OptionsPanel", canvas.transform, 0f, 0f, 1920f, 1080f);
            Animator optionsAnimator = Make.Add<Animator>(optionsPanel, "runtimeAnimatorController",
                Make.Slide("MenuOptions", optionsPanel.transform, "entering>0", "entering<0"));
            OptionsController optionsController = Options(optionsPanel.transform, 0, out ButtonController background, out ButtonController close);
            MenuOptionsController menuOptions = Make.Add<MenuOptionsController>(optionsPanel, "optionsController", optionsController,
                "backgroundButton", background, "closeButton", close);

            GameObject loading = Canvas("LoadingCanvas", 10);
            Make.Image("LoadingBackground", loading.transform, 0f, 0f, 1920f, 1080f);
            TextMeshProUGUI loadingText = Make.Text("LoadingText", loading.transform, "", 0f, 0f);
            Make.Add<LoadingController>(loadingText.gameObject, "textComponent", loadingText);

            Make.Add<MenuController>(canvas, "startButton", start, "optionsButton", options, "creditsButton", credits,
                "creditsCloseButton", creditsClose, "quitButton", quit, "bunniesSpawner", spawner, "loadingCanvas", loading,
                "animator", optionsAnimator, "menuOptionsController", menuOptions, "mainCanvasGroup", main,
                "creditsCanvasGroup", creditsGroup);
        }

        /// <summary>
        /// The options panel (the menu's, slid in by its animator): a background that takes clicks away from
        /// the dropdowns, the language and resolution dropdowns, the fullscreen checkbox, the four volume
        /// sliders with the sample sounds of the voices and effects ones, and the close button. Its dropdowns' lists
        /// draw over the canvas it lies in, of the given order.
        /// </summary>
        public static OptionsController Options(Transform parent, int canvasOrder, out ButtonController background, out ButtonController close)
        {
            background = Button("OptionsBackground", parent, null, 0f, 0f, 1920f, 1080f);
            Transform box = Make.Image("OptionsBox", parent, 0f, 0f, 1000f, 900f).transform;
            Label("OptionsTitle", box, "options", 0f, 400f);
            Label("LanguageLabel", box, "language", -250f, 300f);
            LanguageDropdownPilot language = Dropdown<LanguageDropdownPilot>("Language", box, 200f, 300f, true, canvasOrder + 6);
            Label("ResolutionLabel", box, "resolution", -250f, 200f);
            ResolutionDropdownPilot resolution = Dropdown<ResolutionDropdownPilot>("Resolution", box, 200f, 200f, false, canvasOrder + 5);
            Label("FullscreenLabel", box, "fullscreen", -250f, 100f);
            ButtonController fullscreenButton = Button("FullscreenCheckbox", box, null, 200f, 100f, 60f);
            CheckboxController fullscreen = Make.Add<CheckboxController>(fullscreenButton.gameObject, "button", fullscreenButton,
                "checkboxImage", Make.Image("FullscreenCheckMark", fullscreenButton.transform, 0f, 0f, 50f, 50f),
                "tickSprite", Make.Sprite("CheckboxTicked"), "emptySprite", Make.Sprite("CheckboxEmpty"));
            Slider master = Slider("Master", box, "master_volume", 0f);
            Slider music = Slider("Music", box, "music_volume", -100f);
            Slider effects = Slider("Effects", box, "effects_volume", -200f);
            Slider voices = Slider("Voices", box, "voices_volume", -300f);
            close = Button("OptionsCloseButton", box, "close", 0f, -400f);
            return Make.Add<OptionsController>(parent.gameObject, "languageDropdownPilot", language, "resolutionDropdownPilot", resolution,
                "fullscreenCheckbox", fullscreen, "masterVolumeSlider", master, "fxVolumeSlider", effects,
                "musicVolumeSlider", music, "voicesVolumeSlider", voices,
                "voicesSliderHelperAudioController", SliderSound("Voices", box, voices, "VoiceSample1", "VoiceSample2"),
                "soundsSliderHelperAudioController", SliderSound("Effects", box, effects, "EffectSample1", "EffectSample2"));
        }

        /// <summary>A screen canvas, drawn over those of a lower order.</summary>
        private static GameObject Canvas(string name, int order)
        {
            GameObject canvas = Make.Ui(name, null, 0f, 0f, 1920f, 1080f);
            Make.Add<Canvas>(canvas, "renderMode", RenderMode.ScreenSpaceOverlay, "sortingOrder", order);
            canvas.AddComponent<CanvasScaler>();
            canvas.AddComponent<GraphicRaycaster>();
            return canvas;
        }

        /// <summary>A text showing its key's string in the current language, in the language's menu font.</summary>
        private static TextMeshProUGUI Label(string name, Transform parent, string key, float x, float y)
        {
            TextMeshProUGUI text = Make.Text(name, parent, "", x, y);
            if (key != null) Make.Add<UILocalizationUpdater>(text.gameObject, "textComponentToUpdate", text, "dictionaryKey", key);
            Make.Add<FontUpdater>(text.gameObject, "textComponentToUpdate", text);
            return text;
        }

        /// <summary>An image with its button controller, tinted on hover and when disabled, and its label if a key is given.</summary>
        private static ButtonController Button(string name, Transform parent, string key, float x, float y, float width = 300f, float height = 80f)
        {
            Image image = Make.Image(name, parent, x, y, width, height);
            ButtonController button = image.gameObject.AddComponent<ButtonController>();
            Make.Add<ColorButtonStyleController>(image.gameObject, "button", button, "targetGraphic", image,
                "hoveredColor", new Color(1f, 0.85f, 0.9f), "selectedColor", new Color(1f, 0.7f, 0.8f));
            if (key != null) Label(name + "Text", image.transform, key, 0f, 0f);
            return button;
        }

        /// <summary>
        /// A dropdown on its own canvas (drawn over the panel, and over the dropdowns below it that its list covers):
        /// the head showing the chosen option, and the folded list that the pilot fills with one option per value.
        /// </summary>
        private static T Dropdown<T>(string name, Transform parent, float x, float y, bool languageFont, int order) where T : DropdownPilot
        {
            GameObject root = Make.Ui(name + "Dropdown", parent, x, y, 400f, 60f);
            Make.Add<Canvas>(root, "overrideSorting", true, "sortingOrder", order);
            GraphicRaycaster raycaster = root.AddComponent<GraphicRaycaster>();
            ButtonController head = Button(name + "DropdownHead", root.transform, null, 0f, 0f, 400f, 60f);
            TextMeshProUGUI headText = Label(name + "DropdownHeadText", head.transform, null, 0f, 0f);
            GameObject list = Make.Image(name + "OptionsList", root.transform, 0f, -300f, 400f, 540f).gameObject;
            Transform options = Make.Add<VerticalLayoutGroup>(Make.Ui(name + "Options", list.transform, 0f, 0f, 400f, 540f)).transform;
            GameObject element = Make.Prefab(name + "Option", go =>
            {
                ((RectTransform)go.transform).sizeDelta = new Vector2(400f, 40f);
                go.AddComponent<Image>().sprite = Make.Sprite(name + "Option");
                ButtonController button = go.AddComponent<ButtonController>();
                TextMeshProUGUI text = Make.Text(name + "OptionText", go.transform);
                Make.Add<DropdownElement>(go, "button", button, "textComponent", text,
                    "fontUpdater", Make.Add<FontUpdater>(text.gameObject, "textComponentToUpdate", text));
            }, true);
            DropdownParent dropdown = Make.Add<DropdownParent>(root, "headButton", head, "headTextComponent", headText,
                "optionsList", list, "optionsParent", options, "dropdownElementPrefab", element.GetComponent<DropdownElement>());
            return Make.Add<T>(root, "dropdownParent", dropdown, "graphicRaycaster", raycaster);
        }

        /// <summary>A labelled horizontal volume slider, from 0 to 1, with its handle.</summary>
        private static Slider Slider(string name, Transform parent, string key, float y)
        {
            Label(name + "VolumeLabel", parent, key, -250f, y);
            GameObject go = Make.Ui(name + "VolumeSlider", parent, 200f, y, 400f, 40f);
            Make.Image(name + "VolumeBackground", go.transform, 0f, 0f, 400f, 20f);
            Slider slider = go.AddComponent<Slider>();
            slider.handleRect = (RectTransform)Make.Image(name + "VolumeHandle", go.transform, 0f, 0f, 40f, 40f).transform;
            return slider;
        }

        /// <summary>The sample sounds a slider plays while it moves.</summary>
        private static SliderHelperAudioController SliderSound(string name, Transform parent, Slider slider, params string[] clips)
        {
            GameObject go = Make.Go(name + "SliderSound", parent, 0f, 0f, true);
            AudioSource source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            return Make.Add<SliderHelperAudioController>(go, "audioSource", source, "slider", slider,
                "audioClips", clips.Select(c => Make.Clip(c, 1f)).ToList());
        }
    }
}
