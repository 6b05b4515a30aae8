/*
 * Moves VSP messages between this telephony core and the NSP/TSP endpoints and drains the
 * background queues that feed and consume them. Outgoing commands go through the Send*Command
 * methods. In local operating mode these write straight to TCP sockets on ports built from
 * PortNumberPrefix; otherwise they wrap the message in an MpxVspMessage for QueueMpxVspMessage.
 * SendHeartBeat runs with the shared timer disabled, stamps mode flags into the shared heartbeat
 * message and reconnects when the NSP send fails. ClientQueueLoop, commandTSPQueueLoop and
 * vmCommandQueueLoop each loop while runInBackground is set, drain their synchronized queue, sleep
 * on a wait handle and close it on exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Timers;
using System.Diagnostics;



using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.Operator;

using Lorritor.CoreServices.BrivaZo.Sockets;

using Lorritor.Shared.Code;


namespace Lorritor.CoreServices.BrivaZo
{
    public partial class CoreTelephony : ICoreTapiServer
    {
        /// <summary>
        /// Sends one command to the NSP and returns whether it was accepted. Nothing is sent, and
        /// false is returned, when local mode is on without connectedSwitch, the message is null,
        /// or IsValidMessage fails. Every exception is caught and logged, so callers only ever see
        /// the bool.
        /// </summary>
        private bool SendNspCommand(VspMessage vspMessage)
        {
            bool rc = false;
            int bytesSent;
            int commandPort;
            // step records how far the local send got, for the error log: 1 after the socket is
            // built, 2 after the connect loop, 3 before the send, 4 before the disconnect.
            int step=0;
            // tries holds the loop pass reached, from 1 to 5, and is reported in both the warning
            // and the error logs.
            int tries=0;
            int x;
            try
            {
                // Local mode needs connectedSwitch; in remote mode the message is queued whatever
                // that flag says.
                if (connectedSwitch || !coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
                {
                    if (vspMessage != null)
                    {
                        if (vspMessage.IsValidMessage())
                        {
                            // Local mode writes directly to the NSP over TCP, while the else
                            // branch hands the message to the MPX queue.
                            if (coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
                            {
                                // The port is the prefix in thousands plus the configured command
                                // port, e.g. prefix 5 and CommandPort 12 give 5012.
                                commandPort = (coreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000) + coreTelephonySettings.ExtensionSettings.CommandPort;

                                try
                                {
                                    // Each pass builds a fresh SendSocket for the NSP private
                                    // address and connects it, with at most five passes.
                                    for(x=0;x<5;x++)
                                    {
                                        tries=x+1;

                                        // Create new socket for one time use
                                        sndCommandSocket = new SendSocket(IPAddress.Parse(coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress), commandPort, ProtocolType.Tcp);
                                        step=1;

                                        sndCommandSocket.Connect();

                                        //If we connect to the NSP, drop out of this loop
                                        if(sndCommandSocket != null)
                                        {
                                            // Leaving the loop here keeps the connected socket in
                                            // sndCommandSocket for the steps below.
                                            break;
                                        }
                                        //Or, we wait a few seconds, coming back to attempt to connect again
                                        else
                                        {
                                            Thread.Sleep(5000);
                                        }
                                    }

                                    // The local address of this connection is stored as
                                    // LocalIPAddress, which this method and the TSP and VM senders
                                    // format into their log lines.
                                    step=2;
                                    // this only works when operating in local mode.
                                    coreTelephonySettings.ExtensionSettings.LocalIPAddress = sndCommandSocket.LocalIP;

                                    //Send VSP Message to server
                                    step=3;
                                    // rc carries the result of SendMessage; the disconnect and the
                                    // warning below do not change it.
                                    rc = sndCommandSocket.SendMessage(vspMessage);

                                    // the session is done so close the terminate connection
                                    step=4;
                                    // A disconnect failure is caught and logged on its own, so a
                                    // message that was already sent does not drop into the outer
                                    // failure path.
                                    try
                                    {
                                        sndCommandSocket.Disconnect();
                                    }
                                    catch(Exception ex)
                                    {
                                        Log.OutputError("Error Disconnecting Command Socket: " + ex.Message);
                                    }

                                    // Only logged when the loop ran more than one pass before
                                    // finishing.
                                    if(tries > 1) Log.OutputWarning(string.Format("Tried {0} times to connect to socket (and were successful, finally)",tries));
                                }
                                catch (Exception ex)
                                {
                                    // Failures from building, connecting, sending or reading
                                    // LocalIP land here, and rc keeps whatever value it had last
                                    // been given.
                                    Log.OutputError("Error Opening / sending Command Socket (reached point " + step + "): " + ex.Message + "\n" + ex.StackTrace);
                                    Log.OutputError("sndCommandSocket is null: " + (sndCommandSocket == null).ToString());
                                    Log.OutputError(string.Format("Tried {0} times to connect to socket",tries));

                                    try
                                    {
                                        // System-wide IPv4 TCP connection counts from
                                        // IPGlobalProperties are added to the log; each diagnostic
                                        // sits in its own empty catch so one failing log call
                                        // cannot stop the others.
                                        Log.OutputError("There are currently " + IPGlobalProperties.GetIPGlobalProperties().GetTcpIPv4Statistics().CurrentConnections.ToString() + " TCP connections open system-wide, and the system supports " + IPGlobalProperties.GetIPGlobalProperties().GetTcpIPv4Statistics().MaximumConnections.ToString() + " connections maximum");
                                    } catch(Exception) { }

                                    try
                                    {
                                        Log.OutputError("The vspMessage was: " + vspMessage.ToString());
                                    }
                                    catch(Exception) { }

                                    // step starts at 0 and only rises, so this block runs on every
                                    // failure and logs the target address and port.
                                    if (step >= 0)
                                    {
                                        try
                                        {
                                            Log.OutputError("Reached point 0.");
                                            Log.OutputError("NSP IP Address is: " + coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress);
                                            Log.OutputError("commandPort is: " + commandPort.ToString());
                                        }
                                        catch (Exception) { }
                                    }

                                    // Only a failure after step became 2 and before it became 3,
                                    // that is while reading or storing LocalIP, adds these address
                                    // details.
                                    if (step == 2)
                                    {
                                        try
                                        {
                                            Log.OutputError("Reached point 2.");
                                            Log.OutputError("sndCommandSocket.LocalIP is: " + sndCommandSocket.LocalIP);
                                            Log.OutputError("Local IP address is: " + coreTelephonySettings.ExtensionSettings.LocalIPAddress);
                                        }
                                        catch (Exception) { }
                                    }
                                }

                                // The field is cleared after every local send, success or failure,
                                // so the next call always builds its own socket.
                                sndCommandSocket = null;

                                string l = "";
                                // This log line is written whether or not the send succeeded.
                                // GetFormattedMessage gets '\0' as separator, the extension, a
                                // masked "****" field, the NSP private address and the local
                                // address.
                                l = vspMessage.GetFormattedMessage('\0', coreTelephonySettings.ExtensionSettings.Extension,
                                                                        "****",
                                                                        coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress,
                                                                        coreTelephonySettings.ExtensionSettings.LocalIPAddress);
                                // Null separators are turned into '|' so the fields show as
                                // readable text in the log instead of hidden characters.
                                string m = l.Replace('\0', '|');
                                Log.OutputInfo(" - SendNspCommand - " + vspMessage.VspMsgType.ToString() + " - " + m);
                            }
                            else
                            {
                                // store the remote NSP IP addrsss for message processing (to allow forwarding message on incoming messages)
                                // either NspPublicIPAddress or NspPrivateIPAddress based on project settings
                                coreTelephonySettings.ExtensionSettings.LocalIPAddress = coreTelephonySettings.ExtensionSettings.NspPublicIPAddress;

                                // Remote mode only queues the message as a VSP service message, so
                                // true here means it was handed to QueueMpxVspMessage, not that
                                // the NSP received it.
                                QueueMpxVspMessage(new MpxVspMessage(MpxServiceType.VSP, vspMessage));
                                rc = true;
                            }
                        }
                        else
                        {
                            // A message that fails IsValidMessage is logged and rc stays false.
                            Log.OutputWarning("Invalid Message for - " + vspMessage.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner try, such as from GetFormattedMessage or
                // QueueMpxVspMessage, are logged here and rc is returned as it stands.
                Log.OutputError("Error SendNspCommand - " + ex.Message);
            }
            return rc;
        }

        /// <summary>
        /// Forwards a message to the TSP over the existing sndStatusPortSocketTSP and never opens a
        /// socket itself. It does nothing and returns false unless ForwardMessageTSP is set, the
        /// socket exists, and the message is non-null and valid.
        /// </summary>
        private bool SendTspCommand(VspMessage vspMessage)
        {
            bool rc = false;
            try
            {
                if (coreTelephonySettings.ForwardMessageTSP)
                {
                    if (sndStatusPortSocketTSP != null)
                    {
                        if (vspMessage != null)
                        {
                            if (vspMessage.IsValidMessage())
                            {
                                // The send result is stored here but replaced by true at the end
                                // of the branch, so a valid message reports success whatever
                                // SendMessage returned.
                                rc = sndStatusPortSocketTSP.SendMessage(vspMessage);
                                string l = "";
                                // The logged NSP address follows the mode: the private address in
                                // local mode, the public one otherwise.
                                if (CoreTelephonySettings.ExtensionSettings.LocalOperatingMode)
                                {
                                    l = vspMessage.GetFormattedMessage('\0', CoreTelephonySettings.ExtensionSettings.Extension,
                                                                        "****",
                                                                        CoreTelephonySettings.ExtensionSettings.NspPrivateIPAddress,
                                                                        CoreTelephonySettings.ExtensionSettings.LocalIPAddress);
                                }
                                else
                                {
                                    l = vspMessage.GetFormattedMessage('\0', CoreTelephonySettings.ExtensionSettings.Extension,
                                                                        "****",
                                                                        CoreTelephonySettings.ExtensionSettings.NspPublicIPAddress,
                                                                        CoreTelephonySettings.ExtensionSettings.LocalIPAddress);
                                }
                                string m = l.Replace('\0', '|');
                                Log.OutputInfo(" - SendTspCommand - " + vspMessage.VspMsgType.ToString() + " - " + m);
                                rc = true;
                            }
                            else
                            {
                                Log.OutputWarning("Invalid Message for - " + vspMessage.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception before rc is set to true leaves rc as the SendMessage result or
                // false, and it is returned after logging.
                Log.OutputError("Error SendTspCommand - " + ex.Message);
            }
            return rc;
        }

        /// <summary>
        /// Sends one command to the NSP VmCommandPort in local mode, or queues it as an MPX VMC
        /// service message otherwise. Unlike SendNspCommand it does not check connectedSwitch and
        /// makes a single connect attempt per call.
        /// </summary>
        private bool SendNspVMCommand(VspMessage vspMessage)
        {
            bool rc = false;
            try
            {
                if (vspMessage != null)
                {
                    if (vspMessage.IsValidMessage())
                    {
                        if (coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
                        {
                            // Same port rule as the command socket but with VmCommandPort, e.g.
                            // prefix 5 and VmCommandPort 20 give 5020.
                            int commandPort = (coreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000) + coreTelephonySettings.ExtensionSettings.VmCommandPort;

                            // Create new socket for one time use
                            sndVMCommandSocket = new SendSocket(IPAddress.Parse(coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress), commandPort, ProtocolType.Tcp);
                            // Connect, send and disconnect share one try, so an exception from any
                            // of them goes to the outer catch with rc as last assigned.
                            sndVMCommandSocket.Connect();

                            //Send VSP Message to server
                            rc = sndVMCommandSocket.SendMessage(vspMessage);

                            // the session is done so close the terminate connection
                            sndVMCommandSocket.Disconnect();

                            // Clearing the field after the session means each call builds its own
                            // socket.
                            sndVMCommandSocket = null;

                            string l = "";
                            // The success line logs the NSP private address and the failure line
                            // logs the public one.
                            if (rc)
                            {
                                l = vspMessage.GetFormattedMessage('\0', coreTelephonySettings.ExtensionSettings.Extension,
                                                                        "****",
                                                                        coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress,
                                                                        coreTelephonySettings.ExtensionSettings.LocalIPAddress);
                                string m = l.Replace('\0', '|');
                                Log.OutputInfo(" - SendNspVMCommand - " + vspMessage.VspMsgType.ToString() + " - " + m);
                            }
                            else
                            {
                                l = vspMessage.GetFormattedMessage('\0', coreTelephonySettings.ExtensionSettings.Extension,
                                                                        "****",
                                                                        coreTelephonySettings.ExtensionSettings.NspPublicIPAddress,
                                                                        coreTelephonySettings.ExtensionSettings.LocalIPAddress);
                                string m = l.Replace('\0', '|');
                                Log.OutputInfo("SendNspVMCommand - FAILED!!!" + vspMessage.VspMsgType.ToString() + " - " + m);
                            }
                        }
                        else
                        {
                            // In remote mode true only means the message was queued for the MPX
                            // link under the VMC service type.
                            QueueMpxVspMessage(new MpxVspMessage(MpxServiceType.VMC, vspMessage));
                            rc = true;
                        }
                    }
                    else
                    {
                        Log.OutputWarning("Invalid Message for - " + vspMessage.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.OutputError("Error SendNspVMCommand - " + ex.Message);
            }
            return rc;
        }

        /// <summary>
        /// Sends a transfer message over sndXferPortSocket in local mode or queues it as MPX WAV
        /// otherwise, and closes the transfer sockets once the transfer ends.
        /// </summary>
        private bool SendNspXferCommand(VspMessage vspMessage)
        {
            bool rc = false;
            try
            {
                if (vspMessage != null)
                {
                    if (vspMessage.IsValidMessage())
                    {
                        if (coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
                        {
                            // The transfer socket is opened outside this method; if it is null
                            // nothing is sent or logged and rc stays false.
                            if (sndXferPortSocket != null)
                            {
                                rc = sndXferPortSocket.SendMessage(vspMessage);

                                string l = "";
                                l = vspMessage.GetFormattedMessage('\0', coreTelephonySettings.ExtensionSettings.Extension,
                                                                        "****",
                                                                        coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress,
                                                                        coreTelephonySettings.ExtensionSettings.LocalIPAddress);
                                string m = l.Replace('\0', '|');
                                Log.OutputInfo(" - SendNspXferCommand - " + vspMessage.VspMsgType.ToString() + " - " + m);

                                // A WavXferComplete message, or cancelSaveWaveFile being set, ends
                                // the transfer, so CloseXferSockets(true) runs right after this
                                // last message is sent.
                                if (vspMessage.CompareMsgTypes(PassthroughMessageType.WavXferComplete) || cancelSaveWaveFile)
                                {
                                    CloseXferSockets(true);
                                }
                            }
                        }
                        else
                        {
                            // Remote mode queues the message and applies the same end-of-transfer
                            // close, even though no local transfer socket carried the send.
                            QueueMpxVspMessage(new MpxVspMessage(MpxServiceType.WAV, vspMessage));
                            rc = true;

                            if (vspMessage.CompareMsgTypes(PassthroughMessageType.WavXferComplete) || cancelSaveWaveFile)
                            {
                                CloseXferSockets(true);
                            }
                        }
                    }
                    else
                    {
                        Log.OutputWarning("Invalid Message for - " + vspMessage.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.OutputError("Error SendNspXFerCommand - " + ex.Message);
            }
            return rc;
        }

        /// <summary>
        /// Builds and sends the periodic heartbeat. The timer is disabled while this runs, and the
        /// interval is reset to 30 seconds on every call. force sends to the NSP even with no
        /// clients and skips the idle-TSP disconnect.
        /// </summary>
        private void SendHeartBeat(bool force)
        {
            timer.Enabled = false;
            timer.Interval = 30000;
            try
            {
                // PROTMPX is FALSE in local mode and TRUE in remote mode, matching which path the
                // Send methods take.
                if (coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
                {
                    vspHeartBeatMessage.SetMessageValue("PROTMPX", "FALSE");
                }
                else
                {
                    vspHeartBeatMessage.SetMessageValue("PROTMPX", "TRUE");
                }
                // OPCON is TRUE only when a system config is loaded and either its VipType is None
                // or ForceOpConsoleActive is set; with no config it is FALSE.
                if (lorritorSystemConfig != null)
                {
                    if (lorritorSystemConfig.VipType == VipTypes.None || coreTelephonySettings.ForceOpConsoleActive)
                    {
                        vspHeartBeatMessage.SetMessageValue("OPCON", "TRUE");
                    }
                    else
                    {
                        vspHeartBeatMessage.SetMessageValue("OPCON", "FALSE");
                    }
                }
                else
                {
                    vspHeartBeatMessage.SetMessageValue("OPCON", "FALSE");
                }

                // When no TSP heartbeat arrived within tsInterval, ReceivingTSPHeartBeat is
                // cleared and nothing goes to the TSP; otherwise the heartbeat is sent with
                // SendTspCommand.
                if (coreTelephonySettings.ForwardMessageTSP)
                {
                    if (coreTelephonySettings.LastTSPHeartBeatReceived < DateTime.Now - tsInterval)
                    {
                        coreTelephonySettings.ReceivingTSPHeartBeat = false;

                        // A TSP with no other clients, while connected and not forced, drops the
                        // NSP connection, except in LorritorAPIMode where it only logs.
                        if (!force && IsConnected() && !AreNonTSPClientsConnected())
                        {
                            // this is a TSP with no connections
                            if (!(coreTelephonySettings.ExtensionSettings.LorritorAPIMode))
                            {
                                Log.OutputDebug("TSP not sending Heartbeat Response, no other clients connected, shutting down NSP Connection");
                                Disconnect();
                            }
                            else
                            {
                                Log.OutputDebug("No Clients connected TSP - Shutdown Not allowed - API Mode");
                            }
                        }
                    }
                    else
                    {
                        SendTspCommand(vspHeartBeatMessage);
                    }
                }

                // Because of the break, only the first qualifying entry is used, so each call
                // sends at most one NSP heartbeat however many clients are listed. An entry
                // qualifies if its client is non-null, or any entry does when force or
                // ReceivingTSPHeartBeat is set; an empty dictionary sends nothing.
                foreach (int key in clientListDictionary.Keys)
                {
                    if (clientListDictionary[key] != null || force || coreTelephonySettings.ReceivingTSPHeartBeat)
                    {
                        // With no lorritorSystemConfig the send is skipped and a reconnect is done
                        // directly; otherwise a false return from SendNspCommand triggers
                        // Disconnect followed by Connect.
                        if (lorritorSystemConfig == null || !SendNspCommand(vspHeartBeatMessage))
                        {
                            // the socket may be bad so reconnect it
                            try
                            {
                                Disconnect();
                                if (!Connect())
                                {
                                    // A failed reconnect is logged and asserted in debug builds,
                                    // and the heartbeat run carries on to the timeout check.
                                    Log.OutputError("Can not connect to Database");
                                    System.Diagnostics.Debug.Assert(false, "Can not connect to Database");
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.OutputError("UpdateExtensionSettings Error: " + ex.Message);
                                System.Diagnostics.Debug.Assert(false, "UpdateExtensionSettings Error: " + ex.Message);
                            }
                        }

                        //Only update timeOutTimeStamp if this HeartBeat is going somewhere

                        if (clientListDictionary[key] != null || coreTelephonySettings.ReceivingTSPHeartBeat)
                        {
                            timeOutTimeStamp = DateTime.Now;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Since this catch swallows every error, the timeout check and the timer re-enable
                // below are always reached.
                Log.OutputError("UpdateExtensionSettings Error: " + ex.Message);
            }

            // check for timeout disconnect
            if (tsTimeoutInterval.TotalSeconds == 0)
            {
                // A zero tsTimeoutInterval means timeOutDisconnect is always false.
                timeOutDisconnect = false;
            }
            else if (timeOutTimeStamp + tsTimeoutInterval < DateTime.Now)
            {
                // Reached when the stamp plus tsTimeoutInterval is already past, e.g. an interval
                // of 60 seconds and a stamp 90 seconds old.
                timeOutDisconnect = false;
            }
            else
            {
                // Reached while the stamp is still inside the interval, e.g. 40 seconds old with
                // 60 seconds, so the flag is true only within that window.
                timeOutDisconnect = true;
            }

            // Re-enabled on every path, which also resumes the 30-second heartbeat cycle set at
            // the top.
            timer.Enabled = true;
        }

        /// <summary>
        /// Packs four bytes big-endian: 0x01, 0x02, 0x03, 0x04 give 16909060. The shifts and the
        /// sum are computed in int before the result is stored as Int64.
        /// </summary>
        private Int64 ConvertBytesToLong(int byte1, int byte2, int byte3, int byte4)
        {
            Int64 rc = (byte1 << 24) + (byte2 << 16) + (byte3 << 8) + (byte4);
            return rc;
        }

        /// <summary>
        /// Same big-endian packing as the Int64 overload, returned as int.
        /// </summary>
        private int ConvertBytesToInt(int byte1, int byte2, int byte3, int byte4)
        {
            int rc = (byte1 << 24) + (byte2 << 16) + (byte3 << 8) + (byte4);
            return rc;
        }

        /// <summary>
        /// Two-byte big-endian value: 0x12 and 0x34 give 4660, which is 0x1234.
        /// </summary>
        private Int64 ConvertBytesToLong(int byte1, int byte2)
        {
            Int64 rc = (byte1 << 8) + byte2;
            return rc;
        }

        /// <summary>
        /// int form of the two-byte packing, e.g. 1 and 0 give 256.
        /// </summary>
        private int ConvertBytesToInt(int byte1, int byte2)
        {
            int rc = (byte1 << 8) + byte2;
            return rc;
        }

        /// <summary>
        /// Background loop that decodes frames from the switch side. PortUpdate, AcdEvent and
        /// OperatorData frames are read from their binary layout, and every other frame is parsed
        /// as a VspMessage and dispatched by type. An exception ends the current drain, and any
        /// remaining frames wait for the next wake-up.
        /// </summary>
        private void ClientQueueLoop()
        {
            while (runInBackground)
            {
                // The count is read from clientQ while frames are taken from clientSynchQ; the
                // wait at the bottom runs on every pass, so an empty queue just sleeps until
                // signalled or timed out.
                if (clientQ.Count >= 1)
                {
                    VspMessage vspMessage = null;
                    byte[] msg = null;
                    VspMsgType msgType = 0;
                    try
                    {
                        // synch with the outgoing Queue
                        while (clientSynchQ.Count > 0)
                        {
                            msg = (byte[])clientSynchQ.Dequeue();

                            // Frames of five bytes or fewer have no type byte and are dropped
                            // without logging.
                            if (msg.Length > 4)
                            {
                                // Byte 4 of each frame is the message type code.
                                msgType = (VspMsgType)msg[4];

                                if (msgType == VspMsgType.PortUpdate)
                                {
                                    PortStatusUpdate updateMessage = new PortStatusUpdate();
                                    updateMessage.ports = new ArrayList();

                                    // CastIntoFields fills the header fields, including ip1 to
                                    // ip4, from the raw bytes using CastOptions.ReverseWord.
                                    updateMessage = (PortStatusUpdate)DynamicCastHelper.CastIntoFields(updateMessage, msg, CastOptions.ReverseWord);
                                    // Port states start at byte 17, and each byte holds two 4-bit
                                    // states with the high nibble first. For example, 0x52 adds
                                    // status 5 then 2, so a frame of length N yields 2*(N-17)
                                    // ports.
                                    int portIndex = 17;
                                    byte dualByte;
                                    PortStatus msb;
                                    PortStatus lsb;

                                    while (portIndex < msg.Length)
                                    {
                                        dualByte = msg[portIndex];

                                        msb = (PortStatus)((dualByte >> 4) & 0x0F);
                                        lsb = (PortStatus)(dualByte & 0x0F);

                                        updateMessage.ports.Add(msb);
                                        updateMessage.ports.Add(lsb);

                                        portIndex++;
                                    }

                                    // Station state is updated from the decoded list, then the raw
                                    // bytes go to clients unchanged.
                                    ProcessStationsStatus(updateMessage);
                                    SendPortStatusToClients(msg);

                                    string nspPortMessageIP = string.Format("{0}.{1}.{2}.{3} ", updateMessage.ip1, updateMessage.ip2, updateMessage.ip3, updateMessage.ip4);

                                    // Only status from our own switch updates the last-status
                                    // time: the private address in local mode, the public one
                                    // otherwise.
                                    if ((coreTelephonySettings.ExtensionSettings.LocalOperatingMode && LorritorHelper.CompareIpAddress(nspPortMessageIP, coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress))
                                        || (!coreTelephonySettings.ExtensionSettings.LocalOperatingMode && LorritorHelper.CompareIpAddress(nspPortMessageIP, coreTelephonySettings.ExtensionSettings.NspPublicIPAddress)))
                                    {
                                        coreTelephonySettings.LastPortStatusUpdate = DateTime.Now;

                                        // The first own-switch status after a connect attempt
                                        // clears attemptConnect, sets tsInterval to 30 seconds and
                                        // starts the heartbeat timer; later updates only refresh
                                        // the stamp.
                                        if (attemptConnect)
                                        {
                                            attemptConnect = false;
                                            tsInterval = new TimeSpan(0, 0, 30);
                                            timer.Enabled = true;
                                        }
                                    }
                                }
                                else if (msgType == VspMsgType.AcdEvent)
                                {
                                    // ACD frames are handled only when a config is loaded and its
                                    // VipType is Version3; otherwise they are skipped without
                                    // logging.
                                    try
                                    {
                                        //Checks the version that is sent
                                        //Only supports ACDState Messages
                                        //Not Supported are Login and Logout
                                        if (lorritorSystemConfig != null && lorritorSystemConfig.VipType == VipTypes.Version3)
                                        {
                                            //.NET was misinterpreting the length of the recieved array
                                            UTF7Encoding aux = new UTF7Encoding();
                                            // The whole frame is decoded as UTF-7; if that changes
                                            // the character count, ASCII decoding is used instead
                                            // so each byte maps to one character.
                                            string bodyMsg = aux.GetString(msg);
                                            if (bodyMsg.Length != msg.Length)
                                            {
                                                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                                                bodyMsg = ascii.GetString(msg);
                                                Log.OutputInfo("Using ASCIIEncoding");
                                            }
                                            // The decoded text becomes a VspMessage with '\0' as
                                            // field separator, which AcdEventArg then parses.
                                            VspMessage vspMsg = new VspMessage(VspMsgType.AcdEvent, bodyMsg, '\0');
                                            AcdEventArg eventArg = new AcdEventArg();
                                            //Adds the Event to the EventQueue
                                            if (eventArg.InitializeMessage(vspMsg))
                                            {
                                                // Parsed events go to clientEventQ, and its handle
                                                // is set to wake the consumer.
                                                clientEventQ.Enqueue(eventArg);
                                                clientEventQHandle.Set();
                                            }
                                            //Sends the event to AcdControl
                                            if ((eventArg.AcdEventType > LorritorAcdEventType.Unknown && eventArg.AcdEventType < LorritorAcdEventType.NightVersionChanged) ||
                                                eventArg.AcdEventType == LorritorAcdEventType.AcdAgentLogonStartEvent || eventArg.AcdEventType == LorritorAcdEventType.AcdAgentLogonEndEvent)
                                            {
                                                // Only types strictly between Unknown and
                                                // NightVersionChanged, plus agent logon start and
                                                // end, are passed to acdEventQ, as raw bytes.
                                                acdEventQ.Enqueue(msg);
                                                acdEventQHandle.Set();
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Errors here are logged at debug level only and do not
                                        // stop the rest of the drain.
                                        Log.OutputDebug("DB Error - " + ex.Message);
                                    }
                                }
                                else if (msgType == VspMsgType.OperatorData)
                                {
                                    // cidNumber and cidName are sized 12 and 16 to match the byte
                                    // ranges copied below.
                                    OperatorData multicastMessage = new OperatorData();
                                    multicastMessage.cidNumber = new char[12];
                                    multicastMessage.cidName = new char[16];
                                    multicastMessage = (OperatorData)DynamicCastHelper.CastIntoFields(multicastMessage, msg, CastOptions.ReverseWord);

                                    string NspPortMessageIP = string.Format("{0}.{1}.{2}.{3} ", multicastMessage.ip1, multicastMessage.ip2, multicastMessage.ip3, multicastMessage.ip4);
                                    // Same own-switch address test as for port updates; frames
                                    // from any other address are only logged.
                                    if ((coreTelephonySettings.ExtensionSettings.LocalOperatingMode && LorritorHelper.CompareIpAddress(NspPortMessageIP, coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress))
                                        || (!coreTelephonySettings.ExtensionSettings.LocalOperatingMode && LorritorHelper.CompareIpAddress(NspPortMessageIP, coreTelephonySettings.ExtensionSettings.NspPublicIPAddress)))
                                    {
                                        // The caller ID number is read from bytes 25 to 36 and the
                                        // name from bytes 37 to 52, one char per byte. Each copy
                                        // stops at the first zero byte, e.g. digits followed by 0
                                        // at byte 30 give a 5-digit number.
                                        int index = 25;
                                        int lni = 0;
                                        CallStateNotificationEventArg msgEventArg = new CallStateNotificationEventArg();
                                        msgEventArg.CidNumber = "";
                                        msgEventArg.CidName = "";

                                        while (index < 37)
                                        {
                                            multicastMessage.cidNumber[lni] = (char)msg[index];
                                            if (msg[index] == 0)
                                                break;//Breaks Loop in case the C# string ends before the Fixed Length String (Prevents Cross Contamination)
                                            msgEventArg.CidNumber = msgEventArg.CidNumber + (char)msg[index];
                                            index++;
                                            lni++;
                                        }

                                        index = 37;
                                        lni = 0;

                                        while (index < 53)
                                        {
                                            multicastMessage.cidName[lni] = (char)msg[index];
                                            if (msg[index] == 0)
                                                break;//Breaks Loop in case the C# string ends before the Fixed Length String (Prevents Cross Contamination)
                                            msgEventArg.CidName = msgEventArg.CidName + (char)msg[index];
                                            index++;
                                            lni++;
                                        }

                                        // The call ID is the four callID bytes packed big-endian,
                                        // e.g. 0, 0, 1, 2 give 258, and is passed on as text.
                                        Int64 callID = ConvertBytesToLong(multicastMessage.callID1, multicastMessage.callID2, multicastMessage.callID3, multicastMessage.callID4);

                                        msgEventArg.CallID = callID.ToString().Trim();
                                        msgEventArg.LineNumber = multicastMessage.lineNumber.ToString().Trim();

                                        // callState is cast directly to LorritorOperatorCallState,
                                        // so the wire value must match the enum numbering.
                                        msgEventArg.OperaterCallState = (LorritorOperatorCallState)multicastMessage.callState;

                                        msgEventArg.TenantID = multicastMessage.tenantID.ToString().Trim();
                                        msgEventArg.CallOwner = multicastMessage.callOwner.ToString().Trim();
                                        // Department is formatted in hexadecimal, e.g. 26 becomes
                                        // "1A", unlike the decimal fields above.
                                        msgEventArg.Department = multicastMessage.department.ToString("X").Trim();
                                        clientEventQ.Enqueue(msgEventArg);
                                        clientEventQHandle.Set();

                                        Log.OutputInfo("Processing - " + multicastMessage.ToString());
                                    }
                                    else
                                    {
                                        Log.OutputInfo("Ignoring - " + multicastMessage.ToString());
                                    }


                                }
                                else
                                {
                                    // Every other type is parsed as a VspMessage, and MSG_TYP is
                                    // read for logging.
                                    vspMessage = new VspMessage(msg);
                                    string msgTyp = vspMessage.GetMessageValue("MSG_TYP");

                                    // A GetStateResponse updates connected and conference before
                                    // normal dispatch. STATE must be at least 8 characters, with
                                    // positions 2 and 3 as '1' flags: "00110000" sets both true
                                    // and "00100000" sets only connected.
                                    if (vspMessage.CompareMsgTypes(PassthroughMessageType.GetStateResponse))
                                    {
                                        string state = vspMessage.GetMessageValue("STATE");

                                        if (state.Length >= 8)
                                        {
                                            connected = false;
                                            conference = false;

                                            if (state[2] == '1') connected = true;
                                            if (state[3] == '1') conference = true;
                                        }
                                    }

                                    // Instant-messaging frames skip validation and go to their own
                                    // queue as raw bytes.
                                    if (vspMessage.IsInstantMessagingType())
                                    {
                                        instantMessageReceiveQ.Enqueue(msg);
                                        instantMessageReceiveQHandle.Set();
                                        Log.OutputInfo("Instant Message Type - " + msgTyp);
                                    }
                                    else if (vspMessage.IsValidMessage(coreTelephonySettings.ExtensionSettings.Extension, coreTelephonySettings.ExtensionSettings.LocalOperatingMode))
                                    {
                                        // process defaults to true, and only a DynamicListResponse
                                        // can turn it off.
                                        bool process = true;
                                        if (vspMessage.VspMsgType == VspMsgType.DynamicListResponse)
                                        {
                                            //Side effect of shared memory among different IP addresses sharing the same shared memory location in Lib
                                            //Validation added to confirm the IP of the message is the same as the IP for our service
                                            string nspPortMessageIP = vspMessage.GetMessageValue("IP");
                                            Log.OutputInfo("DynamicLIstResponse IP Address - " + nspPortMessageIP);
                                            Log.OutputInfo("DynamicLIstResponse Operating Mode - " + coreTelephonySettings.ExtensionSettings.LocalOperatingMode);
                                            Log.OutputInfo("DynamicLIstResponse NSP Private IP Address - " + coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress);
                                            Log.OutputInfo("DynamicLIstResponse NSP Public IP Address - " + coreTelephonySettings.ExtensionSettings.NspPublicIPAddress);

                                            // Accepted when the message carries no IP, always in
                                            // remote mode, or in local mode when the IP matches
                                            // NspPrivateIPAddress; a local-mode message from
                                            // another address is skipped.
                                            if (string.IsNullOrEmpty(nspPortMessageIP) 
                                                || (coreTelephonySettings.ExtensionSettings.LocalOperatingMode && LorritorHelper.CompareIpAddress(nspPortMessageIP, coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress))
                                                || (!coreTelephonySettings.ExtensionSettings.LocalOperatingMode))
                                            {
                                                process = true;
                                            }
                                            else
                                            {
                                                process = false;
                                            }
                                        }

                                        if (process)
                                        {
                                            // Dynamic lists are stored before being sent on to
                                            // clients, passthrough messages go to
                                            // ProcessPassthrough, and viewer events are only
                                            // forwarded; any other valid type is logged as
                                            // unknown.
                                            switch (vspMessage.VspMsgType)
                                            {
                                                case VspMsgType.DynamicListResponse:
                                                    {
                                                        ProcessDynamicLists(vspMessage);
                                                        SendVspMessageToClients(vspMessage);
                                                        break;
                                                    }
                                                case VspMsgType.Passthrough:
                                                    {
                                                        string msgTyp2 = vspMessage.GetMessageValue("MSG_TYP");
                                                        Log.OutputInfo("PassThrough Message - " + msgTyp2);
                                                        ProcessPassthrough(vspMessage);
                                                        break;
                                                    }

                                                case VspMsgType.VspViewerEvents: // V3 Message
                                                    {
                                                        SendVspMessageToClients(vspMessage);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        Log.OutputError("Unknown Message Type - " + vspMessage.VspMsgType.ToString());
                                                        break;
                                                    }
                                            }
                                        }
                                        else
                                        {
                                            Log.OutputWarning("Message Not Processed - " + vspMessage.ToString());
                                        }
                                    }
                                    else
                                    {
                                        Log.OutputWarning("Invalid Message for - " + vspMessage.ToString());
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("ClientQueueLoop - " + ex.Message);

                        // vspMessage holds the last frame parsed as a VspMessage in this drain,
                        // which may be an earlier frame than the one that failed.
                        if (vspMessage != null)
                        {
                            Log.OutputError("ClientQueueLoop - " + vspMessage.ToString());
                        }
                    }
                }

                // Wakes when clientQHandle is signalled or after
                // DATABASE_RETRY_PERIOD_MILLISECONDS, whichever comes first.
                clientQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            // The handle is closed only after runInBackground is cleared and the loop has exited.
            clientQHandle.Close();
        }

        /// <summary>
        /// Forwards raw frames from commandTSPSynchQ to the TSP socket and starts a click-to-call
        /// notification for screen-pop passthrough messages.
        /// </summary>
        private void commandTSPQueueLoop()
        {
            while (runInBackground)
            {
                if (commandTSPQ.Count >= 1)
                {
                    try
                    {
                        byte[] msg = null;

                        // synch with the outgoing Queue
                        while (commandTSPSynchQ.Count > 0)
                        {
                            msg = (byte[])commandTSPSynchQ.Dequeue();

                            // A frame dequeued while the socket is null or IsConnected is false is
                            // discarded, not put back.
                            if (sndStatusPortSocketTSP != null)
                            {
                                if (IsConnected())
                                {
                                    // Bytes go out unchanged; the VspMessage parse below only
                                    // feeds the debug log and the screen-pop check.
                                    sndStatusPortSocketTSP.Send(msg, msg.Length);

                                    VspMessage vspMessage = new VspMessage(msg);
                                    // Port updates are left out of the debug log.
                                    if (vspMessage.VspMsgType != VspMsgType.PortUpdate)
                                    {
                                        Log.OutputDebug("TSP - " + vspMessage.ToString());
                                    }

                                    if (vspMessage.VspMsgType == VspMsgType.Passthrough)
                                    {
                                        // The type test is a text search of the ToString output
                                        // for MSG_TYP|203| or MSG_TYP|206|, so it depends on that
                                        // rendering.
                                        string msgTyp2 = vspMessage.ToString();

                                        //Now checks for Screen Pop message types before launching thread
                                        if (msgTyp2.Contains("MSG_TYP|203|") || msgTyp2.Contains("MSG_TYP|206|"))
                                        {
                                            // Each matching message gets its own thread, so the
                                            // UDP send does not hold up the queue drain.
                                            Thread sendClickToCall = new System.Threading.Thread(new ParameterizedThreadStart(NotifyClickToCall));
                                            sendClickToCall.Start(msgTyp2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("commandTSPQueueLoop - " + ex.Message);
                    }
                }

                commandTSPQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            commandTSPQHandle.Close();
        }

        /// <summary>
        /// Sends the message text as one UDP datagram to a fixed port on the loopback address.
        /// Errors are written only to Debug output and are not rethrown. param must be a string,
        /// and the cast happens outside the try.
        /// </summary>
        internal static void NotifyClickToCall(object param)
        {
            string msg = (string)param;

            try
            {
                System.Net.IPAddress ipAddress = System.Net.IPAddress.Parse("127.0.0.1");
                UdpClient sender = new UdpClient(); //Our client
                sender.Connect(ipAddress, 48352); //Connected to Localhost and the ClickToCallPort (48352)

                // Encoding.Unicode is UTF-16 little-endian, so each character takes two bytes,
                // e.g. a 40-character message sends 80 bytes.
                byte[] msgbytes = System.Text.Encoding.Unicode.GetBytes(msg); //Packages Message into Bytes
                sender.Send(msgbytes, msgbytes.Length); //Sends Message

                sender.Close(); //Closes Client
            }
            catch (Exception e)
            {
                Debug.WriteLine("Failed to transmit packet: " + e.Message);
            }
        }

        /// <summary>
        /// Drains vmCommandSynchQ, passing each message to SendNspVMCommand in order. The bool
        /// result is ignored, so a failed send is not retried.
        /// </summary>
        private void vmCommandQueueLoop()
        {
            while (runInBackground)
            {
                if (vmCommandQ.Count >= 1)
                {
                    try
                    {
                        VspMessage vspMsg = null;

                        // synch with the outgoing Queue
                        while (vmCommandSynchQ.Count > 0)
                        {
                            // Items are cast to VspMessage, so anything else in the queue throws
                            // and ends the current drain through the catch below.
                            vspMsg = (VspMessage)vmCommandSynchQ.Dequeue();
                            SendNspVMCommand(vspMsg);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("vmCommandQueueLoop - " + ex.Message);
                    }
                }

                // Same wake rule as the other loops: the handle signal or the retry period,
                // whichever comes first.
                vmCommandQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            // Closed only once runInBackground is cleared and the loop exits.
            vmCommandQHandle.Close();
        }
    }
}
