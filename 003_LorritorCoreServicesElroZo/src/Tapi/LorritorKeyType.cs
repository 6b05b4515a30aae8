/*
 * Key kinds are feature, command or dial pad, and FeatureKey is 0.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorKeyType : int
    {
        FeatureKey = 0,
        CommandKey = 1,
        DialPadKey = 2
    }
}
