/*
 * Station programming page kinds are numbered 1 to 7, with Unknown at 99999 and no member for 0.
 * The file also declares the handler type that takes StationProgrammingEventArgs.
 */
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum PribeLorNotificationType : int
    {
        ManageGreeting = 1,
        PhoneDSS = 2,
        GeneralStation = 3,
        StationAudibles = 4,
        PasswordSecurity = 5,
        MessageNotification = 6,
        PresenceManagement = 7,
        Unknown = 99999
    }

    public delegate void StationProgrammingEventHandler(StationProgrammingEventArgs stationProgrammingEventEventArg);
}
