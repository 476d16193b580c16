/*
 * A ScriptableObject asset, made from the BunnyVisuals create menu, holding one face sprite each
 * for idle, happy, angry, eat and sad. The sprites are set in the Inspector and exposed read-only;
 * there is no scared face.
 */
using UnityEngine;

namespace Bunnies.Visuals.BodyParts.Reacts
{
    [CreateAssetMenu(fileName = "NewBunnyFacesPack", menuName = "BunnyVisuals/BunnyFacesPack")]
    public class BunnyFacesPack : ScriptableObject
    {
        [SerializeField] private Sprite idleFace;
        [SerializeField] private Sprite happyFace;
        [SerializeField] private Sprite angryFace;
        [SerializeField] private Sprite eatFace;
        [SerializeField] private Sprite sadFace;

        public Sprite IdleFace => idleFace;
        public Sprite HappyFace => happyFace;
        public Sprite AngryFace => angryFace;
        public Sprite EatFace => eatFace;
        public Sprite SadFace => sadFace;
    }
}
