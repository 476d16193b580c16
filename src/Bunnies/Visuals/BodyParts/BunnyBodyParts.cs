/*
 * Holds per-body-part values in fixed named slots that Unity can serialize. BunnyBodyPartsAnchors
 * is a read-only set of Inspector-assigned Transforms. BunnyBodyPartsList<T> stores one T per part
 * and gives three ways to reach them: named properties, a BunnyBodyPart indexer, and enumeration
 * in a fixed order. The indexer goes through two switches that log a warning on an unknown enum
 * value. BunnyBodyPartsListOfSpriteRenderers is the concrete SpriteRenderer version.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bunnies.Visuals.BodyParts
{
    /// <summary>
    /// Its slots differ from the parts list: it has a face anchor and no body anchor, and it has no
    /// indexer.
    /// </summary>
    [System.Serializable]
    public class BunnyBodyPartsAnchors
    {
        [SerializeField] private Transform leftEarAnchor;
        [SerializeField] private Transform rightEarAnchor;
        [SerializeField] private Transform faceAnchor;
        [SerializeField] private Transform headAnchor;
        [SerializeField] private Transform leftFrontLegAnchor;
        [SerializeField] private Transform rightFrontLegAnchor;
        [SerializeField] private Transform backLegAnchor;
        [SerializeField] private Transform tailAnchor;

        public Transform LeftEarAnchor => leftEarAnchor;
        public Transform RightEarAnchor => rightEarAnchor;
        public Transform FaceAnchor => faceAnchor;
        public Transform HeadAnchor => headAnchor;
        public Transform LeftFrontLegAnchor => leftFrontLegAnchor;
        public Transform RightFrontLegAnchor => rightFrontLegAnchor;
        public Transform BackLegAnchor => backLegAnchor;
        public Transform TailAnchor => tailAnchor;
        
    }

    /// <summary>
    /// The slots are protected, so subclasses can read and write them directly.
    /// </summary>
    [System.Serializable]
    public class BunnyBodyPartsList<T>
    {
        [SerializeField] protected T leftEar;
        [SerializeField] protected T rightEar;
        [SerializeField] protected T head;
        [SerializeField] protected T body;
        [SerializeField] protected T leftFrontLeg;
        [SerializeField] protected T rightFrontLeg;
        [SerializeField] protected T backLeg;
        [SerializeField] protected T tail;
        
        public T LeftEar => leftEar;
        public T RightEar => rightEar;
        public T Head => head;
        public T Body => body;
        public T LeftFrontLeg => leftFrontLeg;
        public T RightFrontLeg => rightFrontLeg;
        public T BackLeg => backLeg;
        public T Tail => tail;

        /// <summary>
        /// An unknown BunnyBodyPart returns default(T) on get and is ignored on set; each case logs
        /// a warning.
        /// </summary>
        public T this[BunnyBodyPart bunnyBodyPart]
        {
            get => GetPart(bunnyBodyPart);
            set => SetPart(bunnyBodyPart, value);
        }

        /// <summary>
        /// Leaves every slot at default(T), which is null for reference types.
        /// </summary>
        public BunnyBodyPartsList()
        {
        }

        public BunnyBodyPartsList(T leftEar, T rightEar, T head, T body, T leftFrontLeg, T rightFrontLeg, T backLeg, T tail)
        {
            this.leftEar = leftEar;
            this.rightEar = rightEar;
            this.head = head;
            this.body = body;
            this.leftFrontLeg = leftFrontLeg;
            this.rightFrontLeg = rightFrontLeg;
            this.backLeg = backLeg;
            this.tail = tail;
        }
        
        /// <summary>
        /// Copies slot values only. For reference types such as SpriteRenderer, both lists then
        /// point to the same objects.
        /// </summary>
        public BunnyBodyPartsList(BunnyBodyPartsList<T> bunnyBodyPartsList)
            : this(bunnyBodyPartsList.leftEar, bunnyBodyPartsList.rightEar
                , bunnyBodyPartsList.head, bunnyBodyPartsList.body
                , bunnyBodyPartsList.leftFrontLeg, bunnyBodyPartsList.rightFrontLeg
                , bunnyBodyPartsList.backLeg, bunnyBodyPartsList.tail)
        {
        }

        /// <summary>
        /// Yields left ear, right ear, head, body, left front leg, right front leg, back leg, then
        /// tail. A public GetEnumerator is enough for foreach even though the class does not
        /// implement IEnumerable.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            yield return LeftEar;
            yield return RightEar;
            yield return Head;
            yield return Body;
            yield return LeftFrontLeg;
            yield return RightFrontLeg;
            yield return BackLeg;
            yield return Tail;
        }
        
        private T GetPart(BunnyBodyPart bunnyBodyPart)
        {
            switch (bunnyBodyPart)
            {
                case BunnyBodyPart.LeftEar: return leftEar;
                case BunnyBodyPart.RightEar: return rightEar;
                case BunnyBodyPart.Head: return head;
                case BunnyBodyPart.Body: return body;
                case BunnyBodyPart.LeftFrontLeg: return leftFrontLeg;
                case BunnyBodyPart.RightFrontLeg: return rightFrontLeg;
                case BunnyBodyPart.BackLeg: return backLeg;
                case BunnyBodyPart.Tail: return tail;
            }

            // Reached only by a value outside the eight cases, for example an integer cast to
            // BunnyBodyPart.
            Debug.LogWarning($"A attempt to get a body part was made with an invalid enum ({bunnyBodyPart})");
            return default;
        }
        private void SetPart(BunnyBodyPart bunnyBodyPart, T value)
        {
            switch (bunnyBodyPart)
            {
                case BunnyBodyPart.LeftEar: leftEar = value; break;
                case BunnyBodyPart.RightEar: rightEar = value; break;
                case BunnyBodyPart.Head: head = value; break;
                case BunnyBodyPart.Body: body = value; break;
                case BunnyBodyPart.LeftFrontLeg: leftFrontLeg = value; break;
                case BunnyBodyPart.RightFrontLeg: rightFrontLeg = value; break;
                case BunnyBodyPart.BackLeg: backLeg = value; break;
                case BunnyBodyPart.Tail: tail = value; break;
                default: Debug.LogWarning($"A attempt to set a body part was made with an invalid enum ({bunnyBodyPart})"); break;
            }
        }
    }
    
    [System.Serializable]
    public class BunnyBodyPartsListOfSpriteRenderers : BunnyBodyPartsList<SpriteRenderer>
    {
        public BunnyBodyPartsListOfSpriteRenderers(SpriteRenderer leftEar, SpriteRenderer rightEar, SpriteRenderer head
            , SpriteRenderer body, SpriteRenderer leftFrontLeg, SpriteRenderer rightFrontLeg, SpriteRenderer backLeg
            , SpriteRenderer tail) 
            : base(leftEar, rightEar, head, body, leftFrontLeg, rightFrontLeg, backLeg, tail)
        {
        }
    }
}
