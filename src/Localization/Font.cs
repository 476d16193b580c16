namespace Localization
{
    /// <summary>
    /// The name that the font files alias with `using Font = Localization.Font;`. Inside their
    /// namespace UI.Fonts the nearer UI.Fonts.Font is found first, so this name only has to exist
    /// and never stands for a font role itself.
    /// </summary>
    public enum Font
    {
    }
}
