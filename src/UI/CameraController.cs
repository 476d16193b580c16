/*
 * Pans a camera rig sideways and zooms the camera with DOTween tweens. Location changes, and the
 * orders controller's shifts into and out of the bunnies view, each pick a rig handle. That
 * handle's x position becomes the pan target, and OnCameraDoneMoving fires when the pan finishes.
 * UnzoomFromBunnies is called from outside and tweens the camera's local position and orthographic
 * size together. Each new pan or zoom kills the one still playing.
 */
using System;
using DG.Tweening;
using Locations;
using Managers;
using UnityEngine;

namespace UI
{
    public class CameraController : MonoBehaviour
    {
        [SerializeField] private Transform cameraRigTransform;
        [SerializeField] private Transform cameraTransform;

        private Vector3 cameraRigPosition;
        private Vector3 cameraRelativePosition;

        [SerializeField] private Transform bunniesCameraRigHandle;
        [SerializeField] private Transform noBunniesCameraRigHandle;
        [SerializeField] private Transform bunniesOrderCameraRigHandle;

        private Action<Orders.Order> orderViewShiftAction;
        private Action orderViewBackShiftAction;
        
        private Tweener cameraRigMovementTweener;
        private Sequence cameraZoomSequence;
        
        public event Action OnCameraDoneMoving = () => { };
        private const float ZoomDuration = 0.3f;
        private const float TransitionDuration = 0.5f;
        
        private void Awake()
        {
            // The handlers are kept in fields so OnDestroy can unsubscribe the same delegate
            // instances. A fresh lambda there would not match, and the handler would stay
            // subscribed.
            orderViewShiftAction = order => HandleOrderViewShift();
            orderViewBackShiftAction = () => UpdateCameraHandle(Location.Orders);
        }

        private void Start()
        {
            LocationsManager.OnLocationChange += UpdateCameraHandle;
            GameManager.OrdersController.OnShiftToBunniesView += orderViewShiftAction;
            GameManager.OrdersController.OnShiftBackFromBunniesView += orderViewBackShiftAction;
            
        }

        public void UnzoomFromBunnies(bool toUnzoom)
        {
            cameraZoomSequence?.Kill();
            
            cameraRelativePosition = cameraTransform.localPosition;
            // true zooms out to local y -0.06 with orthographic size 6.86. false zooms in to y
            // 1.32 with size 5.13. Both take 0.3 seconds.
            var targetPosition = toUnzoom ? new Vector3(0f, -0.06f, 0f) : new Vector3(0f, 1.32f, 0f);
            var targetOrthographicSize = toUnzoom ? 6.86f : 5.13f;

            cameraZoomSequence = DOTween.Sequence();
            cameraZoomSequence.Append(DOTween
                    .To(() => cameraRelativePosition,
                        x =>
                        {
                            cameraRelativePosition = x;
                            // Writes through GameManager.MainCameraController's camera transform,
                            // while the joined tween drives GameManager.MainCamera's orthographic
                            // size.
                            GameManager.MainCameraController.cameraTransform.localPosition =
                                cameraRelativePosition;
                        }, targetPosition, ZoomDuration))
                .Join(DOTween
                    .To(() => GameManager.MainCamera.orthographicSize,
                        x => GameManager.MainCamera.orthographicSize = x,
                        targetOrthographicSize, ZoomDuration));
        }
        
        private void UpdateCameraHandle(Location location)
        {
            // Only the Bunnies location uses the bunnies handle. Every other location uses the
            // no-bunnies handle, including the Location.Orders passed when leaving the order view.
            SetCameraTargetHorizontalPosition(location == Location.Bunnies
                ? bunniesCameraRigHandle.position.x
                : noBunniesCameraRigHandle.position.x);
        }

        private void HandleOrderViewShift()
        {
            SetCameraTargetHorizontalPosition(bunniesOrderCameraRigHandle.position.x);
        }

        private void SetCameraTargetHorizontalPosition(float targetHorizontalPosition)
        {
            // Killing the running pan without completing it skips its OnComplete. So overlapping
            // pans raise OnCameraDoneMoving only once, for the last target.
            cameraRigMovementTweener?.Kill();
            // y and z are read once here and held for the whole tween; only x is interpolated over
            // TransitionDuration.
            cameraRigPosition = cameraRigTransform.position;

            cameraRigMovementTweener = DOTween.To(() => cameraRigPosition.x, x =>
            {
                cameraRigPosition = new Vector3(x, cameraRigPosition.y, cameraRigPosition.z);
                cameraRigTransform.position = cameraRigPosition;
            }, targetHorizontalPosition, TransitionDuration).OnComplete(() => OnCameraDoneMoving.Invoke());
        }

        private void OnDestroy()
        {
            LocationsManager.OnLocationChange -= UpdateCameraHandle;
            // OrdersController is checked because it may already be gone when this object is torn
            // down.
            if (GameManager.OrdersController != null)
            {
                GameManager.OrdersController.OnShiftToBunniesView -= orderViewShiftAction;
                GameManager.OrdersController.OnShiftBackFromBunniesView -= orderViewBackShiftAction;
            }
        }
    }
}
