/*
 * Builds and drives one bunny by creating its sub-controllers in Awake and calling them from
 * Unity's frame callbacks. Outside manual mode it builds the full behaviour set (reproduction,
 * dragging, brushing, hunger, movement, shadow and more). In manual mode it builds only the
 * emotion, genetics, animation, fashion, growth and visuals controllers. Every sub-controller gets
 * InitSubscribers, then Init, before the genome is applied and OnBunnyInitialized fires. Drag and
 * drop calls update CurrentBunnyLocation and the current cage. The Enable* flags gate which
 * per-frame updates run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bunnies.Audio;
using Bunnies.Data;
using Bunnies.SubControllers;
using Bunnies.Visuals;
using Bunnies.Visuals.Fashion;
using Cages;
using Genetics.Architecture;
using Inputs.MouseInteractions;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Bunnies
{
    public class BunnyController : MonoBehaviour
    {
        #region Events

        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no listeners does not
        /// throw.
        /// </summary>
        public event Action<CageController> OnDropInCage = delegate {  };
        public event Action OnDropInBox = delegate {  };
        public event Action OnFallInBox = delegate {  };
        
        /// <summary>
        /// Raised first in OnDestroy; every BunnySubController listens to it and unsubscribes
        /// itself.
        /// </summary>
        public event Action OnBunnyDestroy = delegate { };
        public event Action OnBirth = delegate { };
        /// <summary>
        /// Raised once, at the end of Awake. A listener that subscribes after this bunny's Awake
        /// has run never receives it.
        /// </summary>
        public event Action OnBunnyInitialized = delegate { };

        #endregion
        
        #region Main SubController References

        [SerializeField] private Transform bunnyRootTransform;
        [SerializeField] private Rigidbody2D bunnyRigidbody;
        [SerializeField] private Genome genome;

        public Transform BunnyRootTransform => bunnyRootTransform;
        public Rigidbody2D BunnyRigidbody => bunnyRigidbody;
        [SerializeField] private Animator bunnyAnimator;
        [SerializeField] private Collider2D bunnyCollider;
        [SerializeField] private Transform pooSpawn;
        [SerializeField] private BunnyItemDetectorController bunnyItemDetectorController;
        private BunnyCollisionController bunnyCollisionController;
        [SerializeField] private BunnyHitboxController bunnyHitboxController;
        /// <summary>
        /// Replaced whenever the bunny is dragged (set to null) or dropped in a cage.
        /// </summary>
        [SerializeField] private CageController cageController;
        [SerializeField] private GameObject shadow;
        private BunnyShadowController bunnyShadowController;
        [SerializeField] private BunnyVisualsReferencesHolder bunnyVisualsReferencesHolder;
        private BunnyVisualsController bunnyVisualsController;
        [SerializeField] BunnyFashionReferencesHolder bunnyFashionReferencesHolder;
        
        /// <summary>
        /// Starts true; HandleBirth and SetAdulthood change it. Update only runs reproduction urges
        /// while it is true, and growth size follows it.
        /// </summary>
        public bool IsAdult { get; private set; } = true;
        public BunnyLocationType CurrentBunnyLocation { get; private set; }

        private BunnyGrowthController bunnyGrowthController;

        #endregion

        #region ReadOnly Access

        public BunnyGeneticsController BunnyGeneticsController { get; private set; }
        public BunnyOrderCheckingController BunnyOrderCheckingController { get; private set; }
        public BunnyReproductionController BunnyReproductionController { get; private set; }
        public BunnyBrushingController BunnyBrushingController { get; private set; }
        public BunnyMovementsController BunnyMovementsController { get; private set; }
        public BunnyAnimationController BunnyAnimationController { get; private set; }
        public BunnyHygieneController BunnyHygieneController { get; private set; }
        public BunnyHungerController BunnyHungerController { get; private set; }
        public BunnyFeedingController BunnyFeedingController { get; private set; }
        public BunnyHappinessController BunnyHappinessController { get; private set; }
        public BunnyEmotionController BunnyEmotionController { get; private set; }
        public BunnyDefecationController BunnyDefecationController { get; private set; }
        public BunnyItemDetectorController BunnyItemDetectorController => bunnyItemDetectorController;
        public BunnyHitboxController BunnyHitboxController => bunnyHitboxController;
        public CageController CageController => cageController;
        public ShadowProjectionController ShadowProjectionController { get; private set; }
        public BunnyVisualsReferencesHolder BunnyVisualsReferencesHolder => bunnyVisualsReferencesHolder;
        public BunnyVisualsController BunnyVisualsController => bunnyVisualsController;
        public BunnyFashionController BunnyFashionController { get; private set; }
        public BunnyMouseInteractionHandler BunnyMouseInteractionHandler => bunnyMouseInteractionHandler;
        public BunnyMouseInteractionController BunnyMouseInteractionController { get; private set; }
        [SerializeField] private BunnyMouseInteractionHandler bunnyMouseInteractionHandler;
        public BunnyArrowController BunnyArrowController => bunnyArrowController;
        [SerializeField] private BunnyArrowController bunnyArrowController;

        #endregion

        /// <summary>
        /// Holds every sub-controller Awake creates, in creation order; both init passes walk it in
        /// that order.
        /// </summary>
        private List<BunnySubController> bunnySubControllers;

        private bool canPoo = true;
        private bool canBeHungry = true;
        private bool doesHappinessUpdate = true;
        private bool canMove = true;
        /// <summary>
        /// Stays true unless HandleBirth runs before Start. Start then skips naming and default
        /// dropping for newborns.
        /// </summary>
        private bool wasLoadedWithScene = true;

        /// <summary>
        /// Key used to look up this bunny's saved data in the DataManager; SetSerializationId
        /// changes it and reapplies the saved look.
        /// </summary>
        [SerializeField] private int serializationId;
        public int SerializationId => serializationId;

        [SerializeField] private BunnyAudioControllers bunnyAudioControllers;
        public BunnyAudioControllers BunnyAudioControllers => bunnyAudioControllers;

        [SerializeField] private GameObject needleAnchor;

        public GameObject NeedleAnchor => needleAnchor;
        
        [SerializeField] private bool isInManualMode;

        public bool IsInManualMode => isInManualMode;

        public string Name { get; private set; }

        /// <summary>
        /// Which sub-controllers exist depends on isInManualMode at this point. In manual mode the
        /// behaviour controllers stay null, so every later use of them is guarded by the same flag.
        /// </summary>
        private void Awake()
        {
            bunnySubControllers = new List<BunnySubController>();
            
            if (!isInManualMode)
            {
                bunnySubControllers.Add(BunnyReproductionController = new BunnyReproductionController(this));
                bunnySubControllers.Add(BunnyMouseInteractionController = new BunnyMouseInteractionController(this));
                bunnySubControllers.Add(BunnyBrushingController = new BunnyBrushingController(this));
                bunnySubControllers.Add(BunnyOrderCheckingController = new BunnyOrderCheckingController(this));
                bunnySubControllers.Add(bunnyCollisionController = new BunnyCollisionController(this, bunnyCollider));
                bunnySubControllers.Add(BunnyDefecationController = new BunnyDefecationController(this, pooSpawn));
                bunnySubControllers.Add(BunnyFeedingController = new BunnyFeedingController(this));
                bunnySubControllers.Add(BunnyHygieneController = new BunnyHygieneController(this));
                bunnySubControllers.Add(BunnyHungerController = new BunnyHungerController(this));
                bunnySubControllers.Add(BunnyHappinessController = new BunnyHappinessController(this));
                bunnySubControllers.Add(BunnyMovementsController = new BunnyMovementsController(this));
                // The shadow component is read before BunnyShadowController is built from the same
                // shadow object.
                ShadowProjectionController = shadow.GetComponent<ShadowProjectionController>();
                bunnySubControllers.Add(bunnyShadowController = new BunnyShadowController(this, shadow));
                
                Managers.GameManager.OnSaveDataLoaded += UpdateVisuals;
                BunnyMouseInteractionController.OnDragStart += HandleDragStart;
            }

            // Init also in editor
            bunnySubControllers.Add(BunnyEmotionController = new BunnyEmotionController(this));
            bunnySubControllers.Add(BunnyGeneticsController = new BunnyGeneticsController(this));
            bunnySubControllers.Add(BunnyAnimationController = new BunnyAnimationController(this, bunnyAnimator));
            bunnySubControllers.Add(BunnyFashionController = new BunnyFashionController(this, bunnyFashionReferencesHolder));
            bunnySubControllers.Add(bunnyGrowthController = new BunnyGrowthController(this));
            bunnySubControllers.Add(bunnyVisualsController = new BunnyVisualsController(this, bunnyVisualsReferencesHolder, bunnyFashionReferencesHolder));
            
            // All subscriptions are wired in one pass before any Init runs, so an event raised
            // during one controller's Init reaches controllers registered later in the list.
            foreach (var bunnySubController in bunnySubControllers)
            {
                bunnySubController.InitSubscribers();
            }

            foreach (var bunnySubController in bunnySubControllers)
            {
                bunnySubController.Init();
            }

            if (!isInManualMode)
            {
                // The hitbox controller subscribes to drag start, so it needs the mouse
                // interaction controller built above; that controller only exists outside manual
                // mode.
                bunnyHitboxController.InitSubscribers(this);
                
                foreach (IBunnyAudioController bunnyAudioController in bunnyAudioControllers)
                {
                    bunnyAudioController.Init(this);
                }
            }

            // Here cause some controllers need genetics initialized first
            BunnyGeneticsController.SetGenome(genome);
            
            OnBunnyInitialized();
        }
        
        /// <summary>
        /// Forces manual mode before running Awake, so only the visual and genetic sub-controllers
        /// are built.
        /// </summary>
        public void AwakeInEditor()
        {
            isInManualMode = true;
            Awake();
        }

        private void Start()
        {
            // A scene-placed bunny takes its GameObject name and is dropped straight into its
            // configured cage. A newborn (wasLoadedWithScene false) skips this.
            if (!isInManualMode && wasLoadedWithScene)
            {
                SetName(name);
                BunnyMouseInteractionController.InitializeBunnyDropDefaulter(CageController);
                BunnyMouseInteractionController.DoDefaultDrop();
            }
        }

        public void SetName(string name)
        {
            Name = name;
        }

        /// <summary>
        /// In manual mode only growth size is updated each frame. Otherwise hygiene, defecation,
        /// hunger, feeding, brushing, happiness, emotion, reproduction and mouse handling run in
        /// this order. Defecation, hunger increase, happiness decrease and reproduction are each
        /// skipped when their flag is off.
        /// </summary>
        private void Update()
        {
            if (!isInManualMode)
            {
                BunnyHygieneController.UpdateScores();
                if (canPoo) { BunnyDefecationController.UpdateDefecation(); }

                if (canBeHungry) { BunnyHungerController.DoRegularIncrement(); }
                BunnyFeedingController.UpdateFoodSearch();
                BunnyFeedingController.HandleAvailableFood();
                
                BunnyBrushingController.Update();

                if (doesHappinessUpdate) { BunnyHappinessController.DoRegularDecrement(); }
                BunnyEmotionController.UpdateEmotion(false);
                
                if (IsAdult) { BunnyReproductionController.UpdateReproductionUrges(); }

                BunnyMouseInteractionController.Update();
            }

            bunnyGrowthController.UpdateSize(IsAdult);
        }

        /// <summary>
        /// Movement runs on the physics step and stops entirely while canMove is false.
        /// </summary>
        private void FixedUpdate()
        {
            if (canMove && !isInManualMode)
            {
                BunnyMovementsController.UpdateMovement();
            }
        }

        private void LateUpdate()
        {
            // Was placed here to fix Animator reskin delay
            bunnyVisualsController.ReskinAnimator();
        }

        /// <summary>
        /// Only the flag changes here. The set of sub-controllers built in Awake stays as it was.
        /// </summary>
        public void SetInManualMode(bool toManualMode)
        {
            isInManualMode = toManualMode;
        }

        /// <summary>
        /// Reapplies visuals from the genome by re-expressing genes. It is also the handler for
        /// GameManager.OnSaveDataLoaded.
        /// </summary>
        public void UpdateVisuals()
        {
            BunnyGeneticsController.ExpressGenes();
        }

        /// <summary>
        /// A null content is ignored, leaving the current look unchanged.
        /// </summary>
        public void UpdateVisuals(BunnyDataContent bunnyDataContent)
        {
            if (bunnyDataContent != null)
            {
                bunnyVisualsController.UpdateVisuals(bunnyDataContent);
            }
        }

        /// <summary>
        /// When no data controller exists for serializationId, bunnyCopy is null and the overload
        /// below does nothing.
        /// </summary>
        public void UpdateVisualsWithSerializedLook()
        {
            var bunnyData = Managers.DataManager.GetSpecificBunnyDataController(serializationId);
            var bunnyCopy = bunnyData?.GetBunnyDataCopy();
            
            UpdateVisuals(bunnyCopy);
        }

        /// <summary>
        /// While dragged the bunny belongs to no cage until a drop sets one again.
        /// </summary>
        private void HandleDragStart()
        {
            CurrentBunnyLocation = BunnyLocationType.BeingDragged;
            SetCageController(null);
        }

        /// <summary>
        /// The cage is stored before OnDropInCage is raised, so handlers already see the new
        /// CageController.
        /// </summary>
        public void NotifyDropInCage(CageController cageController)
        {
            SetCageController(cageController);
            CurrentBunnyLocation = BunnyLocationType.InCage;
            OnDropInCage(cageController);
        }

        public void NotifyDropInBox()
        {
            CurrentBunnyLocation = BunnyLocationType.InBox;
            OnDropInBox();
        }

        public void SetLocationToFlex()
        {
            CurrentBunnyLocation = BunnyLocationType.Flex;
        }

        /// <summary>
        /// Listeners are notified first; the root object is destroyed 0.85 seconds later by
        /// DestroyInBox, started by name.
        /// </summary>
        public void NotifyFallInBox()
        {
            OnFallInBox();
            StartCoroutine("DestroyInBox");
        }

        /// <summary>
        /// Marks the bunny as not scene-loaded so Start skips the default drop. It then shrinks it
        /// to child size and applies the baby genome before raising OnBirth.
        /// </summary>
        public void HandleBirth(Genome babyGenome)
        {
            wasLoadedWithScene = false;
            SetAdulthood(false);
            BunnyGeneticsController.SetGenome(babyGenome);
            OnBirth();
        }

        private IEnumerator DestroyInBox()
        {
            yield return new WaitForSeconds(0.85f);
            // Destroys the root object, which triggers OnDestroy on this component.
            Destroy(bunnyRootTransform.gameObject);
        }

        public void SetSerializationId(int serializationId)
        {
            this.serializationId = serializationId;
            UpdateVisualsWithSerializedLook();
        }

        /// <summary>
        /// Sets the happiness, hunger and pooping flags together. Each gates only its own call in
        /// Update.
        /// </summary>
        public void EnableBodilyFunctions(bool toEnable)
        {
            EnableHappiness(toEnable);
            EnableHunger(toEnable);
            EnablePooping(toEnable);
        }
        
        public void EnablePooping(bool canPoo)
        {
            this.canPoo = canPoo;
        }
        
        public void EnableHunger(bool canBeHungry)
        {
            this.canBeHungry = canBeHungry;
        }
        
        public void EnableHappiness(bool doesHappinessUpdate)
        {
            this.doesHappinessUpdate = doesHappinessUpdate;
        }

        /// <summary>
        /// Applies the size at once instead of waiting for the next Update.
        /// </summary>
        public void SetAdulthood(bool isAdult)
        {
            IsAdult = isAdult;
            bunnyGrowthController.UpdateSize(IsAdult);
        }

        public void EnableMovement(bool canMove)
        {
            this.canMove = canMove;
        }

        /// <summary>
        /// Generated content goes straight to the visuals controller, bypassing the genome.
        /// </summary>
        public void RandomizeVisuals(bool isHorrible = false)
        {
            bunnyVisualsController.UpdateVisuals(Genetics.BunnyGenerator.GenerateRandomBunnyDataContent(isHorrible));
        }

        private void SetCageController(CageController cageController)
        {
            this.cageController = cageController;
        }

        /// <summary>
        /// OnBunnyDestroy is raised before the unsubscriptions. Removing the save-load handler is
        /// harmless when it was never added in manual mode. The mouse interaction controller is
        /// null in manual mode, hence the check.
        /// </summary>
        private void OnDestroy()
        {
            OnBunnyDestroy();
            
            Managers.GameManager.OnSaveDataLoaded -= UpdateVisuals;

            if (BunnyMouseInteractionController != null)
            {
                BunnyMouseInteractionController.OnDragStart -= HandleDragStart;
            }
        }
    }
}
