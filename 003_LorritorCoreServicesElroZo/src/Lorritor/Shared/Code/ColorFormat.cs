/*
 * Picks the named or ARGB color form; NamedColor is 0, so it is the default.
 */
namespace Lorritor.Shared.Code
{
    public enum ColorFormat : int
    {
        NamedColor,
        ARGBColor
    }
}
