/*
 * Eight resolution size steps, declared in order from XS up to XXL.
 */
namespace Settings.Backend
{
    public enum Resolution
    {
        XS, S, SM, M, ML, L, XL, XXL
    }
}
