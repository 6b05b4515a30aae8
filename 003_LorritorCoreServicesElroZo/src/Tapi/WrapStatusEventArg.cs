namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;

    /// <summary>
    /// Carries an agent's wrap-up state parsed from a server message. Both values keep their
    /// previous contents when the message does not supply them.
    /// </summary>
    [Serializable]
    public class WrapStatusEventArg : LorritorEventArgs {

        private bool wrapMode = false;
        /// <summary>
        /// Indicates whether agent's wrap mode is TRUE or FALSE.
        /// </summary>
        public bool WrapMode {
            get { return wrapMode; }
            set { wrapMode = value; }
        }

        private int wrapTime = 0;
        /// <summary>
        /// Indicate how long agent will be wrapped.
        /// </summary>
        public int WrapTime {
            get { return wrapTime; }
            set { wrapTime = value; }
        }

        /// <summary>
        /// Indicate the agent has been wrapped for ever.
        /// </summary>
        public bool WrapForever {
            get { return (WrapTime == WRAP_FOREVER); }
        }

        #region CONSTANT

        /// <summary>
        /// A wrap time of exactly this value is reported as WrapForever rather than as a duration.
        /// </summary>
        public const int WRAP_FOREVER = 65535;

        #endregion

        #region METHODS

        public override bool InitializeMessage(VspMessage vspMessage) {
            string tmpStr = vspMessage.GetMessageValue("WRAP_ST").Trim().ToLower();
            // Only the text "enabled", in any case and with surrounding spaces, turns wrap mode
            // on. Any other value leaves the flag as it was and never clears it.
            if (tmpStr == "enabled") {
                wrapMode = true;
            }
            string tempString = vspMessage.GetMessageValue("WRAP_TI").Trim();
            int tempInt = 0;
            // A non-numeric or missing time leaves wrapTime unchanged.
            if (int.TryParse(tempString, out tempInt)) {
                wrapTime = tempInt;                
            }
            return true;
        }

        #endregion

    } // End class WrapStatusEventArg
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
