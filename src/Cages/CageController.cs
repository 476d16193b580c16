/*
 * Tracks the bunnies, food and poo count of one cage, and drives its name tag and two gauges from
 * that state. Bunnies enter through DoBunnyDrop, which renumbers sorting orders, registers the
 * bunny and its hover handler, and then reparents it after the next physics step; UnsubscribeBunny
 * undoes the registration. Hover starts come from each bunny's own event, while hover ends come
 * from a static manager event. Update recomputes the gauges every frame from either the hovered
 * bunny or the cage averages. Reproduction runs as a coroutine around the curtain sequence,
 * bracketed by start and end events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Bunnies;
using Managers;
using UI;
using UI.TutorialArrow;
using Inventory.DragAndDrop;
using Inventory.Food;
using Inputs.MouseInteractions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Cages
{
    public class CageController : MonoBehaviour, IItemDropHandlerReferer, IBunnyDropDefaulter, ITutorialArrowOwner
    {
        /// <summary>
        /// Every event starts with an empty delegate, so the class raises them without null checks
        /// even when nobody has subscribed.
        /// </summary>
        public event Action OnCageCleaned = delegate { };
        public event Action<BunnyController> OnBunnyDrop = delegate { };
        public event Action OnItemDrop = delegate { };
        public event Action OnReproductionStart = delegate { };
        public event Action OnReproductionEnd = delegate { };
        /// <summary>
        /// Both list properties wrap the live lists on each access, so callers see later additions
        /// and removals but cannot change the lists themselves.
        /// </summary>
        public IReadOnlyList<BunnyController> BunniesList => bunniesList.AsReadOnly();
        public ReadOnlyCollection<FoodController> FoodList => foodList.AsReadOnly();
        
        public int PoosCounter { get; private set; }
        public Transform PoosHolder => poosHolder;
        public GaugeController HappinessGaugeController => happinessGaugeController;
        public GaugeController HungerGaugeController => hungerGaugeController;

        // Used by CageBordersManager to spawn appropriate poos
        public float BottomAnchorVerticalPosition => bottomAnchor.position.y;

        // Used by BunnyController to know when reproduction is happening
        public bool IsReproductionHappening { get; private set; }

        /// <summary>
        /// Holds the registered bunnies. DoBunnyDrop re-sorts it by sorting order, and its count
        /// drives the gauge averages, the name tag and the right handle.
        /// </summary>
        private List<BunnyController> bunniesList;
        
        // Used by this instance to know what events we need to unsubscribe from 
        private Dictionary<BunnyController, Action<bool>> bunniesHoveringStateChangeActions;
        
        // Used by Bunnies Happiness and Hunger Gauges
        private BunnyController hoveredBunny;
        /// <summary>
        /// Set only by the hover-entry lambda and cleared by HandleBunnyHoverEnd. UpdateGauges
        /// reads it to choose between one bunny's scores and the cage averages.
        /// </summary>
        private bool hasABunnyBeingHovered;

        // Used by TouchManager for DragAndDrop indicators
        public Camera AssociatedCamera => itemDropHandler.AssociatedCamera;
        
        /// <summary>
        /// Holds food registered through NotifyItemDrop; an entry leaves only when that food calls
        /// UnsubscribeFood.
        /// </summary>
        private List<FoodController> foodList;
        
        [Header("Cage")]
        [SerializeField] private Transform poosHolder;
        [SerializeField] private Transform bunniesHolder;
        [SerializeField] private BunnyDropInCageHandler bunnyDropHandler;
        [SerializeField] private ItemDropHandler itemDropHandler;
        [SerializeField] private Transform bottomAnchor;
        [SerializeField] private CurtainController curtainController;
        [SerializeField] private SpriteRenderer backgroundSpriteRenderer;
        [SerializeField] private SpriteRenderer cageBorderSpriteRenderer;
        [Header("Canvas")]
        [SerializeField] private GaugeController happinessGaugeController;
        [SerializeField] private GaugeController hungerGaugeController;
        [SerializeField] private GameObject rightHandle;
        [SerializeField] private CageNameTagController cageNameTagController;
        [SerializeField] private GameObject cageArrow;

        /// <summary>
        /// Creates the collections before any drop or Start call can use them, and keeps the handle
        /// hidden until the first bunny registers.
        /// </summary>
        private void Awake()
        {
            PoosCounter = 0;
            bunniesList = new();
            bunniesHoveringStateChangeActions = new();
            foodList = new();
            rightHandle.SetActive(false);
            hasABunnyBeingHovered = false;
            // The event is static, so every subscribed cage resets its hover state on any bunny
            // exit; OnDestroy removes this subscription.
            MouseInteractionsManager.OnBunnyExit += HandleBunnyHoverEnd;
        }
        
        /// <summary>
        /// Clears the hover state, so UpdateGauges falls back to averages on the next frame and the
        /// tag and gauges lose their hover color.
        /// </summary>
        private void HandleBunnyHoverEnd()
        {
            hasABunnyBeingHovered = false;
            hoveredBunny = null;
            UpdateCageUI(CageUIMode.Normal);
        }
        
        private void Start()
        {
            IsReproductionHappening = false;
            // Fills the gauges once here, so they show cage values before the first Update runs.
            UpdateGauges();
        }
        
        private void Update()
        {
            UpdateGauges();
        }
        
        /// Called by Poo instance in order to update counter and other elements
        public void IncreasePoosCounter()
        {
            PoosCounter++;
        }
        
        /// Called by Poo instance in order to update counter and other elements
        public void DecreasePoosCounter()
        {
            PoosCounter--;
            
            // Fires only on the step that lands exactly on zero; a decrement made at zero gives
            // minus one and raises nothing.
            if (PoosCounter == 0)
            {
                OnCageCleaned.Invoke();
            }
        }

        /// Change cage background
        public void ChangeBackground(Sprite sprite)
        {
            backgroundSpriteRenderer.sprite = sprite;
        }

        /// Change cage border
        public void ChangeCageBorder(CageBorder cageBorder)
        {
            cageBorderSpriteRenderer.sprite = cageBorder.Sprite;
            // SetBaseColor sets the tag's new resting color, and the normal UI refresh that
            // follows drops any hover override so that color shows at once.
            cageNameTagController.SetBaseColor(cageBorder.TextColor);
            UpdateCageUI(CageUIMode.Normal);
        }
        
        /// This method is called in order to update cage gauges
        private void UpdateGauges()
        {
            // While a bunny is hovered, the gauges show that bunny alone. Hunger is inverted so a
            // high hunger score draws a low gauge; for example, hunger 0.25 fills 0.75.
            if (hasABunnyBeingHovered)
            {
                happinessGaugeController.SetFill(hoveredBunny
                    .BunnyHappinessController.HappinessScore);
                
                hungerGaugeController.SetFill(1f - hoveredBunny
                    .BunnyHungerController.HungerScore);
                
                return;
            }
                        
            // Else fallback on averages
            float totalHappinessScores = 0f;
            // Averages happiness; scores 0.6 and 0.8 give 0.7. An empty cage shows a full gauge,
            // and the property pattern also treats a null list as empty.
            if (bunniesList is { Count: > 0 })
            {
                foreach (BunnyController bunny in bunniesList)
                {
                    totalHappinessScores += bunny.BunnyHappinessController.HappinessScore;
                }
                totalHappinessScores /= bunniesList.Count;
            }
            else
            {
                totalHappinessScores = 1f;
            }
            
            happinessGaugeController.SetFill(totalHappinessScores);
            
            float totalHungerScores = 0f;
            // Averaged the same way but inverted on output: hunger 0.2 and 0.4 average 0.3 and
            // fill 0.7. With no bunnies the total stays 0, so this gauge is full too.
            if (bunniesList is { Count: > 0 })
            {
                foreach (BunnyController bunny in bunniesList)
                {
                    totalHungerScores += bunny.BunnyHungerController.HungerScore;
                }
                totalHungerScores /= bunniesList.Count;
            }
            
            hungerGaugeController.SetFill(1f - totalHungerScores);
        }
        
        /// Registers a BunnyController instance that's been dropped in the cage and assigns an Action to its hovering state change event
        private void SubscribeBunny(BunnyController bunnyController)
        {
            // A bunny already in the list is skipped entirely, so dropping it again into the same
            // cage adds no second hover handler.
            if (!bunniesList.Contains(bunnyController))
            {
                bunniesList.Add(bunnyController);
                // The closure captures this bunny and reacts only to hover entry; hover exit is
                // handled by the static OnBunnyExit subscription.
                Action<bool> setHoveredBunny = isIn =>
                {
                    if (isIn)
                    {
                        hasABunnyBeingHovered = true;
                        hoveredBunny = bunnyController;
                        UpdateCageUI(CageUIMode.Hover, bunnyController.Name);
                    }
                };
                // The exact delegate instance is stored because removing a newly written lambda
                // would not match the subscribed one. UnsubscribeBunny looks it up here.
                bunniesHoveringStateChangeActions.Add(bunnyController, setHoveredBunny);
                bunnyController.BunnyMouseInteractionController.OnHoveringStateChange += setHoveredBunny;
                
                UpdateCageUI(CageUIMode.Normal);
                
                rightHandle.SetActive(true);
            }
        }
        
        /// This method unregisters bunny controller
        public void UnsubscribeBunny(BunnyController bunnyController)
        {
            // The bunny must have been subscribed. For an unknown bunny, the dictionary indexer
            // below throws KeyNotFoundException after the list removal has already run.
            bunniesList.Remove(bunnyController);
            bunnyController.BunnyMouseInteractionController.OnHoveringStateChange
                -= bunniesHoveringStateChangeActions[bunnyController];
            bunniesHoveringStateChangeActions.Remove(bunnyController);

            UpdateCageUI(CageUIMode.Normal);

            if (bunniesList.Count == 0)
            {
                rightHandle.SetActive(false);
            }
        }
        
        /// This method is called by unregistered food item, such
        /// as food that has been dropped by a bunny for instance
        private void SubscribeFood(FoodController foodController)
        {
            if (!foodList.Contains(foodController))
            {
                foodList.Add(foodController);
            }

            // Runs on every call, even for food already listed, so the food ends up pointing at
            // this cage.
            foodController.SetCageController(this);
        }
        
        /// This method is called by food items after they have been eaten
        public void UnsubscribeFood(FoodController foodController)
        {
            foodList.Remove(foodController);
        }
        
        /// <summary>
        /// Registers the dropped object only when its root carries a FoodController. OnItemDrop is
        /// raised for every dropped item, which triggers the drop sound.
        /// </summary>
        public void NotifyItemDrop(GameObject gameObject)
        {
            FoodController foodController = gameObject.GetComponent<FoodController>();
            if (foodController != null)
            {
                SubscribeFood(foodController);
            }
            
            OnItemDrop();
        }

        public void SetBunnyDropAvailability(bool isAvailable)
        {
            bunnyDropHandler.SetAvailabilityForBunnyDrop(isAvailable);
        }
        
        public void SetItemDropAvailability(bool isAvailable)
        {
            itemDropHandler.SetAvailability(isAvailable);
        }
        
        /// <summary>
        /// Renumbering happens before the new bunny is added, so the dropped bunny gets the next
        /// free order and draws above the rest: orders 5, 2 and 9 become 0, 1 and 2, and the
        /// newcomer gets 3. A bunny already listed is renumbered with the others, still ends on
        /// top, and is then ignored by SubscribeBunny.
        /// </summary>
        public void DoBunnyDrop(BunnyController bunnyController, bool shouldUseRespawnZone = false)
        {
            UpdateInCageBunniesSortingOrders();
            bunnyController.BunnyVisualsReferencesHolder.BunnySortingGroup.sortingOrder = bunniesList.Count;
            SubscribeBunny(bunnyController);
            
            // Runs after registration, so NotifyDropInCage and the OnBunnyDrop handlers see the
            // bunny already in bunniesList.
            bunnyController.NotifyDropInCage(this);
            
            if (shouldUseRespawnZone)
            {
                bunnyDropHandler.PutBunnyInCageSpawnZone(bunnyController);
            }

            // Reparenting waits in the local coroutine until after the next fixed update, so
            // OnBunnyDrop below is raised before the parent changes.
            StartCoroutine(UpdateParentDeferred());
            
            // Used in BunnyController for merge animation
            OnBunnyDrop(bunnyController);
            
            IEnumerator UpdateParentDeferred()
            {
                // Need for BunnyController script compatibility - Wait for its Start() method
                yield return new WaitForFixedUpdate();
                // The bunny may be destroyed during the wait, for example by DestroyAllBunnies, so
                // both references are checked before SetParent.
                if (bunnyController != null && bunnyController.BunnyRootTransform != null)
                {
                    bunnyController.BunnyRootTransform.SetParent(bunniesHolder);
                }
            }
        }
        
        private void UpdateInCageBunniesSortingOrders()
        {
            // Keeps the current relative ordering and renumbers sorting orders from zero
            bunniesList.Sort((x, y) =>
            {
                // Returns 1 when x's order is greater or equal, so lower sorting orders come
                // first.
                if (x.BunnyVisualsReferencesHolder.BunnySortingGroup.sortingOrder >=
                    y.BunnyVisualsReferencesHolder.BunnySortingGroup.sortingOrder)
                {
                    return 1;
                }
                return -1;
            });
            
            // After sorting, orders 4, 10 and 7 become 0, 2 and 1, which keeps their stacking
            // while closing gaps.
            for (int i = 0; i < bunniesList.Count; i++)
            {
                bunniesList[i].BunnyVisualsReferencesHolder.BunnySortingGroup.sortingOrder = i;
            }
        }
        
        /// <summary>
        /// Normal mode shows a name only when exactly one bunny is caged, otherwise blank, and
        /// clears every override so base colors return. Hover mode shows the given name and applies
        /// the hover color to the tag and both gauges.
        /// </summary>
        private void UpdateCageUI(CageUIMode cageUIMode, string nameToDisplay = null)
        {
            switch (cageUIMode)
            {
                case CageUIMode.Normal:
                    cageNameTagController.SetText(bunniesList.Count == 1 ? bunniesList[0].Name : "");
                    cageNameTagController.UseOverrideColor(null);
                    happinessGaugeController.SetOverrideColor(null);
                    hungerGaugeController.SetOverrideColor(null);
                    break;
                case CageUIMode.Hover:
                    var color = cageUIMode.ToColor(); 
                    cageNameTagController.SetText(nameToDisplay);
                    cageNameTagController.UseOverrideColor(color);
                    happinessGaugeController.SetOverrideColor(color);
                    hungerGaugeController.SetOverrideColor(color);
                    break;
            }
        }
        
        /// <summary>
        /// Looks up the prefab under the key Bunny and parents the copy under bunniesHolder without
        /// registering it; the bunny joins bunniesList only once it is passed to DoBunnyDrop.
        /// </summary>
        public BunnyController InstantiateNewBunny()
        {
            return Instantiate(AssetsManager.Prefabs["Bunny"], bunniesHolder.position, Quaternion.identity, bunniesHolder)
                .GetComponentInChildren<BunnyController>();
        }
        
        public void HandleReproduction()
        {
            StartCoroutine(HandleReproductionCoroutine());
        }
        
        /// <summary>
        /// OnReproductionStart fires before the flag is set, so its handlers still read false. The
        /// flag stays true for the whole curtain coroutine, about 4.05 seconds, and is cleared
        /// before OnReproductionEnd.
        /// </summary>
        private IEnumerator HandleReproductionCoroutine()
        {
            OnReproductionStart();
            
            IsReproductionHappening = true;
            yield return StartCoroutine(curtainController.HandleReproduction());
            IsReproductionHappening = false;
            
            OnReproductionEnd();
        }
        
        /// <summary>
        /// Builds a new list on each call, so the result is a snapshot, unlike the live BunniesList
        /// wrapper; the excluded bunny is matched by reference.
        /// </summary>
        public ReadOnlyCollection<BunnyController> GetAdultBunniesExceptOne(BunnyController bunnyToExclude)
        {
            List<BunnyController> foundBunnies = new List<BunnyController>();
            
            foreach (BunnyController bunny in bunniesList)
            {
                if (bunny != bunnyToExclude && bunny.IsAdult)
                {
                    foundBunnies.Add(bunny);
                }
            }
            
            return foundBunnies.AsReadOnly();
        }
        
        /// <summary>
        /// Works like DoBunnyDrop, except the bunny is always placed through the respawn zone.
        /// </summary>
        public void HandleDefaultDrop(BunnyController bunnyController)
        {
            DoBunnyDrop(bunnyController, true);
        }
            
        /// This method is called by SpawnerDebugger instance
        public void DestroyAllBunnies()
        {
            // Unity defers Destroy until after the current update, so the list is walked before it
            // is cleared. HandleBunnyHoverEnd then resets the hover state and blanks the tag,
            // because the list is empty.
            foreach (BunnyController bunnyController in bunniesList)
            {
                Destroy(bunnyController.BunnyRootTransform.gameObject);
            }

            bunniesList.Clear();
            bunniesHoveringStateChangeActions.Clear();
            HandleBunnyHoverEnd();
            
            rightHandle.SetActive(false);
        }
        
        /// <summary>
        /// These tutorial arrow toggles only switch the cage's arrow object on or off.
        /// </summary>
        public void ShowArrow()
        {
            cageArrow.SetActive(true);
        }
        
        public void HideArrow()
        {
            cageArrow.SetActive(false);
        }

        private void OnDestroy()
        {
            // Removes the static subscription; the static event would otherwise keep calling into
            // this destroyed cage.
            MouseInteractionsManager.OnBunnyExit -= HandleBunnyHoverEnd;
        }
    }
}
