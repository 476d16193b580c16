/*
 * Drives a bunny's pooping. A refill timer adds poos to a PooStore every 20 to 40 seconds. A
 * separate 10 to 60 second timer, checked on each UpdateDefecation call, releases a random batch
 * when the store is not empty, the bunny is not disgusted by its cage and it is not being dragged.
 * Each batch runs as coroutines on the owning BunnyController that spawn poo prefabs into the
 * cage's PoosHolder. Drag start and drop-in-cage events toggle the shared isAllowedToPoo flag,
 * which gates new batches and also holds back spawns already under way. SetPooPrefabReference must
 * run before the first spawn.
 */
using Cages;
using Managers;
using Sirenix.OdinInspector;
using System.Collections;
using System.Collections.Generic;
using Tools;
using Bunnies.Poo;
using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyDefecationController : BunnySubController
    {
        #region Events

        /// <summary>
        /// Raised with true when a timed batch starts, and with false once every poo of a batch has
        /// spawned.
        /// </summary>
        public event System.Action<bool> OnPoopingStateChange = (_) => { };
        public event System.Action OnPooRelease = () => { };

        #endregion

        #region Values

        /// <summary>
        /// Poos appear at this transform's position plus a small random x offset.
        /// </summary>
        readonly Transform pooSpawn;
        readonly PooStore pooStore;

        Timer pooStoreRefillTimer;
        Timer pooStoreDefillTimer;

        /// <summary>
        /// Starts true, is cleared when a drag starts, and is set again only when the bunny is
        /// dropped in a cage.
        /// </summary>
        bool isAllowedToPoo;

        #endregion

        #region Constructors

        public BunnyDefecationController(BunnyController bunnyController, Transform pooSpawn) : base(bunnyController)
        {
            this.pooSpawn = pooSpawn;
            ResetPooStoreRefillTimer();
            ResetPooStoreDefillTimer();

            pooStore = new(20, 40);

            isAllowedToPoo = true;
        }

        #endregion

        #region SubControllers

        public override void InitSubscribers()
        {
            bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;
            bunnyController.OnDropInCage += HandleDropInCage;
        }

        #endregion

        #region Prefabs

        /// <summary>
        /// Shared by every bunny and null until SetPooPrefabReference runs.
        /// </summary>
        static GameObject pooPrefab;

        #endregion

        #region Handlers

        public static void SetPooPrefabReference()
        {
            pooPrefab = Managers.AssetsManager.Prefabs["Poo"];
        }

        void HandleDragStart()
        {
            isAllowedToPoo = false;
        }

        void HandleDropInCage(CageController cageController)
        {
            isAllowedToPoo = true;
        }

        #endregion

        #region Updaters

        public void UpdateDefecation()
        {
            // Handle refilling
            pooStoreRefillTimer.DoCountdown(Time.deltaTime);
            // Each refill recreates the timer with a fresh random duration. Integer Random.Range
            // excludes its maximum, so 1 to 4 poos are added.
            if (pooStoreRefillTimer.JustCompletedALoop)
            {
                pooStore.AddPoos(Random.Range(1, 5));
                ResetPooStoreRefillTimer();
            }

            // Handle defecating
            pooStoreDefillTimer.DoCountdown(Time.deltaTime);
            // The defill timer is recreated only after a batch actually starts.
            if (pooStore.PoopsHeld > 0 && pooStoreDefillTimer.JustCompletedALoop && !bunnyController.BunnyHygieneController.IsDisgustedByCageDirtiness && isAllowedToPoo)
            {
                // Integer Random.Range excludes its maximum. With 20 held, Min gives 10 and the
                // batch is 1 to 9 poos; with 5 held it is 1 to 4.
                int poopsCountToEmit = Random.Range(1, Mathf.Min(10, pooStore.PoopsHeld));
                pooStore.RemovePoos(poopsCountToEmit);
                OnPoopingStateChange.Invoke(true);
                bunnyController.StartCoroutine(DoAllDefecation(poopsCountToEmit));

                ResetPooStoreDefillTimer();
            }
        }

        void ResetPooStoreRefillTimer()
        {
            float randomTimerBetweenFillingUp = Random.Range(20f, 40f);
            pooStoreRefillTimer = new(randomTimerBetweenFillingUp, false);
        }

        void ResetPooStoreDefillTimer()
        {
            float randomTimerBetweenDefecation = Random.Range(10f, 60f);
            pooStoreDefillTimer = new(randomTimerBetweenDefecation, false);
        }

        IEnumerator DoAllDefecation(int numberOfPoosToPoo)
        {
            List<Coroutine> poopCoroutines = new();
            for (int i = 1; i <= numberOfPoosToPoo; i++)
            {
                // All coroutines start at once, each with its own 0.3 to 1 second delay, so the
                // poos of a batch drop concurrently.
                poopCoroutines.Add(bunnyController.StartCoroutine(Defecate(Random.Range(0.3f, 1f))));
            }
            // Waiting on each in turn ends when the slowest has finished, so the false
            // notification follows the last spawn.
            foreach (Coroutine poopCoroutine in poopCoroutines)
            {
                yield return poopCoroutine;
            }
            OnPoopingStateChange.Invoke(false);
        }

        /// <summary>
        /// Starts a batch directly, without drawing from the store, checking timers or hygiene, or
        /// raising the true notification. Its spawns still wait for isAllowedToPoo.
        /// </summary>
        public void ForceDefecation(int numberOfPoosToForce = 5)
        {
            bunnyController.StartCoroutine(DoAllDefecation(numberOfPoosToForce));
        }

        IEnumerator Defecate(float timeBeforeDefecation)
        {
            yield return new WaitForSeconds(timeBeforeDefecation);
            // The release event fires before the drag check. While the bunny is held, the event
            // fires but the spawn waits until the bunny is dropped in a cage.
            OnPooRelease.Invoke();
            while (!isAllowedToPoo)
            {
                yield return new WaitForEndOfFrame();
            }
            // The cage is read after the wait, so the poo is parented to the cage the bunny is in
            // at spawn time. The z rotation is random between 0 and 360 degrees.
            PooController pooController = Object.Instantiate(pooPrefab, GetPooInitialPosition(), Quaternion.Euler(0, 0, Random.Range(0, 360f)), bunnyController.CageController.PoosHolder).GetComponentInChildren<PooController>();

            pooController.SetPooSpritesDuo();
            pooController.SetCageController(bunnyController.CageController);
        }

        Vector3 GetPooInitialPosition()
        {
            return pooSpawn.position + new Vector3(Random.Range(0f, 0.01f), 0, 0);
        }

        #endregion

        #region Destruction

        /// <summary>
        /// Null checks cover a controller or interaction controller already destroyed.
        /// </summary>
        protected override void OnBunnyDestruction()
        {
            if (bunnyController != null)
            {
                bunnyController.OnDropInCage -= HandleDropInCage;
                if (bunnyController.BunnyMouseInteractionController != null)
                {
                    bunnyController.BunnyMouseInteractionController.OnDragStart -= HandleDragStart;
                }
            }
        }

        #endregion
    }
}
