/*
 * Plays this audio source once each time the box controller reports a bunny put in the box. It
 * subscribes in Awake and unsubscribes in OnDestroy.
 */
using Audio.SourceControl;
using UnityEngine;

namespace Orders.Box {
    public class PutInBoxAudioController : AudioSourceController {
        [SerializeField] private BoxOrderController boxOrderController;

        private void Awake() {
            boxOrderController.OnBunnyPutInBox += HandleBunnyPutInBox;
        }

        private void HandleBunnyPutInBox(Bunnies.BunnyController bunnyController) {
            AudioSource.Play();
        }

        private void OnDestroy() {
            boxOrderController.OnBunnyPutInBox -= HandleBunnyPutInBox;
        }
    }
}
