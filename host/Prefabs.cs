using System.Linq;
using Audio;
using Audio.SourceControl;
using Bunnies;
using Bunnies.Audio;
using Bunnies.Poo;
using Bunnies.Visuals;
using Bunnies.Visuals.BodyParts;
using Bunnies.Visuals.BodyParts.Reacts;
using Bunnies.Visuals.Fashion;
using Genetics.Architecture;
using Inputs.MouseInteractions;
using Inventory.Food;
using Localization;
using PlatformSpecific;
using TMPro;
using UI.Button;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The shared prefabs, as the editor would have saved them: the bunny (and its manual-mode twin for the
    /// teaser), the poo, the pimple, the music player, the overlay button, the Steam manager object, and the
    /// in-game food objects the food items drop into cages.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>
        /// The bunny: a root that moves (rigidbody) and flips, its name tag, and the controller object with the
        /// animator, the colliders (hitbox, mouse interaction, item detector), the shadow, the body parts (each on
        /// its anchor), the reacts, the fashion slots and the audio controllers.
        /// </summary>
        public static GameObject Bunny(string name, Genome genome, AudioMixer fxMixer, bool isInManualMode) => Make.Prefab(name, root =>
        {
            Rigidbody2D body = Make.Add<Rigidbody2D>(root);
            body.constraints = RigidbodyConstraints2D.FreezeRotation;
            GameObject controllerObject = Make.Go("BunnyController", root.transform);

            // Name tag first: its Awake subscribes to OnBunnyInitialized, which the controller raises in its own Awake.
            GameObject tag = Make.Go("NameTag", root.transform, 0f, 1.4f, true);
            ((RectTransform)tag.transform).sizeDelta = new Vector2(2f, 0.5f);
            TextMeshProUGUI tagText = Make.Text("NameTagText", tag.transform);

            GameObject hitbox = Make.Go("Hitbox", controllerObject.transform);
            hitbox.layer = LayerMask.NameToLayer(isInManualMode ? "EditorBunny" : "Bunny");
            BoxCollider2D hitboxCollider = Make.Add<BoxCollider2D>(hitbox);
            hitboxCollider.size = new Vector2(1f, 0.8f);
            hitboxCollider.offset = new Vector2(0f, 0.4f);
            GameObject mouse = Make.Go("MouseInteract", controllerObject.transform);
            mouse.layer = LayerMask.NameToLayer("MouseInteract");
            BoxCollider2D mouseCollider = Make.Add<BoxCollider2D>(mouse);
            mouseCollider.size = new Vector2(1f, 1.2f);
            mouseCollider.offset = new Vector2(0f, 0.5f);
            mouseCollider.isTrigger = true;
            GameObject detector = Make.Go("ItemDetector", controllerObject.transform, -0.3f, 0.2f);
            Make.Add<CircleCollider2D>(detector).isTrigger = true;

            // Each part's sprite sits on its anchor, which the visuals and growth controllers move, turn and scale.
            GameObject scaleGroup = Make.Go("ScaleGroup", controllerObject.transform);
            SpriteRenderer bodyRenderer = Part("Body", scaleGroup.transform, 0f, 0.35f, 10);
            BoxCollider2D bodyBox = Make.Add<BoxCollider2D>(bodyRenderer.gameObject, "size", new Vector2(0.8f, 0.5f));
            bodyBox.isTrigger = true;
            Transform bodyPimples = Make.Go("BodyPimples", bodyRenderer.transform).transform;
            SpriteRenderer backLeg = Part("BackLeg", scaleGroup.transform, 0.3f, 0.1f, 12);
            SpriteRenderer tail = Part("Tail", scaleGroup.transform, 0.5f, 0.35f, 8);
            SpriteRenderer leftFrontLeg = Part("LeftFrontLeg", scaleGroup.transform, -0.25f, 0.1f, 15);
            SpriteRenderer rightFrontLeg = Part("RightFrontLeg", scaleGroup.transform, -0.15f, 0.1f, 5);
            SpriteRenderer head = Part("Head", scaleGroup.transform, -0.3f, 0.7f, 40);
            CircleCollider2D headCollider = Make.Add<CircleCollider2D>(head.gameObject, "radius", 0.3f);
            headCollider.isTrigger = true;
            Transform headPimples = Make.Go("HeadPimples", head.transform).transform;
            SpriteRenderer face = Part("Face", head.transform, -0.1f, 0f, 45);
            SpriteRenderer leftEar = Part("LeftEar", head.transform, -0.1f, 0.3f, 20);
            SpriteRenderer rightEar = Part("RightEar", head.transform, 0.1f, 0.3f, 50);
            SpriteRenderer headAccessory = Part("HeadAccessory", head.transform, 0f, 0f, 60);
            SpriteRenderer faceAccessory = Part("FaceAccessory", face.transform, 0f, 0f, 55);
            var parts = new BunnyBodyPartsListOfSpriteRenderers(leftEar, rightEar, head, bodyRenderer, leftFrontLeg, rightFrontLeg, backLeg, tail);
            GameObject happy = Part("HappyReact", controllerObject.transform, -0.3f, 1.3f, 70).gameObject;
            GameObject angry = Part("AngryReact", controllerObject.transform, -0.3f, 1.3f, 70).gameObject;
            happy.SetActive(false);
            angry.SetActive(false);
            SpriteRenderer shadowRenderer = Part("Shadow", controllerObject.transform, 0f, 0f, 0);
            shadowRenderer.sprite = Make.Sprite("BunnyShadow");
            Make.Add<ShadowProjectionController>(shadowRenderer.gameObject, "bodyTransform", bodyRenderer.transform);
            GameObject arrow = Part("TutorialArrow", controllerObject.transform, 0f, 1.8f, 80).gameObject;
            arrow.SetActive(false);

            // Each emotion's trigger, forced or not, leads to its state, whose behaviour shows its react (only Happy and
            // Angry have one; the others hide both).
            AnimatorState State(string name, Emotion react) =>
                new AnimatorState { name = name, behaviours = { Make.Asset<BunnyStateBehaviour>(name + "React", "stateReact", react) } };
            Animator animator = Make.Add<Animator>(controllerObject);
            animator.runtimeAnimatorController = Make.Controller("BunnyAnimator",
                new[] { State("Idle", Emotion.None), State("Happy", Emotion.Happy), State("Angry", Emotion.Angry), State("Scared", Emotion.None), State("Sad", Emotion.None) },
                (null, "Idle", "isIdle"), (null, "Idle", "isForceIdle"), (null, "Happy", "isHappy"), (null, "Happy", "isForceHappy"),
                (null, "Angry", "isAngry"), (null, "Angry", "isForceAngry"), (null, "Scared", "isScared"), (null, "Scared", "isForceScared"),
                (null, "Sad", "isSad"), (null, "Sad", "isForceSad"));
            BunnyController controller = controllerObject.AddComponent<BunnyController>();
            Make.Add<BunnyControllerReferencer>(controllerObject, "reference", controller);
            Make.Add<BunnyControllerReferencer>(hitbox, "reference", controller);
            SortingGroup sortingGroup = Make.Add<SortingGroup>(controllerObject);
            sortingGroup.sortingLayerName = "Bunny";
            Make.Add<BunnyNameTagController>(tag, "bunnyController", controller, "text", tagText, "canvasTransform", tag.transform,
                "canvasGroup", tag.AddComponent<CanvasGroup>(), "canvas", Make.Add<Canvas>(tag, "renderMode", RenderMode.WorldSpace));

            Transform audioHolder = Make.Go("Audio", controllerObject.transform).transform;
            Make.Set(controller,
                "bunnyRootTransform", root.transform,
                "bunnyRigidbody", body,
                "genome", genome,
                "bunnyAnimator", animator,
                "bunnyCollider", hitboxCollider,
                "pooSpawn", Make.Go("PooSpawn", controllerObject.transform, 0.45f, 0.2f).transform,
                "bunnyItemDetectorController", detector.AddComponent<BunnyItemDetectorController>(),
                "bunnyHitboxController", hitbox.AddComponent<BunnyHitboxController>(),
                "shadow", shadowRenderer.gameObject,
                "bunnyVisualsReferencesHolder", Make.Set(new BunnyVisualsReferencesHolder(),
                    "faceSpriteRenderer", face,
                    "bunnyBodyPartsListOfSpriteRenderers", parts,
                    "bunnyReactsReferencesHolder", Make.Set(new BunnyReactsListOfGameObjects(), "happy", happy, "angry", angry),
                    "shadowSpriteRenderer", shadowRenderer,
                    "bodyPimplesParent", bodyPimples,
                    "bodyCollider", bodyBox,
                    "headPimplesParent", headPimples,
                    "headCollider", headCollider,
                    "bunnySortingGroup", sortingGroup,
                    "bunnyBodyPartsAnchors", Make.Set(new BunnyBodyPartsAnchors(),
                        "leftEarAnchor", leftEar.transform, "rightEarAnchor", rightEar.transform, "faceAnchor", face.transform,
                        "headAnchor", head.transform, "leftFrontLegAnchor", leftFrontLeg.transform,
                        "rightFrontLegAnchor", rightFrontLeg.transform, "backLegAnchor", backLeg.transform, "tailAnchor", tail.transform),
                    "bunnyScaleGroup", scaleGroup.transform),
                "bunnyFashionReferencesHolder", Make.Set(new BunnyFashionReferencesHolder(),
                    "fashionTransforms", Make.Set(new BunnyFashionItemTypesListOfTransforms(),
                        "headAccessory", headAccessory.transform, "faceAccessory", faceAccessory.transform),
                    "fashionSpriteRenderers", Make.Set(new BunnyFashionItemTypesListOfSpriteRenderers(),
                        "headAccessory", headAccessory, "faceAccessory", faceAccessory)),
                "bunnyMouseInteractionHandler", Make.Add<BunnyMouseInteractionHandler>(mouse, "bunnyController", controller),
                "bunnyArrowController", Make.Add<BunnyArrowController>(controllerObject, "arrow", arrow),
                "bunnyAudioControllers", Make.Set(new BunnyAudioControllers(),
                    "spawn", Sound<BunnySpawnAudioController>("Spawn", audioHolder, fxMixer, "BunnySpawn1", "BunnySpawn2"),
                    "eat", Sound<BunnyEatAudioController>("Eat", audioHolder, fxMixer),
                    "poo", Sound<BunnyPooAudioController>("Poo", audioHolder, fxMixer, "BunnyPoo1", "BunnyPoo2"),
                    "walk", Sound<BunnyWalkAudioController>("Walk", audioHolder, fxMixer, "BunnyWalk"),
                    "grab", Sound<BunnyGrabAudioController>("Grab", audioHolder, fxMixer, "BunnyGrab1", "BunnyGrab2"),
                    "drop", Sound<BunnyDropAudioController>("Drop", audioHolder, fxMixer, "BunnyDrop1", "BunnyDrop2")),
                "needleAnchor", Make.Go("NeedleAnchor", controllerObject.transform, 0f, 0.8f),
                "isInManualMode", isInManualMode);
        });

        /// <summary>A sprite renderer on its own object, at a local position and sorting order.</summary>
        private static SpriteRenderer Part(string name, Transform parent, float x, float y, int sortingOrder)
        {
            SpriteRenderer renderer = Make.Go(name, parent, x, y).AddComponent<SpriteRenderer>();
            renderer.sortingOrder = sortingOrder;
            return renderer;
        }

        /// <summary>
        /// An audio controller on its own object with its audio source routed to the mixer; the clips given
        /// are the random pool of a multiple-clips controller, or the one clip of a single-source one.
        /// </summary>
        private static T Sound<T>(string name, Transform parent, AudioMixer mixer, params string[] clips) where T : AudioSourceController
        {
            GameObject go = Make.Go(name, parent);
            AudioSource source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.outputAudioMixerGroup = mixer.FindMatchingGroups("Master")[0];
            T controller = Make.Add<T>(go, "audioSource", source);
            if (controller is MultipleClipsAudioSourceController)
                Make.Set(controller, "audioClips", clips.Select(c => Make.Clip(c, 1f)).ToList());
            else if (clips.Length > 0)
                source.clip = Make.Clip(clips[0], 1f);
            return controller;
        }

        /// <summary>A poo: its sprite, and a mouse-interaction collider that a click removes it through.</summary>
        public static GameObject Poo() => Make.Prefab("Poo", root =>
        {
            SpriteRenderer sprite = Part("PooSprite", root.transform, 0f, 0f, 5);
            GameObject collider = Make.Go("PooCollider", root.transform);
            collider.layer = LayerMask.NameToLayer("MouseInteract");
            Make.Add<BoxCollider2D>(collider, "size", new Vector2(0.3f, 0.3f)).isTrigger = true;
            PooController poo = Make.Add<PooController>(root, "poo", root, "pooHoveringListener",
                collider.AddComponent<MouseInteractionHandler>(), "pooSpriteRenderer", sprite);
            Make.Add<PooControllerReferencer>(collider, "reference", poo);
        });

        /// <summary>A pimple: one sprite renderer, whose sprite the pimples controller picks.</summary>
        public static GameObject Pimple() => Make.Prefab("Pimple", root => root.AddComponent<SpriteRenderer>());

        /// <summary>The music player: two looping sources on the music group, silent until a track fades in.</summary>
        public static GameObject MusicPlayer(AudioMixer mixer) => Make.Prefab("MusicPlayer", root =>
        {
            AudioSource Source()
            {
                AudioSource source = root.AddComponent<AudioSource>();
                source.playOnAwake = false;
                source.loop = true;
                source.volume = 0f;
                source.outputAudioMixerGroup = mixer.FindMatchingGroups("Music")[0];
                return source;
            }
            Make.Add<MusicPlayerController>(root, "audioSource1", Source(), "audioSource2", Source());
        });

        /// <summary>The overlay button: an image with its button controller and a localized label.</summary>
        public static GameObject Button() => Make.Prefab("Button", root =>
        {
            ((RectTransform)root.transform).sizeDelta = new Vector2(300f, 80f);
            root.AddComponent<Image>().sprite = Make.Sprite("Button");
            root.AddComponent<ButtonController>();
            TextMeshProUGUI label = Make.Text("ButtonText", root.transform);
            Make.Add<UILocalizationUpdater>(label.gameObject, "textComponentToUpdate", label,
                "dictionaryKey", "demo_encore_yes", "isDemoKey", true);
        }, true);

        /// <summary>The object that keeps the Steam client's callbacks running.</summary>
        public static GameObject SteamworksManager() => Make.Prefab(nameof(PlatformSpecific.SteamworksManager),
            root => root.AddComponent<SteamworksManager>());

        /// <summary>Food in a cage: the food controller, and a collider the bunnies' item detectors reach.</summary>
        public static GameObject Food(string name, Food food) => Make.Prefab(name, root =>
        {
            Part(name + "Sprite", root.transform, 0f, 0f, 5).sprite = Make.Sprite(name);
            FoodController controller = Make.Add<FoodController>(root, "food", food);
            GameObject collider = Make.Go(name + "Collider", root.transform);
            Make.Add<BoxCollider2D>(collider, "size", new Vector2(0.4f, 0.3f)).isTrigger = true;
            Make.Add<FoodControllerReferencer>(collider, "reference", controller);
        });
    }
}
