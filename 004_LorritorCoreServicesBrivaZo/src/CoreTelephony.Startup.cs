/*
 * Starts, connects and shuts down the core telephony service. The constructor loads settings,
 * wires the timers and publishes this instance to API clients over a .NET Remoting TCP channel.
 * ConnectServiceStartup binds the listening sockets and starts one worker thread per message
 * queue. Connect then rebinds the status sockets, opens the database and runs
 * RequestStartupInformation, which queues the startup messages into the sequential queue created
 * by ConnectServiceStartup and sends them only after every table has been read. IsConnected is
 * polled to judge the switch link, Disconnect logs out of the switch, and
 * DisconnectServiceShutdown closes the listeners and the database and then saves settings.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.ServiceProcess;
using System.Security.Principal;
using System.Windows.Forms;



using System.Data.SqlClient;
using System.Data.SQLite;


//logging namespace (logging.cs)
using Lorritor.CoreServices.ElroZo.Logging;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.CoreServices.ElroZo.Tapi.AccountCodes;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;

// socket namespaces
using Lorritor.CoreServices.BrivaZo.Sockets;


// object remoting
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

using Lorritor.CoreServices.ElroZo.ClientServer;

// Import Export


namespace Lorritor.CoreServices.BrivaZo
{
    public partial class CoreTelephony : ICoreTapiServer
    {
        /// <summary>
        /// Set true at the end of socket setup in ConnectServiceStartup and cleared first thing in
        /// DisconnectServiceShutdown.
        /// </summary>
        private bool runInBackground = false;
        /// <summary>
        /// Main tick timer. ConnectServiceStartup sets it to 100 ms but leaves it disabled, and
        /// Disconnect and DisconnectServiceShutdown disable it again.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// One-second status timer, created disabled. Its Elapsed handler is wired in the
        /// constructor.
        /// </summary>
        private System.Timers.Timer statusTimer = new System.Timers.Timer();
        /// <summary>
        /// Wave-file timeout timer, set to 10 seconds and left disabled at startup.
        /// </summary>
        private System.Timers.Timer waveTimeoutTimer = new System.Timers.Timer();

        private StationsStatus stationStatus = null;
        private ArrayList coLines = new System.Collections.ArrayList();
        private ArrayList lorritorLinks = new System.Collections.ArrayList();

        private CallManager callManager = new CallManager();
        private LorritorCallLogList callLogList = new LorritorCallLogList();
        private LorritorContacts contacts = new LorritorContacts();
        private FindMeFollowMe findMeFollowMe = new FindMeFollowMe();
        private LorritorAccountCodes accountCodes = new LorritorAccountCodes();
        private LorritorKeysConsole lorritorKeysConsole = new LorritorKeysConsole();
        private LorritorFeatureKeysConsole lorritorFeatureKeysConsole = new LorritorFeatureKeysConsole();
        private SystemConfig lorritorSystemConfig = null;
        /// <summary>
        /// One slot per allowed client connection, keyed by connection number. The constructor
        /// pre-fills every slot with null.
        /// </summary>
        private Dictionary<int, ClientConnection> clientListDictionary = new Dictionary<int, ClientConnection>();

        /// <summary>
        /// Command sockets. Disconnect closes and nulls sndCommandSocket, and the receive and TSP
        /// sockets below are closed by DisconnectServiceShutdown.
        /// </summary>
        private SendSocket sndCommandSocket = null;
        private SendSocket sndVMCommandSocket = null;
        private ReceiveSocket rcvCommandSocketTSP = null;
        private ReceiveSocket rcvAddInPortSocket = null;
        private ReceiveSocket rcvStatusPortSocket = null;
        private ReceiveSocket rcvStatusPortSocketMpx = null;
        private SendSocket sndStatusPortSocketTSP = null;
        private ReceiveSocket rcvXferListenPortSocket = null;
        private SendSocket sndXferPortSocket = null;
        private ReceiveSocket rcvInstantMessageListenPortSocket = null;

        /// <summary>
        /// True from Connect until Disconnect sends the shutdown message. IsConnected requires it,
        /// and Disconnect only sends VspShutdown while it is set.
        /// </summary>
        private bool connectedSwitch = false;

        private string currentMsgID = "";
        private string wavFileLocation = "";
        private int msgID = 0;
        private int sessionID = 0;
        private int blocksCnt = 0;
        private int blockSize = 0;
        private int currentBlock = 0;
        private System.IO.FileStream fsOutput = null;
        private System.IO.BinaryWriter srOutput = null;
        private bool cancelSaveWaveFile = false;
        private string waveIPAddr = "";
        private int retryAttempts = 0;

        /// <summary>
        /// Set true in ConnectServiceStartup whenever the 20-second timeout interval is positive.
        /// </summary>
        private bool timeOutDisconnect = false;
        private DateTime timeOutTimeStamp = DateTime.Now;

        private string phoneConsoleDSS = "";
        private string console1DSS = "";
        private string console2DSS = "";
        private string console3DSS = "";
        private string console4DSS = "";

        private int firstCOLine = 0;
        private int lastCOLine = 0;

        private bool tspUnholdCall = false;
        private bool connected = false;
        private bool conference = false;

        /// <summary>
        /// SQL Server connection used for loading. It is not opened or closed in this part of the
        /// class.
        /// </summary>
        private SqlConnection loaderSqlConnection = null;

        private string lastACDConnection = "";

        /// <summary>
        /// Message templates fetched from the shared definitions dictionary. VspMessage is a
        /// reference type, so changing one of these, such as setting VER on vspEndPointMessage,
        /// changes the dictionary's object as well.
        /// </summary>
        private VspMessage vspMessageStartup = null;
        private VspMessage vspMessageConference = null;
        private VspMessage vspHeartBeatMessage = null;
        private VspMessage vspEndPointMessage = null;

        private string currentUserName = "";

        /// <summary>
        /// SQLite connection closed by DisconnectDatabase, which waits while the saving flag is
        /// set.
        /// </summary>
        private SQLiteConnection sqlLiteConnection = null;
        private bool saving = false;

        /// <summary>
        /// Starts at construction time and is moved back 48 hours by ConnectServiceStartup.
        /// </summary>
        private DateTime acdArchiveTimeStamp = DateTime.Now;

        private string lastSyncError = "";

        /// <summary>
        /// Settings must be loaded first, because every port, connection range and mode used below
        /// comes from coreTelephonySettings.
        /// </summary>
        public CoreTelephony()
        {
            LoadSettings();

            timer.Elapsed += new System.Timers.ElapsedEventHandler(OnElapsedTime);

            statusTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnStatusTimerElapsedTime);
            waveTimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnWaveTimeoutTimerElapsedTime);

            // Each lookup returns the shared template object for its type and throws
            // KeyNotFoundException if the definitions lack that type.
            vspHeartBeatMessage = coreTelephonyDefinitions.VspMessageDictionary[VspMsgType.HeartBeat];
            vspDynamicListMessage = coreTelephonyDefinitions.VspMessageDictionary[VspMsgType.DynamicListRequest];
            vspMpxMessage = coreTelephonyDefinitions.VspMessageDictionary[VspMsgType.MpxVmcService];
            vspPassThroughMessage = coreTelephonyDefinitions.VspMessageDictionary[VspMsgType.Passthrough];
            vspWaveCommandMessage = coreTelephonyDefinitions.VspMessageDictionary[VspMsgType.WaveBlock];
            vspEndPointMessage = coreTelephonyDefinitions.VspMessageDictionary[VspMsgType.EndpointRegister];

            clientListDictionary.Clear();

            // Creates keys ConnectionStart through ConnectionStart + MaxNumberOfConnections - 1.
            // For example, a start of 10 with 4 connections gives keys 10, 11, 12 and 13, all
            // null. Zero connections leaves the dictionary empty.
            for (int i = coreTelephonySettings.ConnectionStart; i < (coreTelephonySettings.ConnectionStart + coreTelephonySettings.MaxNumberOfConnections); i++)
            {
                clientListDictionary.Add(i, null);
            }

            //
            // Create the TCP Channel that will be used to receive API control
            //
            IDictionary channelProperties = new Hashtable();
            channelProperties["name"] = "tcp-core-tapi";
            channelProperties["port"] = ElroZoTapi.GetServerConnectionPort().ToString();
            // With rejectRemoteRequests set, the Remoting TCP channel accepts calls only from the
            // local machine.
            channelProperties["rejectRemoteRequests"] = true;
            TcpChannel channel = new TcpChannel(channelProperties, null, null);

            ChannelServices.RegisterChannel(channel, false);

            // CoreTapiServer is published as a Singleton at BrivaZoUri, so all clients share one
            // server object. AttachServer hands it this CoreTelephony so remote calls reach this
            // instance.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(CoreTapiServer),
                   "BrivaZoUri", WellKnownObjectMode.Singleton);

            Log.OutputDebug("Opening Core Telephony Service on port " + ElroZoTapi.GetServerConnectionPort().ToString());


            CoreTapiServer.AttachServer(this);

        }



        // Called from CoreTelephonyApplication
        // Can be called to connect or Reconnect
        // Should only return true if connection successful
        public bool Connect()
        {
            bool retVal = false;

            ConfigureNetwork();

            try
            {
                // Both flags are set before the database work starts.
                shuttingDown = false;
                connectedSwitch = true;

                ConnectDatabase();

                if (RequestStartupInformation())
                {
                    retVal = true;

                }
                else
                {
                    retVal = false;
                    Log.OutputError("Can not read all Database tables during Connect");
                    Debug.Assert(false, "Can not read all Database tables during Connect");
                }

            }
            catch (Exception e)
            {
                retVal = false;
                Log.OutputError("Failed to Connect " + e.Message);
            }

            return retVal;
        }


        /// <summary>
        /// Holds the lock on this while it waits for any save in progress. It checks up to 30 times
        /// and sleeps DATABASE_RETRY_PERIOD_MILLISECONDS between checks. If saving is still true
        /// after the last try, the loop ends and the connection stays open.
        /// </summary>
        private void DisconnectDatabase()
        {
            Monitor.Enter(this);
            try
            {
                Log.OutputDebug("Closing Database");
                for (int i = 0; i < 30; i++)
                {
                    if (!saving)
                    {
                        if (sqlLiteConnection != null)
                        {
                            sqlLiteConnection.Close();
                            sqlLiteConnection = null;
                        }
                        break;
                    }
                    else
                    {
                        Thread.Sleep(DATABASE_RETRY_PERIOD_MILLISECONDS);
                    }
                }
                Log.OutputDebug("Closing Database - Complete");
            }
            catch (Exception ex)
            {
                Log.OutputError("Error Closing Database - " + ex.Message);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }


        /// <summary>
        /// Closes any existing status and MPX receive sockets before binding new ones, so the
        /// method can be called again on reconnect. The status port is prefix * 1000 + StatusPort.
        /// For example, prefix 5 and StatusPort 100 give UDP port 5100.
        /// </summary>
        private void ConfigureNetwork()
        {
            Monitor.Enter(this);

            int sPort = (coreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000) + coreTelephonySettings.ExtensionSettings.StatusPort;
            int vPort = coreTelephonySettings.ExtensionSettings.VipPort;
            // Starts MPX message numbering over from zero for the new sockets.
            mpxSequence = 0;

            if (rcvStatusPortSocket != null)
            {
                try
                {
                    rcvStatusPortSocket.Disconnect();
                }
                catch (Exception e)
                {
                    Log.OutputError("Error Disconnecting Status Port Socket" + e.Message);
                }
                rcvStatusPortSocket = null;
            }

            if (rcvStatusPortSocketMpx != null)
            {
                try
                {
                    rcvStatusPortSocketMpx.Disconnect();
                }
                // Failed To Disconnect...Assume it has timed out
                catch (Exception e)
                {
                    Log.OutputError("Error Disconnecting Status Port Socket" + e.Message);
                }
                rcvStatusPortSocketMpx = null;
            }

            UInt16 mPort;

            // 3.9: Add flag to check whether we are using public or private IP address
            if (coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
            {
                rcvStatusPortSocket = new ReceiveSocket(IPAddress.Any, sPort, ProtocolType.Udp);
                rcvStatusPortSocket.Connect();
                rcvStatusPortSocket.OnReceiveMessage += new ReceiveSocket.ReceiveMessage(this.rcvStatusPortSocket_OnReceiveMessage);

                // The MPX port is computed in int and cast to UInt16, so a sum above 65535 wraps.
                // For example, 70000 becomes 4464.
                mPort = (ushort)(CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 + CoreTelephonySettings.ExtensionSettings.MpxPort);
                mpxEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress), mPort);
                rcvStatusPortSocketMpx = new ReceiveSocket(IPAddress.Any, 0, ProtocolType.Udp);
                rcvStatusPortSocketMpx.Connect();
                rcvStatusPortSocketMpx.OnReceiveMessage += new ReceiveSocket.ReceiveMessage(this.rcvStatusPortSocket_OnReceiveMessageMpx);
            }
            else
            {
                rcvStatusPortSocket = new ReceiveSocket(IPAddress.Any, sPort, ProtocolType.Udp);
                rcvStatusPortSocket.Connect();
                rcvStatusPortSocket.OnReceiveMessage += new ReceiveSocket.ReceiveMessage(this.rcvStatusPortSocket_OnReceiveMessage);

                mPort = (ushort)(CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 + CoreTelephonySettings.ExtensionSettings.MpxPort);
                mpxEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(coreTelephonySettings.ExtensionSettings.NspPublicIPAddress), mPort);
                rcvStatusPortSocketMpx = new ReceiveSocket(IPAddress.Any, vPort, ProtocolType.Udp);
                rcvStatusPortSocketMpx.Connect();
                rcvStatusPortSocketMpx.OnReceiveMessage += new ReceiveSocket.ReceiveMessage(this.rcvStatusPortSocket_OnReceiveMessageMpx);
                // This is the same heartbeat object held in vspHeartBeatMessage, so PROTMPX stays
                // TRUE on later heartbeats that use it.
                VspMessage msgProtocolMPX = coreTelephonyDefinitions.VspMessageDictionary[VspMsgType.HeartBeat];
                msgProtocolMPX.SetMessageValue("PROTMPX", "TRUE");
                // In public-address mode, one heartbeat is sent through the MPX socket to
                // mpxEndPoint with the extension number as its identity.
                rcvStatusPortSocketMpx.SendMessageMpx(1, msgProtocolMPX, MpxServiceType.MpxService_JSD, CoreTelephonySettings.ExtensionSettings.Extension, "", mpxEndPoint, "0.0.0.0");
            }

            Monitor.Exit(this);
        }


        /// <summary>
        /// Performs one-time service setup: it binds sockets, configures timers and starts the
        /// queue worker threads. Any exception stops setup at that point and returns false, while
        /// threads already started keep running.
        /// </summary>
        public bool ConnectServiceStartup()
        {
            bool retVal = false;
            int remPort;
            int statPort;
            

            try
            {
                LogCurrentSettings();

                ConfigureNetwork();
                
                // TSP forwarding uses loopback only: a TCP listener for commands and a UDP sender
                // for status, both on PortTSPForwardPrefix * 1000 plus their port.
                if (coreTelephonySettings.ForwardMessageTSP == true)
                {
                    remPort = (coreTelephonySettings.ExtensionSettings.PortTSPForwardPrefix * 1000) + coreTelephonySettings.ExtensionSettings.CommandPortTSP;
                    rcvCommandSocketTSP = new ReceiveSocket(IPAddress.Parse("127.0.0.1"), remPort, ProtocolType.Tcp);
                    rcvCommandSocketTSP.OnReceiveMessage += new ReceiveSocket.ReceiveMessage(this.rcvCommandSocketTSP_OnReceiveMessage);
                    rcvCommandSocketTSP.Connect();


                    statPort = (coreTelephonySettings.ExtensionSettings.PortTSPForwardPrefix * 1000) + coreTelephonySettings.ExtensionSettings.StatusPortTSP;
                    sndStatusPortSocketTSP = new SendSocket(IPAddress.Parse("127.0.0.1"), statPort, ProtocolType.Udp);
                    sndStatusPortSocketTSP.Connect();

                    Log.OutputDebug("TSP Connection is Active.");
                }
                else
                {
                    Log.OutputDebug("TSP Connection is Inactive.");
                }

                int addInPort = (coreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000) + coreTelephonySettings.ExtensionSettings.AddInPort;
                // 3.9: Add flag to check whether we are using public or private IP address
                if (coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
                {
                    rcvAddInPortSocket = new ReceiveSocket(IPAddress.Any, addInPort, ProtocolType.Udp);
                }
                else
                {
                    rcvAddInPortSocket = new ReceiveSocket(IPAddress.Any, addInPort, ProtocolType.Udp);
                }
                rcvAddInPortSocket.Connect();

                rcvAddInPortSocket.OnReceiveMessage += new ReceiveSocket.ReceiveMessage(this.rcvAddInPortSocket_OnReceiveMessage);

                //coll-2815 AERO IM Listen
                rcvInstantMessageListenPortSocket = new ReceiveSocket(IPAddress.Any, coreTelephonySettings.ExtensionSettings.ImPort, ProtocolType.Udp);
                // The instant-message port is used as configured, without the thousands prefix
                // applied to the other ports.
                rcvInstantMessageListenPortSocket.Connect();
                rcvInstantMessageListenPortSocket.OnReceiveMessage += new ReceiveSocket.ReceiveMessage(this.rcvInstantMessageSocket_OnReceiveMessage);
                //coll-2815 AERO IM Listen

                runInBackground = true;

                // Timers are configured here but stay disabled. Starting them is left to other
                // code.
                timer.Interval = 100;
                timer.Enabled = false;

                attemptConnect = true;

                statusTimer.Interval = 1000;
                statusTimer.Enabled = false;

                //wave file related timeout
                waveTimeoutTimer.Interval = 10000;
                waveTimeoutTimer.Enabled = false;

                // A zero tsInterval narrows the LastPortStatusUpdate window tested in IsConnected
                // to the present moment.
                tsInterval = new TimeSpan(0, 0, 0);
                tsTimeoutInterval = new TimeSpan(0, 0, 20);

                // Each queue gets a Queue.Synchronized wrapper shared with its worker loop, and
                // each loop runs on a new foreground thread. Producers enqueue from socket
                // handlers and API calls.
                clientQ = new Queue();
                clientSynchQ = Queue.Synchronized(clientQ);

                ThreadStart clientThreadStart = new ThreadStart(ClientQueueLoop);
                Thread clientThread = new Thread(clientThreadStart);
                clientThread.Start();

                TimeSpan TwoDays = new TimeSpan(48, 0, 0);
                // Moving the archive stamp back two days makes it look older than 48 hours from
                // startup.
                this.acdArchiveTimeStamp = DateTime.Now - TwoDays;

                commandQ = Queue.Synchronized(new Queue());
                commandSynchQ = Queue.Synchronized(commandQ);

                ThreadStart commandThreadStart = new ThreadStart(CommandQueueLoop);
                Thread commandThread = new Thread(commandThreadStart);

                commandThread.Start();

                commandTSPQ = new Queue();
                commandTSPSynchQ = Queue.Synchronized(commandTSPQ);

                ThreadStart commandTSPThreadStart = new ThreadStart(commandTSPQueueLoop);
                Thread commandTSPThread = new Thread(commandTSPThreadStart);

                commandTSPThread.Start();

                vmCommandQ = Queue.Synchronized(new Queue());
                vmCommandSynchQ = Queue.Synchronized(vmCommandQ);

                ThreadStart vmCommandThreadStart = new ThreadStart(vmCommandQueueLoop);
                Thread vmCommandThread = new Thread(vmCommandThreadStart);

                vmCommandThread.Start();

                vmXferQ = Queue.Synchronized(new Queue());
                vmXferSynchQ = Queue.Synchronized(vmXferQ);

                ThreadStart vmXferThreadStart = new ThreadStart(vmXferQueueLoop);
                Thread vmXferThread = new Thread(vmXferThreadStart);

                vmXferThread.Start();

                // The sequential queue has no worker thread. LoadSequentialQueue fills it and
                // ProcessSequentialQueue drains it during RequestStartupInformation.
                sequentialQ = Queue.Synchronized(new Queue());
                sequentialSynchQ = Queue.Synchronized(sequentialQ);

                clientEventQ = Queue.Synchronized(new Queue());
                clientEventSynchQ = Queue.Synchronized(clientEventQ);

                ThreadStart clientEventThreadStart = new ThreadStart(clientEventQueueLoop);
                Thread clientEventThread = new Thread(clientEventThreadStart);

                clientEventThread.Start();

                vmListCommandQ = new Queue();
                vmListCommandSynchQ = Queue.Synchronized(vmListCommandQ);

                ThreadStart vmListCommandThreadStart = new ThreadStart(vmListCommandQueueLoop);
                Thread vmListCommandThread = new Thread(vmListCommandThreadStart);

                vmListCommandThread.Start();

                acdEventQ = Queue.Synchronized(new Queue());
                acdEventSynchQ = Queue.Synchronized(acdEventQ);

                ThreadStart acdEventThreadStart = new ThreadStart(acdEventQueueLoop);
                Thread acdEventThread = new Thread(acdEventThreadStart);

                acdEventThread.Start();
                
                mpxQ = Queue.Synchronized(new Queue());
                mpxSynchQ = Queue.Synchronized(mpxQ);

                ThreadStart mpxThreadStart = new ThreadStart(mpxQueueLoop);
                Thread mpxThread = new Thread(mpxThreadStart);

                mpxThread.Start();

                instantMessageReceiveQ = Queue.Synchronized(new Queue());
                instantMessageReceiveSynchQ = Queue.Synchronized(instantMessageReceiveQ);

                ThreadStart instantMessageReceiveThreadStart = new ThreadStart(InstantMessageReceiveQueueLoop);
                Thread instantMessageReceiveThread = new Thread(instantMessageReceiveThreadStart);

                instantMessageReceiveThread.Start();

                instantMessageSendQ = Queue.Synchronized(new Queue());
                instantMessageSendSynchQ = Queue.Synchronized(instantMessageSendQ);

                ThreadStart instantMessageSendThreadStart = new ThreadStart(InstantMessageSendQueueLoop);
                Thread instantMessageSendThread = new Thread(instantMessageSendThreadStart);

                instantMessageSendThread.Start();

                                

                // This is always true as written, because tsTimeoutInterval was just set to 20
                // seconds.
                if (tsTimeoutInterval.TotalSeconds > 0)
                {
                    timeOutDisconnect = true;
                }

                retVal = true;

                Log.OutputDebug("ConnectServiceStartup Successful");

            }
            catch (Exception ex)
            {
                Log.OutputError("ConnectServiceStartup Failed - " + ex.Message);
            }

            return retVal;
        }



        //
        // Called from Core Telephony
        //	Will return true if all configuration information can be read from
        //	the database.
        //
        public bool RequestStartupInformation()
        {
            // API mode is decided only by whether ApiApplicationDefinition.xml exists in the
            // application's startup folder. The choice affects the start request queued in
            // LoadSequentialQueue.
            if (File.Exists(Application.StartupPath.ToString() + "\\ApiApplicationDefinition.xml"))
            {
                coreTelephonySettings.ExtensionSettings.LorritorAPIMode = true;
                Log.OutputDebug("LORRITOR API Mode - ON");
            }
            else
            {
                coreTelephonySettings.ExtensionSettings.LorritorAPIMode = false;
                Log.OutputDebug("LORRITOR API Mode - OFF");
            }
            Log.OutputDebug("RequestStartupInformation - Heart");

            // Clears any cached system configuration before the reload.
            this.lorritorSystemConfig = null;

            System.Reflection.Assembly assy = System.Reflection.Assembly.GetEntryAssembly();
            // The assembly full name looks like "Name, Version=10.5.3.1234, Culture=neutral,
            // PublicKeyToken=null". Cutting after the first '=' and removing the culture and token
            // suffix leaves "10.5.3.1234". Splitting on '.' then gives "10.5.3".
            string theLabel = assy.ToString();
            // try to trim to 10.5.3.xxxx
            int i = theLabel.IndexOf('=');
            if (i > 0 && i < theLabel.Length)
            {
                theLabel = theLabel.Substring(i + 1);
            }
            theLabel = theLabel.Replace(", Culture=neutral, PublicKeyToken=null", "");
            string[] versionTokens = theLabel.Split('.');
            string versionString = theLabel;
            // With fewer than three dot-separated parts, the trimmed label is used as is.
            if (versionTokens.Length >= 3)
            {
                versionString = versionTokens[0] + "." + versionTokens[1] + "." + versionTokens[2];
            }

            LoadSequentialQueue(versionString);

            // Startup messages are sent only after every table has loaded. On failure the queue is
            // cleared, so the next Connect does not append a second copy of the sequence.
            if (ReadDatabase())
            {
                ProcessSequentialQueue();
            }
            else
            {
                ClearSequentialQueue();
                Log.OutputError("Can not read all Database tables");
                Debug.Assert(false, "Can not read all Database tables");
                return false;

            }
            
            Log.OutputDebug("RequestStartupInformation - END - Heart");
            return true;
        }

        /// <summary>
        /// Defines the startup sequence sent to the switch: endpoint registration with the version,
        /// the start request, the address, find-me-follow-me and schedule fetches, a heartbeat, IPT
        /// configuration, the call-log and conference dynamic lists, user programming and a
        /// key-code display request. The queue mixes VspMessage objects, DynamicListType values and
        /// whatever AddSequentialQueue enqueues.
        /// </summary>
        private void LoadSequentialQueue(string versionString)
        {
            vspEndPointMessage.SetMessageValue("VER", versionString);
            sequentialQ.Enqueue(vspEndPointMessage);

            if (coreTelephonySettings.ExtensionSettings.LorritorAPIMode == true)
            {
                // The start request names API or VIP_APP depending on the mode chosen in
                // RequestStartupInformation.
                AddSequentialQueue(PassthroughMessageType.VspStartRequest, new string[] { "API", "api" });
            }
            else
            {
                AddSequentialQueue(PassthroughMessageType.VspStartRequest, new string[] { "VIP_APP", "VIP7" });
            }
            AddSequentialQueue(PassthroughMessageType.FGETADDRESS_SYNC, null);
            AddSequentialQueue(PassthroughMessageType.FGETFMFM, null);
            AddSequentialQueue(PassthroughMessageType.FGETSCHED, null);

            sequentialQ.Enqueue(vspHeartBeatMessage);
            AddSequentialQueue(PassthroughMessageType.FGETIPTCONFIG, null);
            sequentialQ.Enqueue(DynamicListType.CALL_LOG);
            sequentialQ.Enqueue(DynamicListType.CONFERENCE);
            AddSequentialQueue(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "ALL" });
            // send key response report
            AddSequentialQueue(PassthroughMessageType.LcdDisplay, new string[] { "KEY_COD", "21~" });
        }






        /// <summary>
        /// Makes up to DATABASE_RETRY_COUNT attempts. Any exception restarts the loads from
        /// LoadCallLog after a pause, and success breaks out immediately. A count of zero or less
        /// returns false without reading.
        /// </summary>
        private bool ReadDatabase()
        {
            bool retVal = false;

            for (int x = 0; x < DATABASE_RETRY_COUNT; x++)
            {
                try
                {
                    LoadCallLog();
                    LoadContactData();
                    LoadAccountCodes();
                    LoadLorritorKeysConsole();
                    LoadFeatureKeysConsole();
                    LoadFindMeFollowMe();
                    LoadCurrentScheduleFindMeFollowMe();
                    LoadStationSettings();
                    retVal = true;
                }
                catch (Exception ex)
                {
                    retVal = false;
                    Log.OutputError("Unable to read all database tables! - " + ex.Message);
                    // In debug builds, the assertion interrupts on each failed attempt before the
                    // retry pause.
                    Debug.Assert(false, "Unable to read all database tables! - " + ex.Message);
                    Thread.Sleep(DATABASE_RETRY_PERIOD_MILLISECONDS);
                    continue;
                }

                break;
            }

            return retVal;
        }



        // Called by CoreTelephonyApplication at every 100ms Timer Tick
        //	Checks whether the switch connection is still alive
        //
        public bool IsConnected()
        {
            // The link counts as alive only while connectedSwitch is set. In addition, either a
            // port status update must be newer than now minus tsInterval, or the extension must be
            // a PC phone running outside local operating mode, which skips the update check.
            bool retVal = false;

            if (connectedSwitch == true &&
                ((coreTelephonySettings.LastPortStatusUpdate > (DateTime.Now - tsInterval)) ||
                (coreTelephonySettings.ExtensionSettings.PcPhone == true &&
                coreTelephonySettings.ExtensionSettings.LocalOperatingMode == false)))
            {
                retVal = true;
            }

            return retVal;
        }





        // Called from CoreTelephonyApplication
        // 	If we need to reconnect because we lost a connection
        //
        public bool Disconnect()
        {
            // No path here sets this to true, so Disconnect returns false every time.
            bool retVal = false;
            bool loggedOut = false;
            string tempMsg;

            // The shutdown message is sent only while logged in to the switch, and the flag is
            // cleared so a repeated Disconnect does not send it again.
            if (connectedSwitch == true)
            {
                SendPassthroughMessage(PassthroughMessageType.VspShutdown, null);
                loggedOut = true;
                connectedSwitch = false;
            }

            // A short pause after the shutdown message before the command socket is closed.
            Thread.Sleep(15);

            if (sndCommandSocket != null)
            {
                loggedOut = true;

                // Socket errors are logged and swallowed, and the field is nulled either way.
                try
                {
                    sndCommandSocket.Disconnect();
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error Disconnecting Command Socket" + ex.Message);
                }

                sndCommandSocket = null;
            }

            tempMsg = "Disconnect Successful";

            if (loggedOut == true)
            {
                Log.OutputDebug(tempMsg);
            }

            // Flags a new connection attempt and stops the tick timer.
            attemptConnect = true;
            timer.Enabled = false;

            return retVal;
        }

        /// <summary>
        /// Stops the service. It clears the run flags and the timer, then closes each listener,
        /// swallowing errors and nulling each field. After that it closes the database, waiting for
        /// any save in progress, and saves settings last. It does not close sndCommandSocket. That
        /// socket is closed by Disconnect.
        /// </summary>
        public void DisconnectServiceShutdown()
        {
            runInBackground = false;

            shuttingDown = true;
            timer.Enabled = false;

            Thread.Sleep(15);

            if (rcvCommandSocketTSP != null)
            {
                try
                {
                    rcvCommandSocketTSP.Disconnect();
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error Disconnecting Command TSP Socket" + ex.Message);
                }

                rcvCommandSocketTSP = null;
            }


            if (sndStatusPortSocketTSP != null)
            {
                try
                {
                    sndStatusPortSocketTSP.Disconnect();
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error Disconnecting Status Port TSP Socket" + ex.Message);
                }

                sndStatusPortSocketTSP = null;
            }

            if (rcvStatusPortSocket != null)
            {
                try
                {
                    rcvStatusPortSocket.Disconnect();
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error Disconnecting Status Port Socket" + ex.Message);
                }

                rcvStatusPortSocket = null;
            }

            if (rcvStatusPortSocketMpx != null)
            {
                try
                {
                    rcvStatusPortSocketMpx.Disconnect();
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error Disconnecting Status Port Socket" + ex.Message);
                }

                rcvStatusPortSocketMpx = null;
            }

            if (rcvAddInPortSocket != null)
            {
                try
                {
                    rcvAddInPortSocket.Disconnect();
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error Disconnecting AddIn Port Socket" + ex.Message);
                }

                rcvAddInPortSocket = null;
            }

            //coll-2815 AERO IM Listen
            if (rcvInstantMessageListenPortSocket != null)
            {
                try
                {
                    rcvInstantMessageListenPortSocket.Disconnect();
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error Disconnecting IM Port Socket" + ex.Message);
                }

                rcvInstantMessageListenPortSocket = null;
            }

            // The database is closed before SaveSettings runs.
            DisconnectDatabase();

            SaveSettings();

            Log.OutputDebug("DisconnectServiceShutdown Successful");
        }
    }
}
