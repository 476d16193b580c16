/*
 * Lists twelve teaser modes, declared from Background through Clean, with Background as the zero
 * value.
 */
namespace Misc.SteamTeaserScripts
{
    public enum Teaser2Mode
    {
        Background,
        DialogueBox,
        CharacterHeadshots,
        Steak,
        Finale,
        HoverBox,
        Normal,
        Mutate,
        NearOverflow,
        Syringe,
        Shaking,
        Clean
    }
}
