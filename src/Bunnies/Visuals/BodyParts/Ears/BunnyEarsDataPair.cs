/*
 * Pairs left and right ear data and returns an ear sprite by BunnyBodyPart. Any part other than
 * the two ears returns null.
 */
using Tools;
using UnityEngine;

namespace Bunnies.Visuals.BodyParts.Ears
{
    [System.Serializable]
    public class BunnyEarsDataPair : Pair<BunnyEarData>
    {
        public Sprite this[BunnyBodyPart bunnyBodyPart] => GetSprite(bunnyBodyPart);
        
        private Sprite GetSprite(BunnyBodyPart bunnyBodyPart)
        {
            switch (bunnyBodyPart)
            {
                case BunnyBodyPart.RightEar: return Right.Sprite;
                case BunnyBodyPart.LeftEar: return Left.Sprite;
            }

            return null;
        }
    }
}
