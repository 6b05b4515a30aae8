/*
 * Builds an ACD call or agent event argument from a server VspMessage by reading named keys into
 * private fields. InitializeMessage copies most values as raw text, turns the EVTTYP-style code
 * into an enum through GetEventTypeFromString, parses the duration, and reads a flag from
 * ISACDCALL. The properties are plain accessors over these fields and can also be set by callers.
 * GetEventTypeFromString is static, so other code can map a code string without an instance.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;

    /// <summary>
    /// The attribute makes every field part of the serialized form, so any field added here must
    /// itself be a serializable type.
    /// </summary>
    [Serializable]
    public class AcdEventArg : LorritorEventArgs {

        /// <summary>
        /// Stays Unknown until InitializeMessage runs, and also after it when the message carries
        /// an unrecognized code.
        /// </summary>
        private LorritorAcdEventType acdEventType = LorritorAcdEventType.Unknown;
        /// <summary>
        /// Kept as the raw message text; it is never parsed into a date here.
        /// </summary>
        private string eventTimestamp = "";
        private string callSequence = "";
        /// <summary>
        /// Holds 0 whenever the DURATION value is missing or not a valid Int32.
        /// </summary>
        private int duration = 0;
        /// <summary>
        /// Set to true only when ISACDCALL is exactly "1".
        /// </summary>
        private bool isAcdCall = false;
        private string agentExt = "";
        private string agentName = "";
        private string dept = "";
        private string deptName = "";
        private string coPort = "";
        private string coName = "";
        private string cidNum = "";
        private string cidName = "";

        #region PROPERTIES

        public LorritorAcdEventType AcdEventType {
            get { return acdEventType; }
            set { acdEventType = value; }
        }

        public string EventTimestamp {
            get { return eventTimestamp; }
            set { eventTimestamp = value; }
        }

        public string CallSequence {
            get { return callSequence; }
            set { callSequence = value; }
        }

        public int Duration {
            get { return duration; }
            set { duration = value; }
        }

        public bool IsAcdCall {
            get { return isAcdCall; }
            set { isAcdCall = value; }
        }

        public string AgentExt {
            get { return agentExt; }
            set { agentExt = value; }
        }

        public string AgentName {
            get { return agentName; }
            set { agentName = value; }
        }

        public string Dept {
            get { return dept; }
            set { dept = value; }
        }

        public string DeptName {
            get { return deptName; }
            set { deptName = value; }
        }

        public string CoPort {
            get { return coPort; }
            set { coPort = value; }
        }

        public string CoName {
            get { return coName; }
            set { coName = value; }
        }

        public string CidNum {
            get { return cidNum; }
            set { cidNum = value; }
        }

        public string CidName {
            get { return cidName; }
            set { cidName = value; }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Every field is overwritten from the message, so reusing an instance keeps nothing from
        /// an earlier message. There is no try/catch here, so an exception from GetMessageValue
        /// reaches the caller instead of producing a false result.
        /// </summary>
        public override bool InitializeMessage(VspMessage vspMessage) {
            // Get the acd event type.
            string tmpStr = vspMessage.GetMessageValue("EVENTTYP");
            // Matching is exact. For example, "5" gives AcdAnsweredStartEvent, while "05" or " 5"
            // give Unknown.
            acdEventType = GetEventTypeFromString(tmpStr);

            // Save the event timestamp.
            eventTimestamp = vspMessage.GetMessageValue("EVTDT");

            // Save the call sequence.
            callSequence = vspMessage.GetMessageValue("CALLSEQ");

            // Save the call duration.
            string tempString = vspMessage.GetMessageValue("DURATION");
            int tempInt = 0;
            // Reset before parsing so a failed parse leaves 0 rather than a value from a previous
            // message. For example, "120" gives 120, while "abc" or "2147483648", which overflows
            // Int32, both give 0.
            duration = 0;
            if (int.TryParse(tempString, out tempInt)) {
                duration = tempInt;
            }

            // Is ACD Call.
            string acdCallDesignator = vspMessage.GetMessageValue("ISACDCALL");
            // Exact comparison, so values such as "true", "01" or "Y" all count as not an ACD
            // call.
            if (acdCallDesignator == "1") {
                isAcdCall = true;
            }
            else {
                isAcdCall = false;
            }

            // Save the agent ext.
            agentExt = vspMessage.GetMessageValue("EXT");

            // Save the agent name.
            agentName = vspMessage.GetMessageValue("AGTNAME");

            // Save the dept.
            dept = vspMessage.GetMessageValue("DEPT");

            // Save the dept name.
            deptName = vspMessage.GetMessageValue("DPTNAME");

            // Save the co port.
            coPort = vspMessage.GetMessageValue("COPORT");

            // Save the co name.
            coName = vspMessage.GetMessageValue("CONAME");

            // Save the cid num.
            cidNum = vspMessage.GetMessageValue("CIDNUM");

            // Save the cid name.
            cidName = vspMessage.GetMessageValue("CIDNAME");

            // Always reports success, even when keys were empty or the event type was
            // unrecognized.
            return true;
        }

        /// <summary>
        /// Maps the decimal codes "1" through "20" each to one enum member. Any other input,
        /// including null or an empty string, returns Unknown.
        /// </summary>
        public static LorritorAcdEventType GetEventTypeFromString(string eventType) {
            LorritorAcdEventType acdEventType = LorritorAcdEventType.Unknown;

            if (eventType == "1") {
                acdEventType = LorritorAcdEventType.AcdRecoveredEvent;
            }
            else if (eventType == "2") {
                acdEventType = LorritorAcdEventType.AcdReroutedEvent;
            }
            else if (eventType == "3") {
                acdEventType = LorritorAcdEventType.AcdAbandonedEvent;
            }
            else if (eventType == "4") {
                acdEventType = LorritorAcdEventType.AcdQueuedStartEvent;
            }
            else if (eventType == "5") {
                acdEventType = LorritorAcdEventType.AcdAnsweredStartEvent;
            }
            else if (eventType == "6") {
                acdEventType = LorritorAcdEventType.AcdPbxAnsweredStartEvent;
            }
            else if (eventType == "7") {
                acdEventType = LorritorAcdEventType.AcdPbxOutgoingStartEvent;
            }
            else if (eventType == "8") {
                acdEventType = LorritorAcdEventType.AcdAgentLogonStartEvent;
            }
            else if (eventType == "9") {
                acdEventType = LorritorAcdEventType.AcdAgentWrapStartEvent;
            }
            else if (eventType == "10") {
                acdEventType = LorritorAcdEventType.AcdQueuedEndEvent;
            }
            else if (eventType == "11") {
                acdEventType = LorritorAcdEventType.AcdAnsweredEndEvent;
            }
            else if (eventType == "12") {
                acdEventType = LorritorAcdEventType.AcdPbxAnsweredEndEvent;
            }
            else if (eventType == "13") {
                acdEventType = LorritorAcdEventType.AcdPbxOutgoingEndEvent;
            }
            else if (eventType == "14") {
                acdEventType = LorritorAcdEventType.AcdAgentLogonEndEvent;
            }
            else if (eventType == "15") {
                acdEventType = LorritorAcdEventType.AcdAgentWrapEndEvent;
            }
            else if (eventType == "16") {
                acdEventType = LorritorAcdEventType.AcdPbxOutboundCalledNumber;
            }
            else if (eventType == "17") {
                acdEventType = LorritorAcdEventType.AcdServiceObserveStartEvent;
            }
            else if (eventType == "18") {
                acdEventType = LorritorAcdEventType.AcdServiceObserveEndEvent;
            }
            else if (eventType == "19") {
                acdEventType = LorritorAcdEventType.AcdExclusiveHoldStartEvent;
            }
            else if (eventType == "20") {
                acdEventType = LorritorAcdEventType.AcdExclusiveHoldEndEvent;
            }

            // Returns the Unknown default set at the top when no branch matched.
            return acdEventType;
        }

        #endregion

    } // End class AcdEventArg
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
