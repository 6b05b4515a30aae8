namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds the raw port status bytes exactly as received.
    /// </summary>
    [Serializable]
    public class PortStatusEventArg : LorritorPortEventArgs {

        private byte[] portStatus = null;
        /// <summary>
        /// Status of all ports.
        /// </summary>
        public byte[] PortStationStatus {
            get { return portStatus; }
            set { portStatus = value; }
        }

        #region METHODS

        /// <summary>
        /// Intialize and prepare objects to be consumed by applications.
        /// </summary>
        /// <param name="message">Raw message received from the server.</param>
        /// <returns>Success if everything were created the right way.</returns>
        public override bool InitializeMessage(byte[] message) {
            // Copies into a new array so later reuse of the receive buffer does not change this
            // event. A null message throws here.
            portStatus = new byte[message.Length];
            message.CopyTo(portStatus, 0);
            return true;
        }

        #endregion

    } // End class PortStatusEventArg
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
