/*
 * Inspector-assigned transforms and renderers for each fashion slot. BunnyFashionController
 * positions the transform and sets the renderer's sprite for the same slot.
 */
using System;
using UnityEngine;

namespace Bunnies.Visuals.Fashion
{
    [Serializable]
    public class BunnyFashionReferencesHolder
    {
        [SerializeField]
        private BunnyFashionItemTypesListOfTransforms fashionTransforms;

        [SerializeField]
        private BunnyFashionItemTypesListOfSpriteRenderers fashionSpriteRenderers;

        public BunnyFashionItemTypesListOfTransforms FashionTransforms => fashionTransforms;

        public BunnyFashionItemTypesListOfSpriteRenderers FashionSpriteRenderers => fashionSpriteRenderers;
    }
}
