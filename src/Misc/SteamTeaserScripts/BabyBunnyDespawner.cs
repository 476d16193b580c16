/*
 * Destroys the whole root of any bunny whose collider enters this trigger, through that collider's
 * BunnyRootDestroyer.
 */
using UnityEngine;

namespace Misc.SteamTeaserScripts {
    public class BabyBunnyDespawner : MonoBehaviour {
        private void OnTriggerEnter2D(Collider2D other) {
            if(other.TryGetComponent(out BunnyRootDestroyer bunnyObject)) {
                bunnyObject.DestroyRoot();
            }
        }
    }
}
