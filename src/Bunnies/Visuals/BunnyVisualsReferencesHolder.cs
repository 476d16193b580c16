/*
 * Inspector-filled bundle of one bunny's scene references, each exposed read-only. It holds the
 * face, shadow and body-part renderers, the react objects, the pimple parents with their
 * colliders, the sorting group, the part anchors and the scale group.
 */
using Bunnies.Visuals.BodyParts;
using Bunnies.Visuals.BodyParts.Reacts;
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace Bunnies.Visuals
{
    /// <summary>
    /// Serializable, so Unity stores these fields inside the owning component. Nothing here checks
    /// that they were assigned, so an empty slot shows up only when code reads it.
    /// </summary>
    [Serializable]
    public class BunnyVisualsReferencesHolder
    {
        [SerializeField]
        private SpriteRenderer faceSpriteRenderer;

        [SerializeField]
        private BunnyBodyPartsListOfSpriteRenderers bunnyBodyPartsListOfSpriteRenderers;

        [SerializeField]
        private BunnyReactsListOfGameObjects bunnyReactsReferencesHolder;

        [SerializeField]
        private SpriteRenderer shadowSpriteRenderer;

        /// <summary>
        /// Each pimple parent is paired with a collider for the same region, body or head.
        /// </summary>
        [SerializeField]
        private Transform bodyPimplesParent;

        [SerializeField]
        private Collider2D bodyCollider;

        [SerializeField]
        private Transform headPimplesParent;

        [SerializeField]
        private Collider2D headCollider;

        /// <summary>
        /// SetDraggingOptions changes this group's layer and order, which moves every renderer
        /// under it at once.
        /// </summary>
        [SerializeField]
        private SortingGroup bunnySortingGroup;

        [SerializeField]
        private BunnyBodyPartsAnchors bunnyBodyPartsAnchors;

        [SerializeField]
        private Transform bunnyScaleGroup;

        public SpriteRenderer FaceSpriteRenderer => faceSpriteRenderer;

        public BunnyBodyPartsListOfSpriteRenderers BunnyBodyPartsListOfSpriteRenderers => bunnyBodyPartsListOfSpriteRenderers;

        public BunnyReactsListOfGameObjects BunnyReactsReferencesHolder => bunnyReactsReferencesHolder;

        public SpriteRenderer ShadowSpriteRenderer => shadowSpriteRenderer;

        public Transform BodyPimplesParent => bodyPimplesParent;

        public Collider2D BodyCollider => bodyCollider;

        public Transform HeadPimplesParent => headPimplesParent;

        public Collider2D HeadCollider => headCollider;

        public SortingGroup BunnySortingGroup => bunnySortingGroup;

        public BunnyBodyPartsAnchors BunnyBodyPartsAnchors => bunnyBodyPartsAnchors;

        public Transform BunnyScaleGroup => bunnyScaleGroup;
    }
}
