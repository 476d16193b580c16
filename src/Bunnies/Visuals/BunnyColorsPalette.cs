/*
 * Asset holding a list of colors, created from the BunnyVisuals menu and exposed by reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bunnies.Visuals
{
    [CreateAssetMenu(fileName = "NewBunnyColorsPalette", menuName = "BunnyVisuals/BunnyColorsPalette")]
    public class BunnyColorsPalette : ScriptableObject
    {
        [SerializeField] private List<Color> colors;

        public List<Color> Colors => colors;
    }
}
