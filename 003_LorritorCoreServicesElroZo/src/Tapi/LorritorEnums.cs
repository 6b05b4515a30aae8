/*
 * Gathers the small value enums the telephony layer shares. They cover call forwarding, conference
 * roles, voice-mail playback and CP events, and consoles. They also cover day/night modes,
 * departments, instant-messaging state, and notification and greeting options. The rest cover
 * recording, system and VIP types, video viewer events, find-me modes and hook state. Each one is
 * backed by int, and where a member is 0 it is the default. Several of them reserve a large
 * number, such as 999 or 99999, for an unknown or none value.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    #region Enums
    public enum CallFwdNAStatus : int
    {
        None            = 0,
        NoAnswer        = 1,
        NoAnswerNumber  = 2,
        NoAnswerClear   = 3
    }

    public enum CallFwdType : int
    {
        None        = 0,
        Extension   = 1,
        Mailbox     = 2,
        External    = 3
    }

    public enum ConferenceMemberType : int
    {
        Host                = 0,
        UnconnectedMember   = 1,
        JoinMember          = 2,
        ConnectedMember     = 3,
        Status              = 4
    }

    /// <summary>
    /// These are numbered 0 to 6. LorritorCPState below uses a separate scale, so Deleted is 2 here
    /// but 4 there.
    /// </summary>
    public enum CpEventType : int
    {
        Unknown     = 0,
        Purged      = 1,
        Deleted     = 2,
        Saved       = 3,
        SavedAsNew  = 4,
        PlayedStart = 5,
        PlayedEnd   = 6
    }

    /// <summary>
    /// Values 1 to 11 run without gaps, then jump to 64 and 65 for the CO-call pair.
    /// </summary>
    public enum LorritorCPState : int
    {
        Unknown         = 0,
        BeginPlay       = 1,
        EndPlay         = 2,
        Saved           = 3,
        Deleted         = 4,
        Paused          = 5,
        Replying        = 6,
        EndReplying     = 7,
        Undeleted       = 8,
        Calling         = 9,
        EndCalling      = 10,
        Purged          = 11,
        DialingCoCall   = 64,
        EndCoCall       = 65
    }

    public enum LorritorConsoleType : int
    {
        PhoneConsole    = 0,
        DssConsole1     = 1,
        DssConsole2     = 2,
        Unknown         = 999
    }

    /// <summary>
    /// Day and Night each have a second variant, Day2 (4) and Night2 (5); Unknown is 0, so it is
    /// the default.
    /// </summary>
    public enum LorritorDayNightMode : int
    {
        Unknown     = 0,
        Auto        = 1,
        Day         = 2,
        Night       = 3,
        Day2        = 4,
        Night2      = 5,
        Holiday     = 6
    }

    /// <summary>
    /// Operator is 0, so an unset department type reads as Operator, not Unknown (999).
    /// </summary>
    public enum LorritorDepartmentType : int
    {
        Operator    = 0,
        InOrder     = 1,
        All         = 2,
        UCD         = 3,
        ACD         = 4,
        Pickup      = 5,
        Unknown     = 999
    }

    /// <summary>
    /// Available is 0 and Unknown is 999, so an unset state reads as Available.
    /// </summary>
    public enum LorritorInstantMessagingContactState : int
    {
        Available   = 0,
        Busy        = 1,
        Quiet       = 2,
        Idle        = 3,
        NotListed   = 4,
        Unknown     = 999
    }

    public enum LorritorInstantMessagingEventType : int
    {
        Unknown     = 0,
        Query       = 1,
        Invite      = 2,
        Reply       = 3,
        Photo       = 4,
        QueryPhoto  = 5,
        Info        = 6,
        Message     = 7
    }

    public enum LorritorMessageDelieveryOption : int
    {
        CallOnly        = 0,
        PageOnly        = 1,
        CallThenPage    = 2,
        CallAndPage     = 3,
        None            = 4
    }

    public enum LorritorNotificationMode : int
    {
        Local   = 0,
        Remote  = 1
    }

    /// <summary>
    /// CallForward is 999, far from the 0 to 2 run of the other members.
    /// </summary>
    public enum LorritorNotificationType : int
    {
        None        = 0,
        Phone       = 1,
        Pager       = 2,
        CallForward = 999
    }

    /// <summary>
    /// Levels start at 1, so default(LorritorPasswordSecurityLevel), which is 0, names no level.
    /// </summary>
    public enum LorritorPasswordSecurityLevel : int
    {
        NoPassword              = 1,
        RemoteAccessPassword    = 2,
        AllAccessPassword       = 3
    }

    /// <summary>
    /// This enum also starts at 1, so 0 is not a named action.
    /// </summary>
    public enum LorritorPersonalGreetingAction : int
    {
        Play    = 1,
        Record  = 2,
        Delete  = 3
    }

    public enum LorritorPersonalGreetingReminderType : int
    {
        Disabled    = 0,
        DateTime    = 1,
        Hours       = 2
    }

    /// <summary>
    /// The deleted kinds come after the saved ones: VoiceMailDeleted is 3 and RecordingDeleted is
    /// 4, after Recording at 2.
    /// </summary>
    public enum LorritorRecordingType : int
    {
        VoiceMail           = 0,
        VoiceMailSaved      = 1,
        Recording           = 2,
        VoiceMailDeleted    = 3,
        RecordingDeleted    = 4
    }

    /// <summary>
    /// System models are numbered 0 to 7, and Unknown is 999.
    /// </summary>
    public enum LorritorSystemType : int
    {
        Lorritor50           = 0,
        Lorritor50L          = 1,
        Lorritor100          = 2,
        Lorritor200          = 3,
        Lorritor600          = 4,
        Lorritor1000         = 5,
        LorritorIPDemo       = 6,
        LorritorIP900Server  = 7,
        Unknown         = 999
    }

    public enum LorritorVideoAdapterType : int
    {
        Local   = 0,
        Remote  = 1
    }

    /// <summary>
    /// Unknown is 0, and the Fob events fill 6 to 10, between the call events.
    /// </summary>
    public enum LorritorVideoViewerEvent : int
    {
        Unknown             = 0,
        CallButtonPress     = 1,
        CallDisconnect      = 2,
        NoLongerRinging     = 3,
        CallConnect         = 4,
        VideoCallDisconnect = 5,
        FobAccessDenied     = 6,
        FobInvalidCard      = 7,
        FobLicenseExceeded  = 8,
        FobNewCardRead      = 9,
        FobValidCard        = 10,
        CallWaiting         = 11,
        FlashHold           = 12,
        DSSKeyPress         = 13
    }

    public enum LorritorVideoViewerMode : int
    {
        BasicMode       = 0,
        AdvancedMode    = 1
    }

    public enum FindMeFollowMeType : int
    {
        None        = 0,
        Rank        = 1,
        Schedule    = 2,
        CurrentSchedule = 3
    }

    /// <summary>
    /// OnHook is 1, not 0, so an unset value reads as OffHookSpeaker.
    /// </summary>
    public enum OffHookMode : int
    {
        OffHookSpeaker  = 0,
        OnHook          = 1,
        OffHookHandSet  = 2,
        OffHookHeadSet  = 3
    }

    /// <summary>
    /// None is 99999, well apart from the 0 to 8 run.
    /// </summary>
    public enum VipTypes : int
    {
        OperatorConsole = 0,
        Standard        = 1,
        Pro             = 2,
        ACD_Supervisor  = 3,
        ACD_Agent       = 4,
        SoftPhone       = 5,
        // System types the core service (BrivaZo) checks; SystemConfig sets none of them.
        VipUC           = 6,
        Version3        = 7,
        VcsFollower     = 8,
        None            = 99999
    }
    #endregion Enums
}
