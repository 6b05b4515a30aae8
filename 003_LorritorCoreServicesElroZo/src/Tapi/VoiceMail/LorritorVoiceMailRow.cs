/*
 * Builds a voicemail record from the named values of a received message and checks whether the
 * required values are present.
 */
using System;
using Lorritor.CoreServices.ElroZo.Logging;


namespace Lorritor.CoreServices.ElroZo.Tapi.VoiceMail
{
    [Serializable]
    public class LorritorVoiceMailRow
    {
        private string msgID = "";
        private string timeStamp = "";
        private string duration = "";
        private string ani = "";
        private string caller = "";
        private string ksuType = "";
        private string status = "";
 
  
        /// <summary>
        /// Reads seven values in turn; any exception, including one from a null message, is logged
        /// and swallowed, so values read before the failure are kept and the rest stay empty
        /// strings, which IsValid then reports.
        /// </summary>
        public LorritorVoiceMailRow(  VspMessage vspMessage )
        {
            try
            {
                msgID = vspMessage.GetMessageValue("VM_MSG_ID");
                timeStamp = vspMessage.GetMessageValue("TIMESTAMP");
                duration = vspMessage.GetMessageValue("DURATION");
                ani = vspMessage.GetMessageValue("ANI");
                caller = vspMessage.GetMessageValue("CALLER");
                ksuType = vspMessage.GetMessageValue("KSU_MTYPE");
                status = vspMessage.GetMessageValue("STATUS");
            }
            catch(Exception ex)
            {
                Log.OutputError("VoiceMailRow error - " + ex.Message + " - " + ex.StackTrace);
            }
        }

            /// <summary>
            /// True only when message id, timestamp, duration, ANI, caller and message type are all
            /// non-empty; status is not checked, so a row whose read failed only at STATUS still
            /// counts as valid.
            /// </summary>
            public bool IsValid()
            {
                bool result = true;

                if ( string.IsNullOrEmpty(this.msgID)  ||
                    string.IsNullOrEmpty(this.timeStamp) ||
                    string.IsNullOrEmpty(this.duration) ||
                    string.IsNullOrEmpty(this.ani) ||
                    string.IsNullOrEmpty(this.caller) ||
                    string.IsNullOrEmpty(this.ksuType) )
                    result = false;

                return result;
            }

        public string MsgID
        {
            get { return msgID; }
            set { msgID = value; }
        }

        public string TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        public string Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public string Ani
        {
            get { return ani; }
            set { ani = value; }
        }

        public string Caller
        {
            get { return caller; }
            set { caller = value; }
        }

        public string KsuType
        {
            get { return ksuType; }
            set { ksuType = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        
    }
}
