/*
 * Serves the requests that local client processes make of the telephony core: registering and
 * unregistering clients, changing settings, and asking for or updating call log, account code, key
 * console, contact, voice mail and wave file data. Most refresh and update calls end the same way:
 * they put an event argument on clientEventQ and then signal clientEventQHandle, so a separate
 * consumer picks the event up and delivers it to the clients. Outgoing switch traffic also goes
 * through queues: commandQ, vmCommandQ, mpxQ, vmXferQ and instantMessageSendQ. Each is paired with
 * a handle that is set right after the item is enqueued. Client registration state in
 * clientListDictionary and currentUserName is changed under Monitor on this. Wave file transfer
 * keeps its sockets, output streams and cancel flag in fields shared between SaveWaveFile,
 * CloseXferSockets and CancelSaveWaveFile.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using System.Timers;
using Lorritor.CoreServices.ElroZo;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.CoreServices.BrivaZo.Sockets;
using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
using Lorritor.CoreServices.ElroZo.Tapi.AccountCodes;
using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.VoiceMail;
using System.Windows.Forms;

namespace Lorritor.CoreServices.BrivaZo
{
    public partial class CoreTelephony : ICoreTapiServer
    {
        /// <summary>
        /// Returns the dictionary key (a port number) of the slot given to the caller, or -1. It
        /// returns -1 when another user name already owns the core, when no slot is free, or when
        /// connecting or requesting startup data fails. The user name match ignores case, so
        /// "Admin" and "admin" share one session. An empty or null userName is accepted only while
        /// currentUserName is empty.
        /// </summary>
        public int RegisterClient(string userName, string identifier)
        {
            // Holds the lock on this for the whole registration, so that slot choice, the current
            // user name and connection state change together for one caller at a time.
            Monitor.Enter(this);
            int clientPort = -1;

            try
            {
                if (string.IsNullOrEmpty(currentUserName) ||
                    (!string.IsNullOrEmpty(userName) && userName.ToLower().CompareTo(currentUserName.ToLower()) == 0))
                {
                    currentUserName = userName;
                    // Read before a slot is taken, so it tells whether any client was registered
                    // before this call. The startup information request further down depends on
                    // that.
                    bool clientsConnected=AreClientsConnected();

                    // A non-empty identifier lets a client that registers again get back its
                    // existing slot instead of using up a new one.
                    if (!string.IsNullOrEmpty(identifier))
                    {
                        foreach (int port in clientListDictionary.Keys)
                        {
                            int index = port; 
                            if (clientListDictionary[index] != null)
                            {
                                ClientConnection clientConnection = clientListDictionary[index];
                                if (clientConnection.Identifier == identifier)
                                {
                                    clientPort = index;
                                    break;
                                }
                            }
                        }
                    }
                    // Takes the first empty slot. The slot key is also the port on which this
                    // client's remoting endpoint is expected to listen.
                    if (clientPort < 0)
                    {
                        foreach (int port in clientListDictionary.Keys)
                        {
                            int index = port;
                            if (clientListDictionary[index] == null)
                            {
                                clientPort = index;
                                ClientConnection clientConnection = new ClientConnection();
                                clientConnection.CoreTapiClient = (CoreTapiClient)Activator.GetObject(typeof(CoreTapiClient),
                                    string.Format("tcp://127.0.0.1:{0}/ElroZoTapiClientUri", clientPort));
                                clientConnection.Identifier = identifier;

                                clientListDictionary[index] = clientConnection;
                                break;
                            }
                        }
                    } 

                    // Without a link, a full Connect is made. When already connected and this is
                    // the first client, startup information is requested again so the new client
                    // gets the current state. A failure in either path is thrown so that the catch
                    // returns -1.
                    if (!IsConnected())
                    {
                        if(!Connect())
                            throw new Exception();
                    }
                    else if (!clientsConnected && clientPort>=0)
                    {
                        if (!RequestStartupInformation())
                            throw new Exception();
                    }

                }
            }
            catch
            {
                // Any failure, including the bare exceptions thrown above, becomes -1 for the
                // caller. The finally block still releases the lock.
                return -1;
            }
            finally
            {
                Monitor.Exit(this);
            }
            
            return clientPort;
        }

        /// <summary>
        /// Frees the slot for clientPort and clears currentUserName once no client is left, so the
        /// next RegisterClient may come from any user.
        /// </summary>
        public void UnregisterClient(int clientPort)
        {
            Monitor.Enter(this);
            // Only keys inside the configured range are cleared. With ConnectionStart 5000 and
            // MaxNumberOfConnections 4, ports 5000 to 5003 are accepted and anything else leaves
            // the dictionary as it is.
            if (clientPort >= coreTelephonySettings.ConnectionStart &&
                clientPort < coreTelephonySettings.ConnectionStart + coreTelephonySettings.MaxNumberOfConnections)
            {
                clientListDictionary[clientPort] = null;
            }

            if (!AreClientsConnected())
            {
                currentUserName = "";
            }

            // The link to the switch is dropped only when no client is left and none of these
            // settings or states asks for it to be kept: heartbeat, database ownership, timeout
            // disconnect, schedule mode and API mode.
            if (!AreClientsConnected() &&
                !coreTelephonySettings.KeepHeartbeatActive && 
                !CoreTelephonySettings.IsDatabaseOwner &&
                !coreTelephonySettings.ProcessAsDatabaseOwner &&
                !timeOutDisconnect && 
                !coreTelephonySettings.ExtensionSettings.ScheduleMode &&
                !coreTelephonySettings.ExtensionSettings.LorritorAPIMode)
            {
                Disconnect();
            }
            Monitor.Exit(this);
        }

        public ExtensionSettings GetExtensionSettings()
        {
            return coreTelephonySettings.ExtensionSettings;
        }

        /// <summary>
        /// Stores and saves only the ACD database location. Unlike UpdateExtensionSettings, it does
        /// not disconnect or reconnect.
        /// </summary>
        public void UpdateExtensionDatabaseLocation(String acdDBLocation)
        {
            coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation = acdDBLocation;
            SaveSettings();
        }

        /// <summary>
        /// Applies new connection settings by tearing everything down and connecting again with
        /// them. It returns false with errorMessage set when validation fails or when the reconnect
        /// fails.
        /// </summary>
        public bool UpdateExtensionSettings(ExtensionSettings extensionSettings, out string errorMessage)
        {
            bool success = false;
            try
            {
                if (extensionSettings.ValidateExtensionSettings(out errorMessage))
                {
                    // Stops the timer before the disconnect so it does not act on the connection
                    // while it is torn down. On a failed reconnect the exception skips the step
                    // that enables it again, so the timer stays off.
                    timer.Enabled = false;
                    // The current settings are saved before the fields are overwritten and saved
                    // again after a successful connect.
                    SaveSettings();
                    SaveStationSettings();
                    Disconnect();
                    this.DisconnectDatabase(); 
                    // Only these nine fields are copied from the argument. All other
                    // ExtensionSettings values stay as they were.
                    coreTelephonySettings.ExtensionSettings.Extension = extensionSettings.Extension;
                    coreTelephonySettings.ExtensionSettings.Password = extensionSettings.Password;
                    coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress = extensionSettings.NspPrivateIPAddress;
                    coreTelephonySettings.ExtensionSettings.NspPublicIPAddress = extensionSettings.NspPublicIPAddress;
                    coreTelephonySettings.ExtensionSettings.PortNumberPrefix = extensionSettings.PortNumberPrefix;
                    coreTelephonySettings.ExtensionSettings.PortTSPForwardPrefix = extensionSettings.PortTSPForwardPrefix;
                    coreTelephonySettings.ExtensionSettings.VipPort = extensionSettings.VipPort;
                    coreTelephonySettings.ExtensionSettings.LocalOperatingMode = extensionSettings.LocalOperatingMode;
                    coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation = extensionSettings.AcdDatabaseLocation;
                    success = Connect();
                    // A failed Connect is turned into an exception so the catch below replaces
                    // errorMessage with the "UpdateExtensionSettings Error" text.
                    if (!success)
                        throw new Exception();
                    LogCurrentSettings();
                    timer.Enabled = true;
                    SaveSettings();
                    SaveStationSettings();
                }
                else
                {
                    Log.OutputError("Error Updating Extension Settings: " + errorMessage);
                    success = false;
                }
            }
            catch(Exception e)
            {
                errorMessage = "UpdateExtensionSettings Error: " + e.Message;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Pushes the loaded system configuration to clients. When none is loaded, nothing is
        /// queued.
        /// </summary>
        public void RefreshSystemConfig()
        {
            if (lorritorSystemConfig != null)
            {
                SystemConfigEventArg systemConfigEventArg = new SystemConfigEventArg();
                // This inner null branch cannot be reached, because the outer check already
                // requires lorritorSystemConfig to be non-null.
                if (lorritorSystemConfig == null)
                {
                    systemConfigEventArg.SystemConfig = new SystemConfig(null);
                }
                else
                {
                    systemConfigEventArg.SystemConfig = lorritorSystemConfig;
                }

                clientEventQ.Enqueue(systemConfigEventArg);
                clientEventQHandle.Set();
            }
        }

        /// <summary>
        /// With force set or no cached DSS consoles, it asks the switch for the key programming
        /// again. Otherwise it sends the cached consoles straight to the clients.
        /// </summary>
        public void RefreshDssKeys(bool force)
        {
            if (force || stationSettings.LorritorDSSConsoles == null)
            {
                // The "FUNC","2" request is always sent. DSS1 and DSS2 are added when the config
                // reports Dss1, and DSS3 and DSS4 only when it reports both Dss1 and Dss2, so up
                // to five requests go out.
                SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new[] { "FUNC", "2" });
                if (lorritorSystemConfig != null && lorritorSystemConfig.Dss1)
                {
                    SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new[] { "FUNC", "DSS1" });
                    SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new[] { "FUNC", "DSS2" });
                }
                if (lorritorSystemConfig != null && lorritorSystemConfig.Dss1 && lorritorSystemConfig.Dss2)
                {
                    SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new[] { "FUNC", "DSS3" });
                    SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new[] { "FUNC", "DSS4"}); 
                }
            }
            else
            {
                if (stationSettings.LorritorDSSConsoles != null)
                {
                    StationProgrammingEventArgs stationProgrammingEventArgs = new StationProgrammingEventArgs();
                    stationProgrammingEventArgs.InitializeMessage(PribeLorNotificationType.PhoneDSS, stationSettings.LorritorDSSConsoles); 
                    clientEventQ.Enqueue(stationProgrammingEventArgs);
                    clientEventQHandle.Set();
                }
            }
        }

        /// <summary>
        /// forceUpdate chooses RefreshAll over Refresh on the list template. A null entry for the
        /// type does nothing.
        /// </summary>
        public void RefreshDynamicList(DynamicListType dynamicListType, bool forceUpdate)
        {
            DynamicListTemplate dynamicList = coreTelephonyDefinitions.DynamicListDictionary[dynamicListType];
            if (dynamicList != null)
            {
                if (forceUpdate)
                    dynamicList.RefreshAll();
                else
                    dynamicList.Refresh();
            }
        }

        public void RefreshCallLog()
        {
            CallLogNotificationEventArg callLogListArgs = new CallLogNotificationEventArg();
            callLogListArgs.CallLogList = this.callLogList;
            clientEventQ.Enqueue(callLogListArgs);
            clientEventQHandle.Set();
            Log.OutputInfo("Update Call Log List");
        }

        /// <summary>
        /// Removes the first entry whose Id equals id and saves the log. The refreshed list is sent
        /// to clients whether or not a match was found, and the return value says whether one was
        /// removed.
        /// </summary>
        public bool DeleteCallLogEntry(string id)
        {
            bool returnValue = false;
            for (int i = 0; i < this.callLogList.Items.Count; i++)
            {
                if (((LorritorCallLogRow) this.callLogList.Items[i]).Id == id)
                {
                    this.callLogList.Items.RemoveAt(i);
                    returnValue = true;
                    SaveCallLog();
                    break;
                }
            }
            RefreshCallLog();
            return returnValue;
        }

        /// <summary>
        /// Clears, saves and broadcasts the call log. It always returns true.
        /// </summary>
        public bool DeleteAllCallLogEntries()
        {
            bool returnValue = false;
            this.callLogList.Items.Clear();
            returnValue = true;
            SaveCallLog();
            RefreshCallLog();
            return returnValue;
        }

        public void RefreshAccountCodes()
        {
            AccountCodesNotificationEventArg accountCodeListArgs = new AccountCodesNotificationEventArg();
            accountCodeListArgs.AccountCodes = this.accountCodes;
            clientEventQ.Enqueue(accountCodeListArgs);
            clientEventQHandle.Set();
            Log.OutputInfo("Update Account Codes List");
        }

        /// <summary>
        /// Replaces the account codes, persists them, then broadcasts them. The same replace, save,
        /// refresh order is used for the key consoles below.
        /// </summary>
        public void UpdateAccountCodes(LorritorAccountCodes updatedAccountCodes)
        {
            this.accountCodes = updatedAccountCodes;
            SaveAccountCodes();
            RefreshAccountCodes();
        }

        public void RefreshLorritorKeysConsole()
        {
            LorritorKeysConsoleNotificationEventArg lorritorKeysConsoleListArgs = new LorritorKeysConsoleNotificationEventArg();
            lorritorKeysConsoleListArgs.LorritorKeysConsole = this.lorritorKeysConsole;
            clientEventQ.Enqueue(lorritorKeysConsoleListArgs);
            clientEventQHandle.Set();
            Log.OutputInfo("Update Lorritor Keys Consoles");
        }

        public void RefreshLorritorFeatureKeysConsole()
        {
            LorritorFeatureKeysConsoleNotificationEventArg lorritorFeatureKeysConsoleListArgs = new LorritorFeatureKeysConsoleNotificationEventArg();
            lorritorFeatureKeysConsoleListArgs.LorritorFeatureKeysConsole = this.lorritorFeatureKeysConsole;
            clientEventQ.Enqueue(lorritorFeatureKeysConsoleListArgs);
            clientEventQHandle.Set();
            Log.OutputInfo("Update Feature Keys Consoles");
        }

        public void UpdateLorritorKeysConsole(LorritorKeysConsole lorritorKeysConsoleUpdate)
        {
            this.lorritorKeysConsole = lorritorKeysConsoleUpdate;
            SaveLorritorKeysConsole();
            RefreshLorritorKeysConsole();
        }

        public void UpdateLorritorFeatureKeysConsole(LorritorFeatureKeysConsole lorritorFeatureKeysConsoleUpdate)
        {
            this.lorritorFeatureKeysConsole = lorritorFeatureKeysConsoleUpdate;
            SaveFeatureKeysConsole();
            RefreshLorritorFeatureKeysConsole();
        }

        /// <summary>
        /// Creates an empty FindMeFollowMe object on first use so clients never receive a null one.
        /// </summary>
        public void RefreshFindMeFollowMe()
        {
            FindMeFollowMeNotificationEventArg findMeFollowMeNotification = new FindMeFollowMeNotificationEventArg();
            if(this.findMeFollowMe == null)
            {
                this.findMeFollowMe = new FindMeFollowMe();    
            }
            findMeFollowMeNotification.FindMeFollowMe = this.findMeFollowMe;
            clientEventQ.Enqueue(findMeFollowMeNotification);
            clientEventQHandle.Set();
            Log.OutputInfo("Refresh Find Me Follow Me");
        }

        /// <summary>
        /// Only saves the new settings. Unlike the other update methods it queues no refresh for
        /// clients.
        /// </summary>
        public void UpdateFindMeFollowMe(FindMeFollowMe updatedFindMeFollowMe)
        {
            this.findMeFollowMe = updatedFindMeFollowMe;
            SaveFindMeFollowMe();
        }

        /// <summary>
        /// Creates an empty contact set if none is loaded. It tags the set as the User list so
        /// clients can tell it apart from the LocalSync list sent by RefreshSyncContacts.
        /// </summary>
        public void RefreshContacts()
        {
            ContactsNotificationEventArg contactsNotificationEventArg = new ContactsNotificationEventArg();
            if (this.contacts == null)
            {
                this.contacts = new LorritorContacts();
            }
            contactsNotificationEventArg.Contacts = this.contacts;
            this.contacts.ContactsListType = LorritorContactsListType.User;
            clientEventQ.Enqueue(contactsNotificationEventArg);
            clientEventQHandle.Set();
            Log.OutputInfo("Refresh Contacts List");
        }

        /// <summary>
        /// A null update is ignored. Otherwise clients are refreshed first, then the contacts are
        /// saved, on the calling thread if waitUntilComplete is true or else on a new thread.
        /// </summary>
        public void UpdateContacts(LorritorContacts updatedContacts, bool saveToDatabase, bool waitUntilComplete)
        {
            if (updatedContacts != null)
            {
                this.contacts = updatedContacts;
                RefreshContacts();
                if (saveToDatabase)
                {
                    if (waitUntilComplete)
                    {
                        SaveContacts();
                    }
                    else
                    {
                        // SaveContacts takes no argument, so the background thread saves whatever
                        // this.contacts holds when it runs, not necessarily the object passed in.
                        ThreadStart saveContactsInBackground = new ThreadStart(this.SaveContacts);
                        Thread thr = new Thread(saveContactsInBackground);
                        thr.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Reads a text column and returns "" for DBNull. It also returns "" after logging when
        /// reading or casting fails, for example when the column holds a non-string value.
        /// </summary>
        private string GetDBNullableString(SQLiteDataReader rdr, string column)
        {
            string rsltStr = "";
            try
            {
                object rdrObj = null;
                rdrObj = rdr[column];

                if (rdrObj.GetType() == typeof(DBNull))
                {
                    rsltStr = "";
                }
                else
                {
                    rsltStr = (string)rdrObj;
                }
            }
            catch (Exception exp)
            {
                Log.OutputError(string.Format("Error Loading Contact String - Column {0}   Error -{1}", column, exp.Message));
            }

            return rsltStr;
        }

        /// <summary>
        /// Guards a contact sync by comparing the freshly loaded contacts with the contacts stored
        /// at the last sync.
        /// </summary>
        public bool PrepareContactsForSync(ref string errorMessage)
        {
            bool retVal = false;
            LorritorContacts syncContacts = LoadSyncContacts();
            this.LoadContactData();
            int countOfDatabaseContacts = syncContacts.ContactDictionary.Values.Count;
            // A sync is refused only when the local contact set is empty while the last sync held
            // more than DATABASE_RETRY_COUNT contacts. Then errorMessage asks the user to confirm,
            // because continuing could delete contacts at the source. Any other combination, such
            // as 0 local and 0 synced, returns true and leaves errorMessage untouched.
            if ((this.contacts.ContactDictionary.Values.Count == 0) && (countOfDatabaseContacts > DATABASE_RETRY_COUNT))
            {
                errorMessage =
                    String.Format(
                        "Your contacts appear to have been deleted from VIP7.\n\nThe last sync included {0} contacts.\n\nIf you continue with this sync, contacts from the\nsource (i.e. Outlook, Google Contacks) may be deleted.\n\nDo you wish to continue?\nPlease select from the following options:\n\nYes - Continue syncing, source contacts may be deleted\nNo - Syncing is cancelled\nReset - Contacts from the source will be added to the local PC\n\nIf this problem continues please contact LORRITOR Tech Support for assistance.",
                        countOfDatabaseContacts);
                retVal = false;


            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        public void RefreshSyncContacts()
        {
            ContactsNotificationEventArg contactsNotificationEventArg = new ContactsNotificationEventArg();
            LorritorContacts syncContacts = LoadSyncContacts();
            syncContacts.ContactsListType = LorritorContactsListType.LocalSync;
            contactsNotificationEventArg.Contacts = syncContacts;
            clientEventQ.Enqueue(contactsNotificationEventArg);
            clientEventQHandle.Set();
            Log.OutputInfo("Refresh Sync Contacts List");
        }

        /// <summary>
        /// Stores the current contacts as the new sync baseline, then broadcasts that baseline as
        /// the LocalSync list.
        /// </summary>
        public void UpdateSyncContacts()
        {
            SaveSyncContacts(this.contacts);
            RefreshSyncContacts();
        }
       
        /// <summary>
        /// When fetch is true, callManager is asked to get voice mail again. Otherwise its cached
        /// list is sent to clients, but only while callManager reports it is not busy. If it is
        /// busy, the request is only logged.
        /// </summary>
        public void RefreshVoiceMail(bool fetch)
        {
            if (fetch)
            {
                this.callManager.RefreshVoiceMail();
            }
            else
            {
                if (!this.callManager.IsBusy())
                {
                    VoiceMailNotificationEventArg voiceMailListArgs = new VoiceMailNotificationEventArg();
                    voiceMailListArgs.VoiceMailList = this.callManager.VoiceMailList;
                    clientEventQ.Enqueue(voiceMailListArgs);
                    clientEventQHandle.Set();
                    Log.OutputInfo("Update VoiceMail List");
                }
                else
                {
                    Log.OutputInfo("Unable to Update VoiceMail List - already processing");
                }
            }
        }

        /// <summary>
        /// Starts downloading voice mail message msgID into fileLocation. It returns true once the
        /// request is queued and the output file is open.
        /// </summary>
        public bool SaveWaveFile(string fileLocation, string msgID)
        {
            bool returnVal = false;
            // In local operating mode, existing transfer sockets mean a transfer is already
            // running, so the call returns false. Outside that mode OpenXferSockets creates no
            // sockets, so this check always passes.
            if (rcvXferListenPortSocket == null && sndXferPortSocket == null)
            {
                try
                {
                    // Cleared at the start of each transfer so that a cancel from an earlier
                    // transfer does not delete this file.
                    cancelSaveWaveFile = false;
                    OpenXferSockets();

                    // Outside local operating mode no send socket exists, so the request is queued
                    // without a socket check. In local mode the send socket must have connected.
                    if (!coreTelephonySettings.ExtensionSettings.LocalOperatingMode || this.sndXferPortSocket.IsConnected())
                    {
                        this.currentMsgID = msgID;
                        this.wavFileLocation = fileLocation;
                        VspMessage vspMessage = (VspMessage) vspWaveCommandMessage.Clone();
                        vspMessage.VspMsgType = VspMsgType.WaveHdr;
                        vspMessage.SetMessageValue("MSG_TYP",
                                                   ((int) VMServiceRequestTypes.VM_WAVE_XFER_FROM_NSP).ToString());
                        // The [EXT] and [PWD] tokens are appended exactly as written, together
                        // with the message id.
                        vspMessage.AppendParameters(new[] {"EXT", "[EXT]", "PW", "[PWD]", "VM_MSG_ID", msgID.ToString()},
                                                    true);

                        vmXferQ.Enqueue(vspMessage);
                        vmXferQHandle.Set();
                        // The timeout timer starts together with the request. CloseXferSockets
                        // turns it off again.
                        waveTimeoutTimer.Enabled = true;
                        returnVal = true;
                        // The file is created with FileMode.Create, so an existing file at
                        // fileLocation is truncated. The writer and stream are kept in fields so
                        // CloseXferSockets can close them.
                        fsOutput = new FileStream(fileLocation, FileMode.Create, FileAccess.Write);
                        srOutput = new BinaryWriter(fsOutput);
                    }
                    else
                    {
                        // In local mode, a send socket that did not connect leads to cleanup with
                        // resetFile set and a return of false.
                        CloseXferSockets(true);
                    }
                }
                catch (Exception exp)
                {
                    Log.OutputError("Error Connecting Xfer Port Sockets" + exp.Message);
                    returnVal = false;
                    // Any failure, such as an unparsable IP address or a file that cannot be
                    // created, releases the sockets and streams and returns false.
                    CloseXferSockets(true);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Sets up the transfer sockets only in local operating mode. Outside that mode the method
        /// does nothing.
        /// </summary>
        private void OpenXferSockets()
        {
            if (coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
            {
                // Ports are the prefix times 1000 plus the configured offset. For example, prefix
                // 5 with WavXferPort 12 gives port 5012.
                int portNumber = (coreTelephonySettings.ExtensionSettings.PortNumberPrefix*1000) +
                                 coreTelephonySettings.ExtensionSettings.WavXferPort;
                if (CoreTelephonySettings.ExtensionSettings.LocalOperatingMode)
                {
                    sndXferPortSocket = new SendSocket(
                        IPAddress.Parse(coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress),
                        portNumber, ProtocolType.Tcp);
                }
                else
                {
                    sndXferPortSocket = new SendSocket(
                        IPAddress.Parse(coreTelephonySettings.ExtensionSettings.NspPublicIPAddress),
                        portNumber, ProtocolType.Udp);
                }
                sndXferPortSocket.Connect();
                // The UDP listen socket and its receive handler are set up only after the send
                // socket connects. A failed send leaves rcvXferListenPortSocket null.
                if (sndXferPortSocket.IsConnected())
                {
                    int listenPortNumber = (coreTelephonySettings.ExtensionSettings.PortNumberPrefix*1000) +
                                           coreTelephonySettings.ExtensionSettings.WavXferListenPort;
                    rcvXferListenPortSocket = new ReceiveSocket(IPAddress.Any, listenPortNumber, ProtocolType.Udp);
                    rcvXferListenPortSocket.Connect();
                    rcvXferListenPortSocket.OnReceiveMessage +=
                        new ReceiveSocket.ReceiveMessage(rcvXferListenPortSocket_OnReceiveMessage);
                }
            }
        }

        /// <summary>
        /// Tears down a wave transfer. resetFile clears the message id and closes the output file.
        /// A pending cancel also deletes the file at wavFileLocation.
        /// </summary>
        private void CloseXferSockets(bool resetFile)
        {
            waveTimeoutTimer.Enabled = false;
            if (coreTelephonySettings.ExtensionSettings.LocalOperatingMode)
            {
                if (sndXferPortSocket != null)
                {
                    try
                    {
                        // Errors from Disconnect are logged and the field is still cleared, so the
                        // next SaveWaveFile is not blocked by a dead socket.
                        sndXferPortSocket.Disconnect();
                    }
                    catch (Exception exp)
                    {
                        Log.OutputError("Error Disconnecting Xfer Port Socket" + exp.Message);
                    }

                    sndXferPortSocket = null;
                }

                if (rcvXferListenPortSocket != null)
                {
                    try
                    {
                        // The handler is detached before the disconnect so no more received data
                        // reaches it once the socket is released.
                        rcvXferListenPortSocket.OnReceiveMessage -=
                            new ReceiveSocket.ReceiveMessage(rcvXferListenPortSocket_OnReceiveMessage);
                        rcvXferListenPortSocket.Disconnect();
                    }
                    catch (Exception exp)
                    {
                        Log.OutputError("Error Disconnecting Xfer Listen Port Socket" + exp.Message);
                    }
                    rcvXferListenPortSocket = null;
                }
            }
            if (resetFile)
            {
                currentMsgID = "";
                if (srOutput != null)
                {
                    // The BinaryWriter is closed before the FileStream it wraps.
                    srOutput.Close();
                }
                if (fsOutput != null)
                {
                    fsOutput.Close();
                }
            }
            // Deletion does not depend on resetFile. A cancel flag set before this call removes
            // the file at wavFileLocation even if the streams were left open.
            if (cancelSaveWaveFile)
            {
                try
                {
                    if (File.Exists(wavFileLocation))
                    {
                        File.Delete(wavFileLocation);
                    }
                }
                catch (Exception exp)
                {
                    Log.OutputError("Error deleting wave file - " + exp.Message);
                }
            }
        }

        /// <summary>
        /// Only sets the flag. The partial file is deleted the next time CloseXferSockets runs.
        /// </summary>
        public void CancelSaveWaveFile()
        {
            cancelSaveWaveFile = true;
        }

        /// <summary>
        /// Only marks the station status as refreshed when a status object exists. Nothing is
        /// queued here.
        /// </summary>
        public void RefreshStationStatus()
        {
            if (stationStatus != null)
            {
                stationStatus.ExtensionsRefreshed = true;
            }
        }

        public void SetKeepHeartbeatActive(bool alwaysSendHeartbeat)
        { 
            coreTelephonySettings.KeepHeartbeatActive = alwaysSendHeartbeat;
            SaveSettings();
            Log.OutputDebug(String.Format("Update Keep Heartbeat Active - {0}", coreTelephonySettings.KeepHeartbeatActive));
        }

        public bool GetKeepHeartbeatActive()
        {
            return coreTelephonySettings.KeepHeartbeatActive;
        }

        /// <summary>
        /// The setting changes only when this instance is not already the database owner and the
        /// loaded system config is of type VipUC. Otherwise it returns false and the stored value
        /// stays the same. The result is logged in both cases.
        /// </summary>
        public bool SetProcessAsDbOwner(bool processAsDbOwner)
        {
            bool retVal = false;
            if (!coreTelephonySettings.IsDatabaseOwner)
            {
                if (lorritorSystemConfig != null && lorritorSystemConfig.VipType == VipTypes.VipUC)
                {
                    coreTelephonySettings.ProcessAsDatabaseOwner = processAsDbOwner;
                    SaveSettings();
                    retVal = true;
                }
            }
            Log.OutputDebug(String.Format("Updated - {0}    Set Process as DB Owner - {1}", retVal, coreTelephonySettings.ProcessAsDatabaseOwner));
            return retVal;
        }
        
        public string GetLastSyncError()
        {
            return this.lastSyncError;
        }

        public void SetLastSyncError(string lastError)
        {
            this.lastSyncError = lastError;
        }

        public bool GetSetProcessAsDbOwner()
        {
            return coreTelephonySettings.ProcessAsDatabaseOwner;
        }

        public void SetForceOpConsoleActive(bool forceOpConsoleActive)
        {
            coreTelephonySettings.ForceOpConsoleActive = forceOpConsoleActive;
            SaveSettings();
            Log.OutputDebug(String.Format("Update Keep Force Operator Console Active - {0}", coreTelephonySettings.ForceOpConsoleActive));
        }

        public bool GetForceOpConsoleActive()
        {
            return coreTelephonySettings.ForceOpConsoleActive;
        }

        /// <summary>
        /// These static helpers share the command queues across instances. Each enqueues before
        /// signalling, so the consumer woken by the handle finds the message.
        /// </summary>
        public static void QueueVspMessage(VspMessage vspMessage)
        {
            commandQ.Enqueue(vspMessage);
            commandQHandle.Set();
        }

        public static void QueueVMVspMessage(VspMessage vspMessage)
        {
            vmCommandQ.Enqueue(vspMessage);
            vmCommandQHandle.Set();
        }

        public static void QueueMpxVspMessage(MpxVspMessage mpxVspMessage)
        {
            mpxQ.Enqueue(mpxVspMessage);
            mpxQHandle.Set();
        }
        
        /// <summary>
        /// Built from the MPX template with its header turned off. Unlike SendPassthroughMessage,
        /// it goes onto the voice mail command queue instead of commandQ.
        /// </summary>
        public void SendJuniperPassthroughMessage(PassthroughMessageType passthroughMessageTypes, string[] parameters)
        {
            VspMessage vspMessage = (VspMessage)vspMpxMessage.Clone();
            vspMessage.IncludeHeader = false;
            vspMessage.SetMessageValue("MSG_TYP", ((int)passthroughMessageTypes).ToString());
            vspMessage.AppendParameters(parameters, true);
            vmCommandQ.Enqueue(vspMessage);
            vmCommandQHandle.Set();
        }

        /// <summary>
        /// Sets MSG_TYP and the parameters on a clone instead of directly on the
        /// vspPassThroughMessage template field, then queues it on commandQ.
        /// </summary>
        public void SendPassthroughMessage(PassthroughMessageType passthroughMessageTypes, params string[] parameters)
        {
            VspMessage vspMessage = (VspMessage)vspPassThroughMessage.Clone();
            VspMessage passThroughMessage = (VspMessage)vspMessage.Clone();
            passThroughMessage.SetMessageValue("MSG_TYP", ((int)passthroughMessageTypes).ToString());
            passThroughMessage.AppendParameters(parameters, true);
            commandQ.Enqueue(passThroughMessage);
            commandQHandle.Set();
        }

        /// <summary>
        /// Uses the same pass-through template but sets no MSG_TYP, and queues the message for
        /// instant messaging instead of commandQ.
        /// </summary>
        public void SendTextMessageData(string[] parameters)
        {
            VspMessage vspMessage = (VspMessage)vspPassThroughMessage.Clone();
            VspMessage passThroughMessage = (VspMessage)vspMessage.Clone();
            passThroughMessage.AppendParameters(parameters, true);
            instantMessageSendQ.Enqueue(passThroughMessage);
            instantMessageSendQHandle.Set();
        }

        /// <summary>
        /// Queues a clone, so later changes the caller makes to its own message object do not go
        /// into the queue entry.
        /// </summary>
        public void SendVspMessage(VspMessage message)
        {
            VspMessage vspMessage = (VspMessage)message.Clone();
            commandQ.Enqueue(vspMessage);
            commandQHandle.Set();
        }
    }
}
