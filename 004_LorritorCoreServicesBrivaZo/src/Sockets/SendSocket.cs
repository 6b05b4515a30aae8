/*
 * Wraps the socket and endpoint held by BaseSocket for sending VSP messages to one server address
 * and port. Connect and Disconnect log failures instead of throwing, so callers learn the state
 * only through IsConnected or a send result. Send checks the connection first, replacing mainSoc
 * with a fresh socket of the same family, type and protocol and reconnecting when needed. It then
 * starts an asynchronous send that OnSend completes. SendMessage formats a VspMessage from the
 * shared extension settings and goes through the same path.
 */
using System;
using System.Net;
using System.Text;
using System.Net.Sockets;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.CoreServices.BrivaZo.Sockets
{	
	public class SendSocket : BaseSocket
	{
		public SendSocket (IPAddress serverIP, int port, ProtocolType protocolType) : base (serverIP,port, protocolType)
		{
		}

		/// <summary>
		/// Connects mainSoc to a new endpoint copied from endPoint's address and port; the full
		/// exception text goes to the error log.
		/// </summary>
		public override void Connect ()
		{
			try
			{ 
				IPEndPoint ipEndPoint = new IPEndPoint(endPoint.Address , endPoint.Port);
				mainSoc.Connect(ipEndPoint);
			}
			catch (Exception ex)
			{
                Log.OutputError("Connect - IP Address: " + endPoint.Address + " Port: " + endPoint.Port + " Error:" + ex);
			}
		}
 
		/// <summary>
		/// Shutdown and Close run in separate try blocks so the socket is still closed when
		/// Shutdown throws, as it can on a socket that never connected.
		/// </summary>
		public override void Disconnect  ()
		{	
            try
            {
                mainSoc.Shutdown(SocketShutdown.Both);
            }
            catch (Exception ex)
            {
                Log.OutputError("Disconnect - Shutdown - Error:" + ex);
            }
			try
			{	
				mainSoc.Close();
			}
			catch ( Exception ex )
			{
                Log.OutputError("Disconnect - Close - Error:" + endPoint.Address + "   Port - " + endPoint.Port + " - " + ex);
			}
		}

        /// <summary>
        /// Reports false both when the socket is not connected and when reading Connected throws.
        /// Socket.Connected reflects the state as of the last operation, so true doesn't prove the
        /// peer is still reachable.
        /// </summary>
        public bool IsConnected()
        {
            bool result = false;
            try
            {
                result = mainSoc.Connected;
            }
            catch (Exception ex)
            {
                Log.OutputError("Connected - Error:" + ex);
            }
            return result;
        }
		
		public bool Send(byte[] data, int dataSize)
		{
			bool result = false;
			try 
			{
                // Reconnect path: it tears down the old mainSoc and connects a new one in its place.
                // Connect swallows errors, which is why Connected is checked again below.
                if(!mainSoc.Connected)
                {
                    Log.OutputError("Send Socket Not Connected Attempting Reconnect - " + endPoint.Address + "   Port - " + endPoint.Port);
                    // Captured from the old socket so the replacement is built with the same
                    // settings before Disconnect closes it.
                    AddressFamily socFamily = mainSoc.AddressFamily;
                    SocketType socType = mainSoc.SocketType;
                    ProtocolType socProtocol = mainSoc.ProtocolType;
                    Disconnect();
                    mainSoc = new Socket(socFamily, socType, socProtocol);
                    Connect();
                }
                
                if (mainSoc.Connected)
                {
					IAsyncResult sendResult = mainSoc.BeginSendTo(data, 0, dataSize, SocketFlags.None, endPoint, new AsyncCallback(OnSend), endPoint);
					// the callers close the socket right after sending: let the send go out first
					sendResult.AsyncWaitHandle.WaitOne(5000);
                    // Set once the send has started; the wait's outcome isn't checked, so true
                    // doesn't confirm that the bytes left within the 5000 ms.
                    result = true;
				}
                else
                {
                    Log.OutputError("Unable to send data");
                }
            }
			catch (Exception ex)
			{
                Log.OutputError("Send failed: IP - " + endPoint.Address + "   Port - " + endPoint.Port + "\nError:" + ex);
			}
			return result;
		}

		/// <summary>
		/// Callback for the asynchronous send. It finishes the operation only while mainSoc exists
		/// and is connected, and it logs rather than rethrows any exception, since it runs outside
		/// Send's try block.
		/// </summary>
		public void OnSend( IAsyncResult ar )
		{
			try 
			{
				if ((mainSoc != null) && (mainSoc.Connected))
				{
					mainSoc.EndSend(ar);
				}
            }
            catch (Exception ex)
            {
                Log.OutputError("Error during send - " + endPoint.Address + "   Port - " + endPoint.Port + " - " + ex.Message);
            }
        }
		
		/// <summary>
		/// Returns false with nothing sent when local operating mode is off; otherwise the message
		/// is logged after sending, whatever the result.
		/// </summary>
		public bool SendMessage(VspMessage vspMessage)
		{
			bool result = false;
			string message = "";
            if (CoreTelephony.CoreTelephonySettings.ExtensionSettings.LocalOperatingMode)
            {
                message = vspMessage.GetFormattedMessage('\0', CoreTelephony.CoreTelephonySettings.ExtensionSettings.Extension,
                                                         CoreTelephony.CoreTelephonySettings.ExtensionSettings.EncodedPassword,
                                                         CoreTelephony.CoreTelephonySettings.ExtensionSettings.NspPrivateIPAddress,
                                                         CoreTelephony.CoreTelephonySettings.ExtensionSettings.LocalIPAddress);
                result = SendMessage(message, vspMessage.VspMsgType);
                Log.OutputInfo("msg type - " + vspMessage.VspMsgType + "   msg - " + vspMessage.ToString());
            }
			return result;
		}

		/// <summary>
		/// Encodes with Encoding.UTF8 directly, without the character-removal fallback used by
		/// BroadcastSendSocket, and sends the full buffer.
		/// </summary>
		private bool SendMessage(string message, VspMsgType msgType)
		{
			byte [] byteMessage = Encoding.UTF8.GetBytes(message);

			return Send(byteMessage,byteMessage.Length);
		}
	}
}
