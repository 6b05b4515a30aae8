using System;
using System.IO;
using System.Net;
using System.Timers;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.BrivaZo.Sockets;

namespace Lorritor.CoreServices.BrivaZo
{
    public partial class CoreTelephony : ICoreTapiServer
    {
        /// <summary>
        /// Wait of the queue loops and of the database retries, in milliseconds; also the number of
        /// rows written in one batch.
        /// </summary>
        private const int DATABASE_RETRY_PERIOD_MILLISECONDS = 100;
        /// <summary>
        /// Tries to read the database; also the contact count above which an emptied store stops a
        /// sync, the DSS keys per programming row and the longest key name sent.
        /// </summary>
        private const int DATABASE_RETRY_COUNT = 10;
        /// <summary>
        /// Folder of the settings and the database under the common application data folder.
        /// </summary>
        private const string DB_LOCATION = @"\LORRITOR\ElroZoTelephony";
        private const string DB_FILE_NAME = "CoreTelephony.db";
        private const string SETTINGS_FILE_NAME = "CoreTelephonySettings.xml";

        /// <summary>
        /// Taken by every socket receive callback, so they run one at a time.
        /// </summary>
        internal static object threadLock = new object();

        /// <summary>
        /// Port status older than tsInterval means the switch link is down; tsTimeoutInterval is how
        /// long the link is kept after the last heartbeat that went somewhere.
        /// </summary>
        private TimeSpan tsInterval = new TimeSpan(0, 0, 0);
        private TimeSpan tsTimeoutInterval = new TimeSpan(0, 0, 0);
        private IPEndPoint mpxEndPoint = null;

        /// <summary>
        /// The folder of the settings file and the database: RunLocal beside the exe when it exists.
        /// </summary>
        private static string GetDataFolder()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + DB_LOCATION;
            string runLocalPath = Application.StartupPath + Path.DirectorySeparatorChar + "RunLocal";
            if (Directory.Exists(runLocalPath))
            {
                folder = runLocalPath;
            }
            return folder;
        }

        /// <summary>
        /// Reads the settings (a first start writes the defaults) and builds the message templates.
        /// </summary>
        private void LoadSettings()
        {
            string settingsFile = GetDataFolder() + Path.DirectorySeparatorChar + SETTINGS_FILE_NAME;
            coreTelephonySettings = CoreTelephonySettings.Load(settingsFile);
            coreTelephonyDefinitions.LoadDictionaries();

            if (!File.Exists(settingsFile))
            {
                SaveSettings();
            }
            Log.OutputDebug("Core Telephony Settings - " + settingsFile);
        }

        private void SaveSettings()
        {
            try
            {
                string folder = GetDataFolder();
                Directory.CreateDirectory(folder);
                coreTelephonySettings.Save(folder + Path.DirectorySeparatorChar + SETTINGS_FILE_NAME);
            }
            catch (Exception ex)
            {
                Log.OutputError("Unable to save Core Telephony Settings - " + ex.Message);
            }
        }

        /// <summary>
        /// Remoting clients registered now.
        /// </summary>
        private bool AreNonTSPClientsConnected()
        {
            foreach (ClientConnection clientConnection in clientListDictionary.Values)
            {
                if (clientConnection != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Remoting clients, or the TSP driver while its heartbeats arrive.
        /// </summary>
        private bool AreClientsConnected()
        {
            return AreNonTSPClientsConnected() || coreTelephonySettings.ReceivingTSPHeartBeat;
        }

        /// <summary>
        /// Queues a passthrough message to be sent in turn with the other start-up requests.
        /// </summary>
        private void AddSequentialQueue(PassthroughMessageType passthroughMessageType, string[] parameters)
        {
            VspMessage passThroughMessage = (VspMessage)vspPassThroughMessage.Clone();
            passThroughMessage.SetMessageValue("MSG_TYP", ((int)passthroughMessageType).ToString());
            passThroughMessage.AppendParameters(parameters, true);
            sequentialSynchQ.Enqueue(passThroughMessage);
        }

        /// <summary>
        /// Hands the next start-up request to the command queue, so they go out one after the other
        /// in the order queued. A list type is sent as a dynamic list request. Returns false when
        /// nothing was waiting.
        /// </summary>
        private bool ProcessSequentialQueue()
        {
            bool retVal = false;
            if (sequentialSynchQ != null && sequentialSynchQ.Count > 0)
            {
                object item = sequentialSynchQ.Dequeue();
                if (item is VspMessage)
                {
                    QueueVspMessage((VspMessage)((VspMessage)item).Clone());
                }
                else if (item is DynamicListType)
                {
                    VspMessage request = (VspMessage)vspDynamicListMessage.Clone();
                    request.SetMessageValue("LIST", ((int)(DynamicListType)item).ToString());
                    request.SetMessageValue("SEP", "~");
                    request.SetMessageValue("COUNT", "0");
                    request.SetMessageValue("CKSUM", "0");
                    QueueVspMessage(request);
                }
                retVal = true;
            }
            return retVal;
        }

        private void ClearSequentialQueue()
        {
            sequentialSynchQ.Clear();
        }

        /// <summary>
        /// Heartbeat timer. The link is kept up without clients while a setting or mode needs it.
        /// </summary>
        private void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            if (!shuttingDown)
            {
                SendHeartBeat(coreTelephonySettings.KeepHeartbeatActive ||
                              coreTelephonySettings.IsDatabaseOwner ||
                              coreTelephonySettings.ProcessAsDatabaseOwner ||
                              coreTelephonySettings.ExtensionSettings.ScheduleMode ||
                              coreTelephonySettings.ExtensionSettings.LorritorAPIMode);
            }
        }

        /// <summary>
        /// Status window timer: counts the clients, checks the switch link and refreshes the window.
        /// </summary>
        private void OnStatusTimerElapsedTime(object source, ElapsedEventArgs e)
        {
            int activeConnections = 0;
            foreach (ClientConnection clientConnection in clientListDictionary.Values)
            {
                if (clientConnection != null)
                {
                    activeConnections++;
                }
            }
            coreTelephonySettings.ActiveClientConnections = activeConnections;
            coreTelephonySettings.ConnectedToPhoneSystem = IsConnected();
            UpdateCoreTelephonyDlg();
        }

        /// <summary>
        /// Sends an instant message straight to the other party: the IM port at its TEXTIP address.
        /// </summary>
        private bool SendTextCommand(VspMessage vspMessage)
        {
            bool retVal = false;
            string textIP = vspMessage.GetMessageValue("TEXTIP");
            if (!string.IsNullOrEmpty(textIP))
            {
                retVal = BroadcastSendSocket.SendMessage(vspMessage, textIP, coreTelephonySettings.ExtensionSettings.ImPort);
            }
            else
            {
                Log.OutputWarning("Instant Message without TEXTIP - " + vspMessage.ToString());
            }
            return retVal;
        }
    }
}
