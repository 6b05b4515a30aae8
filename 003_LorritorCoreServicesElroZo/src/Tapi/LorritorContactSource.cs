/*
 * Where a contact came from; ManualEntry is 0, so it is the default.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorContactSource : int
    {
        ManualEntry = 0,
        OutlookSync = 1,
        YahooSync   = 2,
        GoogleSync  = 3
    }
}
