/*
 * Three fonts: Menu, Paquerette and Opheline, with Menu as the default.
 */
namespace UI.Fonts
{
    public enum Font
    {
        Menu, Paquerette, Opheline
    }
}
