/*
 * Drives the bunny's Animator from gameplay events: it subscribes to sibling sub-controllers and
 * to the bunny controller, and turns each event into a bool, trigger or float write through cached
 * parameter hashes. In manual mode it wires only the cage-drop, box-drop and fall events, and
 * outside callers use SetForcedDraggedState, SetRandomDragOffset and HandleBunnyFlip. Facing is
 * not an Animator parameter; HandleBunnyFlip swaps the root transform's local scale between two
 * vectors built in the constructor. InitSubscribers dereferences the sibling controllers, so it
 * must run after they exist. OnBunnyDestruction detaches handlers from whichever of those sources
 * are still non-null.
 */
using System;
using UnityEngine;

namespace Bunnies.SubControllers
{
    public class BunnyAnimationController : BunnySubController
    {
        #region Properties
        
        /// <summary>
        /// Starts false and changes only through HandleBunnyFlip, which keeps it equal to the last
        /// facing applied to the root scale.
        /// </summary>
        public bool IsFlippedRight { get; private set; }

        #endregion
        
        #region References
        
        /// <summary>
        /// Receives every parameter write made by this class; it is passed in by the creator and
        /// never replaced.
        /// </summary>
        private readonly Animator bunnyAnimator;
        
        #endregion

        #region Hash & constants
        
        /// <summary>
        /// Hash for Animator parameter/bool isWalking.
        /// </summary>
        private static readonly int IsWalking = Animator.StringToHash("isWalking");
        /// <summary>
        /// Hash for Animator parameter/bool isPooping.
        /// </summary>
        private static readonly int IsPooping = Animator.StringToHash("isPooping");
        /// <summary>
        /// Hash for Animator parameter/bool isEating.
        /// </summary>
        private static readonly int IsEating = Animator.StringToHash("isEating");
        /// <summary>
        /// Hash for Animator parameter/bool isBeingDragged.
        /// </summary>
        private static readonly int IsBeingDragged = Animator.StringToHash("isBeingDragged");
        /// <summary>
        /// Hash for Animator parameter/bool isInBox.
        /// </summary>        
        private static readonly int IsInBox = Animator.StringToHash("isInBox");
        /// <summary>
        /// Hash for Animator parameter/trigger fallInBox.
        /// </summary>  
        private static readonly int FallInBox = Animator.StringToHash("fallInBox");
        /// <summary>
        /// Hash for Animator parameter/trigger isIdle.
        /// </summary>
        private static readonly int IsIdle = Animator.StringToHash("isIdle");
        /// <summary>
        /// Hash for Animator parameter/trigger isHappy.
        /// </summary>
        private static readonly int IsHappy = Animator.StringToHash("isHappy");
        /// <summary>
        /// Hash for Animator parameter/trigger isAngry.
        /// </summary>
        private static readonly int IsAngry = Animator.StringToHash("isAngry");
        /// <summary>
        /// Hash for Animator parameter/trigger isScared.
        /// </summary>
        private static readonly int IsScared = Animator.StringToHash("isScared");
        /// <summary>
        /// Hash for Animator parameter/trigger isSad.
        /// </summary>
        private static readonly int IsSad = Animator.StringToHash("isSad");
        /// <summary>
        /// Hash for Animator parameter/trigger isForceIdle.
        /// </summary>
        private static readonly int IsForceIdle = Animator.StringToHash("isForceIdle");
        /// <summary>
        /// Hash for Animator parameter/trigger isForceHappy.
        /// </summary>
        private static readonly int IsForceHappy = Animator.StringToHash("isForceHappy");
        /// <summary>
        /// Hash for Animator parameter/trigger isForceAngry.
        /// </summary>
        private static readonly int IsForceAngry = Animator.StringToHash("isForceAngry");
        /// <summary>
        /// Hash for Animator parameter/trigger isForceScared.
        /// </summary>
        private static readonly int IsForceScared = Animator.StringToHash("isForceScared");
        /// <summary>
        /// Hash for Animator parameter/trigger isForceSad.
        /// </summary>
        private static readonly int IsForceSad = Animator.StringToHash("isForceSad");
        
        /// <summary>
        /// Hash for Animator parameter/float dragCycleOffset.
        /// </summary>
        private static readonly int DragCycleOffset = Animator.StringToHash("dragCycleOffset");
        /// <summary>
        /// Hash for Animator parameter/float idleCycleOffset.
        /// </summary>
        private static readonly int IdleCycleOffset = Animator.StringToHash("idleCycleOffset");
        
