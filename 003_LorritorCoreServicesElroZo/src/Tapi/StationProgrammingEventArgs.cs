namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;
    using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

    /// <summary>
    /// Reports a station programming change, with a private copy of the programming data for the
    /// application.
    /// </summary>
    [Serializable]
    public class StationProgrammingEventArgs : LorritorEventArgs {

        private PribeLorNotificationType pribeLorNotificationType = PribeLorNotificationType.Unknown;
        /// <summary>
        /// Contain the notification type.
        /// </summary>
        public PribeLorNotificationType PribeLorNotificationType {
            get { return pribeLorNotificationType; }
            set { pribeLorNotificationType = value; }
        }

        private StationProgrammingBase stationProgrammingBase = null;
        /// <summary>
        /// Station Programming base.
        /// NOTE: This field can be null depend on notification type.
        /// </summary>
        public StationProgrammingBase StationProgrammingBase {
            get { return stationProgrammingBase; }
            set { stationProgrammingBase = value; }
        }
       
        #region METHODS

        /// <summary>
        /// Intialize and prepare objects to be consumed by applications.
        /// </summary>
        /// <param name="vspMessage">Raw message received from the server.</param>
        /// <returns>Success if everything were created the right way.</returns>
        public override bool InitializeMessage(VspMessage vspMessage) {
            // The message-based overload reads nothing. The type and data are only set through the
            // other overload.
            return true;
        }

        /// <summary>
        /// Intialize and prepare objects to be consumed by applications.
        /// </summary>
        /// <param name="pribeLorNotificationType">Notification type.</param>
        /// <param name="stationProgrammingBase">Station programming to be copied.</param>
        /// <returns>Success if everything were created the right way.</returns>
        public bool InitializeMessage(PribeLorNotificationType pribeLorNotificationType, StationProgrammingBase stationProgrammingBase) {
            this.pribeLorNotificationType = pribeLorNotificationType;
            // The below code is to clone the station programming so user can't 
            // change information of this obejct from application side.
            this.stationProgrammingBase = stationProgrammingBase == null ? null : (StationProgrammingBase)stationProgrammingBase.Clone();
            return true;
        }

        #endregion

    } // End class StationProgrammingEventArgs
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
