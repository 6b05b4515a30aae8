/*
 * Sends VSP messages as single UDP datagrams to a given address and port, keeping no socket
 * between calls. The public SendMessage formats the message from the shared extension settings,
 * but only in local operating mode. The private overload encodes it as UTF-8, falling back to a
 * copy with unencodable characters removed, and passes the bytes to Send. Subscribers to
 * MessageSuccessEvent and MessageFailureEvent are told the outcome of each send attempt.
 */
using System;
using System.Text;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Net;
using System.Net.Sockets;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using System.Windows.Forms;

namespace Lorritor.CoreServices.BrivaZo.Sockets
{
    public static class BroadcastSendSocket
    {
        public delegate void MessageSuccess();
        public delegate void MessageFailure();

        public static event MessageSuccess MessageSuccessEvent = null;
        public static event MessageFailure MessageFailureEvent = null;

        /// <summary>
        /// Returns false without raising either event when the text can't be reduced to encodable
        /// UTF-8. Otherwise exactly one event fires, matching the result of Send.
        /// </summary>
        private static bool SendMessage(string ipaddressToSend, int portToSend, string message)
        {
            byte[] byteMessage;
            try
            {
                byteMessage = Encoding.UTF8.GetBytes(message);
            }
            // If System.Text.Encoding class can not convert one of the unicode glyphs,
            // the class will throw a EncoderFallbackException(...) and we will catch it here
            catch (EncoderFallbackException)
            {
                string utf8 = StringtoUTF8String(message);
                // An empty result means either the conversion failed or every character was
                // dropped, and both count as failure.
                if (utf8 == String.Empty)
                {
                    Log.OutputWarning("Failed to convert Unicode string to UTF8!");
                    return false;
                }
                byteMessage = Encoding.UTF8.GetBytes(utf8);
            }
            bool result = Send(ipaddressToSend, portToSend, byteMessage, byteMessage.Length);
            if(result)
            {
                if (MessageSuccessEvent != null)
                {
                    MessageSuccessEvent();
                }
            }
            else
            {
                if (MessageFailureEvent != null)
                {
                    MessageFailureEvent();
                }
            }
            return result;
        }
        
        /// <summary>
        /// Outside local operating mode nothing is formatted or sent and false is returned. The log
        /// line is written after the send, whether or not it succeeded.
        /// </summary>
        public static bool SendMessage(VspMessage vspMessage,string ipAddress, int port)
        {
            bool result = false;
            string message = "";
            if (CoreTelephony.CoreTelephonySettings.ExtensionSettings.LocalOperatingMode)
            {
                message = vspMessage.GetFormattedMessage('\0', CoreTelephony.CoreTelephonySettings.ExtensionSettings.Extension,
                                                         CoreTelephony.CoreTelephonySettings.ExtensionSettings.EncodedPassword,
                                                         CoreTelephony.CoreTelephonySettings.ExtensionSettings.NspPrivateIPAddress,
                                                         CoreTelephony.CoreTelephonySettings.ExtensionSettings.LocalIPAddress);
                result = SendMessage(ipAddress, port, message);
                Log.OutputInfo("msg type - " + vspMessage.VspMsgType + "   msg - " + vspMessage.ToString());
            }
            return result;
        }

        /// <summary>
        /// A true result only means the datagram was handed to a UdpClient; UDP gives no delivery
        /// confirmation. A malformed address string makes IPAddress.Parse throw, which is logged
        /// and returns false.
        /// </summary>
        private static bool Send(string ipaddressToSend, int portToSend, byte[] data, int dataSize)
        {
            bool result = false;
            try
            {
                IPAddress ipAddress = IPAddress.Parse(ipaddressToSend);
                IPEndPoint endPointToSend = new IPEndPoint(ipAddress, portToSend);

                UdpClient udpClient = new UdpClient();
                udpClient.Send(data, dataSize, endPointToSend);
                result = true;
            }
            catch (Exception ex)
            {
                Log.OutputError("Error sending broadcast - " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// The encoder's replacement fallback is an empty string, so characters UTF-8 can't encode,
        /// such as a lone surrogate, are dropped rather than raising an exception. The bytes are
        /// then decoded back to a string, and any exception yields string.Empty.
        /// </summary>
        private static string StringtoUTF8String(string inputString)
        {
            try
            {
                Encoding enc = Encoding.GetEncoding("UTF-8", new EncoderReplacementFallback(string.Empty), new DecoderExceptionFallback());
                char [] stringToConvert = inputString.ToCharArray();
                return enc.GetString(enc.GetBytes(stringToConvert));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
