/*
 * Lets a bunny look for a mate among the adults in its cage and breed with it, producing babies
 * made from one gamete of each parent. UpdateReproductionUrges starts the search coroutine when
 * none is running and excitement is above 0.1. The coroutine first waits a delay scaled by
 * excitement, then tries again every 5 to 10 seconds. It pauses whenever the game is paused, the
 * bunnies location is not showing, or the photo view is active. The litter size is a preset count
 * if one was set, and otherwise a random 1 to 5.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cages;
using Genetics.Architecture;
using Genetics.Reproduction;
using Locations;
using Managers;
using UnityEngine;

namespace Bunnies.SubControllers {
    public class BunnyReproductionController : BunnySubController {
        /// <summary>
        /// Null when no search is running. It is cleared when LookForPartner finishes or when
        /// ResetPartnerSeeking stops it.
        /// </summary>
        private Coroutine partnerSeekingCoroutine = null;

        /// <summary>
        /// Divides the search delays. An excitement of 2 gives a first wait of 15 to 60 s; 0.5
        /// gives 60 to 240 s.
        /// </summary>
        private float excitement = 1f;

        /// <summary>
        /// -1 means no preset, in which case the litter size is random.
        /// </summary>
        private int wantedNumberOfBabyBunnies = -1;

        public BunnyReproductionController(BunnyController bunnyController) : base(bunnyController) { }

        public void SetExcitement(float excitement) {
            this.excitement = excitement;
            // Cancels any running search, so the next call to UpdateReproductionUrges restarts it
            // using the new delays.
            this.ResetPartnerSeeking();
        }

        public void UpdateReproductionUrges() {
            // The 0.1 floor also keeps the divisions by excitement in LookForPartner away from
            // zero.
            if (this.partnerSeekingCoroutine == null && this.excitement > 0.1f) {
                this.partnerSeekingCoroutine = this.bunnyController.StartCoroutine(this.LookForPartner());
            }
        }

        public void ResetPartnerSeeking() {
            if (this.partnerSeekingCoroutine != null) {
                this.bunnyController.StopCoroutine(this.partnerSeekingCoroutine);
                this.partnerSeekingCoroutine = null;
            }
        }

        private IEnumerator LookForPartner() {
            yield return new WaitForSeconds(UnityEngine.Random.Range(30f / this.excitement, 120f / this.excitement));

            while (true) {
                if (GameManager.IsPaused || LocationsManager.CurrentLocation != Location.Bunnies || (GameManager.IsInitialized && GameManager.UIController.PhotoController.IsActive)) {
                    yield return new WaitUntil(() => !GameManager.IsPaused && LocationsManager.CurrentLocation == Location.Bunnies && !GameManager.UIController.PhotoController.IsActive);
                    // Waits an extra 5 to 10 s after the blocking condition clears, before
                    // searching again.
                    yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
                }

                BunnyController partnerBunnyController = this.FindPartner();
                if (partnerBunnyController) {
                    // Stops the partner's own search so the pair doesn't breed twice.
                    partnerBunnyController.BunnyReproductionController.ResetPartnerSeeking();

                    // If both presets are unset, a random count is used. Otherwise the larger of
                    // the two wins: -1 and 3 give 3.
                    if (this.wantedNumberOfBabyBunnies < 0 && partnerBunnyController.BunnyReproductionController.wantedNumberOfBabyBunnies < 0) {
                        yield return this.DoReproduction(partnerBunnyController);
                        break;
                    }

                    yield return this.DoReproduction(partnerBunnyController, Mathf.Max(this.wantedNumberOfBabyBunnies, partnerBunnyController.BunnyReproductionController.wantedNumberOfBabyBunnies));
                    break;
                }

                yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
            }

            // Cleared once the search is done, so a later UpdateReproductionUrges can start a new
            // one.
            this.partnerSeekingCoroutine = null;
        }

        private BunnyController FindPartner() {
            // A partner is only looked for when the bunny is in a cage that is not already
            // reproducing.
            if (this.bunnyController.CurrentBunnyLocation == BunnyLocationType.InCage && !this.bunnyController.CageController.IsReproductionHappening) {
                ReadOnlyCollection<BunnyController> bunniesInCage = this.bunnyController.CageController.GetAdultBunniesExceptOne(this.bunnyController);
                if (bunniesInCage.Count > 0) {
                    // The integer Random.Range excludes its maximum, so with 3 candidates the
                    // index is 0, 1 or 2.
                    return bunniesInCage[UnityEngine.Random.Range(0, bunniesInCage.Count)];
                }
            }

            return null;
        }

        private IEnumerator DoReproduction(BunnyController mate) {
            // The maximum is exclusive, so this gives 1 to 5 babies.
            int numberOfBabyBunnies = UnityEngine.Random.Range(1, 6);

            yield return this.DoReproduction(mate, numberOfBabyBunnies);
        }

        private IEnumerator DoReproduction(BunnyController mate, int numberOfBabyBunnies) {
            // Clears both presets so they apply to a single litter only.
            this.wantedNumberOfBabyBunnies = -1;
            mate.BunnyReproductionController.wantedNumberOfBabyBunnies = -1;

            List<Genome> babyGenomes = new List<Genome>();

            for (int i = 1; i <= numberOfBabyBunnies; i++) {
                // Each baby gets a fresh gamete from each parent, so siblings can differ.
                Genome babyGenome = Fertilization.Fertilize(Gametogenesis.GenerateGamete(this.bunnyController.BunnyGeneticsController.Genome), Gametogenesis.GenerateGamete(mate.BunnyGeneticsController.Genome));
                babyGenomes.Add(babyGenome);
            }

            this.bunnyController.CageController.HandleReproduction();

            yield return new WaitForSeconds(1.5f);

            foreach (Genome babyGenome in babyGenomes) {
                // The babies are spread over about 0.6 to 1.8 s in total. With 4 babies, each gap
                // is 0.15 to 0.45 s.
                yield return new WaitForSeconds((1.2f + UnityEngine.Random.Range(-0.6f, 0.6f)) / numberOfBabyBunnies);
                this.SpawnBabyBunny(babyGenome);
            }
        }

        private void SpawnBabyBunny(Genome babyGenome) {
            BunnyController babyBunnyController = this.bunnyController.CageController.InstantiateNewBunny();
            babyBunnyController.SetName(BunnyNameGenerator.GetRandomName());
            // The baby is placed in the parent's cage before HandleBirth gives it its genome.
            this.bunnyController.CageController.DoBunnyDrop(babyBunnyController, false);

            babyBunnyController.HandleBirth(babyGenome);
        }

        public void SetNumberOfBabyBunnies(int numberOfBabyBunnies) {
            this.wantedNumberOfBabyBunnies = numberOfBabyBunnies;
        }
    }
}
