/*
 * Connects a client application to a local core telephony service over .NET Remoting TCP channels
 * bound to the loopback address. The static CoreTapi property connects lazily. On first use it
 * gets a proxy to the server, registers the user name and identifier stored by RegisterClient, and
 * builds the one ElroZoTapi instance that listens on the port the server returns. The server calls
 * back through ProcessVspMessage, ProcessVspEvent and ProcessPortStatus, which queue the item and
 * signal a wait handle. Three worker threads drain those queues, route items to feature handlers
 * and raise the static events, switching to a Control's UI thread when the last subscriber is one.
 * Outbound requests go through SendPassthroughMessage and sibling wrappers. A soft phone path
 * writes settings to the current user's registry and starts a native library with a GUI update
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Lorritor.CoreServices.ElroZo.ClientServer;

using Lorritor.CoreServices.ElroZo.Logging;

using Lorritor.CoreServices.ElroZo.Tapi.VideoViewer;

using Microsoft.Win32;

using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// CoreTapi creates an instance once the server hands back a callback port. Nearly all state is
    /// static, so it is shared by the whole process. Any second instance would use the same queues,
    /// flags and wait handles as the first.
    /// </summary>
    public class ElroZoTapi : ICoreTapiClient
    {
        #region Dll Imports

        /// <summary>
        /// Native start of the soft phone. RegisterSoftPhone calls it once per process and treats a
        /// return value of zero as a failure to connect.
        /// </summary>
        [DllImport("PktDLL.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "Create")]
        internal static extern Int64 Create();

        /// <summary>
        /// Native shutdown of the soft phone. UnregisterSoftPhone calls it only while isSoftphone
        /// is set.
        /// </summary>
        [DllImport("PktDLL.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "Destroy")]
        internal static extern void Destroy();

        #endregion

        #region event definitions

        /// <summary>
        /// Raised from GuiUpdateCallBackFn with the speaker level first and the microphone level
        /// second, on the thread that runs the native callback, with no UI marshalling.
        /// </summary>
        public delegate void SoftphoneVolumeEventHandler(int volLevel, int micLevel);

        /// <summary>
        /// Raised directly on the message worker thread when a VspShutdown passthrough arrives;
        /// unlike the other events, it never passes through a Control's UI thread.
        /// </summary>
        public delegate void VspShutdownEventHandler();

        // Soft phone call backs
        internal static SoftphoneQueue.GuiUpdateCallBackDelegate GuiUpdateCallBackLocal = new SoftphoneQueue.GuiUpdateCallBackDelegate(GuiUpdateCallBackFn);

        /// <summary>
        /// Raised for each dequeued message once extSettings is loaded and VspMessageEventArgs
        /// accepts the message. It is raised after the type-specific routing in MessageQueueLoop,
        /// so feature handlers see the message first.
        /// </summary>
        public static event VspMessageEventHandler VspMessageEvent;

        /// <summary>
        /// Raised by PortStatusQueueLoop after the raw byte message parses into a
        /// PortStatusEventArg.
        /// </summary>
        public static event PortStatusUpdateEventHandler PortStatusEvent;

        /// <summary>
        /// Raised for ClientError passthrough messages after the error number and text have been
        /// logged.
        /// </summary>
        public static event ClientErrorEventHandler ClientErrorOccurred;

        /// <summary>
        /// Raised from EventQueueLoop when a StationProgrammingEventArgs arrives on the event
        /// queue.
        /// </summary>
        public static event StationProgrammingEventHandler StationProgrammingEvent;

        /// <summary>
        /// Raised for LcdDisplay passthrough messages, which RefreshLCD requests.
        /// </summary>
        public static event LCDChangedEventHandler LCDChanged;

        /// <summary>
        /// Raised for GetStateResponse messages. In the UI-thread branch the connected and pending
        /// flags are updated just before it fires.
        /// </summary>
        public static event ExtensionStatusUpdateEventHandler ExtensionStatusChanged;

        /// <summary>
        /// Raised for CurrentMode passthrough messages, which RefreshCurrentMode requests.
        /// </summary>
        public static event CurrentModeChangedUpdateEventHandler CurrentModeChanged;

        /// <summary>
        /// Raised for CallerId passthrough messages.
        /// </summary>
        public static event CallerIdChangedUpdateEventHandler CallerIdChanged;

        /// <summary>
        /// Raised for ConfStatus passthrough messages; RefreshConferenceStatus sends a
        /// ConfStatusReq.
        /// </summary>
        public static event ConferenceStatusChangedEventHandler ConferenceStatusChanged;

        /// <summary>
        /// Raised for CallForward passthrough messages, the same message type that
        /// RefreshCallForward and the CallForward methods send.
        /// </summary>
        public static event CallForwardChangedUpdateEventHandler CallForwardChanged;

        /// <summary>
        /// Raised for HoldingCalls passthrough messages, the type RequestHoldingCalls sends.
        /// </summary>
        public static event HoldingCallsUpdateEventHandler HoldingCallsEvent;

        /// <summary>
        /// Raised for HoldRecall passthrough messages.
        /// </summary>
        public static event HoldingRecallEventHandler HoldingRecallEvent;

        /// <summary>
        /// Raised for RingingExtensions passthrough messages, the type RequestRingingExtensions
        /// sends.
        /// </summary>
        public static event RingingExtensionsEventHandler RingingExtensionsEvent;

        /// <summary>
        /// Raised for WrapStatus passthrough messages.
        /// </summary>
        public static event WrapStatusUpdateEventHandler WrapStatusUpdate;

        /// <summary>
        /// Raised from EventQueueLoop for AcdEventArg items.
        /// </summary>
        public static event AcdEventHandler AcdEvent;

        /// <summary>
        /// Raised from EventQueueLoop for StationStatusEventArg items.
        /// </summary>
        public static event StationStatusUpdateEventHandler StatusUpdate;

        /// <summary>
        /// Raised from EventQueueLoop for SystemConfigEventArg items.
        /// </summary>
        public static event SystemConfigUpdateEventHandler SystemConfigUpdate;

        /// <summary>
        /// Raised for DateTimeResponse passthrough messages; RefreshDateTime sends the
        /// DateTimeRequest.
        /// </summary>
        public static event DateTimeUpdateEventHandler DateTimeEvent;

        /// <summary>
        /// Raised for PageZonesAllowed passthrough messages.
        /// </summary>
        public static event PageZonesAllowedEventHandler PageZonesAllowedEvent;

        /// <summary>
        /// Raised for LocalSiteNumber messages after DialString.LocalCabinetNumber has been
        /// updated.
        /// </summary>
        public static event LocalSiteEventHandler LocalSiteEvent;

        /// <summary>
        /// Raised for AreaCodeList messages after the DialString local seven- and ten-digit lists
        /// have been rebuilt.
        /// </summary>
        public static event AreaCodesEventHandler AreaCodesEvent;

        /// <summary>
        /// Raised when the native soft phone reports new levels; the same values are also stored in
        /// softphoneVol and softphoneMic.
        /// </summary>
        public static event SoftphoneVolumeEventHandler SoftphoneVolumeEvent;

        /// <summary>
        /// Raised with no arguments and no subscriber check beyond null, straight from
        /// PassThroughMessageNotify.
        /// </summary>
        public static event VspShutdownEventHandler VspShutdownEvent;

        #endregion

        #region Variable definitions

        /// <summary>
        /// Cached remoting proxy to the core server. It stays null until the first CoreTapi access
        /// and is reset to null when registration fails, so the next access tries again. MakeCoCall
        /// and DialPhone also lock on it, so those two need a connected proxy first.
        /// </summary>
        private static CoreTapiServer coreTapiServer = null;
        /// <summary>
        /// The instance built by CoreTapi. UnregisterClient reads its connectionPort to tell the
        /// server which client to drop.
        /// </summary>
        private static ElroZoTapi elroZoTapi = null;

        /// <summary>
        /// Identity sent to the server on its first registration. RegisterClient must set these
        /// values before CoreTapi is first used, because later changes are not sent again while the
        /// proxy stays cached.
        /// </summary>
        private static string applicationIdentifier = "";
        private static string applicationUserName = "";

        /// <summary>
        /// Callback port this instance listens on. A value of -1 means it is not registered, which
        /// is what the finalizer checks before unregistering.
        /// </summary>
        private int connectionPort = -1;

        /// <summary>
        /// Keeps the three worker loops running and gates enqueueing in the Process methods. While
        /// it is false, incoming items are dropped, not queued. The constructor sets it and the
        /// finalizer and UnregisterClient clear it.
        /// </summary>
        private static bool runInBackground = false;

        /// <summary>
        /// The worker loop reads Count on this raw queue as a quick check and dequeues through the
        /// synchronized wrapper below. Producers on remoting threads enqueue through the same
        /// wrapper.
        /// </summary>
        private static Queue messageQ = null;
        private static Queue messageSynchQ = null;
        /// <summary>
        /// Auto-reset, so each Set wakes one wait by the message loop. A Set that arrives while the
        /// loop is draining leaves the event signaled, so the next wait returns at once.
        /// </summary>
        private static EventWaitHandle messageQHandle = new AutoResetEvent(false);

        /// <summary>
        /// The event queue follows the same raw-queue-plus-synchronized-wrapper scheme as the
        /// message queue and has its own worker and wait handle.
        /// </summary>
        private static Queue eventQ = null;
        private static Queue eventSynchQ = null;
        private static EventWaitHandle eventQHandle = new AutoResetEvent(false);

        /// <summary>
        /// Holds raw port status byte arrays until PortStatusQueueLoop parses them.
        /// </summary>
        private static Queue portStatusQ = null;
        private static Queue portStatusSynchQ = null;
        private static EventWaitHandle portStatusQHandle = new AutoResetEvent(false);

        /// <summary>
        /// Extension settings fetched from the server. While this is null, MessageQueueLoop logs
        /// and drops every message. RegisterSoftPhone needs it loaded and its PcPhone flag set.
        /// </summary>
        private static ExtensionSettings extSettings = null;

        // Softphone variables
        private static bool needSoftphoneCreate = true;
        /// <summary>
        /// Decides which volume path applies: AdjustVolume works only when this is false and
        /// AdjustSoftphoneVolume only when it is true.
        /// </summary>
        internal static bool isSoftphone = false;
        /// <summary>
        /// Latest microphone level reported by the native callback, or set through SoftphoneMic.
        /// </summary>
        internal static int softphoneMic = 0;
        /// <summary>
        /// Latest speaker level reported by the native callback, or set through SoftphoneVol.
        /// </summary>
        internal static int softphoneVol = 0;

        // Remote main form and video viewer variables
        internal static bool connected = false;
        /// <summary>
        /// Set by MakeCoCall and DialPhone before they send. While it is set, later dial requests
        /// through those two methods send nothing. It is cleared only in the GetStateResponse
        /// handling on a Control's UI thread.
        /// </summary>
        internal static bool connectionStatePending = false;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Opens the callback side of the connection for the port the server assigned. It registers
        /// a loopback TCP server channel and publishes CoreTapiClient as a singleton at
        /// ElroZoTapiClientUri, then starts one worker thread per queue. The threads are foreground
        /// threads, so the process keeps running while their loops do.
        /// </summary>
        internal ElroZoTapi(int port)
        {
            try
            {
                connectionPort = port;

                IDictionary props = new System.Collections.Hashtable();
                // Putting the port in the channel name gives channels for different ports distinct
                // names when they are registered in the same process.
                props["name"] = "tcp-core-tapi" + port.ToString();
                props["port"] = port.ToString();
                // Listens only on the loopback interface, matching the loopback address the server
                // proxy is reached on.
                props["bindTo"] = "127.0.0.1";
                TcpChannel tcpChannel = new TcpChannel(props, null, null);
                ChannelServices.RegisterChannel(tcpChannel, false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(CoreTapiClient), "ElroZoTapiClientUri", WellKnownObjectMode.Singleton);

                // At this point elroZoTapi still holds any previous instance, because the caller
                // assigns the new one only after this constructor returns. So a former
                // registration's port is released on the server and extSettings is cleared.
                // coreTapiServer is already set by the caller, so the CoreTapi access inside does
                // not start another connection.
                UnregisterClient();

                // Must come after UnregisterClient, which clears this flag; set any earlier, the
                // loops started below would exit at once.
                runInBackground = true;

                // Each queue and its wrapper are created before the thread that reads them starts,
                // so the loop never sees a null queue.
                messageQ = new Queue();
                messageSynchQ = Queue.Synchronized(messageQ);

                ThreadStart threadDelegate = new ThreadStart(MessageQueueLoop);
                Thread newThread = new Thread(threadDelegate);
                newThread.Start();

                eventQ = new Queue();
                eventSynchQ = Queue.Synchronized(eventQ);

                ThreadStart threadDelegate2 = new ThreadStart(EventQueueLoop);
                Thread newThread2 = new Thread(threadDelegate2);
                newThread2.Start();

                portStatusQ = new Queue();
                portStatusSynchQ = Queue.Synchronized(portStatusQ);

                ThreadStart threadDelegate3 = new ThreadStart(PortStatusQueueLoop);
                Thread newThread3 = new Thread(threadDelegate3);
                newThread3.Start();
            }
            catch (Exception exception)
            {
                // After logging, the exception reaches CoreTapi, whose catch resets the proxy to
                // null so a later access tries the whole connection again.
                Log.OutputError("ElroZoTapi Failed " + exception.Message + " - " + exception.StackTrace);
                throw exception;
            }
        }

        /// <summary>
        /// Runs on the garbage collector's finalizer thread. It stops the loops and releases this
        /// instance's port on the server. Failures are logged, not thrown, because an exception
        /// escaping a finalizer ends the process.
        /// </summary>
        ~ElroZoTapi()
        {
            runInBackground = false;

            // Skips the server call when the port was never assigned or was already released, and
            // marks it released after success so it is not unregistered twice.
            if (connectionPort != -1)
            {
                try
                {
                    CoreTapi.UnregisterClient(connectionPort);
                    connectionPort = -1;
                }
                catch (Exception exception)
                {
                    Log.OutputError("CoreTapi Initialization Failed " + exception.Message + " - " + exception.StackTrace);
                }
            }
        }

        #endregion

        #region ICoreTapiClient Members

        /// <summary>
        /// Callback from the server. It only queues and signals, so MessageQueueLoop does the
        /// parsing and event raising on its own thread, not the caller's. Messages that arrive
        /// while runInBackground is false are dropped.
        /// </summary>
        public void ProcessVspMessage(VspMessage vspMessage)
        {
			if (runInBackground)
			{
                messageSynchQ.Enqueue(vspMessage);
                messageQHandle.Set();
			}
        }

        /// <summary>
        /// Callback for typed events. The debug log reads the argument's type, so a null argument
        /// throws here and can never reach the event queue.
        /// </summary>
        public void ProcessVspEvent(Tapi.LorritorEventArgs lorritorEventArg)
        {
			if (runInBackground)
			{
                Log.OutputDebug("ProcessVspEvent - " + lorritorEventArg.GetType().ToString());

                eventSynchQ.Enqueue(lorritorEventArg);
                eventQHandle.Set();
			}
        }

        /// <summary>
        /// Sends an event the other way, from this client to the server. Reading CoreTapi connects
        /// and registers first if that has not happened yet, and exceptions from the call are not
        /// caught here.
        /// </summary>
        public static void PostEventToCoreService(Tapi.LorritorEventArgs lorritorEventArg)
        {
            Log.OutputDebug("PostEventToCoreService - " + lorritorEventArg.GetType().ToString());

            CoreTapi.PostEventToCoreService(lorritorEventArg);
        }

        /// <summary>
        /// Queues the raw bytes unparsed; PortStatusQueueLoop builds the PortStatusEventArg, and
        /// only when a subscriber exists.
        /// </summary>
        public void ProcessPortStatus(byte[] message)
        {
			if (runInBackground)
			{
                portStatusSynchQ.Enqueue(message);
                portStatusQHandle.Set();
			}
        }

        #endregion

        #region Initialization routines

        /// <summary>
        /// Sends a parameterless CurrentMode passthrough. An incoming message of the same type is
        /// turned into CurrentModeChanged by PassThroughMessageNotify.
        /// </summary>
        public static void RefreshCurrentMode()
        {
            SendPassthroughMessage(PassthroughMessageType.CurrentMode, null);
        }

        /// <summary>
        /// A parameterless CallForward passthrough; CallForward messages that arrive are raised as
        /// CallForwardChanged.
        /// </summary>
        public static void RefreshCallForward()
        {
            SendPassthroughMessage(PassthroughMessageType.CallForward, null);
        }

        /// <summary>
        /// A parameterless RingingExtensions passthrough; RingingExtensions messages that arrive
        /// are raised as RingingExtensionsEvent.
        /// </summary>
        public static void RequestRingingExtensions()
        {
            SendPassthroughMessage(PassthroughMessageType.RingingExtensions, null);
        }

        #endregion

        #region Methods to Start and Stop the Core Telephony Service

        /// <summary>
        /// Reads the server port from CoreTapiSettings.xml. The file is looked for under the common
        /// application data folder, or in a RunLocal folder beside the executable when that folder
        /// exists. Any exception falls back to port 15000. CoreTapi calls this twice per connection
        /// attempt, once for the URL and once for the log line, so the file is read twice.
        /// </summary>
        public static int GetServerConnectionPort()
        {
            int port = 0;

            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\LORRITOR\ElroZoTelephony";
                string startupPath = Application.StartupPath;
                string fullPath = startupPath + Path.DirectorySeparatorChar + "RunLocal";
                // A RunLocal folder takes priority over the shared folder, so a copy of the
                // program with that folder uses its own settings file.
                if (Directory.Exists(fullPath))
                {
                    path = fullPath;
                }

                string filename = "CoreTapiSettings.xml";

                ElroZoSettings settings = ElroZoSettings.Load(path + Path.DirectorySeparatorChar + filename);

                // When no settings file exists after Load returns, the loaded settings are saved
                // to that path, creating the folder first if needed, so later runs find a file
                // there.
                if (!File.Exists(path + Path.DirectorySeparatorChar + filename))
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    settings.Save(path + Path.DirectorySeparatorChar + filename);
                }

                port = settings.Connection;
            }
            catch (Exception exception)
            {
                Log.OutputError("Unable to load Core TAPI Settings data! - " + exception.Message + " - " + exception.StackTrace);
                port = 15000;
            }

            return port;
        }

        /// <summary>
        /// Stores the identity and then reads CoreTapi, which connects and registers on first use.
        /// It returns false when the server refused registration, because CoreTapi then returns
        /// null; connection exceptions propagate. On success it refreshes extSettings, which lets
        /// MessageQueueLoop begin handling messages.
        /// </summary>
        public static bool RegisterClient(string userName, string identifier)
        {
            applicationUserName = userName;
            applicationIdentifier = identifier;

            CoreTapiServer coreServer = CoreTapi;
            if (coreServer != null)
            {
                extSettings = GetExtensionSettings();

                return true;
            }

            return false;

        }

        /// <summary>
        /// Clears runInBackground first, so the Process methods stop queuing and each worker loop
        /// exits after its next wake, within about a second. Returns true only when an instance
        /// exists and the server call succeeded. The proxy and instance stay cached, so a later
        /// CoreTapi access reuses them without registering again.
        /// </summary>
        public static bool UnregisterClient()
        {
            bool flag = false;

            try
            {
                runInBackground = false;
                if (elroZoTapi != null)
                {
                    CoreTapi.UnregisterClient(elroZoTapi.connectionPort);
                    extSettings = null;
                    flag = true;
                }
            }
            catch (Exception exception)
            {
                Log.OutputError("CoreTapi Initialization Failed " + exception.Message + " - " + exception.StackTrace);
            }

            return flag;
        }

        /// <summary>
        /// Fetches the settings from the server and caches them in extSettings, which both the
        /// message loop and RegisterSoftPhone depend on.
        /// </summary>
        public static ExtensionSettings GetExtensionSettings()
        {
            extSettings = CoreTapi.GetExtensionSettings();

            return extSettings;
        }

        /// <summary>
        /// Used only when the extension settings have PcPhone set. The extension's network and port
        /// values are written under the current user's Software\LorritorPktDrv key on every call.
        /// The native callback hookup and Create run only on the first call in the process, because
        /// needSoftphoneCreate is cleared before Create and never set again.
        /// </summary>
        public static void RegisterSoftPhone()
        {
            if (extSettings != null && extSettings.PcPhone)
            {
                isSoftphone = true;

                using (RegistryKey localKey = Registry.CurrentUser)
                {
                    using (RegistryKey softwareKey = localKey.CreateSubKey("Software"))
                    {
                        using (RegistryKey lorritorPktDrvKey = softwareKey.CreateSubKey("LorritorPktDrv"))
                        {
                            lorritorPktDrvKey.SetValue("PC Mac Address", extSettings.PcMacAddress, RegistryValueKind.String);
                            lorritorPktDrvKey.SetValue("Local Address", extSettings.LocalAddress, RegistryValueKind.String);
                            lorritorPktDrvKey.SetValue("Source Port", extSettings.SourcePort, RegistryValueKind.DWord);
                            lorritorPktDrvKey.SetValue("KSU Address", extSettings.KsuAddress, RegistryValueKind.String);
                            lorritorPktDrvKey.SetValue("KSU Public Address", extSettings.KsuPublicAddress, RegistryValueKind.String);
                            lorritorPktDrvKey.SetValue("Dest Port", extSettings.DestPort, RegistryValueKind.DWord);
                            lorritorPktDrvKey.SetValue("Extension", extSettings.Extension, RegistryValueKind.DWord);
                            // Remote is stored inverted from LocalOperatingMode: local mode true
                            // writes 0, and false writes 1.
                            lorritorPktDrvKey.SetValue("Remote", extSettings.LocalOperatingMode ? 0 : 1, RegistryValueKind.DWord);

                            if (needSoftphoneCreate)
                            {
                                // Cleared before Create is tried, so a failed Create is not
                                // attempted again by later calls.
                                needSoftphoneCreate = false;

	                            // GuiUpdateCallBackLocal lives in a static field, so the delegate
	                            // handed to native code stays referenced for the life of the
	                            // process and is not garbage collected while native code may still
	                            // call it.
	                            SoftphoneQueue.GuiUpdateCallback(GuiUpdateCallBackLocal);
		
                                long status = Create();
								if (status == 0) 
								{
                                    Log.OutputError("Error connecting softphone");
                                    return;
								}
                                else
                                {
                                    Log.OutputInfo("Softphone Connected");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without loaded settings or the PcPhone flag, volume control goes through the
                // desk phone path in AdjustVolume.
                isSoftphone = false;
            }
        }

        /// <summary>
        /// Destroy runs only when RegisterSoftPhone marked the soft phone active.
        /// needSoftphoneCreate is not reset here, so a later RegisterSoftPhone rewrites the
        /// registry but does not call Create again.
        /// </summary>
        public static void UnregisterSoftPhone()
        {
            if (isSoftphone)
            {
                Destroy();
                isSoftphone = false;
            }
        }

        /// <summary>
        /// Native soft phone update callback. The index is turned into a pointer by
        /// SoftphoneQueue.GetValue, and the GUPDATE structure is copied into managed memory. After
        /// the switch the pointer is freed with FreeCoTaskMem, so the native side must have
        /// allocated it that way and must not use it after this call.
        /// </summary>
        private static void GuiUpdateCallBackFn(long lUpdateIndex)
        {
            IntPtr hDataPtr = SoftphoneQueue.GetValue(lUpdateIndex);

            SoftphoneQueue.GUPDATE pGUPDATE = (SoftphoneQueue.GUPDATE)System.Runtime.InteropServices.Marshal.PtrToStructure(hDataPtr, typeof(SoftphoneQueue.GUPDATE));

            switch (pGUPDATE.bCommand)
            {
                // Command 10 is accepted with no action.
                case 10:
                    break;
                // Command 18 carries both volume levels. They are stored first and then raised
                // through SoftphoneVolumeEvent on this callback thread.
                case 18:
                    softphoneVol = pGUPDATE.lSpkrVol;
                    softphoneMic = pGUPDATE.lMicVol;
                    Log.OutputInfo("GuiUpdateCallBackDelegate Changed Volumes Spkr " + softphoneVol + " Mic " + softphoneMic);
                    if (SoftphoneVolumeEvent != null)
                    {
                        SoftphoneVolumeEvent(pGUPDATE.lSpkrVol, pGUPDATE.lMicVol);
                    }
                    break;
                // Every other command is answered by sending the shared MsgOut structure back with
                // its command set to 5.
                default:
                    SoftphoneQueue.MsgOut.bCommand = 5;
                    SoftphoneQueue.SendEvent(ref SoftphoneQueue.MsgOut);
                    break;
            }

            Marshal.FreeCoTaskMem(hDataPtr);
        }

        #endregion

        #region Extension Settings

        /// <summary>
        /// The server reports the reason for a rejected update through its out parameter, which is
        /// passed back through this ref argument. Like the other direct CoreTapi wrappers in this
        /// region, exceptions are not caught.
        /// </summary>
        public static bool UpdateExtensionSettings(ExtensionSettings extensionSettings, ref string errorMessage)
        {
            return CoreTapi.UpdateExtensionSettings(extensionSettings, out errorMessage);
        }

        public static void UpdateExtensionDatabaseLocation(string acdDBLocation)
        {
            CoreTapi.UpdateExtensionDatabaseLocation(acdDBLocation);
        }

        /// <summary>
        /// Direct server setting; reading CoreTapi may connect and register first, and remoting
        /// failures reach the caller.
        /// </summary>
        public static void SetKeepHeartbeatActive(bool alwaysSendHeartbeat)
        {
            CoreTapi.SetKeepHeartbeatActive(alwaysSendHeartbeat);
        }

        public static bool GetKeepHeartbeatActive()
        {
            return CoreTapi.GetKeepHeartbeatActive();
        }

        /// <summary>
        /// Returns the server's result of the request; exceptions propagate.
        /// </summary>
        public static bool SetProcessAsDbOwner(bool processAsDbOwner)
        {
            return CoreTapi.SetProcessAsDbOwner(processAsDbOwner);
        }

        public static bool GetSetProcessAsDbOwner()
        {
            return CoreTapi.GetSetProcessAsDbOwner();
        }

        #endregion

        #region Station Programming

        /// <summary>
        /// Passes the data object to the server as is; no local validation is done.
        /// </summary>
        public static void UpdateStationProgrammingData(Tapi.StationProgramming.StationProgrammingBase data)
        {
            CoreTapi.UpdateStationProgrammingData(data);
        }

        #endregion

        #region System Information

        /// <summary>
        /// A parameterless AreaCodeList passthrough. Incoming AreaCodeList messages rebuild the
        /// DialString local number lists and raise AreaCodesEvent.
        /// </summary>
        public static void RefreshAreaCodeList()
        {
            SendPassthroughMessage(PassthroughMessageType.AreaCodeList, null);
        }

        /// <summary>
        /// Incoming LocalSiteNumber messages update DialString.LocalCabinetNumber before
        /// LocalSiteEvent is raised.
        /// </summary>
        public static void RefreshLocalSiteNumber()
        {
            SendPassthroughMessage(PassthroughMessageType.LocalSiteNumber, null);
        }

        /// <summary>
        /// Sends an LcdDisplay passthrough carrying a fixed key code parameter; LcdDisplay messages
        /// that arrive are raised as LCDChanged.
        /// </summary>
        public static void RefreshLCD()
        {
            SendPassthroughMessage(PassthroughMessageType.LcdDisplay, new string[] { "KEY_COD", "21~" });
        }

        /// <summary>
        /// A direct server call, not a passthrough, so failures propagate instead of only being
        /// logged.
        /// </summary>
        public static void RefreshStationStatus()
        {
            CoreTapi.RefreshStationStatus();
        }

        public static void RefreshExtensionStatus()
        {
            // GetStateResponse messages that arrive are the ones that update the connected and
            // pending flags used by MakeCoCall and DialPhone.
            SendPassthroughMessage(PassthroughMessageType.GetStateRequest, null);
        }

        /// <summary>
        /// Sends a VspStartRequest passthrough with fixed application parameters; any reply is
        /// handled through the normal passthrough routing.
        /// </summary>
        public static void UpdateSystemConfig()
        {
            SendPassthroughMessage(PassthroughMessageType.VspStartRequest, new string[] { "VIP_APP", "VIP7" });
        }

        #endregion

        #region System Configuration

        internal static bool IsSoftphone
        {
            get
            {
                return isSoftphone;
            }
        }

        /// <summary>
        /// Direct server call; exceptions reach the caller.
        /// </summary>
        public static void RefreshSystemConfig()
        {
            CoreTapi.RefreshSystemConfig();
        }

        /// <summary>
        /// The force flag is passed to the server unchanged.
        /// </summary>
        public static void RefreshDssKeys(bool force)
        {
            CoreTapi.RefreshDssKeys(force);
        }


        public static void RefreshDateTime()
        {
            SendPassthroughMessage(PassthroughMessageType.DateTimeRequest, null);
        }

        public static void RequestPageZonesAllowed()
        {
            SendPassthroughMessage(PassthroughMessageType.PageZonesAllowed, null);
        }

        public static void RequestHoldingCalls()
        {
            SendPassthroughMessage(PassthroughMessageType.HoldingCalls, null);
        }

        /// <summary>
        /// Desk phone volume only; nothing is sent while the soft phone is active. The level is
        /// clamped to 0 through 7, so 9 becomes 7 and -2 becomes 0. An OnHook mode sends nothing,
        /// and other modes are sent as the enum's integer value.
        /// </summary>
        public static void AdjustVolume(OffHookMode offHookMode, int level)
        {
            if (!isSoftphone)
            {
                if (level < 0)
                    level = 0;
                if (level > 7)
                    level = 7;

                if (offHookMode == OffHookMode.OnHook)
                    return;

                SendPassthroughMessage(PassthroughMessageType.VolumeChange, new string[] { "MODE", ((int)offHookMode).ToString(), "VOLUME", level.ToString() });
            }
        }

        /// <summary>
        /// Soft phone only. The levels go to SoftphoneQueue unclamped, microphone first, and the
        /// stored values change only when the native callback reports back.
        /// </summary>
        public static void AdjustSoftphoneVolume(int micLevel, int volume)
        {
            if (isSoftphone)
            {
                SoftphoneQueue.VolumeChange(micLevel, volume);
            }
        }

        #endregion

        #region String Dialing

        /// <summary>
        /// Both outputs are cleared first, so a false result leaves them empty. The dial plan
        /// string must split on '@' into exactly two parts. For example, "9@5551234" gives lac "9"
        /// and dialNumber "5551234", while a string with no '@' or with two of them returns false.
        /// The number must not be null, since it is trimmed before the check.
        /// </summary>
        public static bool GetDialNumber(string number, ref string dialNumber, ref string lac)
        {
            bool found = false;
            lac = "";
            dialNumber = "";

            if (number.Trim().Length > 0)
            {
                string dialPlanNumber = DialString.GetDialPlanNumber(number);
                string[] parts = dialPlanNumber.Split(new char[] { '@' });
                if (parts.Length == 2)
                {
                    found = true;
                    lac = parts[0];
                    dialNumber = parts[1];
                }
            }
            return found;
        }

        /// <summary>
        /// Direct server read; unlike SetLastSyncError, exceptions are not caught here.
        /// </summary>
        public static string GetLastSyncError()
        {
            return CoreTapi.GetLastSyncError();
        }

        /// <summary>
        /// Failures are logged and swallowed, so callers cannot tell whether the server stored the
        /// text.
        /// </summary>
        public static void SetLastSyncError(string lastError)
        {
            try
            {
                CoreTapi.SetLastSyncError(lastError);
            }
            catch (Exception exception)
            {
                Log.OutputError("SetLastSyncError Failed " + exception.Message + " - " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Cleans the number and maps it through the dial plan. The add-on is taken from the raw
        /// input, not the cleaned one. The LAC keeps its trailing '@', and the add-on is appended
        /// to the digits. For example, a dial plan result "9@5551234" with add-on "12" sends LAC
        /// "9@" and DIAL_ST "555123412". The dial plan string is returned even when it does not
        /// split into two parts and nothing was sent.
        /// </summary>
        public static string DialNumber(string number, string name)
        {
            string aNumber = DialString.CleanNumber(number);
            string aAddOn = DialString.AddOnNumber(number);
            string dialNumber = DialString.GetDialPlanNumber(aNumber);
            string[] parts = dialNumber.Split(new char[] { '@' });
            if (parts.Length == 2)
            {
                string lac = parts[0] + "@";
                string dialDigits = parts[1];
                if (!string.IsNullOrEmpty(aAddOn))
                {
                    dialDigits = dialDigits + aAddOn;
                }

                // The caller name, when given, is sent upper-cased under CALLER; the digits are
                // upper-cased in both forms.
                if (string.IsNullOrEmpty(name))
                {
                    SendPassthroughMessage(PassthroughMessageType.DialString, new string[] { "LAC", lac, "DIAL_ST", dialDigits.ToUpper() });
                }
                else
                {
                    SendPassthroughMessage(PassthroughMessageType.DialString, new string[] { "LAC", lac, "DIAL_ST", dialDigits.ToUpper(), "CALLER", name.ToUpper() });
                }
            }
            return dialNumber;
        }

        /// <summary>
        /// Locks on the cached proxy, so CoreTapi must already be connected. A call is placed only
        /// when none is connected or pending, and the pending flag is set before anything is sent
        /// so that later callers are turned away.
        /// </summary>
        private static void MakeCoCall(string number, string name)
        {
            Monitor.Enter(coreTapiServer);

            if (!connected && !connectionStatePending)
            {
                connectionStatePending = true;

                // Strips spaces, parentheses and hyphens only: "(555) 123-4567" becomes
                // "5551234567", while other characters such as '+' or '.' stay.
                number = number.Replace(" ", "");
                number = number.Replace("(", "");
                number = number.Replace(")", "");
                number = number.Replace("-", "");

                if (!string.IsNullOrEmpty(number))
                {
                    if (string.IsNullOrEmpty(name))
                    {
                        // Goes through the Juniper passthrough path, not the regular one. The IP
                        // value is sent as the literal "[LOCALIP]" text.
                        SendJuniperPassthroughMessage(PassthroughMessageType.PlaceCoCall, new string[] { "IP", "[LOCALIP]", "NUMBER", number });
                    }
                    else
                    {
                        SendJuniperPassthroughMessage(PassthroughMessageType.PlaceCoCall, new string[] { "IP", "[LOCALIP]", "NUMBER", number, "CALLED", name.ToUpper() });
                    }
                }
            }

            Monitor.Exit(coreTapiServer);
        }

        /// <summary>
        /// Same gating and number cleanup as MakeCoCall, but it sends a regular DialString
        /// passthrough with no LAC, unlike DialNumber.
        /// </summary>
        private static void DialPhone(string number, string callerName)
        {
            Monitor.Enter(coreTapiServer);

            if (!connected && !connectionStatePending)
            {
                connectionStatePending = true;

                number = number.Replace(" ", "");
                number = number.Replace("(", "");
                number = number.Replace(")", "");
                number = number.Replace("-", "");

                if (!string.IsNullOrEmpty(number))
                {
                    if (string.IsNullOrEmpty(callerName))
                    {
                        SendPassthroughMessage(PassthroughMessageType.DialString, new string[] { "DIAL_ST", number });
                    }
                    else
                    {
                        SendPassthroughMessage(PassthroughMessageType.DialString, new string[] { "DIAL_ST", number, "CALLER", callerName.ToUpper() });
                    }
                }
            }

            Monitor.Exit(coreTapiServer);
        }

        /// <summary>
        /// Always releases with a call ID of "0"; no other call ID can be chosen through this
        /// method.
        /// </summary>
        public static void HangUp()
        {
            SendPassthroughMessage(PassthroughMessageType.Release, new string[] { "CALL_ID", "0" });
        }

        /// <summary>
        /// Turns each character that LorritorHelper.IsNumeric accepts into a key code followed by
        /// '~'. '0' maps to "10" and other digits map to themselves, so "1203" becomes "1~2~10~3~".
        /// Other characters are skipped, and an input with no accepted characters sends nothing.
        /// </summary>
        public static void DialDigits(string digits)
        {
            string keyCodes = "";

            foreach (char digit in digits)
            {
                if (LorritorHelper.IsNumeric(digit))
                {
                    if (digit == '0')
                    {
                        keyCodes += "10";
                    }
                    else
                    {
                        keyCodes += digit;
                    }

                    keyCodes += "~";
                }
            }

            // Perform specific station programming and dialing based on the keyCode string
            if (keyCodes.Length > 0)
            {
                Tapi.Keys.LorritorKeys.DoKeyPressCode(keyCodes);
            }
        }

        public static void ServiceObserve(string digits)
        {
            // Because we are dialing a service observe string this is slightly different. 
            // Dial the service observe code first, then dial the extension to observe.
            Tapi.Keys.LorritorKeys.DoKeyPressCode("1377~");
            // The extension goes through DialDigits, so characters other than digits are dropped
            // after the prefix code has already been sent.
            DialDigits(digits);
        }

        public static void AddToConference(string number)
        {
            // The number is sent under CONF_NM as given, with no cleanup or dial plan mapping.
            SendPassthroughMessage(PassthroughMessageType.ConfAdd, new string[] { "CONF_NM", number });
        }

        public static void JoinConference()
        {
            // Joins through the keys feature layer, not through a passthrough message.
            Tapi.Keys.LorritorKeysFeatures.Conference();
        }

        public static void RemoveFromConference(string confID)
        {
            // Removes by the call ID string taken from conference status, not by number.
            SendPassthroughMessage(PassthroughMessageType.ConfRemove, new string[] { "CALL_ID", confID });
        }

        public static void RefreshConferenceStatus()
        {
            SendPassthroughMessage(PassthroughMessageType.ConfStatusReq, null);
        }

        /// <summary>
        /// An empty number or the None type clears forwarding with LOGOFF TRUE. Otherwise the type
        /// selects the key: CF_EXT, CF_MB or CF_NUMBER. Any other type value sends nothing.
        /// </summary>
        public static void CallForward(string number, CallFwdType callFwdType)
        {
            if (string.IsNullOrEmpty(number) || callFwdType == CallFwdType.None)
            {
                SendPassthroughMessage(PassthroughMessageType.CallForward, new string[] { "LOGOFF", "TRUE" });
            }
            else if (callFwdType == CallFwdType.Extension)
            {
                SendPassthroughMessage(PassthroughMessageType.CallForward, new string[] { "CF_EXT", number });
            }
            else if (callFwdType == CallFwdType.Mailbox)
            {
                SendPassthroughMessage(PassthroughMessageType.CallForward, new string[] { "CF_MB", number });
            }
            else if (callFwdType == CallFwdType.External)
            {
                SendPassthroughMessage(PassthroughMessageType.CallForward, new string[] { "CF_NUMBER", number });
            }
        }

        /// <summary>
        /// An empty number clears forward-no-answer. Otherwise the number is sent with CFNA ENABLED
        /// or DISABLED, so a target can be stored without being switched on.
        /// </summary>
        public static void CallForwardNoAnswer(string number, bool enable)
        {
            if (string.IsNullOrEmpty(number))
            {
                SendPassthroughMessage(PassthroughMessageType.CallForward, new string[] { "CFNA", "CLEAR" });
            }
            else
            {
                if (enable)
                {
                    SendPassthroughMessage(PassthroughMessageType.CallForward, new string[] { "CFNA_NUMBER", number, "CFNA", "ENABLED" });
                }
                else
                {
                    SendPassthroughMessage(PassthroughMessageType.CallForward, new string[] { "CFNA_NUMBER", number, "CFNA", "DISABLED" });
                }
            }
        }

        /// <summary>
        /// BLIND is sent as ENABLED or DISABLED in every form. The transfer type selects the target
        /// key. External numbers that DialString.isLorritorLink accepts go as a dial string with
        /// LAC "0", and other external numbers go as XFER_NUM. Type values not listed send nothing.
        /// </summary>
        public static void Transfer(string number, TransferType transferType, bool blind)
        {
            string blindMode = "DISABLED";
            if (blind)
            {
                blindMode = "ENABLED";
            }

            if (transferType == TransferType.Extension)
            {
                SendPassthroughMessage(PassthroughMessageType.Transfer, new string[] { "BLIND", blindMode, "XFER_EXT", number });
            }
            else if (transferType == TransferType.Mailbox)
            {
                SendPassthroughMessage(PassthroughMessageType.Transfer, new string[] { "BLIND", blindMode, "XFER_MB", number });
            }
            else if (transferType == TransferType.SpeedDial)
            {
                SendPassthroughMessage(PassthroughMessageType.Transfer, new string[] { "BLIND", blindMode, "XFER_SSD", number });
            }
            else if (transferType == TransferType.External)
            {
                if (DialString.isLorritorLink(number))
                {
                    SendPassthroughMessage(PassthroughMessageType.Transfer, new string[] { "BLIND", blindMode, "XFER_DIAL_ST", number, "LAC", "0" });
                }
                else
                {
                    SendPassthroughMessage(PassthroughMessageType.Transfer, new string[] { "BLIND", blindMode, "XFER_NUM", number });
                }
            }
        }

        /// <summary>
        /// The zone is sent as its decimal string with no range check.
        /// </summary>
        public static void PageZone(int zone)
        {
            SendPassthroughMessage(PassthroughMessageType.PageZone, new string[] { "PAGE_ZN", zone.ToString() });
        }

        /// <summary>
        /// Only a code that LorritorHelper.IsNumeric accepts is pressed, framed by a fixed prefix
        /// code: "42" becomes "1412~42~". Other input is ignored.
        /// </summary>
        public static void ApplyAccountCode(string code)
        {
            if (LorritorHelper.IsNumeric(code))
            {
                Tapi.Keys.LorritorKeys.DoKeyPressCode("1412~" + code + "~");
            }
        }

        /// <summary>
        /// Non-numeric lines are ignored. A numeric line is appended straight after the fixed LED
        /// code prefix, with no trailing '~'.
        /// </summary>
        public static void SelectCoLine(string line)
        {
            if (LorritorHelper.IsNumeric(line))
            {
                SendPassthroughMessage(PassthroughMessageType.SendKey, new string[] { "LED_COD", "~2322~" + line });
            }
        }

        /// <summary>
        /// Maps a feature key type to its action through a chain of comparisons. The code argument
        /// is used only by AcctCode, AcdAdmin, AcdLogOnOff and ServiceObserve. The PageZone types
        /// map to the fixed zone numbers shown, and any type not listed, LoopKey included, does
        /// nothing.
        /// </summary>
        public static void ProcessFeatureKeyCode(LorritorFeatureKeyType lorritorFeatureKeyType, string code)
        {
            if (lorritorFeatureKeyType == LorritorFeatureKeyType.AcctCode)
            {
                ApplyAccountCode(code);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.AcdAdmin)
            {
                Tapi.Keys.LorritorKeysCommands.AcdAdmin(code);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.AcdAgentWrap)
            {
                Tapi.Keys.LorritorKeysCommands.AcdWrap();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.AcdLogOnOff)
            {
                Tapi.Keys.LorritorKeysCommands.AgentLogonOff(code);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.BackgroundAnnounce)
            {
                Tapi.Keys.LorritorKeysCommands.BackAnnounce();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.CallerId)
            {
                Tapi.Keys.LorritorKeysCommands.CallerID();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.DoorUnlock)
            {
                Tapi.Keys.LorritorKeysCommands.DoorUnlock();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.Headset)
            {
                Tapi.Keys.LorritorKeysCommands.Headset();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.LoopKey)
            {
                // Well, we are pass this, don't know what this key is used for.
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.ManualDayNight)
            {
                Tapi.Keys.LorritorKeysCommands.DayNight();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.Monitor)
            {
                Tapi.Keys.LorritorKeysCommands.MessageMon();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.OverHeadPage)
            {
                Tapi.Keys.LorritorKeysCommands.OverheadPage();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.OverrideRing)
            {
                Tapi.Keys.LorritorKeysCommands.OverrideRing();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone0)
            {
                PageZone(0);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone1)
            {
                PageZone(1);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone2)
            {
                PageZone(2);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone3)
            {
                PageZone(3);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone4)
            {
                PageZone(4);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone5)
            {
                PageZone(5);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone6)
            {
                PageZone(6);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone8)
            {
                PageZone(8);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone9)
            {
                PageZone(9);
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PersonalGtg1)
            {
                Tapi.Keys.LorritorKeysCommands.PersonalGreeting1();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PersonalGtg2)
            {
                Tapi.Keys.LorritorKeysCommands.PersonalGreeting2();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PersonalGtg3)
            {
                Tapi.Keys.LorritorKeysCommands.PersonalGreeting3();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.QuickPage)
            {
                Tapi.Keys.LorritorKeysCommands.QuickPage();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.QuickSwitch)
            {
                Tapi.Keys.LorritorKeysCommands.QuickSwitch();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.VirtualAnswer1)
            {
                Tapi.Keys.LorritorKeysCommands.VirtualAnswer1();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.VirtualAnswer2)
            {
                Tapi.Keys.LorritorKeysCommands.VirtualAnswer2();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.Redial)
            {
                Tapi.Keys.LorritorKeysFeatures.FlashRedial();
            }
            else if (lorritorFeatureKeyType == LorritorFeatureKeyType.ServiceObserve)
            {
                ServiceObserve(code);
            }
        }

        /// <summary>
        /// Only a numeric extension is sent, framed between a fixed prefix code and '~'.
        /// </summary>
        public static void QuickPage(string extension)
        {
            if (LorritorHelper.IsNumeric(extension))
            {
                Tapi.Keys.LorritorKeys.DoKeyPressCode("1399~" + extension + "~");
            }
        }

        /// <summary>
        /// The setter only changes the stored value. It does not reach the native soft phone, and
        /// the next volume callback overwrites it.
        /// </summary>
        public static int SoftphoneMic
        {
            get
            {
                return softphoneMic;
            }
            set
            {
                softphoneMic = value;
            }
        }

        /// <summary>
        /// Same as SoftphoneMic: a stored value that the native callback overwrites, with no effect
        /// on the soft phone itself.
        /// </summary>
        public static int SoftphoneVol
        {
            get
            {
                return softphoneVol;
            }
            set
            {
                softphoneVol = value;
            }
        }

        #endregion

        #region Task Methods

        // The last subscriber's target, what Target gives on .NET; Mono's Target of a combined delegate is null.
        // A static last subscriber has no target: the delegate itself is given, so the event is raised directly.
        internal static object LastTarget(Delegate handler)
        {
            // A single-subscriber delegate returns a one-element list, so the last element is the
            // subscriber itself. Callers check their event for null first, because a null handler
            // would throw here.
            Delegate[] handlers = handler.GetInvocationList();
            return handlers[handlers.Length - 1].Target ?? handler;
        }

        /// <summary>
        /// Runs until runInBackground is cleared. Each pass drains every queued message, routes it
        /// by message type, and then raises VspMessageEvent. An exception stops the rest of that
        /// pass, and later messages wait for the next wake. Messages dequeued while extSettings is
        /// null are logged and discarded, not queued again.
        /// </summary>
        private void MessageQueueLoop()
        {
            while (runInBackground)
            {
                // An unlocked quick read of the raw queue; the draining below goes through the
                // synchronized wrapper.
                if (messageQ.Count >= 1)
                {
                    // Keeps the text of the message being handled, so the catch block can log
                    // which message failed.
                    string debugInfo = "";
                    try
                    {
                        while (messageSynchQ.Count > 0)
                        {
                            VspMessage vspMessage = (VspMessage)messageSynchQ.Dequeue();

                            if (vspMessage != null && extSettings != null)
                            {
                                debugInfo = vspMessage.ToString();

                                // ProcessVspMessage
                                switch (vspMessage.VspMsgType)
                                {
                                    case VspMsgType.Passthrough:
                                        PassThroughMessageNotify(vspMessage);
                                        break;
                                    case VspMsgType.VspViewerEvents:
                                        // Video Viewer Notification
                                        Tapi.VideoViewer.LorritorVideoViewer.VideoViewerNotify(vspMessage, extSettings);
                                        break;
                                    case VspMsgType.MpxVmcService:
                                        // Handle the Call Logging Phone Button Here
                                        Tapi.CallLog.LorritorCallLog.MpxNotify(vspMessage);
                                        break;
                                    default:
                                        // Do Nothing, we don;t need to process this message here.
                                        break;

                                }

                                if (VspMessageEvent != null)
                                {
                                    VspMessageEventArgs vspMessageEventArgs = new VspMessageEventArgs();
                                    if (vspMessageEventArgs.InitializeMessage(vspMessage))
                                    {
                                        // When the last subscriber is a Control subclass, the
                                        // whole multicast runs through that control's UIThread
                                        // extension, so every subscriber runs on that control's
                                        // thread. Otherwise they run on this worker thread. A
                                        // static last subscriber returns the delegate itself,
                                        // which is never a Control, so it is raised directly.
                                        if (LastTarget(VspMessageEvent).GetType().IsSubclassOf(typeof(Control)))
                                        {
                                            Control uiObject = (Control)LastTarget(VspMessageEvent);
                                            uiObject.UIThread(delegate () { VspMessageEvent(vspMessageEventArgs); });
                                        }
                                        else
                                        {
                                            VspMessageEvent(vspMessageEventArgs);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (vspMessage == null)
                                {
                                    Log.OutputError("vspMessage is null");
                                }

                                if (extSettings == null)
                                {
                                    Log.OutputError("extSettings is null");
                                }
                            }

                            // Clears the local before the next dequeue; the next message is read
                            // into a fresh local anyway.
                            vspMessage = null;
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.OutputError("MessageQueueLoop Processing error - " + exception.Message + " - " + exception.StackTrace);
                        Log.OutputError("Message - " + debugInfo);
                    }
                }

                // Waits for a Set from ProcessVspMessage or for one second. The timeout makes the
                // loop notice a cleared runInBackground within about a second even when no
                // messages arrive.
                messageQHandle.WaitOne(1000);
            }

            // Releases the wait handle once the loop has stopped.
            messageQHandle.Close();
        }

        /// <summary>
        /// Drains typed events. Types are compared exactly with GetType, so a subclass of any
        /// listed argument type falls through to the unprocessed log. Feature module handlers run
        /// directly on this worker thread, while the four events raised here use the same UI-thread
        /// switch as the message loop.
        /// </summary>
        private void EventQueueLoop()
        {
            while (runInBackground)
            {
                if (eventQ.Count >= 1)
                {
                    try
                    {
                        while (eventSynchQ.Count > 0)
                        {
                            // ProcessVspEvent dereferences each argument before queuing it, so no
                            // null item can be dequeued here.
                            LorritorEventArgs lorritorEventArg = (LorritorEventArgs)eventSynchQ.Dequeue();

                            Log.OutputDebug("EventQueueLoop - " + lorritorEventArg.GetType().ToString());

                            // Process Dynamic List Events
                            if (lorritorEventArg.GetType() == typeof(Tapi.DynamicLists.DynamicListEventArg))
                            {
                                Tapi.DynamicLists.DynamicList.ProcessDynamicList((Tapi.DynamicLists.DynamicListEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.CallLog.CallLogNotificationEventArg))
                            {
                                Tapi.CallLog.LorritorCallLog.ProcessCallLogNotificationEvent((Tapi.CallLog.CallLogNotificationEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.Contacts.ContactsNotificationEventArg))
                            {
                                Tapi.Contacts.LorritorContacts.ProcessContactNotificationEvent((Tapi.Contacts.ContactsNotificationEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.StationProgramming.FindMeFollowMeNotificationEventArg))
                            {
                                Tapi.StationProgramming.FindMeFollowMe.ProcessFindMeFollowMeNotificationEvent((Tapi.StationProgramming.FindMeFollowMeNotificationEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.AccountCodes.AccountCodesNotificationEventArg))
                            {
                                Tapi.AccountCodes.LorritorAccountCodes.ProcessAccountCodesNotificationEvent((Tapi.AccountCodes.AccountCodesNotificationEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.DSSKeys.LorritorKeysConsoleNotificationEventArg))
                            {
                                Tapi.DSSKeys.LorritorKeysConsole.ProcessLorritorKeysConsoleNotificationEvent((Tapi.DSSKeys.LorritorKeysConsoleNotificationEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.DSSKeys.LorritorFeatureKeysConsoleNotificationEventArg))
                            {
                                Tapi.DSSKeys.LorritorFeatureKeysConsole.ProcessLorritorFeatureKeysConsoleNotificationEvent((Tapi.DSSKeys.LorritorFeatureKeysConsoleNotificationEventArg)lorritorEventArg);
                            }
                            // Station Status Events
                            else if (lorritorEventArg.GetType() == typeof(StationStatusEventArg))
                            {
                                if (StatusUpdate != null)
                                {
                                    if (LastTarget(StatusUpdate).GetType().IsSubclassOf(typeof(Control)))
                                    {
                                        Control uiObject = (Control)LastTarget(StatusUpdate);
                                        // lorritorEventArg is declared inside the while body, so
                                        // each lambda captures its own item even if the UI thread
                                        // runs it after the next item has been dequeued.
                                        uiObject.UIThread(delegate () { StatusUpdate((StationStatusEventArg)lorritorEventArg); });
                                    }
                                    else
                                    {
                                        StatusUpdate((StationStatusEventArg)lorritorEventArg);
                                    }
                                }
                            }
                            // ACD Events
                            else if (lorritorEventArg.GetType() == typeof(AcdEventArg))
                            {
                                if (AcdEvent != null)
                                {
                                    if (LastTarget(AcdEvent).GetType().IsSubclassOf(typeof(Control)))
                                    {
                                        Control uiObject = (Control)LastTarget(AcdEvent);
                                        uiObject.UIThread(delegate () { AcdEvent((AcdEventArg)lorritorEventArg); });
                                    }
                                    else
                                    {
                                        AcdEvent((AcdEventArg)lorritorEventArg);
                                    }
                                }
                            }
                            // System Config Events
                            else if (lorritorEventArg.GetType() == typeof(SystemConfigEventArg))
                            {
                                if (SystemConfigUpdate != null)
                                {
                                    if (LastTarget(SystemConfigUpdate).GetType().IsSubclassOf(typeof(Control)))
                                    {
                                        Control uiObject = (Control)LastTarget(SystemConfigUpdate);
                                        uiObject.UIThread(delegate () { SystemConfigUpdate((SystemConfigEventArg)lorritorEventArg); });
                                    }
                                    else
                                    {
                                        SystemConfigUpdate((SystemConfigEventArg)lorritorEventArg);
                                    }
                                }
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.VoiceMail.VoiceMailNotificationEventArg))
                            {
                                Tapi.VoiceMail.LorritorVoiceMail.ProcessVoiceMailNotificationEvent((Tapi.VoiceMail.VoiceMailNotificationEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.VoiceMail.VoiceMailDownloadEventArg))
                            {
                                // Process Online Voice Mail Downloads
                                Tapi.VoiceMail.LorritorVoiceMail.ProcessVoiceMailDownloadEvent((Tapi.VoiceMail.VoiceMailDownloadEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(Tapi.Operator.CallStateNotificationEventArg))
                            {
                                Tapi.Operator.LorritorOperator.ProcessCallStateNotificationEvent((Tapi.Operator.CallStateNotificationEventArg)lorritorEventArg);
                            }
                            else if (lorritorEventArg.GetType() == typeof(StationProgrammingEventArgs))
                            {
                                if (StationProgrammingEvent != null)
                                {
                                    Log.OutputDebug("Station Programming Event Notification");

                                    if (LastTarget(StationProgrammingEvent).GetType().IsSubclassOf(typeof(Control)))
                                    {
                                        Control uiObject = (Control)LastTarget(StationProgrammingEvent);
                                        uiObject.UIThread(delegate () { StationProgrammingEvent((StationProgrammingEventArgs)lorritorEventArg); });
                                    }
                                    else
                                    {
                                        StationProgrammingEvent((StationProgrammingEventArgs)lorritorEventArg);
                                    }
                                }
                            }
                            else
                            {
                                // Event types with no branch are only logged; nothing is raised
                                // for them.
                                Log.OutputDebug("Unprocessed Event " + lorritorEventArg.ToString());
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.OutputError("EventQueueLoop Processing error - " + exception.Message + " - " + exception.StackTrace);
                    }
                }

                // Same one-second wait as the message loop, woken early by ProcessVspEvent.
                eventQHandle.WaitOne(1000);
            }

            eventQHandle.Close();
        }

        /// <summary>
        /// Drains raw port status messages. Each one is parsed into a PortStatusEventArg only when
        /// PortStatusEvent has subscribers and is raised when parsing succeeds. The message length
        /// is logged whether or not it was raised.
        /// </summary>
        private void PortStatusQueueLoop()
        {
            while (runInBackground)
            {
                if (portStatusQ.Count >= 1)
                {
                    try
                    {
                        while (portStatusSynchQ.Count > 0)
                        {
                            byte[] portStatusMessage = (byte[])portStatusSynchQ.Dequeue();

                            if (PortStatusEvent != null)
                            {
                                PortStatusEventArg portStatusEventArg = new PortStatusEventArg();
                                if(portStatusEventArg.InitializeMessage(portStatusMessage))
                                {
                                    if (LastTarget(PortStatusEvent).GetType().IsSubclassOf(typeof(Control)))
                                    {
                                        Control uiObject = (Control)LastTarget(PortStatusEvent);
                                        uiObject.UIThread(delegate () { PortStatusEvent(portStatusEventArg); });
                                    }
                                    else
                                    {
                                        PortStatusEvent(portStatusEventArg);
                                    }
                                }
                            }

                            Log.OutputDebug("Port Status Length - " + portStatusMessage.Length.ToString());
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.OutputError("EventQueueLoop Processing error - " + exception.Message + " - " + exception.StackTrace);
                    }
                }

                // Woken by ProcessPortStatus or by the one-second timeout, so the stop flag is
                // checked at least that often.
                portStatusQHandle.WaitOne(1000);
            }

            portStatusQHandle.Close();
        }

        #endregion

        #region Monitoring VSP Messages

        /// <summary>
        /// Routes a passthrough message on the message worker thread. Instant messages are checked
        /// first, then the message types are compared in order and the first match wins. The
        /// AreaCodeList, CoLineGroupResponse and LocalSiteNumber branches update DialString's
        /// static state even with no subscribers. Most other branches build their arguments only
        /// when the matching event has subscribers.
        /// </summary>
        private void PassThroughMessageNotify(VspMessage vspMessage)
        {
            if (vspMessage.IsInstantMessagingType())
            {
                Log.OutputDebug("InstantMessagingType");
                Tapi.InstantMessaging.InstantMessageEventArg instantMessageEventArg = new Tapi.InstantMessaging.InstantMessageEventArg();
                // Instant messages go straight to the instant messaging module on this thread; no
                // event of this class is raised for them.
                if (instantMessageEventArg.InitializeMessage(vspMessage))
                {
                    Tapi.InstantMessaging.LorritorInstantMessaging.ProcessInstantMessageNotificationEvent(instantMessageEventArg);
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.ClientError))
            {
                if (ClientErrorOccurred != null)
                {
                    Log.OutputDebug("Client Error Message");
                    ClientErrorEventArg clientErrorEventArg = new ClientErrorEventArg();
                    if (clientErrorEventArg.InitializeMessage(vspMessage))
                    {
                        // The error is logged before subscribers are notified, so it appears in
                        // the log even when the UI hand-off fails.
                        Log.OutputError(string.Format("Client Error Message - Error# - {0}   Message - {1}", 
                            clientErrorEventArg.ErrorNumber, clientErrorEventArg.ErrorString));

                        if (LastTarget(ClientErrorOccurred).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(ClientErrorOccurred);
                            uiObject.UIThread(delegate () { ClientErrorOccurred(clientErrorEventArg); });
                        }
                        else
                        {
                            ClientErrorOccurred(clientErrorEventArg);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.LcdDisplay))
            {
                if (LCDChanged != null)
                {
                    Log.OutputDebug("LCD Message");
                    LCDChangedEventArgs lcdChangedEventArgs = new LCDChangedEventArgs();
                    if (lcdChangedEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(LCDChanged).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(LCDChanged);
                            uiObject.UIThread(delegate () { LCDChanged(lcdChangedEventArgs); });
                        }
                        else
                        {
                            LCDChanged(lcdChangedEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.DateTimeResponse))
            {
                if (DateTimeEvent != null)
                {
                    Log.OutputDebug("Date Time Message");
                    DateTimeEventArg dateTimeEventArg = new DateTimeEventArg();
                    if (dateTimeEventArg.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(DateTimeEvent).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(DateTimeEvent);
                            uiObject.UIThread(delegate () { DateTimeEvent(dateTimeEventArg); });
                        }
                        else
                        {
                            DateTimeEvent(dateTimeEventArg);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.AreaCodeList))
            {
                Log.OutputDebug("Area Code List Message");
                AreaCodesEventArgs areaCodesEventArgs = new AreaCodesEventArgs();
                if (areaCodesEventArgs.InitializeMessage(vspMessage))
                {
                    // Both local number lists are cleared and refilled from the message, so an
                    // empty list in the message leaves the matching DialString list empty.
                    DialString.LocalSevenDigitsList.Clear();
                    foreach (string local7 in areaCodesEventArgs.Local7List)
                    {
                        DialString.LocalSevenDigitsList.Add(local7);
                    }

                    DialString.LocalTenDigitsList.Clear();
                    foreach (string local10 in areaCodesEventArgs.Local10List)
                    {
                        DialString.LocalTenDigitsList.Add(local10);
                    }

                    if (AreaCodesEvent != null)
                    {
                        if (LastTarget(AreaCodesEvent).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(AreaCodesEvent);
                            uiObject.UIThread(delegate () { AreaCodesEvent(areaCodesEventArgs); });
                        }
                        else
                        {
                            AreaCodesEvent(areaCodesEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.CoLineGroupResponse))
            {
                // Rebuilds the line access codes from the '~'-separated DATA value. Empty segments
                // are skipped, and the first non-empty code becomes the default. For example,
                // "8~7~" gives the codes 8 and 7 with default 8. A value with no codes leaves the
                // list empty and sets the default to "9".
                DialString.LineAccessCodes.Clear();
                DialString.DefaultLineAccessCode = "";

                string data = vspMessage.GetMessageValue("DATA");

                string[] lines = data.Split(new char[] { '~' });

                foreach (string line in lines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        if (string.IsNullOrEmpty(DialString.DefaultLineAccessCode))
                        {
                            DialString.DefaultLineAccessCode = line;
                        }

                        DialString.LineAccessCodes.Add(line);
                    }
                }

                if (string.IsNullOrEmpty(DialString.DefaultLineAccessCode))
                {
                    DialString.DefaultLineAccessCode = "9";
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.LocalSiteNumber))
            {
                Log.OutputDebug("Local Site Number Message");
                LocalSiteEventArgs localSiteEventArgs = new LocalSiteEventArgs();
                if (localSiteEventArgs.InitializeMessage(vspMessage))
                {
                    // The cabinet number changes before subscribers are notified, so a handler of
                    // LocalSiteEvent already sees the new value in DialString.
                    DialString.LocalCabinetNumber = localSiteEventArgs.Site;
                    if (LocalSiteEvent != null)
                    {
                        if (LastTarget(LocalSiteEvent).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(LocalSiteEvent);
                            uiObject.UIThread(delegate () { LocalSiteEvent(localSiteEventArgs); });
                        }
                        else
                        {
                            LocalSiteEvent(localSiteEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.PageZonesAllowed))
            {
                if (PageZonesAllowedEvent != null)
                {
                    Log.OutputDebug("Page Zones Allowed Message");
                    PageZonesAllowedEventArgs pageZonesAllowedEventArg = new PageZonesAllowedEventArgs();
                    if (pageZonesAllowedEventArg.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(PageZonesAllowedEvent).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(PageZonesAllowedEvent);
                            uiObject.UIThread(delegate () { PageZonesAllowedEvent(pageZonesAllowedEventArg); });
                        }
                        else
                        {
                            PageZonesAllowedEvent(pageZonesAllowedEventArg);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.AuthorizedVideoAdapterResponse))
            {
                // Authorized video adapter updates go straight to the video viewer module, with no
                // event raised here.
                Tapi.VideoViewer.LorritorVideoViewer.ProcessAuthorizedVideoAdapterUpdate(vspMessage);
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.GetStateResponse))
            {
                if (ExtensionStatusChanged != null)
                {
                    Log.OutputDebug("Get State Response");
                    ExtensionStatusEventArgs extensionStatusEventArgs = new ExtensionStatusEventArgs();
                    if (extensionStatusEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(ExtensionStatusChanged).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(ExtensionStatusChanged);
                            // Only this UI-thread branch updates connected and
                            // connectionStatePending, and it does so before subscribers run. So
                            // the dial gating in MakeCoCall and DialPhone follows these messages
                            // only when the last ExtensionStatusChanged subscriber is a Control.
                            uiObject.UIThread(delegate () 
                            {
                                connected = extensionStatusEventArgs.Connected;
                                connectionStatePending = false;
                                ExtensionStatusChanged(extensionStatusEventArgs); 
                            });
                        }
                        else
                        {
                            ExtensionStatusChanged(extensionStatusEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.CurrentMode))
            {
                if (CurrentModeChanged != null)
                {
                    Log.OutputDebug("Get CurrentMode");
                    CurrentModeEventArgs currentModeEventArgs = new CurrentModeEventArgs();
                    if (currentModeEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(CurrentModeChanged).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(CurrentModeChanged);
                            uiObject.UIThread(delegate () { CurrentModeChanged(currentModeEventArgs); });
                        }
                        else
                        {
                            CurrentModeChanged(currentModeEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.WrapStatus))
            {
                if (WrapStatusUpdate != null)
                {
                    Log.OutputDebug("WrapStatusUpdate");
                    WrapStatusEventArg wrapStatusEventArg = new WrapStatusEventArg();
                    if (wrapStatusEventArg.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(WrapStatusUpdate).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(WrapStatusUpdate);
                            uiObject.UIThread(delegate () { WrapStatusUpdate(wrapStatusEventArg); });
                        }
                        else
                        {
                            WrapStatusUpdate(wrapStatusEventArg);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.HoldingCalls))
            {
                if (HoldingCallsEvent != null)
                {
                    Log.OutputDebug("HoldingCalls");
                    HoldingCallsEventArgs holdingCallsEventArgs = new HoldingCallsEventArgs();
                    if (holdingCallsEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(HoldingCallsEvent).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(HoldingCallsEvent);
                            uiObject.UIThread(delegate () { HoldingCallsEvent(holdingCallsEventArgs); });
                        }
                        else
                        {
                            HoldingCallsEvent(holdingCallsEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.HoldRecall))
            {
                if (HoldingRecallEvent != null)
                {
                    Log.OutputDebug("HoldingRecallEvent");
                    HoldingRecallEventArgs holdingRecallEventArgs = new HoldingRecallEventArgs();
                    if (holdingRecallEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(HoldingRecallEvent).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(HoldingRecallEvent);
                            uiObject.UIThread(delegate () { HoldingRecallEvent(holdingRecallEventArgs); });
                        }
                        else
                        {
                            HoldingRecallEvent(holdingRecallEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.RingingExtensions))
            {
                if (RingingExtensionsEvent != null)
                {
                    Log.OutputDebug("RingingExtensions");
                    RingingExtensionsEventArgs ringingExtensionsEventArgs = new RingingExtensionsEventArgs();
                    if (ringingExtensionsEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(RingingExtensionsEvent).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(RingingExtensionsEvent);
                            uiObject.UIThread(delegate () { RingingExtensionsEvent(ringingExtensionsEventArgs); });
                        }
                        else
                        {
                            RingingExtensionsEvent(ringingExtensionsEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.VspShutdown))
            {
                if (VspShutdownEvent != null)
                {
                    // Raised directly on this worker thread, with no message parsing and no
                    // UI-thread switch.
                    VspShutdownEvent();
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.CallerId))
            {
                if (CallerIdChanged != null)
                {
                    Log.OutputDebug("CallerID");
                    CallerIdEventArgs callerIdEventArgs = new CallerIdEventArgs();
                    if (callerIdEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(CallerIdChanged).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(CallerIdChanged);
                            uiObject.UIThread(delegate () { CallerIdChanged(callerIdEventArgs); });
                        }
                        else
                        {
                            CallerIdChanged(callerIdEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.ConfStatus))
            {
                if (ConferenceStatusChanged != null)
                {
                    Log.OutputDebug("ConferenceStatusChanged");
                    ConferenceStatusEventArgs conferenceStatusEventArgs = new ConferenceStatusEventArgs();
                    if (conferenceStatusEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(ConferenceStatusChanged).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(ConferenceStatusChanged);
                            uiObject.UIThread(delegate () { ConferenceStatusChanged(conferenceStatusEventArgs); });
                        }
                        else
                        {
                            ConferenceStatusChanged(conferenceStatusEventArgs);
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.CallForward))
            {
                if (CallForwardChanged != null)
                {
                    Log.OutputDebug("Get CallForward State");
                    CallForwardEventArgs callForwardEventArgs = new CallForwardEventArgs();
                    if (callForwardEventArgs.InitializeMessage(vspMessage))
                    {
                        if (LastTarget(CallForwardChanged).GetType().IsSubclassOf(typeof(Control)))
                        {
                            Control uiObject = (Control)LastTarget(CallForwardChanged);
                            uiObject.UIThread(delegate () { CallForwardChanged(callForwardEventArgs); });
                        }
                        else
                        {
                            CallForwardChanged(callForwardEventArgs);
                        }
                    }
                }
            }
            else
            {
                // Passthrough types with no branch are only logged.
                Log.OutputDebug("Unprocessed Message " + vspMessage.ToString());
            }
        }

        #endregion

        #region Core Telephony Server COM Interface

        /// <summary>
        /// Connects and registers on first access and returns the cached proxy afterwards.
        /// Activator.GetObject only builds a remoting proxy; the first real network call is the
        /// UnregisterClient or RegisterClient that follows. A non-negative result from the server
        /// is the callback port for the new instance. A negative result leaves the proxy null, and
        /// any exception nulls it and rethrows, so later accesses try again.
        /// </summary>
        internal static CoreTapiServer CoreTapi
        {
            get
            {
                if (coreTapiServer == null)
                {
                    try
                    {
                        coreTapiServer = (CoreTapiServer)Activator.GetObject(typeof(CoreTapiServer), String.Format("tcp://127.0.0.1:{0}/BrivaZoUri", GetServerConnectionPort()));

                        Log.OutputDebug("Connecting to Core Telephony Service on port " + GetServerConnectionPort().ToString());

                        try
                        {
                            // The proxy field is already set here, so the CoreTapi access inside
                            // UnregisterClient reuses it instead of recursing. It releases any
                            // previous instance's port before the new registration.
                            UnregisterClient();
                        }
                        catch (Exception exception)
                        {
                            Log.OutputError("CoreTapi Initialization Failed " + exception.Message + " - " + exception.StackTrace);
                        }

                        // Sends the identity stored by RegisterClient; empty strings are sent when
                        // RegisterClient was never called.
                        int newConnection = coreTapiServer.RegisterClient(applicationUserName, applicationIdentifier);
                        if (newConnection >= 0)
                        {
                            // The constructor opens the callback channel on this port and starts
                            // the worker threads; its failures reach the catch below and reset the
                            // proxy.
                            elroZoTapi = new ElroZoTapi(newConnection);

                            // Hands the new instance to CoreTapiClient, the type published as the
                            // remoting singleton in the constructor.
                            CoreTapiClient.AttachClient(elroZoTapi);
                        }
                        else
                        {
                            coreTapiServer = null;
                        }
                    }
                    catch (Exception exception)
                    {
                        coreTapiServer = null;

                        Log.OutputError("CoreTapi Initialization Failed " + exception.Message + " - " + exception.StackTrace);
                        throw exception;
                    }
                }

                return coreTapiServer;
            }
        }

        /// <summary>
        /// Sends through the server's Juniper passthrough path. Any exception, including one from
        /// connecting inside CoreTapi, is logged and swallowed, so the caller gets no failure
        /// signal and the next call tries to connect again.
        /// </summary>
        internal static void SendJuniperPassthroughMessage(PassthroughMessageType passthroughMessageTypes, string[] passthroughParams)
        {
            try
            {
                CoreTapi.SendJuniperPassthroughMessage(passthroughMessageTypes, passthroughParams);
            }
            catch (Exception exception)
            {
                Log.OutputError("SendPassthroughMessage Failed " + exception.Message + " - " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Most request methods in this class end up here. Failures are logged and swallowed, and a
        /// failed connection leaves the proxy null, so the next send tries to connect again.
        /// </summary>
        internal static void SendPassthroughMessage(PassthroughMessageType passthroughMessageTypes, string[] passthroughParams)
        {
            try
            {
                CoreTapi.SendPassthroughMessage(passthroughMessageTypes, passthroughParams);
            }
            catch (Exception exception)
            {
                Log.OutputError("SendPassthroughMessage Failed " + exception.Message + " - " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Forwards text message parameters to the server; errors are logged, not thrown.
        /// </summary>
        internal static void SendTextMessageData(string[] passthroughParams)
        {
            try
            {
                CoreTapi.SendTextMessageData(passthroughParams);
            }
            catch (Exception exception)
            {
                Log.OutputError("SendTextMessageData Failed " + exception.Message + " - " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Sends a whole VspMessage to the server; like the other send wrappers, it logs and
        /// swallows any exception.
        /// </summary>
        public static void SendVspMessage(VspMessage vspMessage)
        {
            try
            {
                CoreTapi.SendVspMessage(vspMessage);
            }
            catch (Exception exception)
            {
                Log.OutputError("SendVspMessage Failed " + exception.Message + " - " + exception.StackTrace);
            }
        }

        #endregion
    }
}
