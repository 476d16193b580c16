/*
 * A ScriptableObject asset, made from the BunnyVisuals create menu, that bundles a left and right
 * ear data pair with an isLop flag.
 */
using UnityEngine;

namespace Bunnies.Visuals.BodyParts.Ears
{
    [CreateAssetMenu(fileName = "NewBunnyEarsPack", menuName = "BunnyVisuals/BunnyEarsPack")]
    public class BunnyEarsPack : ScriptableObject
    {
        [SerializeField] private BunnyEarsDataPair bunnyEarsDataPair;
        [SerializeField] private bool isLop;

        public BunnyEarsDataPair BunnyEarsDataPair => bunnyEarsDataPair;
        public bool IsLop => isLop;
    }
}
