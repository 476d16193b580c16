/*
 * Two dialogue characters, and the first member is the default value.
 */
namespace Dialogues.Characters
{
    public enum Character
    {
        Paquerette,
        Opheline,
    }
}
