/*
 * Contact list kinds are numbered 0 to 6 without gaps. User is 0, so it is the default, and
 * Archive is last.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorContactsListType : int
    {
        User                            = 0,
        LocalSync                       = 1,
        Import                          = 2,
        OutlookSync                     = 3,
        YahooSync                       = 4,
        GoogleSync                      = 5,
        Archive                         = 6       
    }
}
