/*
 * Five teaser modes: feed, brush, clean, green screen and background.
 */
namespace Misc.SteamTeaserScripts
{
    public enum TeaserMode
    {
        Feed,
        Brush,
        Clean,
        GreenScreen,
        Background
    }
}
