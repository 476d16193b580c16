using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Genetics.Architecture;
using Inventory;
using Managers;
using Orders;
using Shop;
using TMPro;
using UI;
using UI.Button;
using UI.Button.Styles;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Scene 1, the main scene: the game manager first (its Awake publishes the statics and builds the managers
    /// that every other script wakes against), the camera rig, the six cages and the order box (MainScene.Cages),
    /// and the canvases that the UI controller hands out (MainScene.UI).
    /// </summary>
    public static partial class MainScene
    {
        /// <summary>The camera's height and zoom over the bunnies, and where the screens (shop, orders) stand.</summary>
        private const float CameraY = 1.32f, CameraSize = 5.13f, ScreensX = 40f;

        /// <summary>
        /// GameManager's serialized startTutorial, as the scene is saved for the demo, which also goes back to the
        /// menu after 90 s without input (checkForPlayerActivity). Without it (START_TUTORIAL=0), the game starts as
        /// in the editor: no such check, the bunnies placed in the cages, and the shops, inventory, money and orders
        /// that the EditorInitializer seeds.
        /// </summary>
        public static bool StartTutorial = Environment.GetEnvironmentVariable("START_TUTORIAL") != "0";

        public static void Build()
        {
            GameObject managerObject = Make.Go("GameManager");
            GameManager manager = managerObject.AddComponent<GameManager>();
            EditorInitializer editorInitializer = managerObject.AddComponent<EditorInitializer>();
            EventSystem.current = Make.Go("EventSystem").AddComponent<EventSystem>();

            // The camera rig pans between the bunnies (x 0), the order view (x 4, showing the box) and the screens
            // drawn by the UI canvases (x 40); the camera inside it zooms.
            GameObject rig = Make.Go("CameraRig");
            rig.transform.position = new Vector3(0f, 0f, -10f);
            GameObject cameraObject = Make.Go("MainCamera", rig.transform, 0f, CameraY);
            cameraObject.tag = "MainCamera";
            Camera camera = Make.Add<Camera>(cameraObject, "orthographicSize", CameraSize);
            cameraObject.AddComponent<AudioListener>();
            Transform Handle(string name, float x) => Make.Go(name, null, x, 0f).transform;
            CameraController cameraController = Make.Add<CameraController>(rig, "cameraRigTransform", rig.transform,
                "cameraTransform", cameraObject.transform, "bunniesCameraRigHandle", Handle("BunniesCameraHandle", 0f),
                "noBunniesCameraRigHandle", Handle("ScreensCameraHandle", ScreensX), "bunniesOrderCameraRigHandle", Handle("OrderCameraHandle", 4f));

            Transform draggedBunnyHolder = Make.Go("DraggedBunnyHolder").transform;
            Transform orderCagesHolder = Make.Go("OrderCagesHolder", null, 100f, 0f).transform;
            var cagesList = Cages();
            var box = Box();
            Make.Add<Bunnies.OutOfBoundsZoneController>(Collider(Make.Go("OutOfBoundsZone", null, 0f, -14f), 80f, 4f, true).gameObject);

            Canvas dragCanvas = Canvas("DragCanvas", 50);
            Canvas backgroundCanvas = Canvas("BackgroundCanvas", -10);
            Image background = Make.Image("Background", backgroundCanvas.transform, 0f, 0f, 1920f, 1080f);
            background.raycastTarget = false;
            var backgroundSprites = Locations("Background");
            background.sprite = backgroundSprites.Bunnies;
            Make.Add<BackgroundController>(backgroundCanvas.gameObject, "background", background, "backgroundSprites", backgroundSprites);
            GameObject loading = Canvas("LoadingCanvas", 100).gameObject;
            Make.Add<LoadingController>(loading, "textComponent", Make.Text("LoadingText", loading.transform, "", 0f, -400f));
            UIController ui = UI(out var pause, out var clock);

            Make.Set(manager, "mainCamera", camera, "mainCameraController", cameraController, "draggedBunnyHolder", draggedBunnyHolder,
                "orderCagesHolder", orderCagesHolder, "checkForPlayerActivity", StartTutorial, "startTutorial", StartTutorial,
                "dragCanvas", dragCanvas, "backgroundCanvas", backgroundCanvas, "loadingCanvas", loading, "uiController", ui,
                "pauseCanvasController", pause, "boxOrderController", box, "cagesList", cagesList, "clockController", clock);
            Seed(editorInitializer);
        }

        /// <summary>
        /// What the editor initializer holds: every shop's starting stock, a stock of food, money and two orders
        /// to start without the tutorial.
        /// </summary>
        private static void Seed(EditorInitializer editorInitializer)
        {
            Type fieldType = typeof(EditorInitializer).GetNestedType("InventoryInitializerField", System.Reflection.BindingFlags.NonPublic);
            var inventory = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(fieldType));
            foreach (var (item, quantity) in new[] { ("Hay", 20), ("Carrot", 5), ("Brush", 1) })
                inventory.Add(Make.Set(Activator.CreateInstance(fieldType, true), "inventoryItem", Items[item], "quantity", quantity));
            Make.Set(editorInitializer,
                "initialShopItems", Make.Set(new ShopTypesListOfInventoryItemLists(),
                    "commodities", new[] { "Hay", "Carrot", "PooShovel", "Brush", "Camera" }.Select(i => Items[i]).ToList(),
                    "advanced", new List<InventoryItem> { Items["Steak"] }, "cosmetics", new List<InventoryItem>()),
                "initialInventoryItems", inventory, "initialMoney", 200,
                "initialOrders", new List<Order> { Loaded<Order>("Orders")["DemoOrder2"], Loaded<Order>("Orders")["DemoOrder3"] });
        }

        #region TOOLKIT
        /// <summary>The assets registered under a label, by name, as the editor's inspector fields point at them.</summary>
        private static Dictionary<string, T> Loaded<T>(string label) where T : Object =>
            Addressables.LoadAssetsAsync<T>(label, null).Result.GroupBy(a => a.name).ToDictionary(g => g.Key, g => g.First());

        private static Dictionary<string, InventoryItem> Items => Loaded<InventoryItem>("InventoryItems");
        private static Dictionary<string, Genome> Genomes => Loaded<Genome>("Genomes");

        private static int Layer(string name) => LayerMask.NameToLayer(name);

        /// <summary>A screen canvas, drawn over those of a lower order.</summary>
        private static Canvas Canvas(string name, int order, Transform parent = null)
        {
            GameObject canvas = Make.Ui(name, parent, 0f, 0f, 1920f, 1080f);
            canvas.AddComponent<GraphicRaycaster>();
            return Make.Add<Canvas>(canvas, "renderMode", RenderMode.ScreenSpaceCamera, "sortingOrder", order);
        }

        /// <summary>
        /// A screen's canvas in the world, at the place where the camera rig's screens handle (x 40) brings the
        /// camera: its 1920 x 1080 canvas pixels fill the camera's view.
        /// </summary>
        private static Canvas ScreenInWorld(string name, int order)
        {
            Canvas canvas = Canvas(name, order);
            canvas.renderMode = RenderMode.WorldSpace;
            canvas.transform.position = new Vector3(ScreensX, CameraY, 0f);
            canvas.transform.localScale = Vector3.one * (2f * CameraSize / 1080f);
            return canvas;
        }

        /// <summary>An image with its button controller, tinted on hover, with a label if a text is given.</summary>
        private static ButtonController Button(string name, Transform parent, float x, float y, string text = null, float width = 200f, float height = 60f)
        {
            Image image = Make.Image(name, parent, x, y, width, height);
            ButtonController button = image.gameObject.AddComponent<ButtonController>();
            Make.Add<ColorButtonStyleController>(image.gameObject, "button", button, "targetGraphic", image, "hoveredColor", new Color(1f, 0.85f, 0.9f));
            if (text != null) Label(name + "Text", image.transform, text);
            return button;
        }

        /// <summary>A text whose words come from the UI dictionary (key) in the current language and font.</summary>
        private static TextMeshProUGUI Label(string name, Transform parent, string key, float x = 0f, float y = 0f, bool isDemoKey = false)
        {
            TextMeshProUGUI text = Make.Text(name, parent, "", x, y);
            Make.Add<Localization.UILocalizationUpdater>(text.gameObject, "textComponentToUpdate", text, "dictionaryKey", key, "isDemoKey", isDemoKey);
            Make.Add<UI.Fonts.FontUpdater>(text.gameObject, "textComponentToUpdate", text);
            return text;
        }

        /// <summary>A tutorial arrow, hidden until an instructor shows it.</summary>
        private static GameObject Arrow(string name, Transform parent, float x, float y, bool ui = true)
        {
            GameObject arrow = ui ? Make.Image(name, parent, x, y, 60f, 60f).gameObject : Sprite(name, parent, x, y).gameObject;
            arrow.SetActive(false);
            return arrow;
        }

        private static SpriteRenderer Sprite(string name, Transform parent, float x = 0f, float y = 0f, string sprite = null)
        {
            SpriteRenderer renderer = Make.Go(name, parent, x, y).AddComponent<SpriteRenderer>();
            renderer.sprite = Make.Sprite(sprite ?? name);
            return renderer;
        }

        private static BoxCollider2D Collider(GameObject go, float width, float height, bool isTrigger, int layer = 0)
        {
            go.layer = layer;
            BoxCollider2D box = Make.Add<BoxCollider2D>(go, "size", new Vector2(width, height));
            box.isTrigger = isTrigger;
            return box;
        }

        /// <summary>An animator whose controller has no states (its animations decide nothing that is seen or clicked).</summary>
        internal static Animator Animator(GameObject go, string controller) => Animator(go, new RuntimeAnimatorController { name = controller });

        internal static Animator Animator(GameObject go, RuntimeAnimatorController controller)
        {
            Animator animator = go.AddComponent<Animator>();
            animator.runtimeAnimatorController = controller;
            return animator;
        }

        /// <summary>
        /// A state that shows or hides the animator's own canvas group (its alpha, and whether it takes the pointer),
        /// carrying the behaviour given.
        /// </summary>
        private static AnimatorState GroupState(string name, bool shown, StateMachineBehaviour behaviour = null)
        {
            var state = new AnimatorState { name = name, values = { ("", "alpha", shown ? 1f : 0f), ("", "blocksRaycasts", shown) } };
            if (behaviour != null) state.behaviours.Add(behaviour);
            return state;
        }

        private static AudioSource Source(GameObject go, string clip = null)
        {
            AudioSource source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            if (clip != null) source.clip = Make.Clip(clip, 2f);
            return source;
        }

        /// <summary>An audio controller with its source, and the clips it picks from if it picks one at random.</summary>
        private static T Sound<T>(GameObject go, params string[] clips) where T : Audio.SourceControl.AudioSourceController
        {
            AudioSource source = Source(go, clips.Length == 1 ? clips[0] : null);
            T controller = Make.Add<T>(go, "audioSource", source);
            if (controller is Audio.SourceControl.MultipleClipsAudioSourceController)
                Make.Set(controller, "audioClips", clips.Select(c => Make.Clip(c, 1f)).ToList());
            return controller;
        }

        private static Locations.LocationIcons.LocationsListOfSprites Locations(string prefix) =>
            Make.Set(new Locations.LocationIcons.LocationsListOfSprites(), "bunnies", Make.Sprite(prefix + "Bunnies"),
                "shop", Make.Sprite(prefix + "Shop"), "orders", Make.Sprite(prefix + "Orders"), "achievements", Make.Sprite(prefix + "Achievements"));
        #endregion
    }
}
