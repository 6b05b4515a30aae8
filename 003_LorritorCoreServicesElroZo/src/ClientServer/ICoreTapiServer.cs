/*
 * Defines the contract a client uses to talk to the core service. Through it a client registers
 * and unregisters, reads and updates extension settings, and sends passthrough, text and VSP
 * messages. It also asks for refreshes or updates of each data set, from system config and dynamic
 * lists to contacts, call log, voice mail and key consoles. Refresh calls return void, so any new
 * data has to reach the client some way other than the return value. The Get/Set pairs hold simple
 * flags and the last sync error.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.VoiceMail;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
using Lorritor.CoreServices.ElroZo.Tapi.AccountCodes;
using Lorritor.CoreServices.ElroZo.Tapi.VideoViewer;
using Lorritor.CoreServices.ElroZo.Tapi.Operator;

namespace Lorritor.CoreServices.ElroZo.ClientServer
{
    public interface ICoreTapiServer
    {

        /// <summary>
        /// Returns an int, the same type that UnregisterClient takes as its port argument.
        /// </summary>
        int RegisterClient( string userName, string identifier);
        void UnregisterClient(int port);

        ExtensionSettings GetExtensionSettings();
        /// <summary>
        /// The implementation must assign the out errorMessage on every return path, whether it
        /// returns true or false.
        /// </summary>
        bool UpdateExtensionSettings(ExtensionSettings extensionSettings, out string errorMessage);
        void UpdateExtensionDatabaseLocation(string acdDBLocation);

        void SendJuniperPassthroughMessage(PassthroughMessageType passthroughMessageTypes, string[] parameters);
        void SendPassthroughMessage(PassthroughMessageType passthroughMessageTypes, string[] parameters);
        void SendTextMessageData(string[] parameters);
        void SendVspMessage(VspMessage message);
        void PostEventToCoreService(LorritorEventArgs lorritorEventArg);

        void RefreshSystemConfig();
        void RefreshDynamicList(DynamicListType dynamicListType, bool forceUpdate);
        void RefreshStationStatus();
        void RefreshCallLog();
        void RefreshAccountCodes();
        void UpdateAccountCodes(LorritorAccountCodes accountCodes);
        void RefreshLorritorKeysConsole();
        void RefreshLorritorFeatureKeysConsole();
        void UpdateLorritorKeysConsole(LorritorKeysConsole lorritorKeysConsole);
        void UpdateLorritorFeatureKeysConsole(LorritorFeatureKeysConsole lorritorFeatureKeysConsole);
        void RefreshContacts();
        /// <summary>
        /// Unlike UpdateExtensionSettings, errorMessage is passed by ref here, so the caller must
        /// assign it before the call and the implementation may leave it unchanged.
        /// </summary>
        bool PrepareContactsForSync(ref string errorMessage);
        void PurgeContacts();
        void RefreshSyncContacts();
        void UpdateContacts(LorritorContacts updatedContacts, bool saveToDatabase, bool waitUntilComplete);
        void SaveContactRow(LorritorContacts updatedContacts, LorritorContactRow contactRow);
        void SaveQCLRow(LorritorContacts updatedContacts, string id, bool add);
        void UpdateSyncContacts();
        void RefreshFindMeFollowMe();
        void UpdateFindMeFollowMe(FindMeFollowMe findMeFollowMe);
        void RefreshDssKeys(bool force);
        bool DeleteCallLogEntry(string id);
        bool DeleteAllCallLogEntries();
        void RefreshVoiceMail(bool fetch);
        bool SaveWaveFile(string fileLocation, string msgID);
        void CancelSaveWaveFile();
        void RefreshArchiveContacts();
        bool AddArchiveContacts(LorritorContactRow contact, LorritorContactArchiveState lorritorContactArchiveState);
        void UpdateStationProgrammingData(StationProgrammingBase data);
        void SetKeepHeartbeatActive(bool alwaysSendHeartbeat);
        bool GetKeepHeartbeatActive();
        void SetForceOpConsoleActive(bool forceOpConsoleActive);
        bool GetForceOpConsoleActive();
        /// <summary>
        /// Unlike the other setters, this one returns bool, and its getter is named
        /// GetSetProcessAsDbOwner.
        /// </summary>
        bool SetProcessAsDbOwner(bool processAsDbOwner);
        bool GetSetProcessAsDbOwner();

        string GetLastSyncError();
        void SetLastSyncError(string lastError);

    }
}
