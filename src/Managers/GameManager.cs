/*
 * Boots the main scene and runs its per-frame input loop. Awake resets static events left from an
 * earlier scene, publishes the inspector references as static properties, initializes the static
 * managers, creates the shops, orders and audio managers, and starts LoadData. LoadData loads
 * assets, wires sprite and prefab references and refreshes localization. It then starts music and
 * either the tutorial or the EditorInitializer seed, and sets isReady last. Update does nothing
 * until then, and afterwards forwards mouse, pause, dialogue and debug input. OnDestroy undoes the
 * subscriptions made in Awake.
 */
using Audio;
using Bunnies;
using Bunnies.SubControllers;
using Bunnies.Visuals.BodyParts;
using Cages;
using Dialogues;
using Inputs;
using Inputs.MouseInteractions;
using Instructors;
using Inventory;
using Inventory.Items.CameraItem;
using Inventory.Tabs;
using Localization;
using Locations;
using Locations.LocationIcons;
using Orders;
using Orders.Box;
using Orders.Requirements;
using Shop;
using System;
using System.Collections;
using Tools;
using UI;
using UI.Pause;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Managers
{
    public class GameManager : MonoBehaviour
    {
        #region LOCAL VARIABLES
        [Header("Camera")]
        [SerializeField]
        private Camera mainCamera;
        [SerializeField]
        private CameraController mainCameraController;
        [Header("Game")]
        [SerializeField]
        private Transform draggedBunnyHolder;
        [SerializeField]
        private Transform orderCagesHolder;
        /// <summary>
        /// When false, Awake never starts the inactivity countdown.
        /// </summary>
        [SerializeField]
        private bool checkForPlayerActivity;
        /// <summary>
        /// Chooses between the main tutorial and EditorInitializer at the end of LoadData.
        /// </summary>
        [SerializeField]
        private bool startTutorial;
        [Header("UI")]
        [SerializeField]
        private Canvas dragCanvas;
        [SerializeField]
        private Canvas backgroundCanvas;
        [SerializeField]
        private GameObject loadingCanvas;
        [SerializeField]
        private UIController uiController;
        [SerializeField]
        private PauseCanvasController pauseCanvasController;
        [SerializeField]
        private BoxOrderController boxOrderController;
        /// <summary>
        /// Static copy of boxOrderController, assigned in Awake so other classes can reach it
        /// without an instance.
        /// </summary>
        public static BoxOrderController BoxOrderController;
        [SerializeField]
        private CagesList cagesList;
        [SerializeField]
        private ClockController clockController;
        //Settings
        [Header("Settings")]
        [SerializeField]
        private SupportedLanguage languageToUse;
        //Other
        private PlayerActivityChecker playerActivityChecker;
        #endregion
        #region PROPERTIES
        //Game
        public static Camera MainCamera { get; private set; }
        public static CameraController MainCameraController { get; private set; }
        public static Transform DraggedBunnyHolder { get; private set; }
        public static Transform OrderCagesHolder { get; private set; }
        //UI
        public static Canvas DragCanvas { get; private set; }
        public static Canvas BackgroundCanvas { get; private set; }
        public static UIController UIController { get; private set; }
        //Managers
        public static GameManager Instance { get; private set; }
        public static ShopsManager ShopsManager { get; private set; }
        public static OrdersController OrdersController { get; private set; }
        public static AudioManager AudioManager { get; private set; }
        //Other
        public static bool IsDebugKeyHeld { get; private set; }
        
        #endregion
        #region INITIALIZE
        //UI
        private bool areMouseInteractionsEnabled;
        //Other
        public static bool IsInitialized { get; private set; }
        /// <summary>
        /// Follows pauseCanvasController through the pause start and end handlers. Update itself
        /// reads pauseCanvasController.IsPaused instead.
        /// </summary>
        public static bool IsPaused;
        /// <summary>
        /// False until LoadData finishes; Update returns early until then.
        /// </summary>
        private bool isReady;
        /// <summary>
        /// Handlers are kept in fields so OnDestroy can remove the same delegate instances.
        /// Removing a new lambda would not match the one added.
        /// </summary>
        private Action raycastBlockCanvasApparitionHandler;
        private Action raycastBlockCanvasDisappearanceHandler;
        private Action pauseStartHandler;
        private Action pauseEndHandler;
        public static event Action OnAssetsLoaded = delegate { };
        public static event Action OnSaveDataLoaded = delegate { };
        /// <summary>
        /// Static events survive scene reloads, so most are reset first to drop handlers of
        /// destroyed objects. The reset must come before the Initialize calls below, which
        /// subscribe again; SceneSwitcher, for example, adds ResetGame to OnDebugKeyDown.
        /// </summary>
        private void Awake()
        {
            //Events reset
            OnAssetsLoaded = delegate { };
            OnSaveDataLoaded = delegate { };
            OnDebugKeyDown = delegate { };
            OnDebugKeyPress = delegate { };
            OnPausePress = delegate { };
            OnManagerDestroy = delegate { };
            //Variables
            isReady = false;
            IsPaused = false;
            IsDebugKeyHeld = false;
            IsInitialized = true;
            //UI
            loadingCanvas.SetActive(true);
            //References
            areMouseInteractionsEnabled = true;
            OrderCagesHolder = orderCagesHolder;
            MainCamera = mainCamera;
            MainCameraController = mainCameraController;
            DraggedBunnyHolder = draggedBunnyHolder;
            DragCanvas = dragCanvas;
            UIController = uiController;
            BackgroundCanvas = backgroundCanvas;
            BoxOrderController = boxOrderController;
            Instance = this;
            //Managers
            playerActivityChecker = new PlayerActivityChecker(this, 90.0f);
            if (checkForPlayerActivity)
            {
                playerActivityChecker.RestartInactivityCall();
            }
            playerActivityChecker.OnInactive += SceneSwitcher.ResetGame;
            //Events
            raycastBlockCanvasApparitionHandler = () => EnableMouseInteractions(false);
            raycastBlockCanvasDisappearanceHandler = () => EnableMouseInteractions(true);
            UIController.RaycastBlockCanvasController.OnRaycastBlockOverlayAppear += raycastBlockCanvasApparitionHandler;
            UIController.RaycastBlockCanvasController.OnRaycastBlockOverlayDisappear += raycastBlockCanvasDisappearanceHandler;
            pauseStartHandler = () => IsPaused = true;
            pauseEndHandler = () => IsPaused = false;
            pauseCanvasController.OnPauseStart += pauseStartHandler;
            pauseCanvasController.OnPauseEnd += pauseEndHandler;
            //Initialization
            SceneSwitcher.Initialize();
            DialogueManager.Initialize();
            // This clears OnLocationChange, so location subscriptions made anywhere before this
            // point are dropped.
            LocationsManager.Initialize();
            InventoryManager.Initialize();
            InputManager.InitializeInputs();
            TabsManager.Initialize();
            LocalizationManager.Initialize();
            MouseInteractionsManager.Initialize();
            //Managers
            ShopsManager = new ShopsManager();
            // BackButtonIconController.Awake subscribes to OrdersController events, so this
            // instance must exist before that Awake runs.
            OrdersController = new OrdersController();
            AudioManager = new AudioManager();
            StartCoroutine(LoadData());
        }
        /// <summary>
        /// Order matters. SetupLocalReferences reads loaded assets such as AssetsManager.Sprites,
        /// so it follows LoadAddressables, and the loading canvas is hidden only after localization
        /// reloads. EditorInitializer must sit on the same GameObject, since it is fetched with
        /// GetComponent.
        /// </summary>
        private IEnumerator LoadData()
        {
            yield return AssetsManager.LoadAddressables();
            OnAssetsLoaded.Invoke();
            SetupLocalReferences();
            OnSaveDataLoaded.Invoke();
            yield return LocalizationManager.ForceReload();
            SceneAudioMixerInitializer.FixMixerOnAllAudioSourcesInScene();
            loadingCanvas.SetActive(false);
            GameObject musicPlayerGameObject = MusicManager.AddMusicPlayerToScene();
            if (musicPlayerGameObject != null)
            {
                // Keeps the music player alive across scene loads, such as the return to the menu.
                DontDestroyOnLoad(musicPlayerGameObject);
            }
            // Editor sessions without the tutorial start from the seeded shops, inventory and orders.
            if (startTutorial)
                new MainTutorialInstructor().Init(cagesList, clockController);
            else
                GetComponent<EditorInitializer>().Initialize();
            // Set last, so Update ignores input until seeding or tutorial setup is done.
            isReady = true;
        }
        /// <summary>
        /// Static setters that pull prefabs and sprites from the loaded assets.
        /// </summary>
        private static void SetupLocalReferences()
        {
            MouseInteractionsManager.SetReferences();
            BunnyDefecationController.SetPooPrefabReference();
            BoxOrderController.SetSpriteReferences();
            OrdersCanvasController.SetNotePrefabReference();
            BunnyPimplesController.SetReference();
            BackButtonIconController.SetReferences();
            AudioManager.SetReferences();
            PhotoController.SetReferences();
        }
        #endregion
        #region UPDATE
        private void Update()
        {
            if (!isReady)
            {
                return;
            }
            // Inputs are collected once per frame and shared by every check below.
            DetailedPlayerInputs inputs = InputManager.CollectInputs();
            //Mouse interactions
            if (!pauseCanvasController.IsPaused && areMouseInteractionsEnabled)
            {
                // Mouse input is skipped while paused or while the raycast block overlay is up.
                MouseInteractionsManager.Update(inputs.LeftClick);
            }
            //Pause
            if (inputs.Pause.IsKeyUp)
            {
                HandlePausePress();
            }
            //Next dialogue line
            if (inputs.DialoguePass.IsKeyUp)
            {
                OnDialoguePassPress.Invoke();
            }
            //Debug only
            if (AssetsManager.BuildConfig.IsInDebugMode)
            {
                // Runs only when the build config is in debug mode. IsDebugKeyHeld stays true from
                // key down until key up.
                if (inputs.Debug.IsKeyDown)
                {
                    OnDebugKeyDown.Invoke();
                    IsDebugKeyHeld = true;
                }
                if (inputs.Screenshot.IsKeyDown)
                {
                    ScreenshotHelper.TakeFullScreenshot();
                }
                if (inputs.Debug.IsKeyPress)
                {
                    OnDebugKeyPress.Invoke();
                }
                if (inputs.Debug.IsKeyUp)
                {
                    IsDebugKeyHeld = false;
                }
            }
            // Cleared at the end of each frame, after mouse handling has run.
            OrderRequirementsChecker.ResetBunnyHoverFlag();
            playerActivityChecker.CheckForInactivity();
        }
        #endregion
        #region BASIC METHODS
        public static event Action OnDebugKeyDown = delegate { };
        public static event Action OnDebugKeyPress = delegate { };
        public static event Action OnPausePress = delegate { };
        public static event Action OnDialoguePassPress = delegate { };
        /// <summary>
        /// Public and static so other code can raise the same pause event as the key.
        /// </summary>
        public static void HandlePausePress()
        {
            OnPausePress.Invoke();
        }
        #endregion
        #region OTHER
        //Mouse interactions and clicking
        private void EnableMouseInteractions(bool toEnable)
        {
            areMouseInteractionsEnabled = toEnable;
        }
        public static event Action OnManagerDestroy = delegate { };
        #endregion
        /// <summary>
        /// IsInitialized is cleared before OnManagerDestroy, so listeners already see the manager
        /// as gone. The handlers are null-checked in case Awake did not reach their assignment.
        /// </summary>
        private void OnDestroy()
        {
            IsInitialized = false;
            OnManagerDestroy.Invoke();
            StopAllCoroutines();
            SceneSwitcher.HandleMainSceneExit();
            if (playerActivityChecker != null)
            {
                playerActivityChecker.OnInactive -= SceneSwitcher.ResetGame;
            }
            if (UIController != null && UIController.RaycastBlockCanvasController != null)
            {
                if (raycastBlockCanvasApparitionHandler != null)
                {
                    UIController.RaycastBlockCanvasController.OnRaycastBlockOverlayAppear -= raycastBlockCanvasApparitionHandler;
                }
                if (raycastBlockCanvasDisappearanceHandler != null)
                {
                    UIController.RaycastBlockCanvasController.OnRaycastBlockOverlayDisappear -= raycastBlockCanvasDisappearanceHandler;
                }
            }
            if (pauseCanvasController != null)
            {
                if (pauseStartHandler != null)
                {
                    pauseCanvasController.OnPauseStart -= pauseStartHandler;
                }
                if (pauseEndHandler != null)
                {
                    pauseCanvasController.OnPauseEnd -= pauseEndHandler;
                }
            }
        }
    }
}
