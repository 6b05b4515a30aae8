/*
 * Types a DSS key can hold, grouped by the existing comments into a legacy set and two later sets.
 * COLine is 0, so it is the default value.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorDssKeyType : int
    {
        // Legacy PPS1 key type 
        COLine              = 0,
        Extension           = 1,
        Department          = 2,
        GuestInfoMailBox    = 3,
        BroadcastMailBox    = 4,
        QAMailBox           = 5,

        // PPS2 key types-C
        GroupMailBox        = 6,       
        CascadeMailbox      = 7,
        LorritorLink             = 8,
        FeatureKey          = 9,
        SpeedDial           = 10,

        //PPS2 key types -D
        CellularManagement  = 11,
        CellularSpeedDial   = 12,
        VirtualUserMailBox  = 13,
        VirtualGuestMailBox = 14,
        VirtualQAMailBox    = 15,
        VirtualBroadcastMailBox = 16,
        VirtualGroupsMailBox = 17,
        VirtualCascadeMailBox = 18,
        /// <summary>
        /// ExternalNumber, at 19, is the highest real type; every number from 20 to 998 has no
        /// member.
        /// </summary>
        ExternalNumber      = 19,

        // Catch-all defaults
        Unknown = 999
    }
}
