/*
 * Equips and removes fashion items in two slots, head and face accessory. Equipping copies the
 * item's sprite and anchor placement onto that slot's renderer and transform, records the item and
 * then raises an event. Unequipping clears the sprite, resets the transform and raises the
 * matching event. Listeners can read the slot through GetFashionItem during the event, because the
 * record is updated before the event fires.
 */
using System;
using UnityEngine;

namespace Bunnies.Visuals.Fashion
{
    public class BunnyFashionController : BunnySubController
    {
        #region Dependency injection

        private readonly BunnyFashionReferencesHolder bunnyFashionReferencesHolder;

        #endregion

        #region Private variables

        private readonly BunnyFashionItemTypesList<BunnyFashionItem> equippedFashionItems;

        #endregion

        #region Public events

        /// <summary>
        /// Initialised with an empty delegate, so raising these events needs no null check even
        /// with no subscribers.
        /// </summary>
        public event Action<BunnyFashionItemType> OnFashionItemEquip = delegate { };

        public event Action<BunnyFashionItemType> OnFashionItemUnequip = delegate { };

        #endregion

        #region Constructors

        public BunnyFashionController(BunnyController bunnyController, BunnyFashionReferencesHolder bunnyFashionReferencesHolder) :
            base(bunnyController)
        {
            this.bunnyFashionReferencesHolder = bunnyFashionReferencesHolder;
            equippedFashionItems = new BunnyFashionItemTypesList<BunnyFashionItem>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Equipping over an occupied slot overwrites it without an unequip event. Example:
        /// AnchorScale 1.5 gives a local scale of (1.5, 1.5, 1), keeping Z at 1.
        /// </summary>
        public void EquipFashionItem(BunnyFashionItem fashionItem)
        {
            bunnyFashionReferencesHolder.FashionSpriteRenderers[fashionItem.FashionItemType].sprite = fashionItem.Sprite;
            
            var fashionTransform = bunnyFashionReferencesHolder.FashionTransforms[fashionItem.FashionItemType];
            fashionTransform.localPosition = fashionItem.Data.AnchorPosition;
            fashionTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, fashionItem.Data.AnchorRotation));
            fashionTransform.localScale = new Vector3(fashionItem.Data.AnchorScale, fashionItem.Data.AnchorScale, 1f);
            
            equippedFashionItems[fashionItem.FashionItemType] = fashionItem;
            
            OnFashionItemEquip(fashionItem.FashionItemType);
        }

        public void UnequipFashionItem(BunnyFashionItemType fashionItemType)
        {
            bunnyFashionReferencesHolder.FashionSpriteRenderers[fashionItemType].sprite = null;

            var fashionTransform = bunnyFashionReferencesHolder.FashionTransforms[fashionItemType];
            fashionTransform.position = Vector3.zero;
            fashionTransform.rotation = Quaternion.identity;
            fashionTransform.localScale = Vector3.one;
            
            equippedFashionItems[fashionItemType] = null;
            
            OnFashionItemUnequip(fashionItemType);
        }

        /// <summary>
        /// Returns null for an empty slot; an invalid enum logs a warning and also returns null.
        /// </summary>
        public BunnyFashionItem GetFashionItem(BunnyFashionItemType fashionItemType) => equippedFashionItems[fashionItemType];

        #endregion
    }
}
