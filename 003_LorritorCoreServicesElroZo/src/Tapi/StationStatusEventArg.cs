namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;

    /// <summary>
    /// The StationStatus value is never filled from the message and stays null unless set directly.
    /// </summary>
    [Serializable]
    public class StationStatusEventArg : LorritorEventArgs {

        private StationsStatus stationStatus = null;
        /// <summary>
        /// Status of stations with CTI ports.
        /// </summary>
        public StationsStatus StationStatus {
            get { return stationStatus; }
            set { stationStatus = value; }
        }
       
        #region METHODS

        /// <summary>
        /// Intialize and prepare objects to be consumed by applications.
        /// </summary>
        /// <param name="vspMessage">Raw message received from the server.</param>
        /// <returns>Success if everything were created the right way.</returns>
        public override bool InitializeMessage(VspMessage vspMessage) {
            // Reads nothing from the message and always reports success.
            return true;
        }

        #endregion

    } // End class StationStatusEventArg
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
