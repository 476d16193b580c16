using System;
using System.IO;
using Bunnies.Poo;
using Cages;
using Inputs;
using Inputs.MouseInteractions;
using Host;
using Inventory.Items.CameraItem;
using Managers;
using Tools;
using UI;
using UI.Button;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    [Collection("Engine")]
    public class InputTests
    {
        private const float Frame = 1f / 60f;
        private const int MouseInteractLayer = 8;

        private class Owner : MonoBehaviour { }

        public InputTests()
        {
            Time.timeScale = 1f;
        }

        [Fact]
        public void HeldKeyGivesDownThenHoldThenUp()
        {
            InputManager.InitializeInputs();
            Input.SetKey(KeyCode.Escape, true);
            DetailedPlayerInput<bool> down = NextFrame().Pause;
            NextFrame();
            DetailedPlayerInput<bool> hold = NextFrame().Pause;
            Input.SetKey(KeyCode.Escape, false);
            DetailedPlayerInput<bool> up = NextFrame().Pause;
            DetailedPlayerInput<bool> after = NextFrame().Pause;

            Assert.True(down.IsKeyDown && !down.IsKeyHold);
            Assert.True(hold.IsKeyHold && !hold.IsKeyDown);
            Assert.Equal(2 * Frame, hold.TimeHeld, 4);
            Assert.True(up.IsKeyUp && !up.IsKeyPress);
            Assert.Equal(2 * Frame, up.TimeHeld, 4);
            Assert.False(after.IsKeyUp || after.IsKeyPress);
        }

        [Fact]
        public void LeftClickOnPooRemovesIt()
        {
            Camera camera = new GameObject("Camera").AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 0f, -10f);
            SetStatic("MainCamera", camera);
            Engine.SetLayerName(MouseInteractLayer, "MouseInteract");
            GameObject cageObject = new GameObject("Cage");
            cageObject.SetActive(false);
            CageController cage = cageObject.AddComponent<CageController>();
            GameObject pooObject = null;
            PooController poo = null;
            Engine.Build(() =>
            {
                pooObject = new GameObject("Poo") { layer = MouseInteractLayer };
                pooObject.AddComponent<BoxCollider2D>();
                poo = pooObject.AddComponent<PooController>();
                Make.Set(poo, "poo", pooObject);
                Make.Set(poo, "pooHoveringListener", pooObject.AddComponent<MouseInteractionHandler>());
                Make.Set(poo, "pooSpriteRenderer", pooObject.AddComponent<SpriteRenderer>());
                Make.Set(poo, "pooSpritesDuo", ScriptableObject.CreateInstance<PooSpritesDuo>());
            });
            poo.SetCageController(cage);
            MouseInteractionsManager.Initialize();
            InputManager.InitializeInputs();

            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Input.SetKey(KeyCode.Mouse0, true);
            MouseInteractionsManager.Update(NextFrame().LeftClick);
            Input.SetKey(KeyCode.Mouse0, false);
            Engine.Step(Frame);

            Assert.True(pooObject == null);
            Assert.Equal(0, cage.PoosCounter);
            Object.DestroyImmediate(camera.gameObject);
            Object.DestroyImmediate(cageObject);
            SetStatic("MainCamera", null);
        }

        [Fact]
        public void ActivityCheckerRaisesInactiveOnlyAfterItsTimeWithoutInput()
        {
            GameObject ownerObject = new GameObject("Owner");
            PlayerActivityChecker checker = new PlayerActivityChecker(ownerObject.AddComponent<Owner>(), 1f);
            int inactiveCount = 0;
            checker.OnInactive += () => inactiveCount++;
            checker.RestartInactivityCall();

            for (int i = 0; i < 120; i++)
            {
                Input.mousePosition += Vector3.right;
                Engine.Step(Frame);
                checker.CheckForInactivity();
            }
            Assert.Equal(0, inactiveCount);
            for (int i = 0; i < 70; i++)
            {
                Engine.Step(Frame);
                checker.CheckForInactivity();
            }
            Assert.Equal(1, inactiveCount);
            Object.DestroyImmediate(ownerObject);
        }

        [Fact]
        public void SoundConversionsInvertEachOther()
        {
            Assert.Equal(0.5f, SoundHelper.DecibelsToSliderValue(SoundHelper.SliderValueToDecibels(0.5f)), 4);
            Assert.Equal(-20f, SoundHelper.SliderValueToDecibels(SoundHelper.DecibelsToSliderValue(-20f)), 3);
        }

        [Fact]
        public void ScreenshotKeyPathReachesSceneSwitcher()
        {
            string persistentDataPath = Application.persistentDataPath;
            Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
            (int width, int height) = (Screen.width, Screen.height);
            Screen.SetResolution(192, 108, Screen.fullScreen);
            GameObject uiObject = null;
            PhotoController photoController = null;
            Engine.Build(() =>
            {
                uiObject = new GameObject("UI");
                UIController ui = uiObject.AddComponent<UIController>();
                RaycastBlockCanvasController blocker = uiObject.AddComponent<RaycastBlockCanvasController>();
                Make.Set(blocker, "raycastBlockCanvas", uiObject.AddComponent<Canvas>());
                Make.Set(blocker, "button", Child<ButtonController>(uiObject, "Blocker"));
                photoController = uiObject.AddComponent<PhotoController>();
                foreach (string image in new[] { "photo", "envelopeForeground", "envelopeBackground", "flash" })
                {
                    Make.Set(photoController, image, Child<Image>(uiObject, image));
                }
                Make.Set(photoController, "animator", Child<Animator>(uiObject, "Envelope"));
                Make.Set(photoController, "envelopeContentAnimator", Child<Animator>(uiObject, "Content"));
                Make.Set(photoController, "canvasGroup", uiObject.AddComponent<CanvasGroup>());
                Make.Set(photoController, "exitButton", Child<ButtonController>(uiObject, "Exit"));
                Make.Set(ui, "photoController", photoController);
                Make.Set(ui, "raycastBlockCanvasController", blocker);
                SetStatic("UIController", ui);
            });
            uiObject.transform.Find("photo").GetComponent<Image>().material = new Material((Shader)null);
            SceneSwitcher.Initialize();
            InputManager.InitializeInputs();

            Input.SetKey(KeyCode.F12, true);
            if (NextFrame().Screenshot.IsKeyDown)
            {
                ScreenshotHelper.TakeFullScreenshot();
            }
            Input.SetKey(KeyCode.F12, false);
            Engine.Step(Frame);

            string path = Assert.Single(SceneSwitcher.ScreenshotPaths);
            Assert.StartsWith(Application.persistentDataPath + "/Screenshots/", path);
            Assert.True(File.Exists(path));
            Assert.True(photoController.IsActive);
            SceneSwitcher.HandleMainSceneExit();
            Object.DestroyImmediate(uiObject);
            SetStatic("UIController", null);
            Screen.SetResolution(width, height, Screen.fullScreen);
            Directory.Delete(Application.persistentDataPath, true);
            Application.persistentDataPath = persistentDataPath;
        }

        private static DetailedPlayerInputs NextFrame()
        {
            Engine.Step(Frame);
            return InputManager.CollectInputs();
        }

        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.AddComponent<T>();
        }


        private static void SetStatic(string propertyName, object value)
        {
            typeof(GameManager).GetProperty(propertyName).SetValue(null, value);
        }
    }
}
