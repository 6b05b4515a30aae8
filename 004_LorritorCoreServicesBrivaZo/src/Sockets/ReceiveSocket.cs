/*
 * Receives messages on a bound socket in one of two modes, picked by the endpoint address rather
 * than the protocol. With IPAddress.Any it reads datagrams straight off the bound socket;
 * otherwise it listens, accepts each client and reads from every accepted socket. Each read lands
 * in a 2048-byte buffer carried by SocketData, and OnReceive copies the received bytes to
 * OnReceiveMessage subscribers while holding CoreTelephony.threadLock, then posts the next read.
 * Connect must run before data can arrive, and Disconnect raises a flag that stops the callbacks
 * from re-arming. Outgoing MPX messages are built by VspMessage and sent asynchronously from the
 * same socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using Lorritor.CoreServices.ElroZo.Logging;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.BrivaZo.Sockets
{
    public class ReceiveSocket : BaseSocket
    {
        public delegate void ReceiveMessage(byte[] message);

        private SocketData receiveData = null;
        private AsyncCallback acceptCallback = null;
        private AsyncCallback receivedCallback = null;
        private ReceiveMessage invokeOnReceive = null;
        /// <summary>
        /// Set by Disconnect and checked by the accept and receive callbacks, which still fire when
        /// the socket closes, so they stop instead of posting new work.
        /// </summary>
        private Boolean disconnecting = false;

        public ReceiveSocket(IPAddress serverIP, int port, ProtocolType protocolType)
            : base(serverIP, port, protocolType)
        {
            // Set in the constructor because the option only affects a later Bind.
            mainSoc.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        }

        /// <summary>
        /// Any exception while reading the Connected flag is logged and reported as false.
        /// </summary>
        public bool IsConnected()
        {
            bool bRc = false;
            try
            {
                bRc = mainSoc.Connected;
            }
            catch (Exception exException)
            {
                Log.OutputError("Connected - Error:" + exException.ToString());
            }
            return bRc;
        }

        /// <summary>
        /// Returns false without sending when service is Unknown; otherwise it advances the shared
        /// sequence and sends one MPX message to sendEndPoint, where true means only that the send
        /// was started.
        /// </summary>
        public bool SendMessageMpx(UInt16 mpsMsgType, VspMessage vspMessage, MpxServiceType service, string ext, string toExt, IPEndPoint sendEndPoint, string toIP)
        {

            bool bRc = false;
            if (service != MpxServiceType.Unknown)
            {
                // MpxSequence is shared through CoreTelephony and wraps once it reaches 65435: a
                // value of 65434 increments to 65435 and resets to 0, so sent values stay within 0
                // to 65434.
                ++CoreTelephony.MpxSequence;
                if (CoreTelephony.MpxSequence >= 65435)
                {
                    CoreTelephony.MpxSequence = 0;
                }
                // The prefix counts in thousands and the MPX port is added, e.g. prefix 5 and
                // MpxPort 60 give 5060, which is then cast to UInt16.
                UInt16 uPort = (UInt16)(CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 + CoreTelephony.CoreTelephonySettings.ExtensionSettings.MpxPort);

                byte[] messageBytes;
                // For message type 2, toIP fills both address arguments; every other type passes
                // the configured NspPublicIPAddress first and toIP second.
                if (mpsMsgType == 2)
                {
                    messageBytes = vspMessage.GetMpxBinaryMessage(mpsMsgType, CoreTelephony.MpxSequence, uPort, service, ext, toExt, CoreTelephony.CoreTelephonySettings.ExtensionSettings.EncodedPassword, toIP, toIP);
                }
                else
                {
                    messageBytes = vspMessage.GetMpxBinaryMessage(mpsMsgType, CoreTelephony.MpxSequence, uPort, service, ext, toExt, CoreTelephony.CoreTelephonySettings.ExtensionSettings.EncodedPassword, CoreTelephony.CoreTelephonySettings.ExtensionSettings.NspPublicIPAddress, toIP);
                }
                bRc = Send(messageBytes, messageBytes.Length, sendEndPoint);
            }

            return bRc;
        }

        /// <summary>
        /// Starts an asynchronous send of the first dataSize bytes and returns true once it is
        /// queued; a failure to start is logged and gives false, and completion is handled in
        /// OnSend.
        /// </summary>
        public bool Send(byte[] data, int dataSize, IPEndPoint sendEndPoint)
        {
            bool bRc = false;
            try
            {
                mainSoc.BeginSendTo(data, 0, dataSize, SocketFlags.None, sendEndPoint, new AsyncCallback(this.OnSend), sendEndPoint);
                bRc = true;
            }
            catch (Exception exException)
            {
                Log.OutputError("Send failed: IP - " + sendEndPoint.Address.ToString() + "   Port - " + sendEndPoint.Port.ToString() + "\nError:" + exException.ToString());
            }
            return bRc;
        }

        // end sending and check for errors
        public void OnSend(IAsyncResult ar)
        {
            // EndSend runs only while mainSoc exists and reports connected; completion errors are
            // logged with this object's own endpoint, not the destination.
            try
            {
                if (mainSoc != null && mainSoc.Connected == true)
                {
                    mainSoc.EndSend(ar);
                }
            }
            catch (Exception exException)
            {
                Log.OutputError("Error during rec / send - " + endPoint.Address.ToString() + "   Port - " + endPoint.Port.ToString() + " - " + exException.Message);
            }
        }

        /// <summary>
        /// Binds first in both modes. IPAddress.Any mode keeps one shared receiveData buffer for
        /// all datagrams, while the other mode listens with a backlog of 10 before the first
        /// accept. Failures are logged rather than thrown, so callers get no signal that binding
        /// failed.
        /// </summary>
        public override void Connect()
        {
            try
            {
                Log.OutputDebug("Receive Connect Attempt: IP - " + endPoint.Address.ToString() + "   Port - " + endPoint.Port.ToString());
                mainSoc.Bind(endPoint);
                receivedCallback = new AsyncCallback(this.OnReceive);
                if (endPoint.Address == IPAddress.Any)
                {
                    receiveData = new SocketData(mainSoc, new byte[2048]);
                    WaitForData(receiveData);
                }
                else
                {
                    acceptCallback = new AsyncCallback(this.OnAccept);
                    mainSoc.Listen(10);
                    mainSoc.BeginAccept(acceptCallback, null);
                }
            }
            catch (Exception exException)
            {
                Log.OutputError("Receive Connect Failed: IP - " + endPoint.Address.ToString() + "   Port - " + endPoint.Port.ToString() + "\n\nError:\n" + exException.ToString());
            }
        }


        /// <summary>
        /// Each accepted client gets its own SocketData and 2048-byte buffer. The accept is
        /// re-posted after that client's first read starts, so further clients can connect, and
        /// once disconnecting is set a completing accept is ignored.
        /// </summary>
        private void OnAccept(IAsyncResult ar)
        {
            try
            {
                if (null != ar && mainSoc != null && !disconnecting)
                {
                    Socket socket = mainSoc.EndAccept(ar);
                    SocketData theData = new SocketData(socket, new byte[2048]);

                    WaitForData(theData);
                    mainSoc.BeginAccept(acceptCallback, null);
                }
            }
            catch (Exception exException)
            {
                Log.OutputError("OnAccept Failed: IP - " + endPoint.Address.ToString() + "   Port - " + endPoint.Port.ToString() + "\n\nError:\n" + exException.ToString());
            }
        }

        /// <summary>
        /// Both paths read up to the full buffer length from offset 0, so each read overwrites the
        /// previous contents; IPAddress.Any mode uses receive-from with an any-address endpoint on
        /// the configured port.
        /// </summary>
        private void WaitForData(SocketData data)
        {
            if (endPoint.Address == IPAddress.Any)
            {
                IPEndPoint locEP = new IPEndPoint(System.Net.IPAddress.Any, endPoint.Port);
                EndPoint intLocEP = locEP;
                data.Socket.BeginReceiveFrom(data.Buffer, 0, data.Buffer.Length, SocketFlags.None, ref intLocEP, receivedCallback, data);
            }
            else
            {
                data.Socket.BeginReceive(data.Buffer, 0, data.Buffer.Length, SocketFlags.None, receivedCallback, data);
            }
        }

        public override void Disconnect()
        {
            try
            {
                // Raised before closing, so callbacks that complete because of the close return
                // without re-arming.
                disconnecting = true;
                SocketAsyncEventArgs socketAsyncEventArgs = new SocketAsyncEventArgs();
                mainSoc.DisconnectAsync(socketAsyncEventArgs);
                if (mainSoc.Connected)
                {
                    mainSoc.Disconnect(true);
                }
                mainSoc.Close();
                invokeOnReceive = null;
            }
            catch (Exception exException)
            {
                Log.OutputError("Receive Disconnect Failed: IP - " + endPoint.Address.ToString() + "   Port - " + endPoint.Port.ToString() + "\n\nError:\n" + exException.ToString());
            }
        }

        private void OnReceive(IAsyncResult ar)
        {
             try
            {
                // Subscribers run while this shared lock is held, so a slow subscriber delays
                // every other holder of CoreTelephony.threadLock.
                Monitor.Enter(CoreTelephony.threadLock);
                if (CoreTelephony.ShuttingDown == false && disconnecting == false)
                {
                    SocketData theData = (SocketData)ar.AsyncState;
                    int receivedBytes = 0;
                    VspMsgType vspMsgType = VspMsgType.PortUpdate;
                    if (endPoint.Address == IPAddress.Any)
                    {
                        EndPoint lEndPoint = endPoint;
                        receivedBytes = theData.Socket.EndReceiveFrom(ar, ref lEndPoint);
                        if (theData.Buffer.Length > 4)
                        {
                            vspMsgType = (VspMsgType)theData.Buffer[4];
                        }
                    }
                    else
                    {
                        receivedBytes = theData.Socket.EndReceive(ar);
                    }

                    if (invokeOnReceive != null && receivedBytes > 0)
                    {
                        // Only the received bytes are copied into a fresh array, e.g. 120 bytes
                        // arriving in the 2048-byte buffer give a 120-byte message, so subscribers
                        // keep their data after the next read reuses the buffer.
                        byte[] recvMsg = new byte[receivedBytes];
                        int i = 0;
                        while (i < receivedBytes)
                        {
                            recvMsg[i] = theData.Buffer[i];
                            i++;
                        }
                        invokeOnReceive(recvMsg);

                        // In TCP mode, zero bytes (peer closed) or having no subscriber ends
                        // reading on that connection and closes it. UDP always re-arms.
                        if (endPoint.Address != IPAddress.Any)
                        {
                            WaitForData(theData);
                        }
                    }
                    else if (endPoint.Address != IPAddress.Any)
                    {
                        theData.Socket.Close();
                    }
                    // In IPAddress.Any mode the next read is posted whatever happened above,
                    // including zero bytes or no subscriber.
                    if (endPoint.Address == IPAddress.Any)
                    {
                        WaitForData(theData);
                    }
                }
            }
            catch (Exception exception)
            {
                Log.OutputError("Error during receive - " + endPoint.Address.ToString() + "   Port - " + endPoint.Port.ToString() + " - " + exception.Message);
                // After an error in IPAddress.Any mode the read is re-posted on receiveData, so
                // one failed datagram does not end receiving; accepted connections are not
                // re-armed here.
                if (endPoint.Address == IPAddress.Any && CoreTelephony.ShuttingDown == false && disconnecting == false)
                {
                    try
                    {
                        WaitForData(receiveData);
                    }
                    catch (Exception rearmException)
                    {
                        Log.OutputError("Error during receive - " + endPoint.Address.ToString() + "   Port - " + endPoint.Port.ToString() + " - " + rearmException.Message);
                    }
                }
            }
            finally
            {
                // Released in finally, so an exception never leaves the shared lock held.
                Monitor.Exit(CoreTelephony.threadLock);
            }
        }



        public event ReceiveMessage OnReceiveMessage
        {
            // Adds without a lock: the combined delegate is swapped in only if invokeOnReceive
            // still holds the value read, and the loop retries if another thread changed it in
            // between.
            add
            {
                ReceiveMessage original;
                ReceiveMessage modified;
                do
                {
                    original = invokeOnReceive;
                    modified = (ReceiveMessage)System.Delegate.Combine(original, value);
                }
                while (original != System.Threading.Interlocked.CompareExchange<ReceiveMessage>(ref invokeOnReceive, modified, original));
            }
            // The same compare-and-retry loop keeps concurrent adds and removes from being lost.
            remove
            {
                ReceiveMessage original;
                ReceiveMessage modified;
                do
                {
                    original = invokeOnReceive;
                    modified = (ReceiveMessage)System.Delegate.Remove(original, value);
                }
                while (original != System.Threading.Interlocked.CompareExchange<ReceiveMessage>(ref invokeOnReceive, modified, original));
            }
        }
    }
}
