/*
 * Plays a randomly picked clip each time the box's drop handler rejects a bunny. It reaches that
 * handler through the serialized BoxOrderController.
 */
using Audio.SourceControl;
using Orders.Requirements;
using UnityEngine;

namespace Orders.Box {
    public class BoxRefusalAudioController : MultipleClipsAudioSourceController {
        [SerializeField] private BoxOrderController boxOrderController;

        private void Awake() {
            boxOrderController.BunnyDropInBoxHandler.OnBunnyReject += HandleBunnyReject;
        }

        private void HandleBunnyReject(OrderRequirementCheckResult result) {
            AudioSource.clip = PickRandomAudioClip();
            AudioSource.Play();
        }

        private void OnDestroy() {
            // Both the box controller and its handler may already be destroyed during teardown, so
            // each is checked before unsubscribing.
            if(boxOrderController != null && boxOrderController.BunnyDropInBoxHandler != null) {
                boxOrderController.BunnyDropInBoxHandler.OnBunnyReject -= HandleBunnyReject;
            }
        }
    }
}
