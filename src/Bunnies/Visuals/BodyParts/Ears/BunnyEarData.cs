/*
 * Describes one ear, set in the Inspector and exposed read-only: its sprite plus three
 * BunnyEarConfiguration poses named idle, head accessory and angry, each holding its own anchor
 * position, rotation and behind-head flag.
 */
using UnityEngine;

namespace Bunnies.Visuals.BodyParts.Ears
{
    [System.Serializable]
    public class BunnyEarData
    {
        [SerializeField] private Sprite sprite;

        [SerializeField] private BunnyEarConfiguration idleConfiguration;

        [SerializeField] private BunnyEarConfiguration headAccessoryConfiguration;
        
        [SerializeField] private BunnyEarConfiguration angryConfiguration;

        public Sprite Sprite => sprite;
        public BunnyEarConfiguration IdleConfiguration => idleConfiguration;
        public BunnyEarConfiguration HeadAccessoryConfiguration => headAccessoryConfiguration;
        public BunnyEarConfiguration AngryConfiguration => angryConfiguration;
    }
}
