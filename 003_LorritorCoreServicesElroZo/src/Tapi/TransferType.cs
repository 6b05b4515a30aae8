/*
 * Transfer target kinds, where None is 0 and External is 4.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum TransferType : int
    {
        None = 0,
        Extension = 1,
        Mailbox = 2,
        SpeedDial = 3,
        External = 4
    }
}
