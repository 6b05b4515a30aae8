/*
 * Reads contacts from a CSV file, the Outlook contacts folder or a web account's CSV export into
 * rows, and merges them into the phone's user contact list held by the telephony service. Import
 * adds rows not already present by key, clean removes every contact of one source, and sync adds,
 * updates and deletes one source's contacts by SourceId against the last synced list. The service
 * delivers lists through a static notification event: LoadContacts and LoadSyncContacts reset an
 * AutoResetEvent, ask for a refresh and wait up to 30 seconds for the handler to store the list in
 * a field. Each operation edits that stored list in place and then hands it back with
 * UpdateContacts. Failures go through Fail, which logs the error, records it and overwrites the
 * exit code, so after several failures the last one's code remains.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Threading;

using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.Contacts;

namespace Lorritor.VIP7.ContactSync
{
    /// <summary>
    /// Imports contacts into the phone's contacts (kept by the core telephony service) from CSV files,
    /// Outlook and the Yahoo account, removes the contacts that came from one source, and syncs the
    /// phone's contacts with Outlook, Yahoo and Google. ExitCode tells how the operation ended; a
    /// failure is also recorded with ElroZoTapi.SetLastSyncError.
    /// </summary>
    class ContactsImportSync
    {
        // Exit codes beside Main's own (0 done, 1 abend, 2 no connection, 7 no sync switch, 15 refused).
        public const int ContactsUnavailable = 3;
        public const int FileUnreadable = 4;
        public const int OutlookUnavailable = 5;
        public const int YahooUnavailable = 6;
        public const int GoogleUnavailable = 8;
        public const int SyncCancelled = 9;

        // How long to wait for the service to send the contacts asked for.
        private const int ContactsWaitTime = 30000;

        /// <summary>
        /// Stays 0 unless Fail runs; it is only read through ExitCode.
        /// </summary>
        private int exitCode = 0;
        /// <summary>
        /// The credentials start empty and are only used by ReadAccount, which sends them as basic
        /// authorization and puts the user name, but not the password, into its failure message.
        /// </summary>
        private string yahooUserName = "";
        private string yahooPassword = "";
        private string googleUserName = "";
        private string googlePassword = "";
        /// <summary>
        /// Read once when the instance is built; AppSettings gives null when the key is missing,
        /// and the property setters can replace either address afterwards.
        /// </summary>
        private string yahooContactsUrl = ConfigurationManager.AppSettings["YahooContactsUrl"];
        private string googleContactsUrl = ConfigurationManager.AppSettings["GoogleContactsUrl"];

        /// <summary>
        /// The user list most recently delivered by the service; it is null until the first
        /// notification and is replaced by each later one.
        /// </summary>
        private LorritorContacts contacts = null;
        /// <summary>
        /// The LocalSync list, holding each source's contacts as they were at the last sync;
        /// SyncSource uses it as the base for telling a source's changes from the phone's.
        /// </summary>
        private LorritorContacts syncContacts = null;
        /// <summary>
        /// Set by ContactsNotification and waited on by LoadContacts and LoadSyncContacts, one
        /// event for each list type.
        /// </summary>
        private AutoResetEvent contactsReceived = new AutoResetEvent(false);
        private AutoResetEvent syncContactsReceived = new AutoResetEvent(false);

        public ContactsImportSync()
        {
            // Only lists sent after this subscription reach the instance, so LoadContacts and
            // LoadSyncContacts depend on it having run.
            LorritorContacts.ContactsNotificationEvent += new ContactsNotificationEventHandler(this.ContactsNotification);
        }

        #region public methods

        /// <summary>
        /// The whole file is parsed before anything is changed, and its contacts are added as
        /// ManualEntry whatever layout importType names.
        /// </summary>
        public void ImportCSV(LorritorContactsImportSyncType importType, string filePath)
        {
            List<LorritorContactRow> rows;
            try
            {
                // The true argument lets StreamReader choose the encoding from a byte order mark
                // at the start of the file.
                using (StreamReader reader = new StreamReader(filePath, true))
                {
                    rows = ReadCSV(importType, reader);
                }
            }
            catch (Exception ex)
            {
                // Any exception while opening or parsing sets FileUnreadable, and no contacts are
                // imported.
                Fail(FileUnreadable, "Unable to read " + filePath + " - " + ex.Message);
                return;
            }

            Log.OutputInfo(string.Format("Importing {0} contacts from {1}", rows.Count, filePath));
            // Tagging the rows ManualEntry keeps them out of the Clean and sync methods, which
            // only touch contacts of the sync sources.
            Import(rows, LorritorContactSource.ManualEntry);
        }

        public void ImportOutlook()
        {
            // ReadOutlook returns null after it has already called Fail, so there is nothing more
            // to do here.
            List<LorritorContactRow> rows = ReadOutlook();
            if (rows != null)
            {
                Import(rows, LorritorContactSource.OutlookSync);
            }
        }

        public void ImportYahoo()
        {
            // Yahoo rows get their ContactKey as SourceId in ReadAccount, so contacts imported
            // here can be matched later when Yahoo is synced.
            List<LorritorContactRow> rows = ReadAccount("Yahoo", yahooContactsUrl, yahooUserName, yahooPassword, LorritorContactsImportSyncType.YahooCSV, YahooUnavailable);
            if (rows != null)
            {
                Import(rows, LorritorContactSource.YahooSync);
            }
        }

        public void CleanOutlook()
        {
            // Each Clean method removes every contact tagged with its source, whether it came from
            // an import or a sync.
            Clean(LorritorContactSource.OutlookSync);
        }

        public void CleanYahoo()
        {
            Clean(LorritorContactSource.YahooSync);
        }

        public void CleanGoogle()
        {
            Clean(LorritorContactSource.GoogleSync);
        }

        /// <summary>
        /// Brings the phone's contacts in line with each chosen source. A source that cannot be read
        /// is left as it is and sets the exit code; the others are still synced.
        /// </summary>
        public void SetupSync(bool syncOutlook, bool syncYahoo, bool syncGoogle)
        {
            string errorMessage = "";
            // When preparation fails without a message, a fixed text is recorded instead.
            if (!LorritorContacts.PrepareContactsForSync(ref errorMessage))
            {
                Fail(SyncCancelled, string.IsNullOrEmpty(errorMessage) ? "Unable to prepare the contacts for syncing" : errorMessage);
                return;
            }

            // Both lists are needed for the comparison; the || stops the sync list from being
            // requested once the user list has failed, and the loader has already called Fail.
            if (!LoadContacts() || !LoadSyncContacts())
            {
                return;
            }

            // Every source works on the same two lists, so the changes made for each source build
            // up in contacts; a source that cannot be read is skipped while the others go on.
            if (syncOutlook)
            {
                List<LorritorContactRow> rows = ReadOutlook();
                if (rows != null)
                {
                    SyncSource(contacts, syncContacts, LorritorContactSource.OutlookSync, rows);
                }
            }
            if (syncYahoo)
            {
                List<LorritorContactRow> rows = ReadAccount("Yahoo", yahooContactsUrl, yahooUserName, yahooPassword, LorritorContactsImportSyncType.YahooCSV, YahooUnavailable);
                if (rows != null)
                {
                    SyncSource(contacts, syncContacts, LorritorContactSource.YahooSync, rows);
                }
            }
            if (syncGoogle)
            {
                List<LorritorContactRow> rows = ReadAccount("Google", googleContactsUrl, googleUserName, googlePassword, LorritorContactsImportSyncType.GoogleCSV, GoogleUnavailable);
                if (rows != null)
                {
                    SyncSource(contacts, syncContacts, LorritorContactSource.GoogleSync, rows);
                }
            }

            // All sources' changes are written back in one call, then the synced set is updated,
            // the same pair of calls Clean makes.
            LorritorContacts.UpdateContacts(contacts, true, true);
            LorritorContacts.UpdateSyncContacts();
            Log.OutputInfo(string.Format("Contacts synced - {0} contacts", contacts.ContactDictionary.Count));
        }

        #endregion

        #region public properties

        public string YahooUserName
        {
            get { return yahooUserName; }
            set { yahooUserName = value; }
        }

        public string YahooPassword
        {
            get { return yahooPassword; }
            set { yahooPassword = value; }
        }

        public string GoogleUserName
        {
            get { return googleUserName; }
            set { googleUserName = value; }
        }

        public string GooglePassword
        {
            get { return googlePassword; }
            set { googlePassword = value; }
        }

        /// <summary>
        /// The Yahoo account's contacts, from the YahooContactsUrl setting.
        /// </summary>
        public string YahooContactsUrl
        {
            get { return yahooContactsUrl; }
            set { yahooContactsUrl = value; }
        }

        /// <summary>
        /// The Google account's contacts, from the GoogleContactsUrl setting.
        /// </summary>
        public string GoogleContactsUrl
        {
            get { return googleContactsUrl; }
            set { googleContactsUrl = value; }
        }

        /// <summary>
        /// 0 when no step failed, otherwise the code of the last failure.
        /// </summary>
        public int ExitCode
        {
            get { return exitCode; }
        }

        #endregion

        #region contacts from the service

        /// <summary>
        /// Keeps the newest list of each type and wakes whichever loader is waiting; a null list or
        /// another list type is ignored, so a wait that only sees those ends in a timeout.
        /// </summary>
        private void ContactsNotification(ContactsNotificationEventArg contactsEventArgs)
        {
            if (contactsEventArgs.Contacts != null)
            {
                if (contactsEventArgs.Contacts.ContactsListType == LorritorContactsListType.LocalSync)
                {
                    syncContacts = contactsEventArgs.Contacts;
                    syncContactsReceived.Set();
                }
                else if (contactsEventArgs.Contacts.ContactsListType == LorritorContactsListType.User)
                {
                    contacts = contactsEventArgs.Contacts;
                    contactsReceived.Set();
                }
            }
        }

        private bool LoadContacts()
        {
            // Resetting first drops a signal left over from a notification that came before this
            // call.
            contactsReceived.Reset();
            LorritorContacts.Refresh();
            // WaitOne returns false when no user list arrives within ContactsWaitTime
            // milliseconds.
            if (!contactsReceived.WaitOne(ContactsWaitTime))
            {
                Fail(ContactsUnavailable, "Unable to read the contacts from the phone system");
                return false;
            }
            return true;
        }

        private bool LoadSyncContacts()
        {
            syncContactsReceived.Reset();
            LorritorContacts.RefreshSyncContacts();
            if (!syncContactsReceived.WaitOne(ContactsWaitTime))
            {
                Fail(ContactsUnavailable, "Unable to read the synced contacts from the phone system");
                return false;
            }
            return true;
        }

        private void Import(List<LorritorContactRow> rows, LorritorContactSource source)
        {
            // The list is fetched again for every import, so rows are compared with the phone's
            // current contacts.
            if (LoadContacts())
            {
                int added = AddContacts(contacts, rows, source);
                LorritorContacts.UpdateContacts(contacts, true, true);
                Log.OutputInfo(string.Format("Imported {0} new contacts", added));
            }
        }

        private void Clean(LorritorContactSource source)
        {
            if (LoadContacts())
            {
                // RemoveContacts only edits the in-memory list; UpdateContacts then sends the
                // result back.
                int removed = RemoveContacts(contacts, source);
                LorritorContacts.UpdateContacts(contacts, true, true);
                // The last synced set no longer holds them either.
                LorritorContacts.UpdateSyncContacts();
                Log.OutputInfo(string.Format("Removed {0} contacts from {1}", removed, source));
            }
        }

        private void Fail(int code, string message)
        {
            // The message goes both to the log and to the service's last sync error.
            Log.OutputError(message);
            exitCode = code;
            ElroZoTapi.SetLastSyncError(message);
        }

        #endregion

        #region sources

        private List<LorritorContactRow> ReadOutlook()
        {
            Microsoft.Office.Interop.Outlook.Application application;
            // The return value says whether Outlook was started here, which decides whether it is
            // quit in the finally block.
            bool startedOutlook = Program.GetApplicationObject(out application);
            if (application == null)
            {
                Fail(OutlookUnavailable, "Unable to connect to Outlook");
                return null;
            }

            List<LorritorContactRow> rows = new List<LorritorContactRow>();
            try
            {
                Microsoft.Office.Interop.Outlook.MAPIFolder folder =
                    application.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
                foreach (object item in folder.Items)
                {
                    // Distribution lists in the folder are not contacts.
                    Microsoft.Office.Interop.Outlook.ContactItem contact = item as Microsoft.Office.Interop.Outlook.ContactItem;
                    if (contact != null)
                    {
                        LorritorContactRow row = new LorritorContactRow();
                        row.FirstName = contact.FirstName;
                        row.LastName = contact.LastName;
                        row.CompanyName = contact.CompanyName ?? "";
                        row.EmailAddress = contact.Email1Address ?? "";
                        row.HomeNumber1 = contact.HomeTelephoneNumber;
                        row.HomeNumber2 = contact.Home2TelephoneNumber;
                        row.WorkNumber1 = contact.BusinessTelephoneNumber;
                        row.WorkNumber2 = contact.Business2TelephoneNumber;
                        row.CellNumber1 = contact.MobileTelephoneNumber;
                        // EntryID becomes the SourceId by which SyncSource matches this contact on
                        // later syncs.
                        row.SourceId = contact.EntryID;
                        rows.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows read before the exception are thrown away; a partial list would otherwise
                // make SyncSource delete every contact the loop had not reached.
                Fail(OutlookUnavailable, "Unable to read the Outlook contacts - " + ex.Message);
                rows = null;
            }
            finally
            {
                if (startedOutlook)
                {
                    // Only an Outlook started by this call is quit, so an Outlook that was already
                    // running is left open.
                    application.Quit();
                }
            }
            return rows;
        }

        /// <summary>
        /// Returns null after calling Fail with failCode when the download or the parsing throws,
        /// so callers only check for null.
        /// </summary>
        private List<LorritorContactRow> ReadAccount(string accountName, string url, string userName, string password, LorritorContactsImportSyncType layout, int failCode)
        {
            List<LorritorContactRow> rows = null;
            try
            {
                // The whole export is downloaded into one string before it is parsed.
                rows = ReadCSV(layout, new StringReader(ContactsAccount.DownloadContacts(url, userName, password)));
                // Neither export layout carries an id, so a contact is known by its names and company.
                foreach (LorritorContactRow row in rows)
                {
                    row.SourceId = ContactKey(row);
                }
            }
            catch (Exception ex)
            {
                Fail(failCode, "Unable to read the " + accountName + " contacts of " + userName + " - " + ex.Message);
            }
            return rows;
        }

        #endregion

        #region contact rules

        /// <summary>
        /// Adds the rows that the phone does not have yet (by ContactKey) as contacts from source,
        /// and returns how many were added.
        /// </summary>
        internal static int AddContacts(LorritorContacts contacts, List<LorritorContactRow> rows, LorritorContactSource source)
        {
            // Holds the key of every contact already on the phone; the bool values carry no
            // meaning, only the keys are looked up.
            Dictionary<string, bool> keys = new Dictionary<string, bool>();
            foreach (LorritorContactRow contact in contacts.ContactDictionary.Values)
            {
                keys[ContactKey(contact)] = true;
            }

            int added = 0;
            foreach (LorritorContactRow row in rows)
            {
                string key = ContactKey(row);
                if (keys.ContainsKey(key))
                {
                    row.ImportContactStatus = LorritorImportSyncContactStatus.NoChanges;
                }
                else
                {
                    row.ImportContactStatus = LorritorImportSyncContactStatus.New;
                    AddContact(contacts, row, source);
                    // The new key is added so that a second row with the same key in the same
                    // batch is not added again; rows A, A, B with B already on the phone add one
                    // contact.
                    keys[key] = true;
                    added++;
                }
            }
            return added;
        }

        /// <summary>
        /// Removes the contacts that came from source, and returns how many were removed.
        /// </summary>
        internal static int RemoveContacts(LorritorContacts contacts, LorritorContactSource source)
        {
            // Matches are collected first because removing from ContactDictionary while
            // enumerating its Values would throw InvalidOperationException.
            List<LorritorContactRow> fromSource = new List<LorritorContactRow>();
            foreach (LorritorContactRow row in contacts.ContactDictionary.Values)
            {
                if (row.ContactSource == source)
                {
                    fromSource.Add(row);
                }
            }
            foreach (LorritorContactRow row in fromSource)
            {
                // RemoveContact also removes the same id from QCL.
                RemoveContact(contacts, row);
            }
            return fromSource.Count;
        }

        /// <summary>
        /// Brings the contacts from source in line with sourceRows, matched by SourceId: a new one is
        /// added, one the source changed since the last sync (syncedContacts, or the phone's own
        /// copy when it was not synced before) is updated, and one the source no longer has is
        /// deleted. A change made on the phone stays as long as the source did not change it.
        /// </summary>
        internal static void SyncSource(LorritorContacts contacts, LorritorContacts syncedContacts, LorritorContactSource source, List<LorritorContactRow> sourceRows)
        {
            // SourceRows keeps only the first contact for each SourceId of this source, so
            // contacts of other sources are never touched here.
            Dictionary<string, LorritorContactRow> localRows = SourceRows(contacts, source);
            Dictionary<string, LorritorContactRow> syncedRows = SourceRows(syncedContacts, source);
            Dictionary<string, LorritorContactRow> remoteRows = new Dictionary<string, LorritorContactRow>();

            foreach (LorritorContactRow row in sourceRows)
            {
                // Only the first source row with a given SourceId is used; two Yahoo contacts with
                // the same key count as one, and the later one is ignored.
                if (remoteRows.ContainsKey(row.SourceId))
                {
                    continue;
                }
                remoteRows.Add(row.SourceId, row);

                LorritorContactRow localRow;
                LorritorContactRow lastRow;
                if (!localRows.TryGetValue(row.SourceId, out localRow))
                {
                    row.ImportContactStatus = LorritorImportSyncContactStatus.New;
                    AddContact(contacts, row, source);
                }
                else
                {
                    // When the source row equals the last synced copy, the source has not changed
                    // and any edit made on the phone is kept. Example: synced 555-1000, phone
                    // edited to 555-2000, source still 555-1000, so NoChanges and the phone keeps
                    // 555-2000; if the source now says 555-3000, the texts differ and the phone
                    // copy is overwritten.
                    if (!syncedRows.TryGetValue(row.SourceId, out lastRow))
                    {
                        // Without a synced copy, the source row is compared with the phone's own
                        // copy, so any difference is settled in the source's favour.
                        lastRow = localRow;
                    }
                    if (ContactText(row) == ContactText(lastRow))
                    {
                        localRow.ImportContactStatus = LorritorImportSyncContactStatus.NoChanges;
                    }
                    else
                    {
                        localRow.ImportContactStatus = LorritorImportSyncContactStatus.UpdateNeeded;
                        CopyContact(row, localRow);
                    }
                }
            }

            // This runs after remoteRows holds every source row, so a phone contact is only
            // deleted when no source row shares its SourceId.
            foreach (LorritorContactRow localRow in localRows.Values)
            {
                if (!remoteRows.ContainsKey(localRow.SourceId))
                {
                    localRow.ImportContactStatus = LorritorImportSyncContactStatus.Delete;
                    RemoveContact(contacts, localRow);
                }
            }
        }

        /// <summary>
        /// Names and company (LorritorContactRow.GetContactStringKey), or the display string when
        /// the contact has neither.
        /// </summary>
        internal static string ContactKey(LorritorContactRow row)
        {
            // When GetContactStringKey gives an empty string, the display string from ToString is
            // used as the key instead.
            string key = row.GetContactStringKey();
            if (key == "")
            {
                key = row.ToString();
            }
            return key;
        }

        private static Dictionary<string, LorritorContactRow> SourceRows(LorritorContacts contacts, LorritorContactSource source)
        {
            Dictionary<string, LorritorContactRow> rows = new Dictionary<string, LorritorContactRow>();
            // A null list gives an empty dictionary, so every contact is then treated as not yet
            // present.
            if (contacts != null)
            {
                foreach (LorritorContactRow row in contacts.ContactDictionary.Values)
                {
                    if (row.ContactSource == source && !rows.ContainsKey(row.SourceId))
                    {
                        rows.Add(row.SourceId, row);
                    }
                }
            }
            return rows;
        }

        private static void AddContact(LorritorContacts contacts, LorritorContactRow row, LorritorContactSource source)
        {
            // A fresh Guid becomes the contact's key in ContactDictionary, replacing any Id the
            // row carried.
            row.Id = Guid.NewGuid().ToString();
            row.ContactSource = source;
            contacts.ContactDictionary.Add(row.Id, row);
        }

        private static void RemoveContact(LorritorContacts contacts, LorritorContactRow row)
        {
            contacts.ContactDictionary.Remove(row.Id);
            contacts.QCL.Remove(row.Id);
        }

        private static string ContactText(LorritorContactRow row)
        {
            // string.Join treats a null element as empty, so a field that is null on one side and
            // "" on the other compares as equal; the tab separator keeps values in different
            // fields from running together.
            return string.Join("\t", new string[] { row.FirstName, row.LastName, row.CompanyName, row.EmailAddress,
                row.HomeNumber1, row.HomeNumber2, row.WorkNumber1, row.WorkNumber2, row.CellNumber1, row.CellNumber2 });
        }

        /// <summary>
        /// Only the ten fields compared by ContactText are copied; Id, ContactSource, SourceId, the
        /// favourite settings and the QCL flag of the target keep their values.
        /// </summary>
        private static void CopyContact(LorritorContactRow from, LorritorContactRow to)
        {
            to.FirstName = from.FirstName;
            to.LastName = from.LastName;
            to.CompanyName = from.CompanyName;
            to.EmailAddress = from.EmailAddress;
            to.HomeNumber1 = from.HomeNumber1;
            to.HomeNumber2 = from.HomeNumber2;
            to.WorkNumber1 = from.WorkNumber1;
            to.WorkNumber2 = from.WorkNumber2;
            to.CellNumber1 = from.CellNumber1;
            to.CellNumber2 = from.CellNumber2;
        }

        #endregion

        #region CSV layouts

        /// <summary>
        /// Reads contacts from CSV text in the layout of importType, by the names in its first line.
        /// Lines that give a contact nothing to show are skipped.
        /// </summary>
        internal static List<LorritorContactRow> ReadCSV(LorritorContactsImportSyncType importType, TextReader reader)
        {
            List<LorritorContactRow> rows = new List<LorritorContactRow>();
            // Every record is read into memory first; the first one is the header.
            List<string[]> records = ReadRecords(reader);
            if (records.Count == 0)
            {
                return rows;
            }

            Dictionary<string, int> columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            // Header names are matched without regard to case; a leading byte order mark or spaces
            // left in the text are trimmed, and for a repeated name the first column wins.
            for (int i = 0; i < records[0].Length; i++)
            {
                string name = records[0][i].Trim('\uFEFF', ' ');
                if (!columns.ContainsKey(name))
                {
                    columns.Add(name, i);
                }
            }

            // Starts at 1 because record 0 is the header.
            for (int r = 1; r < records.Count; r++)
            {
                CsvRecord record = new CsvRecord(columns, records[r]);
                LorritorContactRow row = new LorritorContactRow();
                switch (importType)
                {
                    case LorritorContactsImportSyncType.OutlookCSV:
                        row.FirstName = record["First Name"];
                        row.LastName = record["Last Name"];
                        row.CompanyName = record["Company"];
                        row.EmailAddress = record["E-mail Address"];
                        row.HomeNumber1 = record["Home Phone"];
                        row.HomeNumber2 = record["Home Phone 2"];
                        row.WorkNumber1 = record["Business Phone"];
                        row.WorkNumber2 = record["Business Phone 2"];
                        row.CellNumber1 = record["Mobile Phone"];
                        break;

                    case LorritorContactsImportSyncType.YahooCSV:
                        row.FirstName = record["First"];
                        row.LastName = record["Last"];
                        row.CompanyName = record["Company"];
                        row.EmailAddress = record["Email"];
                        row.HomeNumber1 = record["Home"];
                        row.WorkNumber1 = record["Work"];
                        row.CellNumber1 = record["Mobile"];
                        break;

                    case LorritorContactsImportSyncType.GoogleCSV:
                        row.FirstName = record["Given Name"];
                        row.LastName = record["Family Name"];
                        row.CompanyName = record["Organization 1 - Name"];
                        // A Google e-mail cell may hold several addresses; only the first one is
                        // kept.
                        row.EmailAddress = FirstValue(record["E-mail 1 - Value"]);
                        ReadGooglePhones(record, row);
                        break;

                    case LorritorContactsImportSyncType.LORRITORImport:
                        row.FirstName = record["FirstName"];
                        row.LastName = record["LastName"];
                        row.CompanyName = record["CompanyName"];
                        row.AssociatedExtension = record["AssociatedExtension"];
                        // Only "true" in any case sets the flag; a missing column reads as "" and
                        // gives false.
                        row.IncludeInQCL = record["IncludeInQCL"].ToLower() == "true";
                        row.HomeNumber1 = record["HomeNumber1"];
                        row.HomeNumber2 = record["HomeNumber2"];
                        // A missing or non-numeric favourite reads as 0.
                        row.HomeNumberFav = ToInt(record["HomeNumberFav"]);
                        row.WorkNumber1 = record["WorkNumber1"];
                        row.WorkNumber2 = record["WorkNumber2"];
                        row.WorkNumberFav = ToInt(record["WorkNumberFav"]);
                        row.CellNumber1 = record["CellNumber1"];
                        row.CellNumber2 = record["CellNumber2"];
                        row.CellNumberFav = ToInt(record["CellNumberFav"]);
                        row.EmailAddress = record["EmailAddress"];
                        break;
                }

                if (row.ToString() != "")
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// Google lists the numbers as "Phone n - Type" / "Phone n - Value" pairs; one value may
        /// hold several numbers joined by " ::: ".
        /// </summary>
        private static void ReadGooglePhones(CsvRecord record, LorritorContactRow row)
        {
            // Goes on while a "Phone n - Value" column exists and stops at the first gap; with
            // columns for Phone 1 and Phone 2 it reads n = 1 and 2 and stops at 3.
            for (int n = 1; record.Has("Phone " + n + " - Value"); n++)
            {
                // A leading asterisk and spaces are removed and the type is lowercased, so "*
                // Mobile" becomes "mobile"; types other than home, work and mobile are dropped.
                string type = record["Phone " + n + " - Type"].TrimStart('*', ' ').ToLower();
                // "555-1 ::: 555-2" yields 555-1 and 555-2 after trimming; each number fills the
                // first slot of its type while it is "", then the second, and any further number
                // is dropped.
                foreach (string value in record["Phone " + n + " - Value"].Split(new string[] { ":::" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string number = value.Trim();
                    if (type == "home")
                    {
                        if (row.HomeNumber1 == "") row.HomeNumber1 = number; else if (row.HomeNumber2 == "") row.HomeNumber2 = number;
                    }
                    else if (type == "work")
                    {
                        if (row.WorkNumber1 == "") row.WorkNumber1 = number; else if (row.WorkNumber2 == "") row.WorkNumber2 = number;
                    }
                    else if (type == "mobile")
                    {
                        if (row.CellNumber1 == "") row.CellNumber1 = number; else if (row.CellNumber2 == "") row.CellNumber2 = number;
                    }
                }
            }
        }

        private static string FirstValue(string value)
        {
            // "a@x ::: b@y" gives "a@x"; a value with no separator is returned trimmed.
            int separator = value.IndexOf(":::");
            return (separator < 0 ? value : value.Substring(0, separator)).Trim();
        }

        private static int ToInt(string value)
        {
            int result;
            // TryParse sets result to 0 when it fails, so the return value needs no check.
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Splits CSV text into records of fields: commas separate fields, a field in double quotes
        /// may hold commas, line breaks and doubled quotes.
        /// </summary>
        private static List<string[]> ReadRecords(TextReader reader)
        {
            List<string[]> records = new List<string[]>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            // True between an opening double quote and the quote that closes it; while it is set,
            // commas and line breaks are kept as text.
            bool quoted = false;
            int c;
            while ((c = reader.Read()) != -1)
            {
                char ch = (char)c;
                if (quoted)
                {
                    if (ch != '"')
                    {
                        field.Append(ch);
                    }
                    else if (reader.Peek() == '"')
                    {
                        field.Append(ch);
                        reader.Read();
                    }
                    else
                    {
                        // A closing quote only ends quoting, so any text after it joins the same
                        // field, and a quote in the middle of an unquoted field starts quoting.
                        quoted = false;
                    }
                }
                else if (ch == '"')
                {
                    quoted = true;
                }
                else if (ch == ',')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    // CR LF counts as one line break, and a lone CR or LF also ends a record; an
                    // empty line gives a record with a single empty field.
                    if (ch == '\r' && reader.Peek() == '\n')
                    {
                        reader.Read();
                    }
                    fields.Add(field.ToString());
                    field.Length = 0;
                    records.Add(fields.ToArray());
                    fields.Clear();
                }
                else
                {
                    field.Append(ch);
                }
            }
            // Keeps a last line that has no line break after it; text that ends with a line break
            // adds nothing more here.
            if (field.Length > 0 || fields.Count > 0)
            {
                fields.Add(field.ToString());
                records.Add(fields.ToArray());
            }
            return records;
        }

        /// <summary>
        /// One line of a CSV file, read by column name; a column the file lacks reads as "".
        /// </summary>
        private class CsvRecord
        {
            private Dictionary<string, int> columns;
            private string[] fields;

            public CsvRecord(Dictionary<string, int> columns, string[] fields)
            {
                this.columns = columns;
                this.fields = fields;
            }

            public bool Has(string name)
            {
                return columns.ContainsKey(name);
            }

            public string this[string name]
            {
                get
                {
                    int i;
                    // A line shorter than the header gives "" for its missing trailing columns
                    // instead of throwing.
                    if (columns.TryGetValue(name, out i) && i < fields.Length)
                    {
                        // Values are trimmed, so surrounding spaces never reach the contact
                        // fields.
                        return fields[i].Trim();
                    }
                    return "";
                }
            }
        }

        #endregion
    }
}
