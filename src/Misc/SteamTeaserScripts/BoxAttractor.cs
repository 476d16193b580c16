/*
 * When a bunny's collider enters this trigger, its rigidbody is tweened to the center transform
 * over 0.4 s with a cubic ease-out. The tween is killed if the bunny is destroyed first.
 */
using Bunnies;
using DG.Tweening;
using UnityEngine;

namespace Misc.SteamTeaserScripts {
    public class BoxAttractor : MonoBehaviour {
        [SerializeField] private Transform centerTransform;
        private void OnTriggerEnter2D(Collider2D other) {
            if(other.TryGetComponent(out BunnyControllerReferencer bunnyReferencer)) {
                BunnyController bunnyController = bunnyReferencer.Reference;
                Rigidbody2D bunnyRigidbody = bunnyController.BunnyRigidbody;
                Vector3 centerPosition = centerTransform.position;
                // The target is read once on entry, so moving centerTransform later does not
                // redirect a running tween.
                Tweener tweener = DOTween.To(() => bunnyRigidbody.position, x => bunnyRigidbody.MovePosition(x), new Vector2(centerPosition.x, centerPosition.y), 0.4f)
                    .SetEase(Ease.OutCubic);
                // Otherwise the tween would keep calling MovePosition on the rigidbody of a
                // destroyed bunny.
                bunnyController.OnBunnyDestroy += () => {
                    tweener.Kill();
                };
            }   
        }
    }
}
