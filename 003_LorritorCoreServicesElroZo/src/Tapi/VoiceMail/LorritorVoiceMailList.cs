/*
 * Holds the mailbox's voicemail rows in one dictionary. The getter returns that same instance, so
 * callers add entries in place.
 */
using System;
using System.Collections.Generic;

namespace Lorritor.CoreServices.ElroZo.Tapi.VoiceMail
{
    /// <summary>
    /// The mailbox's messages, keyed by message id (VM_MSG_ID).
    /// </summary>
    [Serializable]
    public class LorritorVoiceMailList
    {
        /// <summary>
        /// Assigning to an existing key replaces that row.
        /// </summary>
        private Dictionary<string, LorritorVoiceMailRow> voiceMailListDataDictionary = new Dictionary<string, LorritorVoiceMailRow>();

        public Dictionary<string, LorritorVoiceMailRow> VoiceMailListDataDictionary
        {
            get { return this.voiceMailListDataDictionary; }
        }
    }
}
