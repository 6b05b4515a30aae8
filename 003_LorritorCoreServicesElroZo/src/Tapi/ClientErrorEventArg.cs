namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;

    /// <summary>
    /// Client may genereate error by themself.
    /// </summary>
    [Serializable]
    public class ClientErrorEventArg : LorritorEventArgs {

        /// <summary>
        /// Stays 0 when ERR_NUM is missing or not a number.
        /// </summary>
        private int errorNumber = 0;
        /// <summary>
        /// Error number of this error event.
        /// </summary>
        public int ErrorNumber {
            get { return errorNumber; }
            set { errorNumber = value; }
        }

        private string errorString = "";
        /// <summary>
        /// Error string of this error event.
        /// </summary>
        public string ErrorString {
            get { return errorString; }
            set { errorString = value; }
        }

        public override bool InitializeMessage(VspMessage vspMessage) {
            bool success = false;

            // Any exception is logged and turned into a false result instead of being thrown to
            // the caller.
            try {
                // Get the error number.
                string tempString = vspMessage.GetMessageValue("ERR_NUM");

                // Get the error string.
                errorString = vspMessage.GetMessageValue("ERR_STR");

                int tempInt = 0;
                // The error string is kept even when the number does not parse.
                if (Int32.TryParse(tempString, out tempInt)) {
                    errorNumber = tempInt;
                }

                success = true;
            }
            catch (Exception exc) {
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("ClientErrorEventArg error - " + exc.Message + " - " + exc.StackTrace);
            }

            return success;
        }

    } // End class ClientErrorEventArg
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
