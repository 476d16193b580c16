/*
 * Lets a component on a child collider destroy the whole assigned root object, not just its own
 * object.
 */
using UnityEngine;

namespace Misc.SteamTeaserScripts {
    public class BunnyRootDestroyer : MonoBehaviour {
        [SerializeField] private GameObject root;
        public void DestroyRoot() {
            Destroy(root);
        }
    }
}
