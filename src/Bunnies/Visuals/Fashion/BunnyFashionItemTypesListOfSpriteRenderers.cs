/*
 * Two-slot fashion list with SpriteRenderer fixed as the element type.
 */
using System;
using UnityEngine;

namespace Bunnies.Visuals.Fashion
{
    [Serializable]
    public class BunnyFashionItemTypesListOfSpriteRenderers : BunnyFashionItemTypesList<SpriteRenderer>
    {
    }
}
