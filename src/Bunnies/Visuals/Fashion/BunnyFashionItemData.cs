/*
 * Anchor placement of a fashion item: local position, Z rotation in degrees and a uniform scale.
 * The defaults are the origin, no rotation and scale 1.
 */
using System;
using UnityEngine;

namespace Bunnies.Visuals.Fashion
{
    [Serializable]
    public class BunnyFashionItemData
    {
        [SerializeField]
        private Vector2 anchorPosition = Vector2.zero;

        [SerializeField]
        private float anchorRotation;

        [SerializeField]
        private float anchorScale = 1f;

        public Vector2 AnchorPosition => anchorPosition;

        public float AnchorRotation => anchorRotation;

        public float AnchorScale => anchorScale;
    }
}
