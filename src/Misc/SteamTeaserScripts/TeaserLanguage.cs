/*
 * Two teaser languages, with French declared first, so it is the default value.
 */
namespace Misc.SteamTeaserScripts
{
    public enum TeaserLanguage
    {
        French,
        English
    }
}
