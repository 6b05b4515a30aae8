/*
 * Distributes telephony traffic from the core service to every connected client held in
 * clientListDictionary. VSP messages, raw port-status bytes and queued LorritorEventArgs each go
 * through a fan-out that calls the matching method on each client's CoreTapiClient. Before VSP
 * messages are forwarded, area-code and device-information messages refresh the shared DialString
 * lists. Events reach clients asynchronously: PostEventToCoreService enqueues and signals, and
 * clientEventQueueLoop drains the queue and forwards each event while runInBackground holds. The
 * file also declares the static queues, wait handles and settings shared across the partial class,
 * plus helpers that refresh the dialog and log the settings.
 */
using System;
using System.Xml.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.BrivaZo.Sockets;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.BrivaZo {
    public partial class CoreTelephony : ICoreTapiServer
    {
        private static int CALL_ID_VSP_ORIGINATOR = 1000000000;
        private static int CALL_ID_EXT_MULTIPLIER = 100000;
                 
        private static bool        attemptConnect = false;

        /// <summary>
        /// Static, so every CoreTelephony instance shares one settings object; LogCurrentSettings
        /// and the socket classes read its ExtensionSettings.
        /// </summary>
        private static CoreTelephonySettings       coreTelephonySettings       = new CoreTelephonySettings();
        private static CoreTelephonyDefinitions     coreTelephonyDefinitions     = new CoreTelephonyDefinitions();

        private static VspMessage vspDynamicListMessage     = null;

        private static VspMessage vspMpxMessage             = null;
        private static VspMessage vspPassThroughMessage     = null;
        private static VspMessage vspWaveCommandMessage     = null;

        /// <summary>
        /// Work channels are declared as a queue, a companion queue and an AutoResetEvent created
        /// unsignaled. For the client-event channel, PostEventToCoreService enqueues on the
        /// companion queue and sets the handle, and clientEventQueueLoop waits on it. An
        /// AutoResetEvent resets after releasing one waiter, so each signal is consumed by a single
        /// wake-up.
        /// </summary>
        private static Queue clientQ = null;
        private static Queue clientSynchQ = null;
        private static EventWaitHandle clientQHandle = new AutoResetEvent(false);

        private static Queue commandQ = null;
        private static Queue commandSynchQ = null;
        private static EventWaitHandle commandQHandle = new AutoResetEvent(false);

        private static Queue commandTSPQ = null;
        private static Queue commandTSPSynchQ = null;
        private static EventWaitHandle commandTSPQHandle = new AutoResetEvent(false);

        private static Queue vmCommandQ = null;
        private static Queue vmCommandSynchQ = null;
        private static EventWaitHandle vmCommandQHandle = new AutoResetEvent(false);

        private static Queue vmXferQ = null;
        private static Queue vmXferSynchQ = null;
        private static EventWaitHandle vmXferQHandle = new AutoResetEvent(false);
        
        private static Queue mpxQ = null;
        private static Queue mpxSynchQ = null;
        private static EventWaitHandle mpxQHandle = new AutoResetEvent(false);

        /// <summary>
        /// Unlike the other channels, the sequential pair has no wait handle of its own.
        /// </summary>
        private static Queue sequentialQ = null;
        private static Queue sequentialSynchQ = null;

        private static Queue clientEventQ = null;
        private static Queue clientEventSynchQ = null;
        private static EventWaitHandle clientEventQHandle = new AutoResetEvent(false);

        private static Queue vmListCommandQ = null;
        private static Queue vmListCommandSynchQ = null;
        private static EventWaitHandle vmListCommandQHandle = new AutoResetEvent(false);

        private static Queue acdEventQ = null;
        private static Queue acdEventSynchQ = null;
        private static EventWaitHandle acdEventQHandle = new AutoResetEvent(false);

        private static Queue instantMessageReceiveQ = null;
        private static Queue instantMessageReceiveSynchQ = null;
        private static EventWaitHandle instantMessageReceiveQHandle = new AutoResetEvent(false);

        private static Queue instantMessageSendQ = null;
        private static Queue instantMessageSendSynchQ = null;
        private static EventWaitHandle instantMessageSendQHandle = new AutoResetEvent(false);

        private static CoreTelephonyDlg        coreTelephonyDlg        = null;

        private static bool     shuttingDown = false;
        private static StationSettings stationSettings = new StationSettings();

        private static ushort mpxSequence = 0;
        private static bool lockSettings = false;

        /// <summary>
        /// Updates shared dialing state from two message types, then forwards every message,
        /// whatever its type, to each client. The per-client try/catch keeps one failing client
        /// from stopping delivery to the rest. An exception outside it, such as from enumerating
        /// the keys, ends the whole fan-out and is logged by the outer catch.
        /// </summary>
        private void SendVspMessageToClients(VspMessage vspMessage)
        {
            try
            {
                if (vspMessage.CompareMsgTypes(PassthroughMessageType.AreaCodeList))
                {
                    Log.OutputDebug("Area Code List Message");
                    AreaCodesEventArgs areaCodesEventArgs = new AreaCodesEventArgs();
                    // The local lists are replaced only when the message parses: on a failed parse
                    // they keep their previous contents, and on success they are cleared first so
                    // no stale entries survive.
                    if (areaCodesEventArgs.InitializeMessage(vspMessage))
                    { 
                        DialString.LocalSevenDigitsList.Clear();
                        
                        foreach (string localNumber7 in areaCodesEventArgs.Local7List)
                        {
                            DialString.LocalSevenDigitsList.Add(localNumber7);
                        }

                        DialString.LocalTenDigitsList.Clear();
                        foreach (string localNumber10 in areaCodesEventArgs.Local10List)
                        {
                            DialString.LocalTenDigitsList.Add(localNumber10);
                        }
                    }
                }
                else if(vspMessage.CompareMsgTypes(PassthroughMessageType.DeviceInformationRequest))
                {
                    // Rebuilds the line access codes from coLines, and the default becomes the
                    // first entry that is not null or empty. Example: coLines of "8" and "9" gives
                    // codes 8 and 9 with default 8.
                    DialString.LineAccessCodes.Clear();
                    DialString.DefaultLineAccessCode = "";
                    foreach (string line in coLines)
                    {
                        if (String.IsNullOrEmpty(DialString.DefaultLineAccessCode))
                        {
                            DialString.DefaultLineAccessCode = line;
                        }
                        DialString.LineAccessCodes.Add(line);
                    }
                    // With no usable entry in coLines, for example an empty collection, the
                    // default falls back to "9".
                    if (String.IsNullOrEmpty(DialString.DefaultLineAccessCode))
                    {
                        DialString.DefaultLineAccessCode = "9";
                    }
                }

                ClientConnection clientListItem = null;
                foreach( int file in clientListDictionary.Keys )
                {
                    try
                    {
                        clientListItem = clientListDictionary[file];
                        // Entries with no client object or no CoreTapiClient are skipped silently.
                        if ((clientListItem != null) &&(clientListItem.CoreTapiClient != null))
                        {
                            clientListItem.CoreTapiClient.ProcessVspMessage(vspMessage);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("SendVspMessageToClients - VspMessage error - " + ex.Message);    
                    }
                } 
            }
            catch (Exception exc)
            {
                Log.OutputError("SendVspMessageToClients - VspMessage error - " + exc.Message);
            }
        }

        /// <summary>
        /// Same per-client fan-out as SendVspMessageToClients, passing the byte array unchanged to
        /// each CoreTapiClient without looking at its contents.
        /// </summary>
        private void SendPortStatusToClients(byte[] message)
        {
            try
            {
                ClientConnection clientListItem = null;
                foreach (int file in clientListDictionary.Keys)
                {
                    try
                    {
                        clientListItem = clientListDictionary[file];
                        if ((clientListItem != null) && (clientListItem.CoreTapiClient != null))
                        {
                            clientListItem.CoreTapiClient.ProcessPortStatus(message);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("SendPortStatusToClients - VspMessage error - " + ex.Message);
                    }
                }
            }
            catch (Exception exc)
            {
                Log.OutputError("SendPortStatusToClients - VspMessage error - " + exc.Message);
            }
        }

        /// <summary>
        /// Consumer side of PostEventToCoreService, meant to run on a background thread. Each pass
        /// forwards all queued events, then blocks until the handle is set or
        /// DATABASE_RETRY_PERIOD_MILLISECONDS elapses. As a result, runInBackground becoming false
        /// is noticed within one timeout even without a signal.
        /// </summary>
        private void clientEventQueueLoop()
        {
            while (runInBackground)
            {
                if (clientEventQ.Count >= 1)
                {

                    try
                    {
                        LorritorEventArgs lorritorEventArgs = null;

                        // Drains until empty, so several posts that arrive before one wake-up are
                        // all handled in the same pass. An exception stops the pass, and any items
                        // still queued wait for the next one.
                        while (clientEventSynchQ.Count > 0)
                        {
                            lorritorEventArgs = (LorritorEventArgs)clientEventSynchQ.Dequeue();
                            SendVspEventToClients(lorritorEventArgs);
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.OutputError("clientEventQueueLoop - " + exc.Message);
                    }
                }

                clientEventQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            // Closed only after the loop exits, so the wait above never runs on a closed handle.
            clientEventQHandle.Close();
        }

        /// <summary>
        /// Producer side: it enqueues and signals without waiting, so clients receive the event
        /// later on the loop's thread, in the order posted.
        /// </summary>
        public void PostEventToCoreService(LorritorEventArgs lorritorEventArg)
        {
            clientEventSynchQ.Enqueue(lorritorEventArg);
            clientEventQHandle.Set();
        }

        /// <summary>
        /// Forwards one event to each client; failures are logged per client and never reach the
        /// queue loop.
        /// </summary>
        private void SendVspEventToClients(LorritorEventArgs arg)
        {
            try
            {
                ClientConnection clientListItem = null;
                foreach( int file in clientListDictionary.Keys )
                {
                    try
                    {
                        clientListItem = clientListDictionary[file];
                        if ((clientListItem != null) && (clientListItem.CoreTapiClient != null))
                        {
                            clientListItem.CoreTapiClient.ProcessVspEvent(arg);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("SendVspEventToClients - VspMessage error - " + ex.Message);    
                    }
                } 
            }
            catch (Exception exc)
            {
                Log.OutputError("SendVspEventToClients - VspMessage error - " + exc.Message);
            }
        }

        /// <summary>
        /// Does nothing until a dialog exists; otherwise the extension-settings refresh is passed
        /// to LorritorHelper.UIThread together with the dialog instead of being called directly.
        /// </summary>
        private void UpdateCoreTelephonyDlg()
        {
            if (coreTelephonyDlg != null)
            {
                LorritorHelper.UIThread(coreTelephonyDlg, () => coreTelephonyDlg.UpdateExtensionSettings());
            }
        }

        /// <summary>
        /// Writes the active settings to the debug log. The password is never read here; a fixed
        /// mask is printed instead. Each port is shown as its prefix times 1000 plus the stored
        /// port, so a PortNumberPrefix of 5 with a CommandPort of 20 logs 5020. The TSP ports use
        /// PortTSPForwardPrefix instead.
        /// </summary>
        private void LogCurrentSettings()
        {
            Log.OutputDebug(String.Format("CoreTelephony Service Settings Ext - {0}  Pwd - {1} ", coreTelephonySettings.ExtensionSettings.Extension, "********"));
            Log.OutputDebug(String.Format("CoreTelephony Service Settings NSP Private - IP{0}  NSP Public IP - {1}",coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress, coreTelephonySettings.ExtensionSettings.NspPublicIPAddress));
            Log.OutputDebug(String.Format("CoreTelephony Service Settings Command Port - {0}   TSP Command Port - {1}", ((coreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000) + coreTelephonySettings.ExtensionSettings.CommandPort), ((coreTelephonySettings.ExtensionSettings.PortTSPForwardPrefix * 1000) + coreTelephonySettings.ExtensionSettings.CommandPortTSP)));
            Log.OutputDebug(String.Format("CoreTelephony Service Settings Status Port - {0}   TSP Status Port - {1}", ((coreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000) + coreTelephonySettings.ExtensionSettings.StatusPort), ((coreTelephonySettings.ExtensionSettings.PortTSPForwardPrefix * 1000) + coreTelephonySettings.ExtensionSettings.StatusPortTSP)));
            // The VM and add-in ports both use PortNumberPrefix.
            Log.OutputDebug(String.Format("CoreTelephony Service Settings VM Port - {0}    AddIn Port - {1}", ((coreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000) + coreTelephonySettings.ExtensionSettings.VmCommandPort), ((coreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000) + coreTelephonySettings.ExtensionSettings.AddInPort)));
            Log.OutputDebug(String.Format("CoreTelephony Service Settings Keep Heartbeat Active - {0}", coreTelephonySettings.KeepHeartbeatActive));
            // IsDatabaseOwner is read from the CoreTelephonySettings type, not from the
            // coreTelephonySettings instance like the other values.
            Log.OutputDebug(String.Format("CoreTelephony Service Settings Database Owner - {0}",CoreTelephonySettings.IsDatabaseOwner ));
            Log.OutputDebug(String.Format("CoreTelephony Service Settings Process as DB Owner - {0}", coreTelephonySettings.ProcessAsDatabaseOwner));
        }
    }
}
