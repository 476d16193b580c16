/*
 * Runs a recorded teaser scene in which single-letter keys in Update pick a staging mode, and the
 * game's debug key then plays that mode. Every mode key first brings the scene back to a shared
 * baseline through the local Reset. Setup comes in two phases: Awake fixes sorting layers, freezes
 * Moko and centres it, and HandleAssetsLoaded then loads data, pre-spawns the overflow crowds,
 * stocks the inventory and subscribes to the debug key. In Finale mode, successive debug presses
 * advance through spawn, curtain and cage-break steps, which share spawnedBunnies and the
 * spawners. The timing between steps rests on WaitForSeconds delays and DOTween sequences.
 */
#region

using System.Collections;
using System.Collections.Generic;
using Bunnies;
using Bunnies.Poo;
using Bunnies.Visuals.BodyParts.Reacts;
using Cages;
using DG.Tweening;
using Dialogues;
using Inventory;
using Inventory.Tabs;
using Managers;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

#endregion

namespace Misc.SteamTeaserScripts {
    public class SteamTeaserInstructor2 : MonoBehaviour {
        [SerializeField] private GameObject greenScreenCanvas;
        [SerializeField] private Canvas greenScreenCanvasComponent;
        [SerializeField] private Image backgroundBottomImage;
        [SerializeField] private BunnyController mokoController;
        [SerializeField] private GameObject orderBoxScaleGroup;
        [SerializeField] private GameObject dialogueBox;
        [SerializeField] private GameObject characterHeadshot;
        [SerializeField] private RectTransform overlayRect;
        [SerializeField] private Transform cameraTransform;
        [SerializeField] private Camera cameraComponent;
        [SerializeField] private GameObject bigBox;
        [SerializeField] private GameObject mokoSyringeGameObject;
        [SerializeField] private Animator orderBoxAnimator;

        [Header("Cages")] [SerializeField] private List<Collider2D> mainCageColliders;
        [SerializeField] private Animator cageBackgroundAnimator;
        [SerializeField] private Animator cageBordersAnimator;
        [SerializeField] private CageController mokoCageController;
        [SerializeField] private CagesList cagesList;
        [SerializeField] private Transform topCagesRow;
        [SerializeField] private Transform bottomCagesRow;

        [Header("Spawners")] [SerializeField] private BabyBunniesSpawner babyBunniesSpawner;
        [SerializeField] private OverflowBunniesSpawner farOverflowBunniesSpawner;
        [SerializeField] private OverflowBunniesSpawner nearOverflowBunniesSpawner;

        private static readonly int ForceOut = Animator.StringToHash("forceOut");
        private static readonly int ForceIn = Animator.StringToHash("forceIn");
        private static readonly int ForceAway = Animator.StringToHash("forceAway");
        private static readonly int IsBreaking = Animator.StringToHash("isBreaking");
        private static readonly int IsFalling = Animator.StringToHash("isFalling");
        private static readonly int Enter = Animator.StringToHash("enter");
        private static readonly int Exit = Animator.StringToHash("exit");

        /// <summary>
        /// Set by the mode keys in Update and read by HandleDebugKeyDown to decide what each debug
        /// press plays.
        /// </summary>
        private Teaser2Mode teaserMode;
        /// <summary>
        /// Set on the first debug press and not cleared in this script, so once playback starts
        /// Update ignores every key except r.
        /// </summary>
        private bool isPlaying;

        private List<BunnyController> spawnedBunnies;
        /// <summary>
        /// Static, but refilled in every Awake; the greenscreen canvas switches between these two
        /// layers depending on the mode.
        /// </summary>
        private static int backgroundSortingLayerID;
        private static int uiSortingLayerID;
        /// <summary>
        /// Starts true and flips on each b press, so the first press shows the second sprite and
        /// the next press shows the first again.
        /// </summary>
        private bool isCurrentBackgroundBaseOne;
        private const string BoxSortingLayerName = "OrderBoxUI";
        /// <summary>
        /// Ids passed to SetSerializationId: Reset and UseMokoSerializedLook apply MokoId, while
        /// the m and f modes switch to MutatedMokoId.
        /// </summary>
        private const int MokoId = 15;
        private const int MutatedMokoId = 31;

