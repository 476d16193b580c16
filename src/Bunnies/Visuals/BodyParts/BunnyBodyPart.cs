/*
 * Names eight bunny body parts, with separate left and right ears and front legs.
 */
namespace Bunnies.Visuals.BodyParts
{
    public enum BunnyBodyPart
    {
        LeftEar, RightEar,
        Head,
        Body,
        LeftFrontLeg, RightFrontLeg, BackLeg,
        Tail
    }
}
