/*
 * Represents a call log entry made of string fields plus a LorritorCallLogType. The VspMessage
 * constructor fills the fields from named message values, gives the row a fresh GUID id and
 * derives the type from the MSG_TYP and KSU_CTYPE values. Any exception in that constructor is
 * logged, leaving a partly filled row.
 */
using System;
using System.Diagnostics;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.Shared.Code;
using System.Windows.Forms;

namespace Lorritor.CoreServices.ElroZo.Tapi.CallLog
{
    [Serializable]
    public class LorritorCallLogRow
    {
        #region private member variables

        private string id = "";
        private string timeStamp = "";
        private string duration = "";
        private string number = "";
        private string caller = "";
        private LorritorCallLogType callLogType = LorritorCallLogType.Unknown;

        #endregion

        public LorritorCallLogRow()
        {
        }

        /// <summary>
        /// Fields are assigned in order, so if a read throws, earlier fields are kept, later ones
        /// stay empty and the type stays Unknown.
        /// </summary>
        public LorritorCallLogRow(
            VspMessage vspMessage
            )
        {
            try
            {
                // The id comes from a new GUID rather than the message, so two rows built from the
                // same message get different ids.
                this.id = System.Guid.NewGuid().ToString();
                String messageType = vspMessage.GetMessageValue("MSG_TYP");
                this.timeStamp = vspMessage.GetMessageValue("TIMESTAMP");
                this.duration = vspMessage.GetMessageValue("DURATION");
                this.number = vspMessage.GetMessageValue("NUMBER");
                this.caller = vspMessage.GetMessageValue("CALLER");
                String callType = vspMessage.GetMessageValue("KSU_CTYPE");

                // MSG_TYP is compared with the enum's integer value written as a decimal string;
                // an EndCalled message becomes InboundMissed whatever KSU_CTYPE says.
                if (messageType== ((int)LorritorMessageTypes.EndCalled).ToString())
                {
                    callLogType = LorritorCallLogType.InboundMissed;
                }

                // These comparisons are exact and case-sensitive, so a KSU_CTYPE such as
                // "outbound" or any unlisted value leaves the type at Unknown.
                if (messageType== ((int)LorritorMessageTypes.EndConnected).ToString() && callType== "Outbound")
                {
                    this.callLogType = LorritorCallLogType.OutBoundConnect;
                }

                if (messageType== ((int)LorritorMessageTypes.EndConnected).ToString() && callType== "Inbound")
                {
                    this.callLogType = LorritorCallLogType.InboundConnect;
                }

                if (messageType== ((int)LorritorMessageTypes.EndConnected).ToString() && callType== "Transfer")
                {
                    this.callLogType = LorritorCallLogType.InboundTranser;
                }

                Trace.WriteLine("Call Log Message " + vspMessage);
                Trace.WriteLine("Call Log Type " + callType);
            }
            catch (Exception ex)
            {
                Log.OutputError("VoiceMailRow error - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        #region public Properties

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string TimeStamp
        {
            get { return this.timeStamp; }
            set { this.timeStamp = value; }
        }

        public string Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        public string Number
        {
            get { return this.number; }
            set { this.number = value; }
        }

        public string Caller
        {
            get { return this.caller; }
            set { this.caller = value; }
        }

        public LorritorCallLogType CallLogType
        {
            get { return callLogType; }
            set { callLogType = value; }
        }

        #endregion
    }
}
