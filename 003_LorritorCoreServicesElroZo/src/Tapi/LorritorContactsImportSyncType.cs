/*
 * Contact import and sync modes. Numbers 5 and 8 have no member, so casting either one gives an
 * unnamed value; LORRITORImport is 10.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorContactsImportSyncType : int
    {
        None                            = 0,
        OutlookCSV                      = 1,
        YahooCSV                        = 2,
        GoogleCSV                       = 3,
        OutlookImport                   = 4,
        GoogleImport                    = 6,
        OutlookSync                     = 7,
        GoogleSync                      = 9,
        LORRITORImport                       = 10
    }    
}
