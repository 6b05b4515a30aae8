namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;

    /// <summary>
    /// If the message cannot be parsed, DateTime keeps the local time taken when this object was
    /// created.
    /// </summary>
    [Serializable]
    public class DateTimeEventArg : LorritorEventArgs {

        private DateTime dateTime = DateTime.Now;
        /// <summary>
        /// Contain date and time information.
        /// </summary>
        public DateTime DateTime {
            get { return dateTime; }
            set { dateTime = value; }
        }

        #region METHODS

        /// <summary>
        /// Intialize and prepare objects to be consumed by applications.
        /// </summary>
        /// <param name="vspMessage">Raw message received from the server.</param>
        /// <returns>Success if everything were created the right way.</returns>
        public override bool InitializeMessage(VspMessage vspMessage) {
            bool success = false;

            try {
                // Get date. 
                string dateString = vspMessage.GetMessageValue("DATE");

                // Element 0 of each split is ignored. Month, day and year are read from tokens 1
                // to 3, and hours, minutes and seconds likewise from the time.
                string[] dateTokens = dateString.Split('~');

                // Get time.
                string timeString = vspMessage.GetMessageValue("TIME");

                string[] timeTokens = timeString.Split('~');

                // A message with too few tokens still returns success, with the creation-time
                // default left in place.
                if ((dateTokens.Length > 3) && (timeTokens.Length > 3)) {
                    // Format for parsing --- MM/dd/yyyy H:mm:ss
                    string workingString = string.Format("{0}/{1}/{2} {3}:{4}:{5}",
                        dateTokens[1],
                        dateTokens[2],
                        dateTokens[3],
                        timeTokens[1],
                        timeTokens[2],
                        timeTokens[3]);

                    // Use the invariant culture.
                    System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.InvariantCulture;

                    // Parse exact string. 
                    DateTime tempDateTime;
                    // Month and day need two digits but the hour may have one. For example tokens
                    // 03, 07, 2014 and 9, 05, 00 give 7 March 2014 09:05:00, while a month of "3"
                    // fails and keeps the default.
                    if (DateTime.TryParseExact(workingString, "MM/dd/yyyy H:mm:ss", cultureInfo, System.Globalization.DateTimeStyles.None, out tempDateTime)) {
                        dateTime = tempDateTime;
                    }
                }

                success = true;
            }
            catch (Exception exc) {
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("DateTimeEventArg error - " + exc.Message + " - " + exc.StackTrace);
            }

            return success;
        }

        #endregion

    } // End class DateTimeEventArg
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
