/*
 * Five emotion values, with None first, so it is the default value.
 */
namespace Bunnies.Visuals.BodyParts.Reacts
{
    public enum Emotion
    {
        None,
        Happy,
        Angry,
        Scared,
        Sad
    }
}
