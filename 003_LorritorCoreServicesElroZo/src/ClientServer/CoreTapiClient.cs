using System;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.CoreServices.ElroZo.ClientServer
{
    /// <summary>
    /// This class is the central switchboard for the application and all TAPI / Passthrough messages
    /// will be routed into a Tapi client interface.
    /// </summary>
    public class CoreTapiClient : MarshalByRefObject
    {
        #region User Code

        #region User Variables

        /// <summary>
        /// The handler is static, so one attached client receives the calls made through every
        /// instance, including remoted ones.
        /// </summary>
        static ICoreTapiClient tapiClient = null;

        #endregion

        public static void AttachClient(ICoreTapiClient client)
        {
            // Attaching replaces any client that is already attached; only one can receive
            // messages at a time.
            tapiClient = client;
        }

        public static void DetachClient()
        {
            tapiClient = null;
        }

        /// <summary>
        /// Process a VSP Message.
        /// </summary>
        public void ProcessVspMessage(VspMessage vspMessage)
        {
            // When no client is attached, messages are dropped silently.
            if (tapiClient != null)
            {
                tapiClient.ProcessVspMessage(vspMessage);
            }
        }

        /// <summary>
        /// Process a VSP Event.
        /// </summary>
        public void ProcessVspEvent(LorritorEventArgs estEventArg)
        {
            // Events are dropped when no client is attached, the same as messages.
            if (tapiClient != null)
            {
                tapiClient.ProcessVspEvent(estEventArg);
            }
        }

        /// <summary>
        /// Process a Port Status.
        /// </summary>
        /// <param name="message">Byte array</param>
        public void ProcessPortStatus(byte[] message)
        {
            if (tapiClient != null)
            {
                tapiClient.ProcessPortStatus(message);
            }
        }

        #endregion
    }
}
