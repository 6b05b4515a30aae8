/*
 * Per-contact import or sync status, numbered 0 to 5 without gaps; None is 0, so it is the
 * default.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorImportSyncContactStatus : int
    {
        None                    = 0,
        New                     = 1,
        NoChanges               = 2,
        UpdateNeeded            = 3,
        Delete                  = 4,
        Conflict                = 5
    }    
}
