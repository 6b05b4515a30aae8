using System;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    #region Enums
    /// <summary>
    /// Top-level VSP message codes. The values are wire values, so they must not be renumbered.
    /// </summary>
    public enum VspMsgType : int
    {
        Unknown = 0,
        Passthrough = 1,

        DynamicListRequest = 32, // aka KvpCommand
        /// <summary>
        /// An alias that has the same value as DynamicListRequest, so the two cannot be told apart.
        /// </summary>
        KvpCommand = DynamicListRequest,
        DynamicListResponse = 33,
        WaveHdr = 34,
        WaveBlock = 36,
        /// <summary>
        /// Declared out of numeric order. Only the number matters on the wire.
        /// </summary>
        VspViewerEvents = 73,

        AcdEvent = 69,
        AcdFunction = 71,
        AcdDatabaseOwner = 72,
        HeartBeat = 80,

        OperatorData = 85,

        EndpointRegister = 86,
        PortUpdate = 96,

        MpxVmcService = 112
    }

    public enum DynamicListDataType : int
    {
        String = 0,
        Long = 1,
        ShortBoolean = 2,
        LongBoolean = 3,
        IPAddress = 4,
        TelephoneNumber = 5,
        StringArray = 6
    }

    public enum DynamicListFormat : int
    {
        Standard=0,
        Enhanced = 1
    }

    /// <summary>
    /// These values index list requests. Unknown is kept far away from the real range.
    /// </summary>
    public enum DynamicListType : int
    {
        ExtensionList = 0,
        DepartmentList = 1,
        GuestInfoMBList = 2,
        QAMailboxList = 3,
        SpeedDialList = 4,
        COLineList = 5,
        RemoteCabinetList = 6,
        TenantList = 7,
        TextMessagingIPList = 8,
        AgentsList = 9,
        AgentsLoggedInList = 10,
        ACDManagersList = 11,
        ACDStatsList = 12,
        ServiceObserveList = 13,
        AbbreviatedDialingList = 14,
        CellularMgmtList = 15,
        VideoAdapterList = 16,
        AscCardInfoList = 17,
        GroupMailBoxList = 18,
        CascadeMemberList = 19,

        /// <summary>
        /// Lists the core service (BrivaZo) requests at start-up; no list above holds them.
        /// </summary>
        CALL_LOG = 20,
        CONFERENCE = 21,

        /// <summary>
        /// The voice-mail notification destinations (EXTENSION, NAME); PribeLor's entry/exit
        /// settings refresh it.
        /// </summary>
        Notifications = 22,

        /// <summary>
        /// Used when the list type is not known and must be queried.
        /// </summary>
        Unknown = 99999 // unknown type of the list - user needs to query
 
    }

    /// <summary>
    /// Only the listed values are defined. Any other number arrives as an undefined enum value.
    /// </summary>
    public enum MpxServiceType : int
    {
        Unknown = 0,
        /// <summary>
        /// The core service (BrivaZo) registers with the multiplexer through this service.
        /// </summary>
        MpxService_JSD = 1,
        VMC = 3,
        VSP = 4,
        WAV = 5
    }

    /// <summary>
    /// The values are wire states, not flags. OffPremiseDND is its own state and not OffPremises
    /// combined with DND.
    /// </summary>
    public enum PortStatus : int
    {
        OnHook = 0, //Port idle and on-hook
        OffPremises = 1,
        OffHook = 2, //Port active (off-hook)
        AcdWrap = 3, // Acd Wrap
        DND = 4,// Do Not Disturb
        OffPremiseDND = 5// Do Not Disturb while Off Premises
    }    
    #endregion Enums
}
