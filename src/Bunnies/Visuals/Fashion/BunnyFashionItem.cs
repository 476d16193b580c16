/*
 * Fashion item asset created from the editor's asset menu. It carries the sprite, the slot it
 * fills and its anchor placement, all read-only at run time.
 */
using UnityEngine;

namespace Bunnies.Visuals.Fashion
{
    [CreateAssetMenu(fileName = "NewBunnyFashionItem", menuName = "BunnyFashionItem")]
    public class BunnyFashionItem : ScriptableObject
    {
        [SerializeField]
        private Sprite sprite;

        [SerializeField]
        private BunnyFashionItemType fashionItemType;

        [SerializeField]
        private BunnyFashionItemData fashionItemData;

        public Sprite Sprite => sprite;

        public BunnyFashionItemType FashionItemType => fashionItemType;

        public BunnyFashionItemData Data => fashionItemData;
    }
}
