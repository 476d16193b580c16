/*
 * Moves the bunny along the x axis through its rigidbody. It either wanders on random timers or
 * walks toward a target's position. UpdateMovement advances by Time.fixedDeltaTime, so it is meant
 * to run once per physics step. Init has to run before it, because the idle timer is only created
 * there. The wander cycle waits idle for 1 to 3 seconds, moves for 0.3 to 0.8 seconds, then stops
 * and picks a new direction. A drag blocks all movement until the bunny is dropped in a cage and
 * touches the ground, and the bunny's emotion sets its speed.
 */
using System;
using System.Collections;
using Bunnies.Visuals.BodyParts.Reacts;
using Cages;
using Inventory.Food;
using Tools;
using UnityEngine;

namespace Bunnies.SubControllers {
    public class BunnyMovementsController : BunnySubController {
        /// <summary>
        /// True from the start of a drag until the first ground contact after the drop.
        /// UpdateMovement does nothing while it is set.
        /// </summary>
        private bool isBlocked;
        private bool isMoving;
        /// <summary>
        /// Detects the first moving step, so a flip event can announce the direction the bunny
        /// starts in.
        /// </summary>
        private bool wasMoving;
        private Vector2 movementDirection;
        /// <summary>
        /// Counts the idle time before wandering. It is created by PrepareNextMovement, not by the
        /// constructor.
        /// </summary>
        private Timer freeMovementTimer;
        private Timer freeStoppingTimer;
        private float movementSpeed;
        /// <summary>
        /// Speeds are in units per second. At a 0.02 s fixed step, the base speed moves the bunny
        /// 0.028 per step.
        /// </summary>
        private const float BaseSpeed = 1.4f;
        private const float SadSpeed = 0.6f;

        private IBunnyTargetable target;

        public Vector2 BunnyPosition => this.bunnyController.BunnyRigidbody.position;

        public event Action<bool> OnMoveChange = (a) => { };
        public event Action<bool> OnBunnyFlip = (a) => { };

        public BunnyMovementsController(BunnyController bunnyController) : base(bunnyController) {
            this.isMoving = false;
            this.wasMoving = false;
            this.isBlocked = false;
            this.movementSpeed = BaseSpeed;
            this.target = null;
            // A placeholder. StartFreeMoving replaces it with a random duration.
            this.freeStoppingTimer = new Timer(2f, false);
        }

        public override void InitSubscribers() {
            this.bunnyController.BunnyFeedingController.OnEatStart += HandleEatStart;
            this.bunnyController.BunnyFeedingController.OnEatStop += HandleEatStop;
            this.bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;

            this.bunnyController.BunnyEmotionController.OnEmotionChange += HandleEmotionChange;
        }

        public override void Init() {
            this.StopMoving();
            this.PrepareNextMovement();
        }

        private void HandleEatStart(Food food) {
            this.StopMoving();
        }

        private void HandleDragStart() {
            this.StopMoving();
            // Kinematic so that gravity and collisions don't act on the bunny while it follows the
            // cursor.
            this.bunnyController.BunnyRigidbody.isKinematic = true;
            this.isBlocked = true;

            // Added on each drag and taken off by the handler at the drop.
            this.bunnyController.OnDropInCage += HandleDropInCage;
        }

        private void HandleDropInCage(CageController cageController) {
            this.bunnyController.OnDropInCage -= HandleDropInCage;
            // A one-shot subscription: HandleGroundTouch removes itself when it fires.
            this.bunnyController.BunnyHitboxController.OnTouchGround += HandleGroundTouch;

            // Physics is turned back on after the next fixed update rather than at once.
            this.bunnyController.StartCoroutine(this.ResetKinematicStateLater());
        }

        private void HandleGroundTouch() {
            this.bunnyController.BunnyHitboxController.OnTouchGround -= HandleGroundTouch;

            // Picks a fresh idle timer and direction before unblocking, so wandering restarts from
            // a clean state.
            this.PrepareNextMovement();
            this.isBlocked = false;
        }

        private void HandleEmotionChange(Emotion emotion, bool isForced) {
            this.movementSpeed = emotion == Emotion.Sad ? SadSpeed : BaseSpeed;
        }

