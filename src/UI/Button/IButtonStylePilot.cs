/*
 * Declares one check that reports whether a button can be hovered.
 */
namespace UI.Button
{
    public interface IButtonStylePilot
    {
        public bool CanBeHovered();
    }
}
