/*
 * Message codes that SendPassthroughMessage and SendJuniperPassthroughMessage take, each together
 * with a string array of parameters. The codes are grouped in numbered bands with gaps between
 * them, and several requests sit next to their replies. No member is 0, so an unset value matches
 * no code.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum PassthroughMessageType : int
    {
        /// <summary>
        /// VspStartRequest and VspStartResponse are 101 and 102, while 104, 105, 109 and 110 have
        /// no member.
        /// </summary>
        ConfigUser          = 100,
        VspStartRequest     = 101,
        VspStartResponse    = 102,
        VspShutdown         = 103,
        /// <summary>
        /// SendUserProgrammingRequest, at 107, sits between the request at 106 and the response at
        /// 108.
        /// </summary>
        UserProgrammingRequest = 106,
        SendUserProgrammingRequest = 107,
        UserProgrammingResponse = 108,
        ClientError         = 111,
        UserProgramSuccess  = 112,

        CoLineGroupRequest  = 115,
        CoLineGroupResponse = 116,
        PlayTone            = 117,
        BlueToothPairing    = 118,
        Privacy             = 121,
        NotifLocal          = 200,
        Dial                = 201,
        CallerId            = 203,
        Release             = 204,

        /// <summary>
        /// Request and response pairs take adjacent numbers: GetState is 205/206, DateTime is
        /// 215/216 and CoRange is 217/218.
        /// </summary>
        GetStateRequest     = 205,
        GetStateResponse    = 206,
        CurrentMode         = 211,
        RedialNum           = 212,
        WrapStatus          = 213,
        CallForward         = 214,
        DateTimeRequest     = 215,
        DateTimeResponse    = 216,
        RequestCoRange      = 217,
        RespCoRange         = 218,
        LcdDisplay          = 219,
        KeyPress            = 220,

        ConfAdd             = 223,
        ConfRemove          = 224,
        ConfKill            = 225,
        PageZone            = 227,
        ConfStatusReq       = 228,
        ConfStatus          = 229,
        /// <summary>
        /// HoldingCallsRsp, at 231, directly follows HoldingCalls at 230.
        /// </summary>
        HoldingCalls        = 230,
        HoldingCallsRsp     = 231,
        SendKey             = 233,
        Transfer            = 234,
        PersonalGreetingRecord=235,
        VolumeChange        = 236,
        RingingExtensions   = 237,

        DialString          = 240,

        AreaCodeList        = 244,

        PageZonesAllowed      = 246,
        HoldRecall          = 247,

        LocalSiteNumber       = 249,

        ReqRefresh            = 250,

        NotifRefresh        = 270,

        NotifCall           = 280,
        PlaceCoCall         = 285,
        NotifMissedCall     = 290,
        
        VMControl           = 300,

        CpState             = 400,

        /// <summary>
        /// The operator call controls fill 551 to 558, right after CallState at 550.
        /// </summary>
        CallState           = 550,
        OperatorTransfer    = 551,
        OperatorPutInQueue  = 552,
        OperatorAnswerCallID= 553,
        OperatorHoldExclHold= 554,
        OperatorRetrieveHold = 555,
        OperatorRemoveQueue  = 556,
        OperatorInBlindTransferQueue = 557,
        OperatorHoldBlindTransfer= 558,



        /// <summary>
        /// CpEvent is 600, a separate code from CpState at 400.
        /// </summary>
        CpEvent             = 600,

        AuthorizedVideoAdapterRequest = 650,
        AuthorizedVideoAdapterResponse = 651,
        AuthorizedVideoAdapters = 652,

        SessionClosed       = 800,

        FeatureBits         = 1000,

        /// <summary>
        /// Requests and notices of the core service (BrivaZo) that no code above corresponds to;
        /// the numbers are unused ones.
        /// </summary>
        FGETADDRESS_SYNC    = 1001,
        FGETFMFM            = 1002,
        FGETSCHED           = 1003,
        FGETIPTCONFIG       = 1004,
        DeviceInformationRequest = 1005,
        MpxNotificationRequest = 1006,
        MpxRegisterProvider = 1007,

        /// <summary>
        /// The WAV transfer codes step unevenly: header is 1521, block 1523, complete 1525 and
        /// cancel 1526.
        /// </summary>
        GetWavHdr           = 1521,
        GetWavBlock         = 1523,
        WavXferComplete     = 1525,
        WavXferCancel       = 1526,

        WavXferError        = 1561 //1561 - Corrupted WAV data 
    }
}
