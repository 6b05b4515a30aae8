/*
 * Audible patterns are numbered 1 to 6, and 0 has no member.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorStationAudibleType : int
    {
        Normal = 1,
        Slow = 2,
        HighTone = 3,
        LowTone = 4,
        FastLow = 5,
        FastHigh = 6
    }
}
