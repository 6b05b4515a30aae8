using System;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.VoiceMail;

namespace Lorritor.CoreServices.BrivaZo
{
    /// <summary>
    /// Sorts the traffic of the add-in port (and of the MPX voicemail service): call log records,
    /// CP events, the voicemail list and voicemail state notices, by MSG_TYP.
    /// </summary>
    /// <remarks>
    /// The voicemail list is asked for with a VMControl message, CMD "List". The switch answers with
    /// one VMControl message, CMD "List", per voicemail (the fields LorritorVoiceMailRow reads) and
    /// COUNT, the number of voicemails in the mailbox; an empty mailbox answers once with COUNT 0.
    /// </remarks>
    public class CallManager
    {
        private LorritorVoiceMailList voiceMailList = new LorritorVoiceMailList();
        private bool busy = false;
        private int voiceMailCount = 0;
        private int voiceMailReceived = 0;

        /// <summary>
        /// Empties the list and asks the switch for the mailbox's voicemails.
        /// </summary>
        public void RefreshVoiceMail()
        {
            busy = true;
            voiceMailList = new LorritorVoiceMailList();
            voiceMailCount = 0;
            voiceMailReceived = 0;

            VspMessage vspMessage = (VspMessage)CoreTelephony.VspMpxMessage.Clone();
            vspMessage.IncludeHeader = false;
            vspMessage.SetMessageValue("MSG_TYP", ((int)PassthroughMessageType.VMControl).ToString());
            vspMessage.AppendParameters(new string[] { "CMD", "List", "IP", "[LOCALIP]" }, true);
            CoreTelephony.QueueVMVspMessage(vspMessage);
            Log.OutputDebug("Request VoiceMail List");
        }

        /// <summary>
        /// True while a list asked for has not fully arrived.
        /// </summary>
        public bool IsBusy()
        {
            return busy;
        }

        /// <summary>
        /// A call-end record (LorritorMessageTypes).
        /// </summary>
        public bool ProcessCallLog(VspMessage vspMessage)
        {
            string msgTyp = vspMessage.GetMessageValue("MSG_TYP");
            return (msgTyp == ((int)LorritorMessageTypes.EndCalled).ToString() ||
                    msgTyp == ((int)LorritorMessageTypes.EndConnected).ToString());
        }

        public bool ProcessCpEvent(VspMessage vspMessage)
        {
            return vspMessage.CompareMsgTypes(PassthroughMessageType.CpEvent);
        }

        /// <summary>
        /// One answer to the voicemail list request; a valid voicemail is added to the list.
        /// </summary>
        public bool ProcessVoiceMail(VspMessage vspMessage)
        {
            bool processed = false;
            if (vspMessage.CompareMsgTypes(PassthroughMessageType.VMControl) && vspMessage.GetMessageValue("CMD") == "List")
            {
                processed = true;
                int count = 0;
                if (int.TryParse(vspMessage.GetMessageValue("COUNT"), out count))
                {
                    voiceMailCount = count;
                }

                LorritorVoiceMailRow row = new LorritorVoiceMailRow(vspMessage);
                if (row.IsValid())
                {
                    voiceMailList.VoiceMailListDataDictionary[row.MsgID] = row;
                    voiceMailReceived++;
                }
                else if (count > 0)
                {
                    // counts toward the total, so one bad entry does not hold the list back
                    voiceMailReceived++;
                    Log.OutputWarning("Invalid VoiceMail - " + vspMessage.ToString());
                }

                if (IsVoiceMailComplete())
                {
                    busy = false;
                }
            }
            return processed;
        }

        /// <summary>
        /// A voicemail state notice from the MPX voicemail service, passed on to the clients.
        /// </summary>
        public bool ProcessMpxVoiceMail(VspMessage vspMessage)
        {
            return vspMessage.CompareMsgTypes(PassthroughMessageType.CpState) ||
                   vspMessage.CompareMsgTypes(PassthroughMessageType.VMControl);
        }

        public bool IsVoiceMailComplete()
        {
            return voiceMailReceived >= voiceMailCount;
        }

        public LorritorVoiceMailList VoiceMailList
        {
            get { return voiceMailList; }
        }
    }
}
