/*
 * Archive change states taken by AddArchiveContacts. None is 0, and values 1 to 8 each name an
 * action together with a local, remote or import origin.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorContactArchiveState : int
    {
        None            = 0,
        NewLocal        = 1,
        NewRemote       = 2,
        EditedLocal     = 3,
        EditedRemote    = 4,
        DeleteLocal     = 5,
        DeleteRemote    = 6,
        NewImport       = 7,
        EditedImport    = 8
    }
}
