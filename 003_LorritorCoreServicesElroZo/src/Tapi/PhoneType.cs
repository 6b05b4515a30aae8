/*
 * Holds two number-kind enums. One classifies a Lorritor-side number target, and the other marks
 * home, work, mobile or business numbers. Both put their fallback at 999.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorPhoneNumberType : int
    {
        Extension   = 0,
        Department  = 1,
        GroupMailBox = 2,
        GuestInfoMailBox = 3,
        QAMailBox = 4,
        CascadeMailbox = 5,
        SpeedDial = 6,
        CoLine = 7,
        // Mailbox kinds a call-forward target can be (PribeLor's EntryExitSettingsView).
        AllInbox = 8,
        LocalMailboxLocation = 9,
        RemoteMailboxLocation = 10,
        Unknown = 999
    }

    /// <summary>
    /// LorritorExtension is 0, so an unset PhoneNumberType reads as an extension.
    /// </summary>
    public enum PhoneNumberType : int
    {
        LorritorExtension = 0,
        Home = 1,
        Work = 2,
        Mobile = 3,
        Business = 4,
        Other = 999
    }
}
