/*
 * Counts held poos and rates the count against two thresholds, one for discomfort and a higher one
 * for occlusion. The status is recomputed after every add or remove.
 */
using System;

namespace Bunnies.Poo {
    public class PooStore {
        public int PoopsHeld { get; private set; }
        public PooStoreStatus Status { get; private set; }

        private readonly int discomfortLimit;
        private readonly int occlusiveLimit;

        /// <summary>
        /// Status is not computed here, so it keeps the enum's default value until the first add or
        /// remove.
        /// </summary>
        public PooStore(int discomfortLimit, int occlusiveLimit) {
            this.PoopsHeld = 0;

            this.discomfortLimit = discomfortLimit;
            this.occlusiveLimit = occlusiveLimit;
        }

        public void AddPoos(int numberOfPoosToAdd) {
            if (numberOfPoosToAdd <= 0) {
                throw new ArgumentException("Number of poos to add must be positive", nameof(numberOfPoosToAdd));
            }

            this.PoopsHeld += numberOfPoosToAdd;

            this.UpdateStatus();
        }

        /// <summary>
        /// Nothing clamps the count, so removing more than are held leaves it negative, and a
        /// negative count rates Ok.
        /// </summary>
        public void RemovePoos(int numberOfPoosToRemove) {
            if (numberOfPoosToRemove <= 0) {
                throw new ArgumentException("Number of poos to remove must be positive", nameof(numberOfPoosToRemove));
            }

            this.PoopsHeld -= numberOfPoosToRemove;

            this.UpdateStatus();
        }

        /// <summary>
        /// Occlusion is checked first so that it wins once both limits are reached. With limits 3
        /// and 5, a count of 2 gives Ok, 4 gives Discomfort and 5 gives Occlusion.
        /// </summary>
        private void UpdateStatus() {
            if (this.PoopsHeld >= this.occlusiveLimit) {
                this.Status = PooStoreStatus.Occlusion;
            } else if (this.PoopsHeld >= this.discomfortLimit) {
                this.Status = PooStoreStatus.Discomfort;
            } else {
                this.Status = PooStoreStatus.Ok;
            }
        }
    }
}
