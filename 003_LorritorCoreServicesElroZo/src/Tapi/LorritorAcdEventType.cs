namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// Start and end events come in pairs, each end being the start value plus 6 (4 to 10 through 9
    /// to 15). The pairs added later, 17/18 and 19/20, are adjacent instead.
    /// </summary>
    public enum LorritorAcdEventType : int
    {
        Unknown                         = 0,

        // Recovery event types
        AcdRecoveredEvent               = 1,

        // Attempted event types
        AcdReroutedEvent                = 2,
        AcdAbandonedEvent               = 3,

        // Call start event types
        AcdQueuedStartEvent             = 4,        
        AcdAnsweredStartEvent           = 5,
        AcdPbxAnsweredStartEvent        = 6,
        AcdPbxOutgoingStartEvent        = 7,

        // Agent event types
        AcdAgentLogonStartEvent         = 8,
        AcdAgentWrapStartEvent          = 9,

        // Call end event types
        AcdQueuedEndEvent               = 10,
        AcdAnsweredEndEvent             = 11,
        AcdPbxAnsweredEndEvent          = 12,
        AcdPbxOutgoingEndEvent          = 13,

        // Agent event types
        AcdAgentLogonEndEvent           = 14,
        AcdAgentWrapEndEvent            = 15,

        /// <summary>
        /// A standalone event that has no start/end pair.
        /// </summary>
        AcdPbxOutboundCalledNumber      = 16,

        AcdServiceObserveStartEvent     = 17,
        AcdServiceObserveEndEvent       = 18,

        AcdExclusiveHoldStartEvent      = 19,
        AcdExclusiveHoldEndEvent        = 20,

        // Checked by the core service (BrivaZo); GetEventTypeFromString returns none of them.
        NightVersionChanged             = 21,
        BUSY_OVERFLOW_EVENT             = 22,
        NOANSWER_OVERFLOW_EVENT         = 23,
        HOLD_TIMER_OVERFLOW_EVENT       = 24
    }
}
