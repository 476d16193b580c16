using Bunnies;
using Cages;
using Cages.Audio;
using Inventory.DragAndDrop;
using Orders.Box;
using Tools;
using UI.Button;
using UI.TutorialArrow;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>A cage's size in world units, how far below its centre its floor lies, and how thick its floor and walls are.</summary>
        private const float CageWidth = 5.5f, CageHeight = 4.5f, FloorLevel = -1.2f, WallThickness = 0.25f;

        /// <summary>
        /// The six cages, two rows of three: the top row shows at the camera's usual zoom, the bottom row once it
        /// zooms out. Outside the tutorial some bunnies live in them, placed as the editor saved them.
        /// </summary>
        private static CagesList Cages()
        {
            Transform holder = Make.Go("Cages").transform;
            GameObject Place(string name, float x, float y)
            {
                GameObject cage = Make.Go(name, holder, x, y);
                BuildCage(cage, name);
                return cage;
            }
            var list = Make.Set(new CagesList(),
                "topLeftCage", Place("TopLeftCage", -6f, 2.6f), "topCenterCage", Place("TopCenterCage", 0f, 2.6f),
                "topRightCage", Place("TopRightCage", 6f, 2.6f), "bottomLeftCage", Place("BottomLeftCage", -6f, -2.6f),
                "bottomCenterCage", Place("BottomCenterCage", 0f, -2.6f), "bottomRightCage", Place("BottomRightCage", 6f, -2.6f));
            PlaceBunny("Moko", list.TopLeftCage, "MokoGenome", -1f);
            PlaceBunny("Cachou", list.TopLeftCage, "Cachou22680Genome", 1f);
            PlaceBunny("Azur", list.TopRightCage, "Azur9828Genome", 0f);
            return list;
        }

        /// <summary>A bunny saved in a cage: the scene names it, and its cage takes it in on its first frame.</summary>
        private static void PlaceBunny(string name, GameObject cage, string genome, float x)
        {
            CageController cageController = cage.GetComponent<CageController>();
            GameObject bunny = Object.Instantiate(Loaded<GameObject>("Prefabs")["Bunny"], cage.transform.Find(cage.name + "Bunnies"));
            bunny.name = name;
            bunny.transform.localPosition = new Vector3(x, 0f, 0f);
            BunnyController controller = bunny.GetComponentInChildren<BunnyController>();
            controller.gameObject.name = name;
            Make.Set(controller, "cageController", cageController, "genome", Genomes[genome]);
        }

        /// <summary>
        /// A cage, in the scene or in the OrderCage prefab: background and border, the floor the bunnies land on and
        /// the side walls that keep them in, the drop zone that takes bunnies and items (with its spawn zones, hover
        /// sprite and the camera that pictures the cage), the holders of bunnies, food and poos, the curtain drawn while
        /// bunnies breed, its sounds, and its canvas with the happiness and hunger gauges, the name tag and the tutorial
        /// arrow.
        /// </summary>
        private static CageController BuildCage(GameObject cage, string name)
        {
            Transform t = cage.transform;
            SpriteRenderer background = Sprite(name + "Background", t, 0f, 0f, "CageBackground");
            SpriteRenderer border = Sprite(name + "Border", t, 0f, 0f, "WoodenCageBorder");
            Transform poos = Make.Go(name + "Poos", t).transform;
            Transform bunnies = Make.Go(name + "Bunnies", t, 0f, FloorLevel).transform;
            Transform items = Make.Go(name + "Items", t).transform;
            // Solid: the floor's top at the floor level, the walls at the cage's sides from its bottom to its top.
            GameObject floor = Make.Go(name + "Floor", t, 0f, FloorLevel - WallThickness / 2f);
            Collider(floor, CageWidth, WallThickness, false);
            floor.AddComponent<CageFloorController>();
            foreach (var (wall, side) in new[] { ("LeftWall", -1f), ("RightWall", 1f) })
                Collider(Make.Go(name + wall, t, side * (CageWidth + WallThickness) / 2f, 0f), WallThickness, CageHeight, false);

            GameObject dropZone = Make.Go(name + "DropZone", t);
            Collider(dropZone, CageWidth, CageHeight, true, Layer("DropInteract"));
            BoxColliderBoundsHelper Zone(string zone, float y, float height)
            {
                GameObject go = Make.Go(name + zone, dropZone.transform, 0f, y);
                return Make.Add<BoxColliderBoundsHelper>(go, "boxCollider", Collider(go, CageWidth - 1f, height, true).Set("enabled", false));
            }
            GameObject hover = Sprite(name + "DropHover", dropZone.transform, 0f, 0f, "CageDropHover").gameObject;
            hover.SetActive(false);
            Camera pictureCamera = Make.Add<Camera>(Make.Go(name + "Camera", t), "orthographicSize", 2.5f);
            CageController controller = cage.AddComponent<CageController>();
            // A bunny is put back just over the floor, and falls gently from up to 0.7 over it.
            BunnyDropInCageHandler bunnyDrop = Make.Add<BunnyDropInCageHandler>(dropZone, "spawnZone", Zone("SpawnZone", FloorLevel + 0.05f, 0.05f),
                "safeDropZone", Zone("SafeDropZone", FloorLevel + 0.35f, 0.7f), "hoverSprite", hover, "cageController", controller);
            ItemDropHandler itemDrop = Make.Add<ItemDropHandler>(dropZone,
                "dropSpawn", Collider(Make.Go(name + "ItemSpawn", dropZone.transform, 0f, FloorLevel + 0.1f), CageWidth - 1.5f, 0.05f, true).Set("enabled", false),
                "itemsHolder", items, "itemDropHandlerReferer", controller, "hoverSprite", hover,
                "hoverSpriteRenderer", hover.GetComponent<SpriteRenderer>(), "associatedCamera", pictureCamera);

            // The curtain drawn over the cage while its bunnies breed.
            GameObject curtainObject = Make.Go(name + "Curtain", t);
            var particles = Make.Go(name + "CurtainHearts", curtainObject.transform).AddComponent<ParticleSystem>();
            GameObject drape = Sprite(name + "CurtainDrape", curtainObject.transform, 0f, 0f, "CurtainDrape").gameObject;
            drape.SetActive(false);
            RuntimeAnimatorController curtainController = Make.Controller("CurtainAnimator", new[] {
                    new AnimatorState { name = "CurtainOpen", values = { (drape.name, "active", false) } },
                    new AnimatorState { name = "CurtainClosed", values = { (drape.name, "active", true) } } },
                (null, "CurtainClosed", "expanding>0"), (null, "CurtainOpen", "expanding<0"));
            CurtainController curtain = Make.Add<CurtainController>(curtainObject, "animator", Animator(curtainObject, curtainController),
                "reproductionParticleSystem", particles, "audioSource", Source(curtainObject),
                "curtainEnterAudioClip", Make.Clip("CurtainEnter", 0.5f), "curtainExitAudioClip", Make.Clip("CurtainExit", 0.5f));

            // The cage's canvas, in world space over the cage.
            GameObject canvas = Make.Go(name + "Canvas", t, 0f, 0f, true);
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(CageWidth, CageHeight);
            canvas.transform.localScale = Vector3.one * 0.01f;
            Make.Add<Canvas>(canvas, "renderMode", RenderMode.WorldSpace);
            GameObject rightHandle = Make.Ui(name + "RightHandle", canvas.transform, 260f, 0f, 40f, 200f);
            TMPro.TextMeshProUGUI nameTag = Make.Text(name + "NameTag", canvas.transform, "", 0f, 200f);
            Make.Set(controller, "poosHolder", poos, "bunniesHolder", bunnies, "bunnyDropHandler", bunnyDrop, "itemDropHandler", itemDrop,
                "bottomAnchor", Make.Go(name + "BottomAnchor", t, 0f, FloorLevel - 0.1f).transform, "curtainController", curtain,
                "backgroundSpriteRenderer", background, "cageBorderSpriteRenderer", border,
                "happinessGaugeController", Gauge(name + "Happiness", rightHandle.transform, -60f, "Happy", "Sad"),
                "hungerGaugeController", Gauge(name + "Hunger", rightHandle.transform, 60f, "Full", "Hungry"),
                "rightHandle", rightHandle, "cageNameTagController", Make.Add<CageNameTagController>(nameTag.gameObject, "textComponent", nameTag),
                "cageArrow", Arrow(name + "Arrow", canvas.transform, 0f, 260f));
            Sound<CageItemDropAudioController>(Make.Go(name + "ItemDropSound", t), "ItemDrop1", "ItemDrop2").Set("cageController", controller);
            Sound<CageReproductionAudioController>(Make.Go(name + "BreedingSound", t), "CageBreeding").Set("cageController", controller);
            return controller;
        }

        /// <summary>
        /// A gauge: its background, the fill that grows from the bottom (its height against the background's is the
        /// value shown), and the foreground whose sprite tells a good value from a bad one.
        /// </summary>
        private static GaugeController Gauge(string name, Transform parent, float x, string good, string bad)
        {
            GameObject gauge = Make.Ui(name + "Gauge", parent, x, 0f, 40f, 200f);
            Image back = Make.Image(name + "GaugeBackground", gauge.transform, 0f, 0f, 40f, 200f);
            Image fill = Make.Image(name + "GaugeFill", back.transform, 0f, -100f, 40f, 200f);
            ((RectTransform)fill.transform).pivot = new Vector2(0.5f, 0f);
            return Make.Add<GaugeController>(gauge, "gaugeTransform", gauge.transform, "gaugeBackgroundTransform", back.transform,
                "gaugeFillTransform", fill.transform, "gaugeFillImage", fill, "gaugeForegroundImage", Make.Image(name + "GaugeForeground", gauge.transform, 0f, 0f, 40f, 200f),
                "optionalGoodSprite", Make.Sprite(good), "optionalBadSprite", Make.Sprite(bad),
                "badColor", new Color(0.85f, 0.3f, 0.3f), "goodColor", new Color(0.4f, 0.8f, 0.4f));
        }

        /// <summary>
        /// The order box, right of the cages (the order view pans there): hidden until an order is chosen, then it
        /// opens, takes a bunny that meets the order, and ships it once confirmed.
        /// </summary>
        private static BoxOrderController Box()
        {
            GameObject box = Make.Go("Box", null, 11.5f, -1f);
            GameObject scaleGroup = Make.Go("BoxScaleGroup", box.transform);
            SpriteRenderer back = Sprite("BoxBackground", scaleGroup.transform), front = Sprite("BoxForeground", scaleGroup.transform);
            GameObject dropZone = Make.Go("BoxDropZone", scaleGroup.transform);
            Collider(dropZone, 3f, 3f, true, Layer("DropInteract"));
            // Its canvas stands in the world under the box, in canvas pixels of a hundredth of a unit.
            GameObject canvas = Make.Ui("BoxCanvas", box.transform, 0f, -2f, 300f, 100f);
            canvas.transform.localScale = Vector3.one * 0.01f;
            Make.Add<Canvas>(canvas, "renderMode", RenderMode.WorldSpace);
            canvas.AddComponent<GraphicRaycaster>();
            ButtonController confirm = Button("ShipButton", canvas.transform, 0f, 0f, null);
            Label("ShipButtonText", confirm.transform, "ship");
            var buttonArrow = Make.Add<SimpleTutorialArrowOwner>(confirm.gameObject, "tutorialArrow", Arrow("ShipButtonArrow", confirm.transform, 0f, 60f));
            BoxOrderController controller = box.AddComponent<BoxOrderController>();
            // The box comes down into view for an order and goes back up, or away when shipped (the teaser's enter and exit too).
            var inBehaviour = ScriptableObject.CreateInstance<BoxOrderInStateMachineBehaviour>();
            (string, string, object) Place(float y) => (scaleGroup.name, "localPosition", new Vector3(0f, y, 0f));
            RuntimeAnimatorController boxController = Make.Controller("BoxAnimator", new[] {
                    new AnimatorState { name = "BoxOut", behaviours = { inBehaviour }, values = { Place(12f) } },
                    new AnimatorState { name = "BoxIn", behaviours = { inBehaviour }, values = { Place(0f) } },
                    new AnimatorState { name = "BoxShipped", values = { Place(12f) } } },
                (null, "BoxIn", "entering>0"), (null, "BoxOut", "entering<0"), (null, "BoxShipped", "ship"), (null, "BoxIn", "enter"), (null, "BoxOut", "exit"));
            Make.Set(controller, "bunnyDropInBoxHandler", Make.Add<BunnyDropInBoxHandler>(dropZone, "boxOrderController", controller,
                    "backgroundSpriteRenderer", back, "foregroundSpriteRenderer", front),
                "bunnyHolder", Make.Go("BoxBunnyHolder", scaleGroup.transform, 0f, -0.5f).transform, "confirmButton", confirm,
                "backgroundGameObject", back.gameObject, "foregroundGameObject", front.gameObject, "animator", Animator(box, boxController),
                "scaleAnimator", Animator(scaleGroup, "BoxScaleAnimator"), "boxScaleGroup", scaleGroup, "boxCanvas", canvas,
                "buttonTutorialArrowOwner", buttonArrow, "tutorialArrow", Arrow("BoxArrow", box.transform, 0f, 2.5f, false),
                "closeBoxAudioController", Source(Make.Go("BoxCloseSound", box.transform), "BoxClose"),
                "shipBoxAudioController", Source(Make.Go("BoxShipSound", box.transform), "BoxShip"));
            Sound<BoxRefusalAudioController>(Make.Go("BoxRefusalSound", box.transform), "BoxRefusal1", "BoxRefusal2").Set("boxOrderController", controller);
            Sound<PutInBoxAudioController>(Make.Go("PutInBoxSound", box.transform), "PutInBox").Set("boxOrderController", controller);
            return controller;
        }

        private static T Set<T>(this T target, string field, object value) => Make.Set(target, field, value);
    }
}
