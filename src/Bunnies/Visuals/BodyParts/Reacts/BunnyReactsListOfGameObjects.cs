/*
 * Concrete GameObject version of BunnyReactsList, so it can be used as a serialized field.
 */
using Tools;
using UnityEngine;

namespace Bunnies.Visuals.BodyParts.Reacts
{
    [System.Serializable]
    public class BunnyReactsListOfGameObjects : BunnyReactsList<GameObject>
    {
    }
}