        /// <summary>
        /// Step counter shared by the Finale and HoverBox modes; it is set to zero only in Awake,
        /// so only a reload with r starts it over.
        /// </summary>
        private int finaleClickCount;

        private void Awake() {
            finaleClickCount = 0;
            isCurrentBackgroundBaseOne = true;
            isPlaying = false;
            teaserMode = Teaser2Mode.Normal;
            backgroundSortingLayerID = SortingLayer.NameToID("Background");
            uiSortingLayerID = SortingLayer.NameToID("UI");
            bigBox.SetActive(false);

            mokoController.EnableMovement(false);
            mokoController.EnableBodilyFunctions(false);
            TabsManager.ChangeSelectedTabButton(InventoryStoreType.Food);
            greenScreenCanvasComponent.sortingLayerID = backgroundSortingLayerID;

            // Runs as a coroutine so that the rigidbody move happens 0.2 s after startup rather
            // than inside Awake.
            StartCoroutine(PlaceMokoInMiddle());
            // The rest of the setup reads AssetsManager dictionaries, so it waits for GameManager
            // to report that assets are loaded.
            GameManager.OnAssetsLoaded += HandleAssetsLoaded;
        }

        private void Update() {
            // This key is checked before the isPlaying guard, so it works even in the middle of
            // playback; the reload runs Awake again and restores the starting state.
            if (Input.GetKeyUp("r")) {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                Cursor.visible = true;
            }

            if (isPlaying) {
                return;
            }

            // Each mode branch calls Reset first, so effects from an earlier mode do not carry
            // over, and then changes only what differs from the baseline.
            if (Input.GetKeyUp("b")) {
                Reset();

                teaserMode = Teaser2Mode.Background;
                isCurrentBackgroundBaseOne = !isCurrentBackgroundBaseOne;
                backgroundBottomImage.sprite = isCurrentBackgroundBaseOne
                    ? AssetsManager.BackgroundBottoms["BackgroundBottomDeco"]
                    : AssetsManager.BackgroundBottoms["BackgroundBottomDecoOphe"];

                greenScreenCanvas.SetActive(false);
                // While the greenscreen canvas is hidden, the camera moves to y 100; Reset returns
                // it to y -0.61.
                GameManager.MainCamera.transform.localPosition = new Vector3(0f, 100f, 0f);
            } else if (Input.GetKeyUp("d")) {
                Reset();

                teaserMode = Teaser2Mode.DialogueBox;
                dialogueBox.SetActive(true);
                greenScreenCanvasComponent.sortingLayerID = uiSortingLayerID;
                // Sets the opposite flag pattern to Reset's, which turns ForceAway on and the
                // other two flags off.
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceOut, true);
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceIn, false);
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceAway, false);
            } else if (Input.GetKeyUp("h")) {
                Reset();

                Cursor.visible = true;

                teaserMode = Teaser2Mode.HoverBox;
                greenScreenCanvasComponent.sortingLayerID = backgroundSortingLayerID;
                orderBoxScaleGroup.SetActive(true);
            } else if (Input.GetKeyUp("c")) {
                Reset();

                teaserMode = Teaser2Mode.CharacterHeadshots;
                characterHeadshot.SetActive(true);
                greenScreenCanvasComponent.sortingLayerID = uiSortingLayerID;
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceOut, true);
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceIn, false);
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceAway, false);
            } else if (Input.GetKeyUp("n")) {
                Reset();

                teaserMode = Teaser2Mode.Normal;
            } else if (Input.GetKeyUp("s")) {
                Reset();

                Cursor.visible = true;

                teaserMode = Teaser2Mode.Steak;
                mokoController.EnableMovement(true);
                TabsManager.ChangeSelectedTabButton(InventoryStoreType.Food);
                overlayRect.anchoredPosition =
                    new Vector3(-330f, overlayRect.anchoredPosition.y, 0f);
            } else if (Input.GetKeyUp("m")) {
                Reset();

                teaserMode = Teaser2Mode.Mutate;
                // The f branch below repeats this same setup of low happiness, pimples, syringe
                // and mutated id, but it selects Finale, which the debug key plays differently.
                mokoController.BunnyHappinessController.SetHappiness(0.1f);
                mokoController.BunnyVisualsController.BunnyPimplesController.ShowPimples(true);
                mokoSyringeGameObject.SetActive(true);
                mokoController.SetSerializationId(MutatedMokoId);
            } else if (Input.GetKeyUp("f")) {
                Reset();

                mokoController.BunnyHappinessController.SetHappiness(0.1f);
                mokoController.BunnyVisualsController.BunnyPimplesController.ShowPimples(true);
                mokoSyringeGameObject.SetActive(true);
                mokoController.SetSerializationId(MutatedMokoId);

                teaserMode = Teaser2Mode.Finale;
            } else if (Input.GetKeyUp("a")) {
                Reset();

                teaserMode = Teaser2Mode.NearOverflow;
                // Hiding Moko's cage clears the frame for the near crowd that DoNearOverflow
                // brings in.
                mokoCageController.gameObject.SetActive(false);
            } else if (Input.GetKeyUp("y")) {
                Reset();

                teaserMode = Teaser2Mode.Syringe;
                mokoSyringeGameObject.SetActive(true);
                mokoController.BunnyEmotionController.SetForcedEmotion(Emotion.Scared);
            } else if (Input.GetKeyUp("k")) {
                Reset();

                teaserMode = Teaser2Mode.Shaking;
                Cursor.visible = true;
                mokoController.BunnyEmotionController.SetForcedEmotion(Emotion.Scared);
            } else if (Input.GetKeyUp("p")) {
                Reset();

                teaserMode = Teaser2Mode.Clean;
                Cursor.visible = true;
                TabsManager.ChangeSelectedTabButton(InventoryStoreType.Toolbox);
                overlayRect.anchoredPosition =
                    new Vector3(-330f, overlayRect.anchoredPosition.y, 0f);
            }
            // The explicit return ends Update's body before the local Reset function is declared.
            return;

            // Restores the baseline that every mode starts from. It clears poo through each
            // PooController's interaction, shows the greenscreen on the background layer, returns
            // the camera and the dialogue box, restores Moko's mood, id and frozen movement, and
            // hides the optional props. The cursor is left hidden; modes that need it turn it back
            // on after calling Reset.
            void Reset() {
                foreach (var pooController in FindObjectsOfType<PooController>()) {
                    pooController.HandleInteraction();
                }

                greenScreenCanvas.SetActive(true);
                GameManager.MainCamera.transform.localPosition = new Vector3(0f, -0.61f, 0f);
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceOut, false);
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceIn, false);
                GameManager.UIController.DialogueUIController.DialogueBoxAnimator.SetBool(ForceAway, true);
                greenScreenCanvasComponent.sortingLayerID = backgroundSortingLayerID;
                mokoController.BunnyVisualsController.BunnyPimplesController.ShowPimples(false);
                mokoController.BunnyEmotionController.SetForcedEmotion(null);
                mokoController.BunnyHappinessController.SetHappiness(1f);
                mokoController.EnableMovement(false);
                mokoController.SetSerializationId(MokoId);
                mokoCageController.gameObject.SetActive(true);
                characterHeadshot.SetActive(false);
                dialogueBox.SetActive(false);
                orderBoxScaleGroup.SetActive(false);
                bigBox.SetActive(false);
                mokoSyringeGameObject.SetActive(false);
                overlayRect.anchoredPosition =
                    new Vector3(-690f, overlayRect.anchoredPosition.y, 0f);
                Cursor.visible = false;
            }
        }


        private IEnumerator PlaceMokoInMiddle() {
            yield return new WaitForSeconds(0.2f);
            mokoController.BunnyRigidbody.MovePosition(
                new Vector2(0f, mokoController.BunnyRigidbody.position.y));
        }

        private void HandleAssetsLoaded() {
            // Debug keys are only hooked up after assets load, since playback needs loaded
            // dialogues and items. Here the debug key plays a scene instead of going back to the
            // menu.
            SceneSwitcher.HandleMainSceneExit();
            GameManager.OnDebugKeyDown += HandleDebugKeyDown;

            DataManager.LoadData();

            // Both crowds are spawned once at this point and then hidden, so that DoCurtainIn,
            // DoCageBreak and DoNearOverflow only have to activate them.
            farOverflowBunniesSpawner.SpawnBunnies();
            nearOverflowBunniesSpawner.SpawnBunnies();
            farOverflowBunniesSpawner.gameObject.SetActive(false);
            nearOverflowBunniesSpawner.gameObject.SetActive(false);

            InventoryManager.AddInventoryItem(AssetsManager.InventoryItems["Steak"], 100);
            InventoryManager.AddInventoryItem(AssetsManager.InventoryItems["PooShovel"]);

            // For some reason, the first time we need to set the serialized look, it is overwritten afterwards.
            StartCoroutine(UseMokoSerializedLook());
        }

        private IEnumerator UseMokoSerializedLook() {
            yield return new WaitForSeconds(1f);
            // Eight pimples are added and then hidden, so that the m and f modes can reveal them
            // with ShowPimples(true) and Reset can hide them again.
            mokoController.BunnyVisualsController.BunnyPimplesController.AddPimples(8);
            mokoController.BunnyVisualsController.BunnyPimplesController.ShowPimples(false);
            mokoController.SetSerializationId(MokoId);
        }

        // ReSharper disable once FunctionComplexityOverflow
        private void HandleDebugKeyDown() {
            // Only the first press runs this block. NearOverflow starts its coroutine, Finale,
            // Clean and HoverBox start no dialogue, and every other mode starts the trailer
            // dialogue.
            if (!isPlaying) {
                isPlaying = true;

                if (teaserMode == Teaser2Mode.NearOverflow) {
                    StartCoroutine(DoNearOverflow());
                } else if (teaserMode != Teaser2Mode.Finale && teaserMode != Teaser2Mode.Clean &&
                           teaserMode != Teaser2Mode.HoverBox) {
                    DialogueManager.StartDialogue(AssetsManager.Dialogues["Trailer2Dialogue"]);
                }
            }

            // The Finale steps run on every press, the first one included: press 1 spawns, press 2
            // runs the curtain and press 3 breaks the cage. From press 4 on, the count keeps
            // growing but no case matches.
            if (teaserMode == Teaser2Mode.Finale) {
                switch (finaleClickCount) {
                    case 0:
                        DoFinaleSpawn();
                        break;
                    case 1:
                        StartCoroutine(DoCurtainIn());
                        break;
                    case 2:
                        StartCoroutine(DoCageBreak());
                        break;
                }

                finaleClickCount++;
            } else if (teaserMode == Teaser2Mode.Clean) {
                // Clean mode has no steps: every press forces another defecation from Moko.
                mokoController.BunnyDefecationController.ForceDefecation(35);
            } else if (teaserMode == Teaser2Mode.HoverBox) {
                // HoverBox uses the same counter, so its first counted press enters the order box
                // and its second exits it. If Finale already ran in this scene load, the count is
                // past 1 and neither trigger fires.
                switch (finaleClickCount) {
                    case 0:
                        orderBoxAnimator.SetTrigger(Enter);
                        break;
                    case 1:
                        orderBoxAnimator.SetTrigger(Exit);
                        break;
                }
                
                finaleClickCount++;
            }
        }

        private void DoFinaleSpawn() {
            // The far crowd stays hidden in this zoomed-out shot until DoCurtainIn activates it.
            farOverflowBunniesSpawner.gameObject.SetActive(false);

            SpawnFinaleBunnies();

            // Over 0.75 s the camera pans down and zooms out, while both rows and the five cages
            // slide into place. The cage durations range from 0.9 to 1.3 s, so the cages land one
            // after another.
            DOTween.Sequence()
                .Append(cameraTransform.DOMoveY(-3.26f, 0.75f))
                .Join(cameraComponent.DOOrthoSize(5.88f, 0.75f))
                .Join(topCagesRow.DOMoveY(0.42f, 1f))
                .Join(bottomCagesRow.DOMoveY(-3.84f, 0.9f))
                .Join(cagesList.TopLeftCage.transform.DOLocalMoveY(0f, 1.1f))
                .Join(cagesList.TopRightCage.transform.DOLocalMoveY(0f, 1.2f))
                .Join(cagesList.BottomLeftCage.transform.DOLocalMoveY(0f, 0.9f))
                .Join(cagesList.BottomCenterCage.transform.DOLocalMoveY(0f, 1f))
                .Join(cagesList.BottomRightCage.transform.DOLocalMoveY(0f, 1.3f));

            Cursor.visible = true;
        }

        private void SpawnFinaleBunnies() {
            // Builds one adult bunny in the given cage, with random looks, happiness between 0.15
            // and 0.3, hunger between 0.7 and 0.8, zero excitement and bodily functions off. It is
            // dropped in without the usual drop handling, and its drop defaulter is tied to that
            // same cage.
            BunnyController SpawnBunnyIn(CageController spawnCage) {
                var newBunny = spawnCage.InstantiateNewBunny();
                newBunny.EnableBodilyFunctions(false);
                newBunny.BunnyMouseInteractionController.ForceInteractionStateChange(true);
                newBunny.SetAdulthood(true);
                newBunny.BunnyHappinessController.SetHappiness(Random.Range(0.15f, 0.3f));
                spawnCage.DoBunnyDrop(newBunny, false);
                newBunny.BunnyMouseInteractionController.InitializeBunnyDropDefaulter(spawnCage);
                newBunny.BunnyHungerController.SetHunger(Random.Range(0.7f, 0.8f));
                newBunny.RandomizeVisuals(true);
                newBunny.BunnyReproductionController.SetExcitement(0f);

                return newBunny;
            }

            // A new list is made on each call; DoCurtainIn later hides every bunny's parent from
            // it, so this has to run first.
            spawnedBunnies = new List<BunnyController>();

            spawnedBunnies.Add(SpawnBunnyIn(cagesList.TopLeftCage.GetComponent<CageController>()));
            spawnedBunnies.Add(SpawnBunnyIn(cagesList.TopRightCage.GetComponent<CageController>()));
            spawnedBunnies.Add(SpawnBunnyIn(cagesList.BottomLeftCage.GetComponent<CageController>()));
            spawnedBunnies.Add(SpawnBunnyIn(cagesList.BottomCenterCage.GetComponent<CageController>()));
            spawnedBunnies.Add(SpawnBunnyIn(cagesList.BottomRightCage.GetComponent<CageController>()));
        }

        private IEnumerator DoCurtainIn() {
            // Reverses the spawn framing: the camera goes back to y -0.61 and size 3.96, and the
            // rows and cages slide away to varied offsets over 0.8 to 2 s.
            DOTween.Sequence()
                .Append(cameraTransform.DOMoveY(-0.61f, 0.75f))
                .Join(cameraComponent.DOOrthoSize(3.96f, 0.75f))
                .Join(topCagesRow.DOMoveY(5.8f, 0.9f))
                .Join(bottomCagesRow.DOMoveY(-13.2f, 2f))
                .Join(cagesList.TopLeftCage.transform.DOLocalMoveY(3.8f, 0.9f))
                .Join(cagesList.TopRightCage.transform.DOLocalMoveY(0.5f, 1f))
                .Join(cagesList.BottomLeftCage.transform.DOLocalMoveY(-5f, 1f))
                .Join(cagesList.BottomCenterCage.transform.DOLocalMoveY(0f, 1.1f))
                .Join(cagesList.BottomRightCage.transform.DOLocalMoveY(-3.5f, 0.8f));

            Cursor.visible = false;

            mokoCageController.HandleReproduction();

            // After 2.5 s the far crowd appears and baby bunnies start moving and spawning at
            // 0.06; 1.25 s later the parents of Moko and of the five spawned bunnies are hidden.
            yield return new WaitForSeconds(2.5f);

            farOverflowBunniesSpawner.gameObject.SetActive(true);
            babyBunniesSpawner.StartMoving();
            babyBunniesSpawner.StartSpawning(0.06f);
            yield return new WaitForSeconds(1.25f);
            mokoController.transform.parent.gameObject.SetActive(false);

            foreach (var bunny in spawnedBunnies) {
                bunny.transform.parent.gameObject.SetActive(false);
            }
        }

        private IEnumerator DoCageBreak() {
            // The far crowd is shown again, baby spawning switches to 0.01, and both cage
            // animators start breaking while the camera pulls out to a wider frame.
            farOverflowBunniesSpawner.gameObject.SetActive(true);
            babyBunniesSpawner.ChangeSpawningRate(0.01f);

            cageBackgroundAnimator.SetTrigger(IsBreaking);
            cageBordersAnimator.SetBool(IsBreaking, true);
            
            DOTween.Sequence()
                .Append(cameraTransform.DOMoveY(-2.25f, 0.75f))
                .Join(cameraComponent.DOOrthoSize(5.79f, 0.75f));

            yield return new WaitForSeconds(0.72f);
            // Spawning stops 0.72 s into the break, so the faster stream of babies lasts only for
            // that window.
            babyBunniesSpawner.StopSpawning();
            
            const RigidbodyConstraints2D initialConstraint = RigidbodyConstraints2D.None;

            // Moko's cage is drawn on the order box UI layer during the break and returns to the
            // Cage layer 1.9 s later, after the 0.4, 1.1 and 0.4 s waits.
            var cageSortingGroup = mokoCageController.GetComponent<SortingGroup>();
            cageSortingGroup.sortingLayerName = BoxSortingLayerName;
            cageSortingGroup.sortingOrder = 1;
            
            // Bunnies with a null rigidbody are skipped; the rest lose gravity and end with their
            // constraints set to None.
            foreach (var bunny in babyBunniesSpawner.bunnies) {
                if (bunny.BunnyRigidbody == null) {
                    continue;
                }

                bunny.BunnyRigidbody.gravityScale = 0f;
                bunny.BunnyRigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
                bunny.BunnyRigidbody.constraints = initialConstraint;
            }
            
            yield return new WaitForSeconds(0.4f);
            // The EditorBunny layer stops colliding with itself, and the main cage colliders are
            // turned off, so nothing collides with the main cage any longer.
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("EditorBunny"), LayerMask.NameToLayer("EditorBunny"));
            foreach (var mainCageCollider in mainCageColliders) {
                mainCageCollider.enabled = false;
            }
            bigBox.SetActive(true);
            yield return new WaitForSeconds(1.1f);
            // The background animator receives IsFalling as a trigger, and 0.4 s later the far
            // crowd begins its entering animation.
            cageBackgroundAnimator.SetTrigger(IsFalling);

            yield return new WaitForSeconds(0.4f);
            cageSortingGroup.sortingLayerName = "Cage";
            farOverflowBunniesSpawner.StartEntering();
        }

        /// <summary>
        /// Shows the pre-spawned near crowd, plays its entering animation, and after 2.1 s plays
        /// its exiting one.
        /// </summary>
        private IEnumerator DoNearOverflow() {
            nearOverflowBunniesSpawner.gameObject.SetActive(true);
            nearOverflowBunniesSpawner.StartEntering();
            yield return new WaitForSeconds(2.1f);
            nearOverflowBunniesSpawner.StartExiting();
        }
    }
}
