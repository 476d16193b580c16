/*
 * Drives a bunny's on-screen look from gameplay events. Emotion changes swap the face sprite and
 * move the ears, and hover toggles blinking in the body-part and pimple materials. Drag and drops
 * switch the sorting layer and sprite-mask interaction, and head-accessory changes re-pose the
 * ears. UpdateVisuals must run first: until it stores the face and ears packs, SetFace,
 * SetEarsAnchors and ReskinAnimator return without doing anything. Subscriptions are added in
 * InitSubscribers and removed in OnBunnyDestruction. The pimple controller built here is passed to
 * the material helper and walked by the blinking and mask loops.
 */
using Bunnies.Data;
using Bunnies.Visuals.BodyParts;
using Bunnies.Visuals.BodyParts.Reacts;
using Cages;
using System;
using UnityEngine;
using Bunnies.Visuals.Fashion;
using Bunnies.Visuals.ShaderProperties;
using Bunnies.Visuals.BodyParts.Ears;
using UnityEngine.Rendering;

namespace Bunnies.Visuals
{
    public class BunnyVisualsController : BunnySubController
    {
        #region Dependency Injection

        private readonly BunnyVisualsReferencesHolder bunnyVisualsReferencesHolder;

        /// <summary>
        /// Read only by SetMaskInteraction, to reach the fashion slot renderers.
        /// </summary>
        private readonly BunnyFashionReferencesHolder bunnyFashionReferencesHolder;

        /// <summary>
        /// Exposed publicly and created from the same visuals holder. Its HeadPimples and
        /// BodyPimples lists are walked here for blinking and masking.
        /// </summary>
        public readonly BunnyPimplesController BunnyPimplesController;

        #endregion

        #region Private variables

        /// <summary>
        /// Face sprites per emotion, taken from the bunny data in UpdateVisuals; null until then.
        /// </summary>
        private BunnyFacesPack bunnyFacesPack;

        private BunnyEarsPack bunnyEarsPack;

        /// <summary>
        /// These two flags gate the face and ears methods. Only UpdateVisuals sets them, and
        /// nothing here clears them again.
        /// </summary>
        private bool isBunnyFacesPackSet;

        private bool isBunnyEarsPackSet;

        #region Constants

        /// <summary>
        /// These names are applied to the sorting group by name, so each must match a sorting layer
        /// in the project settings.
        /// </summary>
        private const string DraggedSortingLayerName = "OverUI";

        private const string BoxSortingLayerName = "OrderBoxUI";

        private const string DefaultSortingLayerName = "Bunny";

        /// <summary>
        /// Ear sortingOrder values chosen by IsBehindHead in SetEarsAnchors. Behind-head ears get
        /// the lower value, 20, so they draw before higher orders in the same layer.
        /// </summary>
        private const int EarBehindHeadSortingLayerOrder = 20;

        private const int EarAboveHeadSortingLayerOrder = 50;

        #endregion

        #endregion

        #region Constructors

        public BunnyVisualsController(BunnyController bunnyController, 
                                      BunnyVisualsReferencesHolder bunnyVisualsReferencesHolder,
                                      BunnyFashionReferencesHolder bunnyFashionReferencesHolder) : base(bunnyController)
        {
            this.bunnyVisualsReferencesHolder = bunnyVisualsReferencesHolder;
            this.bunnyFashionReferencesHolder = bunnyFashionReferencesHolder;
            // Created in the constructor, so it exists before InitSubscribers or UpdateVisuals can
            // reach it.
            BunnyPimplesController = new(bunnyVisualsReferencesHolder);
        }

        #endregion

        #region Overrides