        public void UpdateMovement() {
            if (this.isBlocked) {
                return;
            }

            if (this.target != null) {
                Vector2 targetPosition = this.target.GetPosition();
                // Within 0.05 of the target's x, the direction becomes zero. For example, with the
                // target at 3.0, a bunny at 2.97 stops moving sideways, while a bunny at 2.0 heads
                // right.
                Vector2 newMovementDirection = Mathf.Abs(targetPosition.x - this.bunnyController.BunnyRigidbody.position.x) >= 0.05f ? (targetPosition.x < this.bunnyController.BunnyRigidbody.position.x ? Vector2.left : Vector2.right) : Vector2.zero;

                if (this.movementDirection != newMovementDirection) {
                    // Fires only when the direction changes. A zero direction is reported as not
                    // facing right.
                    this.OnBunnyFlip(newMovementDirection == Vector2.right);
                }

                this.movementDirection = newMovementDirection;
            }

            if (this.isMoving) {
                if (!this.wasMoving) {
                    this.OnBunnyFlip(this.movementDirection.x > 0);
                }

                this.wasMoving = true;

                this.DoMovement();

                // Only free wandering stops on a timer. Movement toward a target continues until
                // the target is removed.
                if (this.target == null) {
                    this.freeStoppingTimer.DoCountdown(Time.fixedDeltaTime);

                    if (this.freeStoppingTimer.JustCompletedALoop) {
                        this.StopMoving();
                        this.PrepareNextMovement();
                    }
                }
            } else {
                this.wasMoving = false;

                if (this.isMoving == false && this.target == null) {
                    // The idle countdown runs only when there is no target, so a targeted bunny
                    // that was stopped stays still.
                    this.freeMovementTimer.DoCountdown(Time.fixedDeltaTime);
                    if (this.freeMovementTimer.JustCompletedALoop) {
                        this.StartFreeMoving();
                    }
                }
            }
        }

        private void DoMovement() {
            this.bunnyController.BunnyRigidbody.MovePosition(this.bunnyController.BunnyRigidbody.position + Time.fixedDeltaTime * this.movementSpeed * this.movementDirection);
        }

        private void StopMoving() {
            this.isMoving = false;
            this.OnMoveChange(false);
        }

        private void PrepareNextMovement() {
            float timerDuration = UnityEngine.Random.Range(1f, 3f);
            this.freeMovementTimer = new Timer(timerDuration, false);

            // A roll of 0.5 or more goes left; for example, 0.7 gives left and 0.3 gives right.
            this.movementDirection = UnityEngine.Random.Range(0f, 1f) >= 0.5f ? Vector2.left : Vector2.right;
        }

        private void StartFreeMoving() {
            this.StartMoving();

            float timerDuration = UnityEngine.Random.Range(0.3f, 0.8f);
            this.freeStoppingTimer = new Timer(timerDuration, false);
        }

        private void StartMoving() {
            this.isMoving = true;
            this.OnMoveChange(true);
        }

        public void SetTarget(IBunnyTargetable target) {
            if (target != this.target) {
                // Assumes a non-null target; a different target replaces the old one, which stops
                // holding this controller.
                this.target?.UnsubscribeTargeter(this);
                this.target = target;
                // The new target is given this controller, as the old one was before it was
                // unsubscribed.
                target.SubscribeTargeter(this);

                this.StartMoving();
            } else if (!this.isMoving) {
                // Stopped by a drag or a meal of other food, the bunny heads for its target again.
                this.StartMoving();
            }
        }

        /// <summary>
        /// A removal is ignored unless it names the current target, so a request about an older
        /// target changes nothing.
        /// </summary>
        public void RemoveTarget(IBunnyTargetable targetableToStopTargeting) {
            if (this.target == targetableToStopTargeting) {
                this.target.UnsubscribeTargeter(this);
                this.target = null;
                this.PrepareNextMovement();
            }
        }

        /// <summary>
        /// When eating ends, the food stops being the target and wandering resumes.
        /// </summary>
        private void HandleEatStop(FoodController food) {
            this.RemoveTarget(food);
        }

        /// <summary>
        /// The rigidbody reaches the position on the next physics step, so this is how dragging
        /// moves the bunny.
        /// </summary>
        public void MoveToPosition(Vector2 position) {
            this.bunnyController.BunnyRigidbody.MovePosition(position);
        }

        private IEnumerator ResetKinematicStateLater() {
            yield return new WaitForFixedUpdate();
            this.bunnyController.BunnyRigidbody.isKinematic = false;
        }

        /// <summary>
        /// Each handler list is checked for null because parts of the bunny may already be
        /// destroyed.
        /// </summary>
        protected override void OnBunnyDestruction() {
            if (this.bunnyController != null) {
                if (this.bunnyController.BunnyHitboxController != null) {
                    this.bunnyController.BunnyHitboxController.OnTouchGround -= HandleGroundTouch;
                }

                this.bunnyController.OnDropInCage -= HandleDropInCage;

                if (this.bunnyController.BunnyFeedingController != null) {
                    this.bunnyController.BunnyFeedingController.OnEatStart -= HandleEatStart;
                    this.bunnyController.BunnyFeedingController.OnEatStop -= HandleEatStop;
                }

                if (this.bunnyController.BunnyMouseInteractionController != null) {
                    this.bunnyController.BunnyMouseInteractionController.OnDragStart -= HandleDragStart;
                }
            }
        }
    }
}
