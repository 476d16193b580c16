using System.Collections.Generic;
using System.Linq;
using Bunnies;
using Cages;
using Genetics.Architecture;
using Managers;
using Misc.SteamTeaserScripts;
using Orders.Box;
using Tools;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The teaser scene, a copy of the main scene (MainScene.Build) set up for filming: no tutorial nor reset when
    /// idle, Moko alone in the centre cage, the other cages in two rows out of view, the green screen canvas with its
    /// own dialogue box and headshot, the big box, the baby and overflow bunnies' spawners, and the instructor that
    /// stages a scene per key and plays it on the debug key.
    /// </summary>
    public static class TeaserScene
    {
        /// <summary>Moko's id in Database/EditorBunnyDataSave.json.</summary>
        private const int MokoId = 15;

        public static void Build()
        {
            MainScene.Build();
            GameManager manager = Object.FindObjectOfType<GameManager>();
            Make.Set(manager, "startTutorial", false, "checkForPlayerActivity", false);
            CagesList cages = Make.Get<CagesList>(manager, "cagesList");
            Camera camera = Make.Get<Camera>(manager, "mainCamera");
            BoxOrderController box = Make.Get<BoxOrderController>(manager, "boxOrderController");
            // The order box is filmed in the middle of the view (the hover box shot), not beside the cages.
            box.transform.position = new Vector3(0f, box.transform.position.y, 0f);
            var prefabs = Loaded<GameObject>("Prefabs");

            // The cages: Moko's in the middle, the others in rows that the finale brings into view.
            foreach (BunnyController placed in Object.FindObjectsOfType<BunnyController>()) Object.DestroyImmediate(placed.BunnyRootTransform.gameObject);
            Transform holder = cages.TopCenterCage.transform.parent;
            Transform topRow = Make.Go("TopCagesRow", holder, 0f, 5.8f).transform, bottomRow = Make.Go("BottomCagesRow", holder, 0f, -13.2f).transform;
            void Row(GameObject cage, Transform row, float x, float y)
            {
                cage.transform.SetParent(row, false);
                cage.transform.localPosition = new Vector3(x, y, 0f);
            }
            Row(cages.TopLeftCage, topRow, -6f, 3.8f);
            Row(cages.TopRightCage, topRow, 6f, 0.5f);
            Row(cages.BottomLeftCage, bottomRow, -6f, -5f);
            Row(cages.BottomCenterCage, bottomRow, 0f, 0f);
            Row(cages.BottomRightCage, bottomRow, 6f, -3.5f);
            CageController mokoCage = cages.TopCenterCage.GetComponent<CageController>();
            Transform cage = mokoCage.transform;
            cage.localPosition = new Vector3(0f, 0.42f, 0f);
            Make.Add<SortingGroup>(cage.gameObject, "sortingLayerName", "Cage");
            // The cage's floor and walls, which give way when it breaks.
            var cageColliders = cage.GetComponentsInChildren<Collider2D>().Where(c => !c.isTrigger).ToList();

            GameObject moko = Object.Instantiate(prefabs["Bunny"], Make.Get<Transform>(mokoCage, "bunniesHolder"));
            moko.name = "Moko";
            BunnyController mokoController = moko.GetComponentInChildren<BunnyController>();
            mokoController.gameObject.name = "Moko";
            Make.Set(mokoController, "cageController", mokoCage, "genome", Loaded<Genome>("Genomes")["MokoGenome"], "serializationId", MokoId);
            GameObject syringe = Sprite("MokoSyringe", mokoController.NeedleAnchor.transform).gameObject;
            syringe.SetActive(false);

            // What the green screen is filmed with: behind the scene, or over the UI with a dialogue box or a headshot.
            GameObject greenScreen = Make.Ui("GreenScreenCanvas", null, 0f, 0f, 1920f, 1080f);
            Canvas greenScreenCanvas = Make.Add<Canvas>(greenScreen, "renderMode", RenderMode.ScreenSpaceCamera, "sortingOrder", -5);
            Make.Image("GreenScreen", greenScreen.transform, 0f, 0f, 1920f, 1080f).color = Color.green;
            GameObject dialogueBox = Make.Image("TeaserDialogueBox", greenScreen.transform, 150f, -400f, 1300f, 250f).gameObject;
            GameObject headshot = Make.Image("TeaserHeadshot", greenScreen.transform, -700f, -330f, 300f, 300f).gameObject;
            dialogueBox.SetActive(false);
            headshot.SetActive(false);
            Canvas background = Make.Get<Canvas>(manager, "backgroundCanvas");
            Image backgroundBottom = Make.Image("BackgroundBottom", background.transform, 0f, -390f, 1920f, 300f);

            // The big box that draws in the babies freed where the cage broke, and the floor that takes away those that miss it.
            GameObject bigBox = Sprite("BigBox", null, 0f, cage.position.y).gameObject;
            Make.Add<BoxAttractor>(bigBox, "centerTransform", Make.Go("BigBoxCenter", bigBox.transform, 0f, 0.5f).transform);
            Collider(bigBox, 7f, 3f);
            GameObject despawner = Make.Go("BabyBunnyDespawner", null, 0f, -12f);
            Collider(despawner, 60f, 2f);
            despawner.AddComponent<BabyBunnyDespawner>();

            GameObject babies = Make.Go("BabyBunniesSpawner", cage);
            BabyBunniesSpawner babySpawner = Make.Add<BabyBunniesSpawner>(babies, "babyBunnyPrefab", BabyBunny(),
                "spawnBox", Collider(Make.Go("BabySpawnBox", babies.transform, 0f, 0.5f), 4f, 1.5f));
            GameObject overflowBunny = Make.Prefab("OverflowBunny", root =>
            {
                root.AddComponent<SpriteRenderer>().sprite = Make.Sprite("OverflowBunny");
                MainScene.Animator(root, "OverflowBunnyAnimator");
            });
            OverflowBunniesSpawner Overflow(string name, float y, int count)
            {
                GameObject spawner = Make.Go(name, null, 0f, y);
                // The swarm slides into view as it enters, and out of it as it exits; saved where it waits out of view,
                // it spawns its bunnies there.
                MainScene.Animator(spawner, Make.Slide(name, spawner.transform, "isEntering !isExiting", "isExiting"));
                spawner.transform.localPosition += new Vector3(0f, -2000f, 0f);
                return Make.Add<OverflowBunniesSpawner>(spawner, "bunnyPrefab", overflowBunny, "numberOfBunnies", count,
                    "spawnBox", Collider(Make.Go(name + "Box", spawner.transform), 16f, 3f));
            }

            Make.Add<SteamTeaserInstructor2>(Make.Go("SteamTeaserInstructor"), "greenScreenCanvas", greenScreen, "greenScreenCanvasComponent", greenScreenCanvas,
                "backgroundBottomImage", backgroundBottom, "mokoController", mokoController,
                "orderBoxScaleGroup", Make.Get<GameObject>(box, "boxScaleGroup"), "dialogueBox", dialogueBox, "characterHeadshot", headshot,
                "overlayRect", Inventory(),
                "cameraTransform", camera.transform, "cameraComponent", camera, "bigBox", bigBox, "mokoSyringeGameObject", syringe,
                "orderBoxAnimator", Make.Get<Animator>(box, "animator"),
                "mainCageColliders", cageColliders,
                "cageBackgroundAnimator", MainScene.Animator(Make.Get<SpriteRenderer>(mokoCage, "backgroundSpriteRenderer").gameObject, Make.Controller("CageBackgroundAnimator",
                    new[] { new AnimatorState { name = "CageBackgroundWhole" }, Shows("CageBackgroundBroken"),
                        new AnimatorState { name = "CageBackgroundFallen", values = { ("", "localPosition", new Vector3(0f, -15f, 0f)) } } },
                    ("CageBackgroundWhole", "CageBackgroundBroken", "isBreaking"), ("CageBackgroundBroken", "CageBackgroundFallen", "isFalling"))),
                "cageBordersAnimator", MainScene.Animator(Make.Get<SpriteRenderer>(mokoCage, "cageBorderSpriteRenderer").gameObject, Make.Controller("CageBordersAnimator",
                    new[] { new AnimatorState { name = "CageBordersWhole" }, Shows("CageBordersBreaking") }, ("CageBordersWhole", "CageBordersBreaking", "isBreaking"))),
                "mokoCageController", mokoCage, "cagesList", cages, "topCagesRow", topRow, "bottomCagesRow", bottomRow,
                "babyBunniesSpawner", babySpawner, "farOverflowBunniesSpawner", Overflow("FarOverflowBunnies", 1f, 40),
                "nearOverflowBunniesSpawner", Overflow("NearOverflowBunnies", -4f, 20));
        }

        /// <summary>
        /// A baby of the finale: the manual-mode bunny (its hitbox on the EditorBunny layer), which the despawner
        /// takes away whole through the destroyer on its hitbox.
        /// </summary>
        private static GameObject BabyBunny()
        {
            GameObject baby = Prefabs.Bunny("BabyBunny", Loaded<Genome>("Genomes")["MokoGenome"], Loaded<AudioMixer>("AudioMixers")["BunnyFXMixer"], true);
            Make.Add<BunnyRootDestroyer>(baby.GetComponentInChildren<BunnyHitboxController>().gameObject, "root", baby);
            return baby;
        }

        /// <summary>The main scene's inventory panel, which the teaser slides in for the steak and clean scenes.</summary>
        private static RectTransform Inventory() =>
            (RectTransform)Engine.RootObjects().Select(r => r.transform.RecursiveFind("Inventory")).First(t => t != null);

        /// <summary>The assets registered under a label, by name.</summary>
        private static Dictionary<string, T> Loaded<T>(string label) where T : Object =>
            Addressables.LoadAssetsAsync<T>(label, null).Result.GroupBy(a => a.name).ToDictionary(g => g.Key, g => g.First());

        private static SpriteRenderer Sprite(string name, Transform parent, float x = 0f, float y = 0f)
        {
            SpriteRenderer renderer = Make.Go(name, parent, x, y).AddComponent<SpriteRenderer>();
            renderer.sprite = Make.Sprite(name);
            return renderer;
        }

        private static BoxCollider2D Collider(GameObject go, float width, float height)
        {
            BoxCollider2D box = Make.Add<BoxCollider2D>(go, "size", new Vector2(width, height));
            box.isTrigger = true;
            return box;
        }

        /// <summary>A state of the cage's animators, in which its sprite renderer shows the state's sprite.</summary>
        private static AnimatorState Shows(string sprite) => new AnimatorState { name = sprite, values = { ("", "sprite", Make.Sprite(sprite)) } };
    }
}
