/*
 * Generic two-slot container keyed by BunnyFashionItemType, holding one value for the head
 * accessory and one for the face accessory. Reads and writes go through the indexer to a switch.
 * An enum value outside the two slots logs a warning and reads as default, and writes to it are
 * dropped. Subclasses fix T to SpriteRenderer or Transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bunnies.Visuals.Fashion
{
    [Serializable]
    public class BunnyFashionItemTypesList<T>
    {
        #region Serialized variables

        [SerializeField]
        protected T headAccessory;

        [SerializeField]
        protected T faceAccessory;

        #endregion

        #region Getters

        public T HeadAccessory => headAccessory;

        public T FaceAccessory => faceAccessory;

        #endregion

        #region Indexers

        public T this[BunnyFashionItemType bunnyFashionItemType]
        {
            get => GetPart(bunnyFashionItemType);
            set => SetPart(bunnyFashionItemType, value);
        }

        #endregion

        #region Constructors

        public BunnyFashionItemTypesList() { }

        public BunnyFashionItemTypesList(T headAccessory, T faceAccessory)
        {
            this.headAccessory = headAccessory;
            this.faceAccessory = faceAccessory;
        }

        /// <summary>
        /// Copies the two slot values. When T is a reference type, both lists then point at the
        /// same objects.
        /// </summary>
        public BunnyFashionItemTypesList(BunnyFashionItemTypesList<T> bunnyFashionItemTypesList) :
        this(bunnyFashionItemTypesList.headAccessory,
             bunnyFashionItemTypesList.faceAccessory)
        { }

        #endregion

        #region Public methods

        /// <summary>
        /// Yields exactly two values, head then face, including empty slots. foreach finds this
        /// method by pattern, without IEnumerable.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            yield return HeadAccessory;
            yield return FaceAccessory;
        }

        #endregion

        #region Private methods

        private T GetPart(BunnyFashionItemType bunnyFashionItemType)
        {
            switch (bunnyFashionItemType)
            {
                case BunnyFashionItemType.HeadAccessory: return headAccessory;

                case BunnyFashionItemType.FaceAccessory: return faceAccessory;

                // Also reached by out-of-range casts of the enum, which return default rather than
                // throwing.
                default:
                    Debug.LogWarning($"A attempt to get a fashion item was made with an invalid enum ({bunnyFashionItemType})");
                    return default;
            }
        }

        private void SetPart(BunnyFashionItemType bunnyFashionItemType, T value)
        {
            switch (bunnyFashionItemType)
            {
                case BunnyFashionItemType.HeadAccessory:
                    headAccessory = value;
                    break;

                case BunnyFashionItemType.FaceAccessory:
                    faceAccessory = value;
                    break;

                default:
                    Debug.LogWarning($"A attempt to set a body part was made with an invalid enum ({bunnyFashionItemType})");
                    break;
            }
        }

        #endregion
    }
}
