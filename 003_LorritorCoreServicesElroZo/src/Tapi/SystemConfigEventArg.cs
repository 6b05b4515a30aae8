namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;

    /// <summary>
    /// The SystemConfig value is never filled from the message and stays null unless set directly.
    /// </summary>
    [Serializable]
    public class SystemConfigEventArg : LorritorEventArgs {

        private SystemConfig systemConfig = null;
        /// <summary>
        /// Contain information about the system.
        /// </summary>
        public SystemConfig SystemConfig {
            get { return systemConfig; }
            set { systemConfig = value; }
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

    } // End class SystemConfigEventArg
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