        /// <summary>
        /// Hash for Animator parameter/float walkSpeed.
        /// </summary>
        private static readonly int WalkSpeed = Animator.StringToHash("walkSpeed");
        
        /// <summary>
        /// Written to walkSpeed after every emotion change except Sad, so leaving Sad restores it.
        /// </summary>
        private const float BaseWalkSpeed = 1f;
        
        /// <summary>
        /// Written to walkSpeed while the emotion is Sad: 0.3 against the base value of 1.
        /// </summary>
        private const float SadWalkSpeed = 0.3f;

        /// <summary>
        /// Built once from the root's x scale. The left vector keeps its sign and the right vector
        /// negates x to mirror the sprite. z is fixed at 1 in both.
        /// </summary>
        private readonly Vector3 leftMovementScale;
        private readonly Vector3 rightMovementScale;

        #endregion
        


        /// <summary>
        /// Reads the root scale only once, so later changes to the root's scale are not picked up
        /// by flips.
        /// </summary>
        public BunnyAnimationController(BunnyController bunnyController, Animator bunnyAnimator)
            : base(bunnyController)
        {
            IsFlippedRight = false;
            this.bunnyAnimator = bunnyAnimator;

            // Both vectors use this x value for y as well. For example, a root x of 0.8 gives left
            // (0.8, 0.8, 1) and right (-0.8, 0.8, 1).
            float baseScale = bunnyController.BunnyRootTransform.localScale.x;
            leftMovementScale = new Vector3(baseScale, baseScale, 1);
            rightMovementScale = new Vector3(- baseScale, baseScale, 1);
        }
        
        public override void InitSubscribers()
        {
            // A manual-mode bunny gets no defecation, emotion, feeding, drag or movement handlers.
            // Its Animator then changes only through the drop and fall events below and the public
            // setters.
            if (!bunnyController.IsInManualMode)
            {
                bunnyController.BunnyDefecationController.OnPoopingStateChange += HandlePoopingStateChange;
                bunnyController.BunnyEmotionController.OnEmotionChange += HandleEmotionChange;
                bunnyController.BunnyFeedingController.OnEatStart += HandleEatStart;
                bunnyController.BunnyFeedingController.OnEatStop += HandleEatStop;
                bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;

                bunnyController.BunnyMovementsController.OnMoveChange += HandleMoveChange;
                bunnyController.BunnyMovementsController.OnBunnyFlip += HandleBunnyFlip;
            }

            // These three are wired in every mode.
            bunnyController.OnDropInCage += HandleDropInCage;
            bunnyController.OnDropInBox += HandleDropInBox;
            bunnyController.OnFallInBox += HandleFallInBox;
        }

        /// <summary>
        /// Both eating events reduce to the single isEating bool, and the food arguments are
        /// ignored.
        /// </summary>
        private void HandleEatStart(Inventory.Food.Food food) => HandleEatingStateChange(true);
        private void HandleEatStop(Inventory.Food.FoodController food) => HandleEatingStateChange(false);

        /// <summary>
        /// Starting a drag also clears isInBox, so a bunny lifted out of the box leaves the in-box
        /// state at once.
        /// </summary>
        private void HandleDragStart()
        {
            HandleDraggedStateChange(true);
            HandleInBoxStateChange(false);
        }

        /// <summary>
        /// A cage drop only ends dragging. isInBox keeps the false value set when the drag started.
        /// </summary>
        private void HandleDropInCage(Cages.CageController cageController) => HandleDraggedStateChange(false);

        /// <summary>
        /// The mirror of HandleDragStart: it ends dragging and marks the bunny as in the box.
        /// </summary>
        private void HandleDropInBox()
        {
            HandleDraggedStateChange(false);
            HandleInBoxStateChange(true);
        }
        
        /// <summary>
        /// fallInBox is a trigger, so it fires once. This handler does not change isInBox.
        /// </summary>
        private void HandleFallInBox() => bunnyAnimator.SetTrigger(FallInBox);

        /// <summary>
        /// Public, so it can be called directly as well as through OnBunnyFlip. The scale is
        /// applied first and the property updated after it; no Animator parameter is touched.
        /// </summary>
        public void HandleBunnyFlip(bool isFlippedRight)
        {
            bunnyController.BunnyRootTransform.localScale = isFlippedRight ? rightMovementScale : leftMovementScale;
            IsFlippedRight = isFlippedRight;
        }

