/*
 * Carries the progress and outcome of a voice mail download in plain settable fields: block
 * counters, a file location, and cancel and error flags with a message, defaulting to zero, empty
 * or false.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.VoiceMail
{
    [System.Serializable]
    public class VoiceMailDownloadEventArg : LorritorEventArgs
    {
        private int currentBlock = 0;
        private int totalBlocks = 0;
        private string fileLocation = "";
        private bool cancelled = false;
        private bool error = false;
        private string errorMessage = "";

        public VoiceMailDownloadEventArg() : base() { }

        /// <summary>
        /// Returns true without reading the message, so no field is filled from it; values come
        /// only from the property setters.
        /// </summary>
        public override bool InitializeMessage(VspMessage vspMessage)
        {
            return true;
        }

        /// <summary>
        /// Neither setter checks this against TotalBlocks, so any int pair is accepted.
        /// </summary>
        public int CurrentBlock
        {
            get { return currentBlock; }
            set { currentBlock = value; }
        }

        public int TotalBlocks
        {
            get { return totalBlocks; }
            set { totalBlocks = value; }
        }

        public string FileLocation
        {
            get { return fileLocation; }
            set { fileLocation = value; }
        }

        public bool Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }

        public bool Error
        {
            get { return error; }
            set { error = value; }
        }

        /// <summary>
        /// Stored apart from Error; setting one leaves the other unchanged.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
    }
}