        public override void InitSubscribers()
        {
            // In manual mode the emotion, hover and drag events are not followed. The face and
            // blinking stay as UpdateVisuals left them, and dragging never switches to the drag
            // layer. Drops and fashion changes are followed in both modes.
            if (!bunnyController.IsInManualMode)
            {
                bunnyController.BunnyEmotionController.OnEmotionChange += HandleEmotionChange;
                // The hover flag is passed straight through as the blink flag.
                bunnyController.BunnyMouseInteractionController.OnHoveringStateChange += SetBlinking;
                bunnyController.BunnyMouseInteractionController.OnDragStart += HandleDragStart;
            }

            bunnyController.OnDropInCage += HandleDropInCage;
            bunnyController.OnDropInBox += HandleDropInBox;
            bunnyController.BunnyFashionController.OnFashionItemEquip += HandleFashionItemChange;
            bunnyController.BunnyFashionController.OnFashionItemUnequip += HandleFashionItemChange;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Only a head accessory changes ear placement, because SetEarsAnchors picks the
        /// head-accessory configuration whenever one is equipped. BunnyFashionController stores the
        /// item before raising equip or unequip, so the lookup inside SetEarsAnchors already sees
        /// the new state.
        /// </summary>
        private void HandleFashionItemChange(BunnyFashionItemType fashionItemType)
        {
            switch(fashionItemType)
            {
                case BunnyFashionItemType.HeadAccessory:
                    SetEarsAnchors(bunnyController.BunnyEmotionController.CurrentEmotion);
                    break;
            }
        }

        /// <summary>
        /// isForced is not used here. The face follows the new emotion unless the bunny is eating,
        /// while the ears follow it in every case.
        /// </summary>
        private void HandleEmotionChange(Emotion emotion, bool isForced)
        {
            SetFace(emotion, bunnyController.BunnyFeedingController.IsEating);
            SetEarsAnchors(emotion);
        }

        private void HandleDragStart()
        {
            SetDraggingOptions(BunnySortingMode.Drag);
        }

        /// <summary>
        /// Returning to a cage restores the default layer and turns masking on, so the renderers
        /// show only inside a sprite mask.
        /// </summary>
        private void HandleDropInCage(CageController cageController)
        {
            SetDraggingOptions(BunnySortingMode.Default);
        }

        /// <summary>
        /// A box drop uses the box layer with sorting order 1 and no masking.
        /// </summary>
        private void HandleDropInBox()
        {
            SetDraggingOptions(BunnySortingMode.Box);
        }

        #endregion

        #region Private methods

        private void SetFace(Emotion emotion, bool isEating)
        {
            // While eating, the current sprite is kept and the emotion is dropped, not queued for
            // later.
            if (isEating)
            {
                return;
            }

            if (!isBunnyFacesPackSet)
            {
                return;
            }

            // Scared shows the idle face. Any emotion value not listed leaves the sprite as it is.
            switch (emotion)
            {
                case Emotion.None:
                    bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.IdleFace;
                    break;
                case Emotion.Angry:
                    bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.AngryFace;
                    break;
                case Emotion.Happy:
                    bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.HappyFace;
                    break;
                case Emotion.Scared:
                    bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.IdleFace;
                    break;
                case Emotion.Sad:
                    bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.SadFace;
                    break;
            }
        }

        /// <summary>
        /// Picks one configuration per ear and applies its position, Z rotation and draw order. An
        /// equipped head accessory overrides any emotion; otherwise Angry and Scared both use the
        /// angry pose and every other emotion the idle pose. Example: no accessory and emotion Sad
        /// gives IdleConfiguration for both ears.
        /// </summary>
        private void SetEarsAnchors(Emotion emotion)
        {
            if (!isBunnyEarsPackSet)
            {
                return;
            }

            BunnyEarConfiguration leftEarConfig;
            BunnyEarConfiguration rightEarConfig;

            // The fashion item is a Unity object, so this tests its implicit bool conversion: true
            // only when an item is stored and not destroyed.
            if (bunnyController.BunnyFashionController.GetFashionItem(BunnyFashionItemType.HeadAccessory))
            {
                leftEarConfig = bunnyEarsPack.BunnyEarsDataPair.Left.HeadAccessoryConfiguration;
                rightEarConfig = bunnyEarsPack.BunnyEarsDataPair.Right.HeadAccessoryConfiguration;
            }
            else
            {
                switch (emotion)
                {
                    case Emotion.Angry:
                        leftEarConfig = bunnyEarsPack.BunnyEarsDataPair.Left.AngryConfiguration;
                        rightEarConfig = bunnyEarsPack.BunnyEarsDataPair.Right.AngryConfiguration;
                        break;
                    case Emotion.Scared:
                        leftEarConfig = bunnyEarsPack.BunnyEarsDataPair.Left.AngryConfiguration;
                        rightEarConfig = bunnyEarsPack.BunnyEarsDataPair.Right.AngryConfiguration;
                        break;
                    default:
                        leftEarConfig = bunnyEarsPack.BunnyEarsDataPair.Left.IdleConfiguration;
                        rightEarConfig = bunnyEarsPack.BunnyEarsDataPair.Right.IdleConfiguration;
                        break;
                }
            }

            bunnyVisualsReferencesHolder.BunnyBodyPartsAnchors.LeftEarAnchor.localPosition = leftEarConfig.AnchorPosition;
            bunnyVisualsReferencesHolder.BunnyBodyPartsAnchors.RightEarAnchor.localPosition = rightEarConfig.AnchorPosition;

            // AnchorRotation is in degrees around Z; for example, 15 tilts the ear 15 degrees
            // counter-clockwise.
            bunnyVisualsReferencesHolder.BunnyBodyPartsAnchors.LeftEarAnchor.localRotation = Quaternion.Euler(0, 0, leftEarConfig.AnchorRotation);
            bunnyVisualsReferencesHolder.BunnyBodyPartsAnchors.RightEarAnchor.localRotation = Quaternion.Euler(0, 0, rightEarConfig.AnchorRotation);

            // IsBehindHead true gives order 20, false gives 50. Each ear is decided separately, so
            // one can sit behind the head while the other is in front.
            bunnyVisualsReferencesHolder.BunnyBodyPartsListOfSpriteRenderers.LeftEar.sortingOrder = leftEarConfig.IsBehindHead ? EarBehindHeadSortingLayerOrder : EarAboveHeadSortingLayerOrder;
            bunnyVisualsReferencesHolder.BunnyBodyPartsListOfSpriteRenderers.RightEar.sortingOrder = rightEarConfig.IsBehindHead ? EarBehindHeadSortingLayerOrder : EarAboveHeadSortingLayerOrder;
        }

        /// <summary>
        /// The shader receives 1 or 0 and the current Time.time. Time.time is read inside the same
        /// call for every renderer, so all of them get the same start time.
        /// </summary>
        private void SetBlinking(bool isBlinking)
        {
            var blinkingInt = isBlinking ? 1 : 0;

            void DoMaterialUpdate(SpriteRenderer spriteRenderer)
            {
                // Reading material rather than sharedMaterial gives this renderer its own material
                // instance. The values then stay on this bunny and do not change other renderers
                // using the same material asset.
                var mat = spriteRenderer.material;
                mat.SetInt(BunnyVisualsShaderProperties.IsBlinking, blinkingInt);
                mat.SetFloat(BunnyVisualsShaderProperties.InitialBlinkTime, Time.time);
            }

            foreach (var bodyPart in bunnyVisualsReferencesHolder.BunnyBodyPartsListOfSpriteRenderers)
            {
                DoMaterialUpdate(bodyPart);
            }

            foreach (var pimple in BunnyPimplesController.HeadPimples)
            {
                DoMaterialUpdate(pimple);
            }

            foreach (var pimple in BunnyPimplesController.BodyPimples)
            {
                DoMaterialUpdate(pimple);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Replaces the face sprite now shown with the same kind of face from this bunny's pack,
        /// chosen by the shown sprite's name prefix. The checks are case-sensitive and ordered, and
        /// "Eatface", "Happyface", "Angryface" and "Sadface" do not start with "Face", so each
        /// reaches its own branch. Example: a sprite named "Happyface_2" becomes HappyFace. A name
        /// matching no prefix keeps its sprite.
        /// </summary>
        public void ReskinAnimator()
        {
            if (!isBunnyFacesPackSet)
            {
                return;
            }

            if (bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite.name.StartsWith("Face"))
            {
                bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.IdleFace;
            }
            else if (bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite.name.StartsWith("Eatface"))
            {
                bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.EatFace;
            }
            else if (bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite.name.StartsWith("Happyface"))
            {
                bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.HappyFace;
            }
            else if (bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite.name.StartsWith("Angryface"))
            {
                bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.AngryFace;
            }
            else if (bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite.name.StartsWith("Sadface"))
            {
                bunnyVisualsReferencesHolder.FaceSpriteRenderer.sprite = bunnyFacesPack.SadFace;
            }
        }

        /// <summary>
        /// Stores the packs and marks them set, then draws the idle face and neutral ear pose
        /// before handing the materials to BunnyMaterialHelper. The flags must be set before
        /// SetFace and SetEarsAnchors run, or both would return early. Calling this again replaces
        /// the packs and resets the face to idle even while an emotion is active.
        /// </summary>
        public void UpdateVisuals(BunnyDataContent bunnyData)
        {
            bunnyFacesPack = bunnyData.BunnyFacesPack;
            bunnyEarsPack = bunnyData.BunnyEarsPack;
            isBunnyFacesPackSet = true;
            isBunnyEarsPackSet = true;

            SetFace(Emotion.None, false);
            SetEarsAnchors(Emotion.None);
            BunnyMaterialHelper.UpdateMaterial(bunnyVisualsReferencesHolder, bunnyData, BunnyPimplesController);
        }

        /// <summary>
        /// Maps a sorting mode to three settings. Default: VisibleInsideMask, layer "Bunny", order
        /// unchanged. Drag: no masking, layer "OverUI", order 0. Box: no masking, layer
        /// "OrderBoxUI", order 1. Any other value gets the "Bunny" layer but no masking.
        /// </summary>
        private void SetDraggingOptions(BunnySortingMode bunnySortingMode)
        {
            var maskInteraction =
                bunnySortingMode switch
                {
                    BunnySortingMode.Default => SpriteMaskInteraction.VisibleInsideMask,
                    _ => SpriteMaskInteraction.None
                };

            SetMaskInteraction(maskInteraction);

            var sortingLayer =
                bunnySortingMode switch
                {
                    BunnySortingMode.Drag => DraggedSortingLayerName,
                    BunnySortingMode.Box => BoxSortingLayerName,
                    _ => DefaultSortingLayerName
                };

            // A sorting group's layer applies to all renderers under it, so one assignment moves
            // the whole bunny.
            bunnyVisualsReferencesHolder.BunnySortingGroup.sortingLayerName = sortingLayer;

            // Default has no case here, so the group keeps whatever order Drag or Box last set.
            switch (bunnySortingMode)
            {
                case BunnySortingMode.Box:
                    bunnyVisualsReferencesHolder.BunnySortingGroup.sortingOrder = 1;
                    break;
                case BunnySortingMode.Drag:
                    bunnyVisualsReferencesHolder.BunnySortingGroup.sortingOrder = 0;
                    break;
            }
        }

        /// <summary>
        /// Sets one mask mode on the body parts, reacts, fashion slots, pimples, face and shadow.
        /// Reacts are GameObjects, so each is checked and its SpriteRenderer looked up, and entries
        /// without one are skipped.
        /// </summary>
        public void SetMaskInteraction(SpriteMaskInteraction spriteMaskInteraction)
        {
            foreach (var spriteRenderer in bunnyVisualsReferencesHolder.BunnyBodyPartsListOfSpriteRenderers)
            {
                spriteRenderer.maskInteraction = spriteMaskInteraction;
            }

            foreach(var reactGameObject in bunnyVisualsReferencesHolder.BunnyReactsReferencesHolder)
            {
                // Unity's implicit bool conversion skips destroyed react objects as well as null
                // references.
                if (reactGameObject)
                {
                    var spriteRenderer = reactGameObject.GetComponent<SpriteRenderer>();
                   
                    if (spriteRenderer)
                    {
                        spriteRenderer.maskInteraction = spriteMaskInteraction;
                    }
                }
            }

            foreach (var spriteRenderer in bunnyFashionReferencesHolder.FashionSpriteRenderers)
            {
                spriteRenderer.maskInteraction = spriteMaskInteraction;
            }

            foreach (var pimple in BunnyPimplesController.HeadPimples)
            {
                pimple.maskInteraction = spriteMaskInteraction;
            }

            foreach (var pimple in BunnyPimplesController.BodyPimples)
            {
                pimple.maskInteraction = spriteMaskInteraction;
            }

            bunnyVisualsReferencesHolder.FaceSpriteRenderer.maskInteraction = spriteMaskInteraction;
            bunnyVisualsReferencesHolder.ShadowSpriteRenderer.maskInteraction = spriteMaskInteraction;
        }

        #endregion

        #region Destroy handling

        /// <summary>
        /// Removes every handler added in InitSubscribers. The manual-mode handlers are removed
        /// even if they were never added, which leaves a C# event unchanged. Each sub-controller is
        /// null-checked before its events are touched.
        /// </summary>
        protected override void OnBunnyDestruction()
        {
            if (bunnyController != null)
            {
                bunnyController.OnDropInCage -= HandleDropInCage;
                bunnyController.OnDropInBox -= HandleDropInBox;
                if (bunnyController.BunnyEmotionController != null)
                {
                    bunnyController.BunnyEmotionController.OnEmotionChange -= HandleEmotionChange;
                }
                if (bunnyController.BunnyMouseInteractionController != null)
                {
                    bunnyController.BunnyMouseInteractionController.OnHoveringStateChange -= SetBlinking;
                    bunnyController.BunnyMouseInteractionController.OnDragStart -= HandleDragStart;
                }
                if(bunnyController.BunnyFashionController != null)
                {
                    bunnyController.BunnyFashionController.OnFashionItemEquip -= HandleFashionItemChange;
                    bunnyController.BunnyFashionController.OnFashionItemUnequip -= HandleFashionItemChange;
                }
            }
        }

        #endregion

    }
}
