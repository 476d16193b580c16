using System.Linq;
using Localization;
using Misc;
using PlatformSpecific;
using TMPro;
using UI.Button;
using UI.Button.Styles;
using UI.Fonts;
using UI.Menu;
using UI.TutorialArrow;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The demo-end scene: the end text and its continue button (two tutorial arrows point at it), the roadmap
    /// and the escape message it opens, the social buttons and the wishlist button, whose OnClick entry opens
    /// the platform's store page.
    /// </summary>
    public static class DemoEndScene
    {
        private static readonly string[] RoadmapKeys = { "roadmap_breeding", "roadmap_locations", "roadmap_orders", "roadmap_release" };

        public static void Build()
        {
            Make.CameraAndEventSystem();

            GameObject canvas = Make.Ui("DemoEndCanvas", null, 0f, 0f, 1920f, 1080f);
            Make.Add<Canvas>(canvas, "renderMode", RenderMode.ScreenSpaceOverlay);
            canvas.AddComponent<CanvasScaler>();
            canvas.AddComponent<GraphicRaycaster>();
            Make.Image("DemoEndBackground", canvas.transform, 0f, 0f, 1920f, 1080f);

            GameObject endText = Label("DemoEndText", canvas.transform, "demo_end_text", 0f, 150f).gameObject;
            ButtonController continueButton = Button("ContinueButton", canvas.transform, "demo_end_continue", 0f, -150f);
            SimpleTutorialArrowOwner Arrow(string name, float x)
            {
                GameObject arrow = Make.Image(name, continueButton.transform, x, 0f, 60f, 60f).gameObject;
                arrow.SetActive(false);
                return Make.Add<SimpleTutorialArrowOwner>(arrow, "tutorialArrow", arrow);
            }

            GameObject roadmap = Make.Ui("Roadmap", canvas.transform, 0f, 50f, 1200f, 800f);
            Label("RoadmapTitle", roadmap.transform, "roadmap_title", 0f, 330f);
            for (int i = 0; i < RoadmapKeys.Length; i++) Label("RoadmapLine" + (i + 1), roadmap.transform, RoadmapKeys[i], 0f, 180f - 120f * i);
            GameObject escapeMessage = Label("EscapeMessage", canvas.transform, "demo_end_escape", 0f, -450f).gameObject;

            GameObject social = Make.Ui("SocialAnchor", canvas.transform, -700f, -450f, 400f, 80f);
            ButtonController[] socialButtons = new[] { "Facebook", "Twitter", "Instagram", "Discord" }
                .Select((n, i) => Button(n + "Button", social.transform, null, -150f + 100f * i, 0f, 80f)).ToArray();
            Make.Add<SocialButtonsGroupController>(social, "facebookButton", socialButtons[0], "twitterButton", socialButtons[1],
                "instagramButton", socialButtons[2], "discordButton", socialButtons[3]);

            // A plain UI button: its OnClick entry, saved in the scene, calls the store page opener.
            Image wishlist = Make.Image("WishlistButton", canvas.transform, 700f, -450f, 360f, 80f);
            wishlist.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(PlatformSpecificManager.OpenPlatformStorePage);
            Label("WishlistButtonText", wishlist.transform, "demo_end_wishlist", 0f, 0f);

            Make.Add<DemoEndController>(canvas, "endTextObject", endText, "continueButtonObject", continueButton.gameObject,
                "continueButton", continueButton, "continueButtonSimpleTutorialArrowOwner1", Arrow("ContinueArrowLeft", -200f),
                "continueButtonSimpleTutorialArrowOwner2", Arrow("ContinueArrowRight", 200f), "roadmap", roadmap,
                "escapeMessage", escapeMessage, "socialAnchor", social, "wishlistButton", wishlist.gameObject);
        }

        /// <summary>A text showing its demo key's string in the current language, in the language's menu font.</summary>
        private static TextMeshProUGUI Label(string name, Transform parent, string key, float x, float y)
        {
            TextMeshProUGUI text = Make.Text(name, parent, "", x, y);
            Make.Add<UILocalizationUpdater>(text.gameObject, "textComponentToUpdate", text, "dictionaryKey", key, "isDemoKey", true);
            Make.Add<FontUpdater>(text.gameObject, "textComponentToUpdate", text);
            return text;
        }

        /// <summary>An image with its button controller, tinted on hover, and its label if a key is given.</summary>
        private static ButtonController Button(string name, Transform parent, string key, float x, float y, float width = 300f, float height = 80f)
        {
            Image image = Make.Image(name, parent, x, y, width, height);
            ButtonController button = image.gameObject.AddComponent<ButtonController>();
            Make.Add<ColorButtonStyleController>(image.gameObject, "button", button, "targetGraphic", image, "hoveredColor", new Color(1f, 0.85f, 0.9f));
            if (key != null) Label(name + "Text", image.transform, key, 0f, 0f);
            return button;
        }
    }
}
