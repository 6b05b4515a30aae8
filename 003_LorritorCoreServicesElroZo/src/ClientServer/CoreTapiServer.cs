/*
 * Exposes the core TAPI operations to remoting clients by forwarding each call to one
 * ICoreTapiServer held in a static field, so every instance and every proxy shares whichever
 * server was last passed to AttachServer. Until AttachServer runs, or after DetachServer, each
 * forwarding method does nothing and returns a fixed default: -1 for the port, null for extension
 * settings, false for flags and results, and an empty string for the sync error. Every forwarding
 * method except UnregisterClient wraps its call in a try/catch that writes the exception message
 * and stack trace to Log.OutputError and then returns that same default. Callers therefore cannot
 * tell an absent server from a failed call by the return value alone.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.AccountCodes;
using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.ClientServer
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets remoting hand clients a proxy, so calls execute in the
    /// AppDomain that created the object, where the static server field lives, rather than in the
    /// client.
    /// </summary>
    public class CoreTapiServer : MarshalByRefObject, ICoreTapiServer
    {
        /// <summary>
        /// Returns the port chosen by the attached server, or -1 as the failure value; for example,
        /// with no server attached the null check skips the call and the initial -1 comes back
        /// unchanged.
        /// </summary>
        public int RegisterClient(string userName, string identifier)
        {
            var port = -1;
            try
            {
                if (tapiServer != null)
                    port = tapiServer.RegisterClient(userName, identifier);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so the -1 assigned above is what the
                // client receives.
                Log.OutputError("RegisterClient Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return port;
        }
        /// <summary>
        /// Unlike the other forwarding methods this one has no try/catch, so an exception thrown by
        /// the attached server reaches the caller; with no server attached the call is silently
        /// ignored.
        /// </summary>
        public void UnregisterClient(int port)
        {
            if (tapiServer != null)
                tapiServer.UnregisterClient(port);
        }

        /// <summary>
        /// Returns null both when no server is attached and when the attached server throws, so
        /// callers must null-check before reading any settings.
        /// </summary>
        public ExtensionSettings GetExtensionSettings()
        {
            ExtensionSettings result = null;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.GetExtensionSettings();
            }
            catch (Exception ex)
            {
                Log.OutputError("GetExtensionSettings Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// The result stays false unless the attached server reports success.
        /// </summary>
        public bool UpdateExtensionSettings(ExtensionSettings extensionSettings, out string errorMessage)
        {
            var result = false;
            // An out parameter must be assigned on every path; this generic text is what the
            // caller sees when no server is attached, or when the call throws before the server
            // assigns its own message.
            errorMessage = "SetExtensionSettings Failed";
            try
            {
                if (tapiServer != null)
                    result = tapiServer.UpdateExtensionSettings(extensionSettings, out errorMessage);
            }
            catch (Exception ex)
            {
                Log.OutputError("SetExtensionSettings Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }
        /// <summary>
        /// The location string is forwarded unchanged and any failure is only logged, leaving the
        /// caller no way to learn of it.
        /// </summary>
        public void UpdateExtensionDatabaseLocation(string acdDBLocation)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.UpdateExtensionDatabaseLocation(acdDBLocation);
            }
            catch (Exception ex)
            {
                Log.OutputError("SetExtensionSettings Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void RefreshSystemConfig()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshSystemConfig();
            }
            catch (Exception ex)
            {
                Log.OutputError("GetLorritorSystemConfig Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The force flag is passed through untouched; this class gives it no meaning of its own.
        /// </summary>
        public void RefreshDssKeys(
            bool force
            )
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshDssKeys(force);
            }
            catch (Exception ex)
            {
                Log.OutputError("GetLorritorSystemConfig Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// SendJuniperPassthroughMessage and SendPassthroughMessage take identical arguments but
        /// reach different methods on the attached server; the parameters array is neither copied
        /// nor checked for null here.
        /// </summary>
        public void SendJuniperPassthroughMessage(
            PassthroughMessageType passthroughMessageTypes,
            string[] parameters
            )
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SendJuniperPassthroughMessage(passthroughMessageTypes, parameters);
            }
            catch (Exception ex)
            {
                Log.OutputError("SendJuniperPassthroughMessage Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void SendPassthroughMessage(
            PassthroughMessageType passthroughMessageTypes,
            string[] parameters
            )
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SendPassthroughMessage(passthroughMessageTypes, parameters);
            }
            catch (Exception ex)
            {
                Log.OutputError("SendPassthroughMessage Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The parameters array is forwarded as-is, so an empty or null array is left for the
        /// attached server to handle.
        /// </summary>
        public void SendTextMessageData(
            string[] parameters
            )
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SendTextMessageData(parameters);
            }
            catch (Exception ex)
            {
                Log.OutputError("SendTextMessageData Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The VspMessage reference is forwarded unchanged; any exception from the attached server
        /// is logged and the method returns normally.
        /// </summary>
        public void SendVspMessage(
            VspMessage message
        )
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SendVspMessage(message);
            }
            catch (Exception ex)
            {
                Log.OutputError("SendVspMessage Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void RefreshCallLog()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshCallLog();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshCallLog Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Nothing is returned, so completion or failure shows only in the attached server's
        /// behaviour or in the log.
        /// </summary>
        public void RefreshAccountCodes()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshAccountCodes();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshAccountCodes Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The account code set is passed through as given; no result is returned, so a swallowed
        /// exception looks the same to the caller as success.
        /// </summary>
        public void UpdateAccountCodes(LorritorAccountCodes accountCodes)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.UpdateAccountCodes(accountCodes);
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateAccountCodes Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void RefreshLorritorKeysConsole()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshLorritorKeysConsole();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshLorritorKeysConsole Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void RefreshLorritorFeatureKeysConsole()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshLorritorFeatureKeysConsole();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshLorritorFeatureKeysConsole Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The whole console object is passed through; as with the other update methods, failures
        /// are logged rather than reported.
        /// </summary>
        public void UpdateLorritorKeysConsole(LorritorKeysConsole lorritorKeysConsole)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.UpdateLorritorKeysConsole(lorritorKeysConsole);
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateLorritorFeatureKeysConsole Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void UpdateLorritorFeatureKeysConsole(LorritorFeatureKeysConsole lorritorFeatureKeysConsole)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.UpdateLorritorFeatureKeysConsole(lorritorFeatureKeysConsole);
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateLorritorKeysConsole Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void RefreshFindMeFollowMe()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshFindMeFollowMe();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshFindMeFollowMe Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void UpdateFindMeFollowMe(FindMeFollowMe findMeFollowMe)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.UpdateFindMeFollowMe(findMeFollowMe);
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateFindMeFollowMe Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }


        public void RefreshContacts()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshContacts();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void RefreshSyncContacts()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshSyncContacts();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns false when no server is attached or the call throws; in those cases errorMessage
        /// keeps the value the caller passed in, unless the attached server wrote to it before
        /// throwing, because it is a ref parameter.
        /// </summary>
        public bool PrepareContactsForSync(ref string errorMessage)
        {
            var result = false;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.PrepareContactsForSync(ref errorMessage);
            }
            catch (Exception ex)
            {
                Log.OutputError("PurgeContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// With no server attached, the call returns without removing anything.
        /// </summary>
        public void PurgeContacts()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.PurgeContacts();
            }
            catch (Exception ex)
            {
                Log.OutputError("PurgeContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// saveToDatabase and waitUntilComplete are forwarded as given; this wrapper adds no
        /// waiting of its own, so whether the call blocks depends on the attached server.
        /// </summary>
        public void UpdateContacts(LorritorContacts contacts, bool saveToDatabase, bool waitUntilComplete)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.UpdateContacts(contacts, saveToDatabase, waitUntilComplete);
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }


        /// <summary>
        /// id and add are forwarded together with the updated contact set; this method does not
        /// check that the id exists in updatedContacts.
        /// </summary>
        public void SaveQCLRow(
            LorritorContacts updatedContacts,
            string id,
            bool add
            )
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SaveQCLRow(updatedContacts, id, add);
            }
            catch (Exception ex)
            {
                Log.OutputError("SaveQCLRow Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void SaveContactRow(
            LorritorContacts updatedContacts,
            LorritorContactRow contactRow
            )
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SaveContactRow(
                        updatedContacts,
                        contactRow
                    );
            }
            catch (Exception ex)
            {
                Log.OutputError("SaveContactRow Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The event argument is forwarded unchanged into the attached server.
        /// </summary>
        public void PostEventToCoreService(LorritorEventArgs lorritorEventArg)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.PostEventToCoreService(lorritorEventArg);
            }
            catch (Exception ex)
            {
                Log.OutputError("PostEventToCoreService Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void UpdateSyncContacts()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.UpdateSyncContacts();
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateSyncContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void RefreshArchiveContacts()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshArchiveContacts();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshArchiveContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns false when no server is attached or the forwarded call throws.
        /// </summary>
        public bool AddArchiveContacts(LorritorContactRow contact, LorritorContactArchiveState lorritorContactArchiveState)
        {
            var result = false;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.AddArchiveContacts(contact, lorritorContactArchiveState);
            }
            catch (Exception ex)
            {
                Log.OutputError("AddArchiveContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// A false result covers three cases alike: no server attached, the server reporting false,
        /// and an exception from the server.
        /// </summary>
        public bool DeleteCallLogEntry(string id)
        {
            var result = false;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.DeleteCallLogEntry(id);
            }
            catch (Exception ex)
            {
                Log.OutputError("DeleteCallLogEntry Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Uses the same false-on-failure convention as DeleteCallLogEntry and gives no count of
        /// deleted entries.
        /// </summary>
        public bool DeleteAllCallLogEntries()
        {
            var result = false;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.DeleteAllCallLogEntries();
            }
            catch (Exception ex)
            {
                Log.OutputError("DeleteAllCallLogEntries Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }


        /// <summary>
        /// The fetch flag is passed through unchanged to the attached server.
        /// </summary>
        public void RefreshVoiceMail(
            bool fetch
            )
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshVoiceMail(fetch);
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshVoiceMail Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void RefreshStationStatus()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshStationStatus();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshStationStatus Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Both the list type and the forceUpdate flag are forwarded unchanged.
        /// </summary>
        public void RefreshDynamicList(Tapi.DynamicListType dynamicListType, bool forceUpdate)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.RefreshDynamicList(dynamicListType, forceUpdate);
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshDynamicList Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when the attached server reports success; fileLocation and msgID are
        /// not validated here.
        /// </summary>
        public bool SaveWaveFile(
            string fileLocation,
            string msgID
            )
        {
            var result = false;

            try
            {
                if (tapiServer != null)
                    result = tapiServer.SaveWaveFile(fileLocation, msgID);
            }
            catch (Exception ex)
            {
                Log.OutputError("SaveWaveFile Failed " + ex.Message + " - " + ex.StackTrace);
            }

            return result;
        }

        /// <summary>
        /// Cancel is a separate forwarded call; this class keeps no handle tying it to an earlier
        /// SaveWaveFile.
        /// </summary>
        public void CancelSaveWaveFile()
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.CancelSaveWaveFile();
            }
            catch (Exception ex)
            {
                Log.OutputError("CancelSaveWaveFile Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This class stores nothing, so the setting lives only in the attached server; after
        /// DetachServer, GetKeepHeartbeatActive reads false whatever was set before.
        /// </summary>
        public void SetKeepHeartbeatActive(bool alwaysSendHeartbeat)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SetKeepHeartbeatActive(alwaysSendHeartbeat);
            }
            catch (Exception ex)
            {
                Log.OutputError("SetKeepHeartbeatActive Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns false when no server is attached, which is indistinguishable from a server
        /// reporting the setting as off.
        /// </summary>
        public bool GetKeepHeartbeatActive()
        {
            var result = false;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.GetKeepHeartbeatActive();
            }
            catch (Exception ex)
            {
                Log.OutputError("GetKeepHeartbeatActive Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Returns whatever the attached server reports, or false when no server is attached or the
        /// call throws.
        /// </summary>
        public bool SetProcessAsDbOwner(bool processAsDbOwner)
        {
            var result = false;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.SetProcessAsDbOwner(processAsDbOwner);
            }
            catch (Exception ex)
            {
                Log.OutputError("SetProcessAsDbOwner Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Reads the owner flag back from the attached server and defaults to false like the other
        /// getters.
        /// </summary>
        public bool GetSetProcessAsDbOwner()
        {
            var result = false;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.GetSetProcessAsDbOwner();
            }
            catch (Exception ex)
            {
                Log.OutputError("GetSetProcessAsDbOwner Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Starts from an empty string so callers get "" rather than null when no server is
        /// attached; a null returned by an attached server is passed through as null.
        /// </summary>
        public string GetLastSyncError()
        {
            var result = "";
            try
            {
                if (tapiServer != null)
                    result = tapiServer.GetLastSyncError();
            }
            catch (Exception ex)
            {
                Log.OutputError("GetLastSyncError Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// The text is forwarded unchanged, null included.
        /// </summary>
        public void SetLastSyncError(string lastError)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SetLastSyncError(lastError);
            }
            catch (Exception ex)
            {
                Log.OutputError("SetLastSyncError Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Accepts any StationProgrammingBase subclass, for example a PasswordSecurity instance,
        /// and forwards it unchanged.
        /// </summary>
        public void UpdateStationProgrammingData(StationProgrammingBase data)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.UpdateStationProgrammingData(data);
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateStationProgrammingData Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Paired with GetForceOpConsoleActive; the flag is held by the attached server, not by
        /// this class.
        /// </summary>
        public void SetForceOpConsoleActive(bool forceOpConsoleActive)
        {
            try
            {
                if (tapiServer != null)
                    tapiServer.SetForceOpConsoleActive(forceOpConsoleActive);
            }
            catch (Exception ex)
            {
                Log.OutputError("SetForceOpConsoleActive Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns false when no server is attached, the same value an attached server gives when
        /// the flag is off.
        /// </summary>
        public bool GetForceOpConsoleActive()
        {
            var result = false;
            try
            {
                if (tapiServer != null)
                    result = tapiServer.GetForceOpConsoleActive();
            }
            catch (Exception ex)
            {
                Log.OutputError("GetForceOpConsoleActive Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Because the field is static, this replaces any previously attached server for all
        /// instances at once; passing null has the same effect as DetachServer.
        /// </summary>
        public static void AttachServer(ICoreTapiServer server)
        {
            tapiServer = server;
        }

        /// <summary>
        /// After this call every forwarding method falls back to its default result until
        /// AttachServer is called again.
        /// </summary>
        public static void DetachServer()
        {
            tapiServer = null;
        }

        /// <summary>
        /// Shared by all instances; null means no server is attached, and each forwarding method
        /// checks for that before calling through.
        /// </summary>
        static ICoreTapiServer tapiServer = null;
    }
}
