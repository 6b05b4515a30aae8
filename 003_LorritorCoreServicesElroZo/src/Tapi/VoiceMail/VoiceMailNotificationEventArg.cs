/*
 * Carries a voicemail list to notification subscribers; InitializeMessage ignores the message and
 * always returns true, so the list is set only through the property.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.VoiceMail
{
    [Serializable]
    public class VoiceMailNotificationEventArg : LorritorEventArgs
    {
        private LorritorVoiceMailList voiceMailList = null;

        public LorritorVoiceMailList VoiceMailList
        {
            get { return voiceMailList; }
            set { voiceMailList = value; }
        }
        public override bool InitializeMessage(VspMessage vspMessage)
        {
            return true;
        }
    }
}
