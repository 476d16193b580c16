/*
 * Holds the Inspector-set placement of one ear in one pose: an anchor position, an anchor
 * rotation, and whether the ear draws behind the head, which defaults to true.
 */
using UnityEngine;

namespace Bunnies.Visuals.BodyParts.Ears
{
    [System.Serializable]
    public class BunnyEarConfiguration
    {
        [SerializeField] private Vector2 anchorPosition;
        [SerializeField] private float anchorRotation;

        public Vector2 AnchorPosition => anchorPosition;
        public float AnchorRotation => anchorRotation;

        public bool IsBehindHead => isBehindHead;
        
        [SerializeField] private bool isBehindHead = true;
        
    }
}
