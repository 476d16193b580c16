/*
 * Editor-created asset that pairs a poo's plain sprite with the outlined sprite shown on hover.
 */
using UnityEngine;

namespace Bunnies.Poo {
    [CreateAssetMenu(fileName = "NewPooSpritesDuo", menuName = "PooSpritesDuo")]
    public class PooSpritesDuo : ScriptableObject {
        [SerializeField] private Sprite baseSprite;
        [SerializeField] private Sprite outlinedSprite;

        public Sprite BaseSprite => this.baseSprite;
        public Sprite OutlinedSprite => this.outlinedSprite;
    }
}
