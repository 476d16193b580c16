/*
 * Groups a bunny's six sound controllers as inspector-assigned fields and exposes each one through
 * a read-only property.
 */
using System.Collections;
using UnityEngine;

namespace Bunnies.Audio
{
    [System.Serializable]
    public class BunnyAudioControllers
    {
        [SerializeField] private BunnySpawnAudioController spawn;
        [SerializeField] private BunnyEatAudioController eat;
        [SerializeField] private BunnyPooAudioController poo;
        [SerializeField] private BunnyWalkAudioController walk;
        [SerializeField] private BunnyGrabAudioController grab;
        [SerializeField] private BunnyDropAudioController drop;

        public BunnySpawnAudioController Spawn => spawn;
        public BunnyEatAudioController Eat => eat;
        public BunnyPooAudioController Poo => poo;
        public BunnyWalkAudioController Walk => walk;
        public BunnyGrabAudioController Grab => grab;
        public BunnyDropAudioController Drop => drop;

        /// <summary>
        /// A public GetEnumerator lets foreach walk the six controllers in a fixed order: spawn,
        /// eat, poo, walk, grab, drop. The items come out as object, so callers cast them, for
        /// example to IBunnyAudioController.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            yield return spawn;
            yield return eat;
            yield return poo;
            yield return walk;
            yield return grab;
            yield return drop;
        }
    }
}