        /// <summary>
        /// Each of these forwards a flag to the matching Animator bool, which keeps its value until
        /// the next change.
        /// </summary>
        private void HandleMoveChange(bool isWalking) => bunnyAnimator.SetBool(IsWalking, isWalking);
        private void HandlePoopingStateChange(bool isPooping) => bunnyAnimator.SetBool(IsPooping, isPooping);
        private void HandleEatingStateChange(bool isEating) => bunnyAnimator.SetBool(IsEating, isEating);
        private void HandleDraggedStateChange(bool isBeingDragged) => bunnyAnimator.SetBool(IsBeingDragged, isBeingDragged);
        private void HandleInBoxStateChange(bool isInBox) => bunnyAnimator.SetBool(IsInBox, isInBox);

        /// <summary>
        /// Each emotion fires one trigger, using the force variant when isForced is true; for
        /// example, Happy with isForced true fires isForceHappy. A value outside the five cases
        /// fires nothing, but walkSpeed is still written after the switch.
        /// </summary>
        private void HandleEmotionChange(Visuals.BodyParts.Reacts.Emotion emotion, bool isForced)
        {
            switch (emotion)
            {
                case Visuals.BodyParts.Reacts.Emotion.None:
                    bunnyAnimator.SetTrigger(isForced ? IsForceIdle : IsIdle);
                    break;
                case Visuals.BodyParts.Reacts.Emotion.Happy:
                    bunnyAnimator.SetTrigger(isForced ? IsForceHappy : IsHappy);
                    break;
                case Visuals.BodyParts.Reacts.Emotion.Angry:
                    bunnyAnimator.SetTrigger(isForced ? IsForceAngry : IsAngry);
                    break;
                case Visuals.BodyParts.Reacts.Emotion.Scared:
                    bunnyAnimator.SetTrigger(isForced ? IsForceScared : IsScared);
                    break;
                case Visuals.BodyParts.Reacts.Emotion.Sad:
                    bunnyAnimator.SetTrigger(isForced ? IsForceSad : IsSad);
                    break;
            }
            
            // Runs for every emotion, so any change away from Sad sets walkSpeed back to 1.
            bunnyAnimator.SetFloat(WalkSpeed, emotion == Visuals.BodyParts.Reacts.Emotion.Sad ? SadWalkSpeed : BaseWalkSpeed);
        }

        /// <summary>
        /// Writes the same bool as HandleDraggedStateChange, for callers that act outside the
        /// subscribed events.
        /// </summary>
        public void SetForcedDraggedState(bool isBeingDragged) => bunnyAnimator.SetBool(IsBeingDragged, isBeingDragged);

        /// <summary>
        /// The float overload of Random.Range includes both ends, so the offset lies in [0, 1].
        /// </summary>
        public void SetRandomDragOffset() => bunnyAnimator.SetFloat(DragCycleOffset, UnityEngine.Random.Range(0f, 1f));
        
        /// <summary>
        /// Each source is null-checked before its handler is removed, so a sibling that is already
        /// torn down does not throw here.
        /// </summary>
        protected override void OnBunnyDestruction()
        {
            if (bunnyController != null)
            {
                bunnyController.OnDropInCage -= HandleDropInCage;
                bunnyController.OnFallInBox -= HandleFallInBox;

                if (bunnyController.BunnyDefecationController != null) 
                    bunnyController.BunnyDefecationController.OnPoopingStateChange -= HandlePoopingStateChange;
                if (bunnyController.BunnyEmotionController != null) 
                    bunnyController.BunnyEmotionController.OnEmotionChange -= HandleEmotionChange;
                if (bunnyController.BunnyFeedingController != null) 
                {
                    bunnyController.BunnyFeedingController.OnEatStart -= HandleEatStart;
                    bunnyController.BunnyFeedingController.OnEatStop -= HandleEatStop;
                }

                if (bunnyController.BunnyMouseInteractionController != null) 
                    bunnyController.BunnyMouseInteractionController.OnDragStart -= HandleDragStart;

                if (bunnyController.BunnyMovementsController != null) 
                    bunnyController.BunnyMovementsController.OnMoveChange -= HandleMoveChange;
            }
        }
    }
}
