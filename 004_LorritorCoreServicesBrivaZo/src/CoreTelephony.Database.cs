/*
 * Stores per-user telephony data in one SQLite file. ConnectDatabase opens the file once and
 * creates any missing tables; the loaders and savers then use the shared sqlLiteConnection, and
 * most of them filter by currentUserName. CallLog and the find-me/follow-me tables have no user
 * column. Writers take the Monitor lock on this object and keep the saving flag set until their
 * finally block clears it. Saves of more than one statement run in a transaction, so a failure
 * rolls back to the earlier rows. Most errors are logged and swallowed, while LoadAccountCodes and
 * WriteContactTable rethrow to their callers.
 */
namespace Lorritor.CoreServices.BrivaZo
{
    #region "Usings"
    using System;
    using System.Data.SQLite;
    using System.IO;
    using System.Threading;
    using Lorritor.CoreServices.ElroZo.ClientServer;
    using Lorritor.CoreServices.ElroZo.Logging;
    using Lorritor.CoreServices.ElroZo.Tapi;
    using Lorritor.CoreServices.ElroZo.Tapi.AccountCodes;
    using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
    using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
    using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
    using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

    #endregion

    /// <summary>
    /// The SQLite store: opening it, and the loads and saves that CoreTelephony.cs does not hold.
    /// SyncContacts keeps the contacts as of the last sync, ArchiveContacts the archived copies;
    /// both have the columns of Contacts.
    /// </summary>
    public partial class CoreTelephony : ICoreTapiServer
    {
        /// <summary>
        /// The INSERT statements match columns to parameters by position. CONTACT_COLUMNS and
        /// CONTACT_PARAMETERS must therefore list the same 21 names in the same order, and
        /// AddContactParameters must give a value for each one. A new contact column has to be
        /// added to both strings, to CONTACT_TABLE_COLUMNS, to AddContactParameters and to
        /// ReadContactTable.
        /// </summary>
        private const string CONTACT_COLUMNS = "UserName, ID, FirstName, LastName, CompanyName, PhotoEtag, PhotoUri, AssocatedExtension, " +
            "IncludeInQCL, HomeNumber1, HomeNumber2, HomeNumberFav, WorkNumber1, WorkNumber2, WorkNumberFav, " +
            "CellNumber1, CellNumber2, CellNumberFav, ContactSource, SourceID, Email";

        private const string CONTACT_PARAMETERS = "@UserName, @ID, @FirstName, @LastName, @CompanyName, @PhotoEtag, @PhotoUri, @AssocatedExtension, " +
            "@IncludeInQCL, @HomeNumber1, @HomeNumber2, @HomeNumberFav, @WorkNumber1, @WorkNumber2, @WorkNumberFav, " +
            "@CellNumber1, @CellNumber2, @CellNumberFav, @ContactSource, @SourceID, @Email";

        /// <summary>
        /// Contacts, SyncContacts and ArchiveContacts are all built from this schema. Flags and
        /// enums are stored as INTEGER, which the reader returns as a 64-bit long; that is why
        /// ReadContactTable casts through long.
        /// </summary>
        private const string CONTACT_TABLE_COLUMNS = "UserName TEXT, ID TEXT, FirstName TEXT, LastName TEXT, CompanyName TEXT, PhotoEtag TEXT, PhotoUri TEXT, " +
            "AssocatedExtension TEXT, IncludeInQCL INTEGER, HomeNumber1 TEXT, HomeNumber2 TEXT, HomeNumberFav INTEGER, " +
            "WorkNumber1 TEXT, WorkNumber2 TEXT, WorkNumberFav INTEGER, CellNumber1 TEXT, CellNumber2 TEXT, CellNumberFav INTEGER, " +
            "ContactSource INTEGER, SourceID TEXT, Email TEXT";

        #region "Connection"

        /// <summary>
        /// Opens the database in the data folder; a new file gets its tables.
        /// </summary>
        private void ConnectDatabase()
        {
            // This is the same lock the save methods take. A second caller waits here, then finds
            // the connection already set and skips opening it again.
            Monitor.Enter(this);
            try
            {
                // Only the first call opens the file. Later calls leave the existing connection
                // alone.
                if (sqlLiteConnection == null)
                {
                    string dbFolder = GetDataFolder();
                    // CreateDirectory does nothing when the folder already exists, so running this
                    // on every start does no harm.
                    Directory.CreateDirectory(dbFolder);
                    string dbFile = dbFolder + Path.DirectorySeparatorChar + DB_FILE_NAME;

                    // SQLite creates the file when it is missing, so a first run starts with an
                    // empty database.
                    SQLiteConnection connection = new SQLiteConnection("Data Source=" + dbFile);
                    connection.Open();
                    // The tables are created before the field is assigned. Methods that test
                    // sqlLiteConnection for null therefore never see a connection without its
                    // tables. If Open or table creation throws, the field stays null and the
                    // exception leaves after the lock is released.
                    CreateDatabaseTables(connection);
                    sqlLiteConnection = connection;
                    Log.OutputDebug("Database Open - " + dbFile);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates the tables the loads and saves use, where they are missing.
        /// </summary>
        internal static void CreateDatabaseTables(SQLiteConnection connection)
        {
            // Each entry is a table name with its column list, ready to be appended to CREATE
            // TABLE IF NOT EXISTS. ArchiveContacts adds ArchiveRowID, ArchiveState and
            // ArchiveTimestamp after the shared contact columns.
            string[] tables = new string[] {
                "FindMeFollowMeItems (ID TEXT, Name TEXT, Type INTEGER)",
                "FindMeFollowMeDataItem (ID TEXT, ListID TEXT, Enabled INTEGER, Priority INTEGER, StartTime DATETIME, EndTime DATETIME, " +
                    "RingCount INTEGER, Name TEXT, Number TEXT, VMail INTEGER)",
                "LorritorKeys (UserName TEXT, ID TEXT, KeyPage INTEGER, KeyNumber INTEGER, CodeValue TEXT, Title TEXT, Name TEXT, " +
                    "KeyType INTEGER, FeatureKeyType INTEGER, Active INTEGER, TextColor TEXT, UseDefault INTEGER, VirtualKey INTEGER)",
                "Contacts (" + CONTACT_TABLE_COLUMNS + ")",
                "SyncContacts (" + CONTACT_TABLE_COLUMNS + ")",
                "ArchiveContacts (" + CONTACT_TABLE_COLUMNS + ", ArchiveRowID TEXT, ArchiveState INTEGER, ArchiveTimestamp DATETIME)",
                "QuickContactList (ID TEXT, UserName TEXT)",
                "CallLog (ID TEXT, TimeStamp TEXT, Duration TEXT, Number TEXT, Caller TEXT, CallLogType INTEGER)",
                "StationData (UserName TEXT, Greeting1Name TEXT, Greeting2Name TEXT, Greeting3Name TEXT, CallSequence INTEGER)",
                "FeatureKeys (UserName TEXT, CodeValue TEXT, TextColor TEXT)",
                "AccountCodes (UserName TEXT, ID TEXT, Name TEXT, AccountCode TEXT)"
            };

            // One command object is used for every table; only CommandText changes between
            // statements. A table that already exists is left untouched, so columns added to this
            // list do not reach a database file created earlier.
            using (SQLiteCommand mySQLCommand = new SQLiteCommand())
            {
                mySQLCommand.Connection = connection;
                foreach (string table in tables)
                {
                    mySQLCommand.CommandText = "CREATE TABLE IF NOT EXISTS " + table;
                    mySQLCommand.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region "Loading"

        private void LoadAccountCodes()
        {
            // With no user name the method returns and leaves accountCodes as it was. The method
            // expects ConnectDatabase to have set sqlLiteConnection first.
            if (!string.IsNullOrEmpty(currentUserName))
            {
                SQLiteDataReader sqlLiteReader = null;
                try
                {
                    // Rows are collected in a local set that is assigned only after every row has
                    // been read, so readers never see a half-filled set. On an error the field
                    // becomes an empty set and the exception is rethrown.
                    LorritorAccountCodes localAccountCodes = new LorritorAccountCodes();
                    SQLiteCommand mySQLCommand = new SQLiteCommand();
                    mySQLCommand.Connection = sqlLiteConnection;
                    mySQLCommand.CommandText = "Select * from AccountCodes Where UserName = @UserName";
                    mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                    sqlLiteReader = mySQLCommand.ExecuteReader();
                    while (sqlLiteReader.Read())
                    {
                        LorritorAccountCodesRow row = new LorritorAccountCodesRow();
                        row.Id = (string)sqlLiteReader["ID"];
                        row.Name = (string)sqlLiteReader["Name"];
                        row.AccountCode = (string)sqlLiteReader["AccountCode"];
                        // Each row goes into both the dictionary and the list. Two rows with the
                        // same ID leave the later one in the dictionary, but both of them in the
                        // list.
                        localAccountCodes.AccountCodesDictionary[row.Id] = row;
                        localAccountCodes.AccountCodesList.Add(row);
                    }
                    this.accountCodes = localAccountCodes;
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Loading Account Codes - " + ex.Message);
                    this.accountCodes = new LorritorAccountCodes();
                    throw;
                }
                finally
                {
                    // The reader is closed whether the loop finished or threw.
                    if (sqlLiteReader != null)
                    {
                        sqlLiteReader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// The contacts as of the last sync, marked LocalSync. Empty when there is no user or store.
        /// </summary>
        private LorritorContacts LoadSyncContacts()
        {
            // The list type is set before the read, so even an empty or failed result reaches the
            // caller marked LocalSync.
            LorritorContacts syncContacts = new LorritorContacts();
            syncContacts.ContactsListType = LorritorContactsListType.LocalSync;
            if (!string.IsNullOrEmpty(currentUserName) && sqlLiteConnection != null)
            {
                try
                {
                    // Passing false keys the rows by contact ID. If the read fails partway, the
                    // rows read so far stay in the list that is returned.
                    ReadContactTable("SyncContacts", syncContacts, false);
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Loading Sync Contacts - " + ex.Message);
                }
            }
            return syncContacts;
        }

        /// <summary>
        /// Reads the user's rows of a contacts table into target. Archive rows are keyed by their
        /// archive row ID, the others by contact ID.
        /// </summary>
        private void ReadContactTable(string table, LorritorContacts target, bool archive)
        {
            SQLiteDataReader sqlLiteReader = null;
            try
            {
                SQLiteCommand mySQLCommand = new SQLiteCommand();
                mySQLCommand.Connection = sqlLiteConnection;
                // SQL parameters cannot stand for a table name, so the name is joined into the
                // text. The callers in this file pass "SyncContacts" and "ArchiveContacts".
                mySQLCommand.CommandText = "Select * from " + table + " Where UserName = @UserName";
                mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                sqlLiteReader = mySQLCommand.ExecuteReader();
                while (sqlLiteReader.Read())
                {
                    LorritorContactRow contactRow = new LorritorContactRow();
                    contactRow.Id = (string)sqlLiteReader["ID"];
                    contactRow.FirstName = (string)sqlLiteReader["FirstName"];
                    contactRow.LastName = (string)sqlLiteReader["LastName"];
                    contactRow.CompanyName = (string)sqlLiteReader["CompanyName"];
                    contactRow.PhotoEtag = (string)sqlLiteReader["PhotoEtag"];
                    string photoUri = (string)sqlLiteReader["PhotoUri"];
                    // An empty or null stored URI becomes a null PhotoUri; for example, "" gives
                    // null. Any other text goes to the Uri constructor, which throws on text it
                    // cannot parse and ends the whole read.
                    contactRow.PhotoUri = string.IsNullOrEmpty(photoUri) ? null : new Uri(photoUri);
                    contactRow.AssociatedExtension = (string)sqlLiteReader["AssocatedExtension"];
                    // AddContactParameters stores the flag as 1 or 0. A stored 1 reads as true and
                    // any other value as false.
                    contactRow.IncludeInQCL = (long)sqlLiteReader["IncludeInQCL"] == 1;
                    contactRow.HomeNumber1 = (string)sqlLiteReader["HomeNumber1"];
                    contactRow.HomeNumber2 = (string)sqlLiteReader["HomeNumber2"];
                    // A boxed long can only be unboxed as long, so a direct (int) cast of the
                    // reader value would throw InvalidCastException. The value is unboxed to long
                    // first, then narrowed to int.
                    contactRow.HomeNumberFav = (int)(long)sqlLiteReader["HomeNumberFav"];
                    contactRow.WorkNumber1 = (string)sqlLiteReader["WorkNumber1"];
                    contactRow.WorkNumber2 = (string)sqlLiteReader["WorkNumber2"];
                    contactRow.WorkNumberFav = (int)(long)sqlLiteReader["WorkNumberFav"];
                    contactRow.CellNumber1 = (string)sqlLiteReader["CellNumber1"];
                    contactRow.CellNumber2 = (string)sqlLiteReader["CellNumber2"];
                    contactRow.CellNumberFav = (int)(long)sqlLiteReader["CellNumberFav"];
                    // The enum goes through the same long-to-int step before the enum cast,
                    // matching the (int) it was stored with.
                    contactRow.ContactSource = (LorritorContactSource)(int)(long)sqlLiteReader["ContactSource"];
                    contactRow.SourceId = (string)sqlLiteReader["SourceID"];
                    contactRow.EmailAddress = GetDBNullableString(sqlLiteReader, "Email");

                    // Contacts and SyncContacts rows are keyed by contact ID, so a later row with
                    // the same ID replaces an earlier one. Archive rows use ArchiveRowID instead,
                    // because AddArchiveContacts gives each copy a new Guid, and several archived
                    // copies of one contact must all survive.
                    string key = contactRow.Id;
                    if (archive)
                    {
                        contactRow.ArchiveRowID = (string)sqlLiteReader["ArchiveRowID"];
                        contactRow.ArchiveState = (LorritorContactArchiveState)(int)(long)sqlLiteReader["ArchiveState"];
                        // ArchiveTimestamp is a DATETIME column and is read back as a DateTime. It
                        // holds the local time written by AddArchiveContacts.
                        contactRow.ArchiveTimestamp = (DateTime)sqlLiteReader["ArchiveTimestamp"];
                        key = contactRow.ArchiveRowID;
                    }
                    target.ContactDictionary[key] = contactRow;
                }
            }
            finally
            {
                if (sqlLiteReader != null)
                {
                    sqlLiteReader.Close();
                }
            }
        }

        #endregion

        #region "Saving"

        /// <summary>
        /// Sets the contact columns of an insert into a contacts table.
        /// </summary>
        private void AddContactParameters(SQLiteCommand mySQLCommand, LorritorContactRow row)
        {
            // The user name is passed as it is, while the text fields go through ToSqlText. The
            // flag, the favourites and the source are passed as integers.
            mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
            mySQLCommand.Parameters.AddWithValue("@ID", ToSqlText(row.Id));
            mySQLCommand.Parameters.AddWithValue("@FirstName", ToSqlText(row.FirstName));
            mySQLCommand.Parameters.AddWithValue("@LastName", ToSqlText(row.LastName));
            mySQLCommand.Parameters.AddWithValue("@CompanyName", ToSqlText(row.CompanyName));
            mySQLCommand.Parameters.AddWithValue("@PhotoEtag", ToSqlText(row.PhotoEtag));
            mySQLCommand.Parameters.AddWithValue("@PhotoUri", ToSqlText(row.PhotoUri));
            mySQLCommand.Parameters.AddWithValue("@AssocatedExtension", ToSqlText(row.AssociatedExtension));
            // The flag is stored as 1 or 0, which is what ReadContactTable compares with 1.
            mySQLCommand.Parameters.AddWithValue("@IncludeInQCL", row.IncludeInQCL ? 1 : 0);
            mySQLCommand.Parameters.AddWithValue("@HomeNumber1", ToSqlText(row.HomeNumber1));
            mySQLCommand.Parameters.AddWithValue("@HomeNumber2", ToSqlText(row.HomeNumber2));
            mySQLCommand.Parameters.AddWithValue("@HomeNumberFav", row.HomeNumberFav);
            mySQLCommand.Parameters.AddWithValue("@WorkNumber1", ToSqlText(row.WorkNumber1));
            mySQLCommand.Parameters.AddWithValue("@WorkNumber2", ToSqlText(row.WorkNumber2));
            mySQLCommand.Parameters.AddWithValue("@WorkNumberFav", row.WorkNumberFav);
            mySQLCommand.Parameters.AddWithValue("@CellNumber1", ToSqlText(row.CellNumber1));
            mySQLCommand.Parameters.AddWithValue("@CellNumber2", ToSqlText(row.CellNumber2));
            mySQLCommand.Parameters.AddWithValue("@CellNumberFav", row.CellNumberFav);
            // The enum is stored as its int value, and ReadContactTable casts it back.
            mySQLCommand.Parameters.AddWithValue("@ContactSource", (int)row.ContactSource);
            mySQLCommand.Parameters.AddWithValue("@SourceID", ToSqlText(row.SourceId));
            mySQLCommand.Parameters.AddWithValue("@Email", ToSqlText(row.EmailAddress));
        }

        /// <summary>
        /// Replaces the user's rows of a contacts table with the given contacts, in one transaction.
        /// </summary>
        private void WriteContactTable(string table, LorritorContacts source, bool includeQCL)
        {
            SQLiteCommand mySQLCommand = new SQLiteCommand();
            mySQLCommand.Connection = sqlLiteConnection;
            // The transaction covers the delete and every insert that follows, so readers of the
            // file see either the old rows or the new ones.
            mySQLCommand.Transaction = sqlLiteConnection.BeginTransaction();
            try
            {
                // Deleting the user's rows before inserting makes the table an exact copy of
                // source. For example, with 3 rows stored and 2 in source, 2 rows remain after the
                // commit. Other users' rows are not touched.
                mySQLCommand.CommandText = "Delete from " + table + " Where UserName = @UserName";
                mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                mySQLCommand.ExecuteNonQuery();

                foreach (LorritorContactRow row in source.ContactDictionary.Values)
                {
                    // AddWithValue appends to the collection, so without this clear the @UserName
                    // from the delete, or from the previous row, would be added again.
                    mySQLCommand.Parameters.Clear();
                    mySQLCommand.CommandText = "INSERT INTO " + table + " (" + CONTACT_COLUMNS + ") VALUES (" + CONTACT_PARAMETERS + ")";
                    AddContactParameters(mySQLCommand, row);
                    mySQLCommand.ExecuteNonQuery();
                }

                // Only SaveContacts passes true. The quick contact list is replaced in the same
                // transaction, so it can never be committed apart from its contacts.
                if (includeQCL)
                {
                    mySQLCommand.Parameters.Clear();
                    mySQLCommand.CommandText = "Delete from QuickContactList Where UserName = @UserName";
                    mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                    mySQLCommand.ExecuteNonQuery();

                    foreach (string id in source.QCL)
                    {
                        mySQLCommand.Parameters.Clear();
                        mySQLCommand.CommandText = "INSERT INTO QuickContactList (ID, UserName) VALUES (@ID, @UserName)";
                        mySQLCommand.Parameters.AddWithValue("@ID", ToSqlText(id));
                        mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                        mySQLCommand.ExecuteNonQuery();
                    }
                }

                // The commit comes after every statement has succeeded. Any exception rolls back
                // the delete as well, so the table keeps its earlier rows, and it is rethrown for
                // the caller to log.
                mySQLCommand.Transaction.Commit();
            }
            catch
            {
                mySQLCommand.Transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Writes the contacts and the quick contact list of the current user. Also runs on its own
        /// thread (UpdateContacts).
        /// </summary>
        private void SaveContacts()
        {
            // Without a user or a connection nothing is written and no error is logged.
            if (!string.IsNullOrEmpty(currentUserName) && sqlLiteConnection != null)
            {
                // The lock keeps this save from overlapping the other writers when it runs on its
                // own thread. this.contacts is read while the lock is held.
                Monitor.Enter(this);
                saving = true;
                try
                {
                    WriteContactTable("Contacts", this.contacts, true);
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Saving Contacts - " + ex.Message);
                }
                finally
                {
                    saving = false;
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// A null list is skipped. The quick contact list is left alone because false is passed.
        /// </summary>
        private void SaveSyncContacts(LorritorContacts syncContacts)
        {
            if (!string.IsNullOrEmpty(currentUserName) && sqlLiteConnection != null && syncContacts != null)
            {
                Monitor.Enter(this);
                saving = true;
                try
                {
                    WriteContactTable("SyncContacts", syncContacts, false);
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Saving Sync Contacts - " + ex.Message);
                }
                finally
                {
                    saving = false;
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Runs one statement with its parameters (name, value pairs) under the save lock; errors
        /// are logged.
        /// </summary>
        private void ExecuteSave(string description, string cmd, params object[] parameters)
        {
            // Without a connection the method returns without logging, so callers that run several
            // ExecuteSave steps just have each one do nothing.
            if (sqlLiteConnection == null)
            {
                return;
            }
            Monitor.Enter(this);
            saving = true;
            try
            {
                using (SQLiteCommand mySQLCommand = new SQLiteCommand())
                {
                    mySQLCommand.Connection = sqlLiteConnection;
                    mySQLCommand.CommandText = cmd;
                    // The trailing arguments are read as name, value pairs. With four arguments, i
                    // = 0 adds parameters 0 and 1, i = 2 adds 2 and 3, and i = 4 stops. With five,
                    // the last one is ignored.
                    for (int i = 0; i + 1 < parameters.Length; i += 2)
                    {
                        mySQLCommand.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                    }
                    // Each call is its own statement with no shared transaction, so a sequence of
                    // ExecuteSave calls can stop partway when one of them fails.
                    mySQLCommand.ExecuteNonQuery();
                }
            }
            catch (System.Exception ex)
            {
                Log.OutputError("Error Saving " + description + " - " + ex.Message);
            }
            finally
            {
                saving = false;
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Saves one contact: the row is written again, or removed when the contacts no longer hold
        /// it.
        /// </summary>
        public void SaveContactRow(LorritorContacts updatedContacts, LorritorContactRow contactRow)
        {
            // The in-memory contacts are replaced even when the user name or the row is missing
            // and nothing is stored.
            if (updatedContacts != null)
            {
                this.contacts = updatedContacts;
            }
            if (string.IsNullOrEmpty(currentUserName) || contactRow == null)
            {
                return;
            }

            // The row is always deleted first. An edit then inserts the row again, and a removal
            // stops after the delete. The two steps are separate statements, each taking the lock
            // on its own.
            ExecuteSave("Contact", "Delete from Contacts Where UserName = @UserName And ID = @ID",
                        "@UserName", currentUserName, "@ID", ToSqlText(contactRow.Id));

            if (this.contacts.ContactDictionary.ContainsKey(contactRow.Id) && sqlLiteConnection != null)
            {
                Monitor.Enter(this);
                saving = true;
                try
                {
                    using (SQLiteCommand mySQLCommand = new SQLiteCommand())
                    {
                        mySQLCommand.Connection = sqlLiteConnection;
                        mySQLCommand.CommandText = "INSERT INTO Contacts (" + CONTACT_COLUMNS + ") VALUES (" + CONTACT_PARAMETERS + ")";
                        // The insert writes the contactRow that was passed in, not the copy held
                        // in this.contacts under the same ID.
                        AddContactParameters(mySQLCommand, contactRow);
                        mySQLCommand.ExecuteNonQuery();
                    }
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Saving Contact - " + ex.Message);
                }
                finally
                {
                    saving = false;
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Adds the contact ID to, or removes it from, the saved quick contact list.
        /// </summary>
        public void SaveQCLRow(LorritorContacts updatedContacts, string id, bool add)
        {
            if (updatedContacts != null)
            {
                this.contacts = updatedContacts;
            }
            if (string.IsNullOrEmpty(currentUserName))
            {
                return;
            }

            // Deleting before inserting keeps at most one row per user and ID. Adding an ID twice
            // leaves one row, and add = false only removes it.
            ExecuteSave("Quick Contact List", "Delete from QuickContactList Where UserName = @UserName And ID = @ID",
                        "@UserName", currentUserName, "@ID", ToSqlText(id));
            if (add)
            {
                ExecuteSave("Quick Contact List", "INSERT INTO QuickContactList (ID, UserName) VALUES (@ID, @UserName)",
                            "@ID", ToSqlText(id), "@UserName", currentUserName);
            }
        }

        /// <summary>
        /// Removes all contacts of the user: the local ones, the quick contact list and the copy of
        /// the last sync, so the next sync starts over.
        /// </summary>
        public void PurgeContacts()
        {
            // The in-memory set is cleared even when there is no user, and RefreshContacts is then
            // called with the emptied set. ArchiveContacts is not deleted here, so archived copies
            // outlive a purge.
            this.contacts = new LorritorContacts();
            if (!string.IsNullOrEmpty(currentUserName))
            {
                ExecuteSave("Contacts", "Delete from Contacts Where UserName = @UserName", "@UserName", currentUserName);
                ExecuteSave("Quick Contact List", "Delete from QuickContactList Where UserName = @UserName", "@UserName", currentUserName);
                ExecuteSave("Sync Contacts", "Delete from SyncContacts Where UserName = @UserName", "@UserName", currentUserName);
            }
            RefreshContacts();
        }

        /// <summary>
        /// Sends the user's archived contacts to the clients, marked Archive.
        /// </summary>
        public void RefreshArchiveContacts()
        {
            LorritorContacts archiveContacts = new LorritorContacts();
            archiveContacts.ContactsListType = LorritorContactsListType.Archive;
            // The list is sent even when there is no user or the read fails, so clients then get
            // an empty or partial archive list.
            if (!string.IsNullOrEmpty(currentUserName) && sqlLiteConnection != null)
            {
                try
                {
                    // Passing true also reads the three archive columns and keys each row by
                    // ArchiveRowID.
                    ReadContactTable("ArchiveContacts", archiveContacts, true);
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Loading Archive Contacts - " + ex.Message);
                }
            }

            ContactsNotificationEventArg contactsNotificationEventArg = new ContactsNotificationEventArg();
            contactsNotificationEventArg.Contacts = archiveContacts;
            // The event is queued before clientEventQHandle is set, so whatever waits on that
            // handle finds the item already in the queue.
            clientEventQ.Enqueue(contactsNotificationEventArg);
            clientEventQHandle.Set();
            Log.OutputInfo("Refresh Archive Contacts List");
        }

        /// <summary>
        /// Keeps a copy of the contact with the change it records and the time; true when stored.
        /// </summary>
        public bool AddArchiveContacts(LorritorContactRow contact, LorritorContactArchiveState lorritorContactArchiveState)
        {
            bool retVal = false;
            // Nothing is written and false is returned when there is no contact, user or
            // connection.
            if (contact == null || string.IsNullOrEmpty(currentUserName) || sqlLiteConnection == null)
            {
                return retVal;
            }

            Monitor.Enter(this);
            saving = true;
            try
            {
                using (SQLiteCommand mySQLCommand = new SQLiteCommand())
                {
                    mySQLCommand.Connection = sqlLiteConnection;
                    mySQLCommand.CommandText = "INSERT INTO ArchiveContacts (" + CONTACT_COLUMNS + ", ArchiveRowID, ArchiveState, ArchiveTimestamp) " +
                                               "VALUES (" + CONTACT_PARAMETERS + ", @ArchiveRowID, @ArchiveState, @ArchiveTimestamp)";
                    AddContactParameters(mySQLCommand, contact);
                    // Each call gets a new Guid, so archiving the same contact twice stores two
                    // separate rows. ReadContactTable keys archive rows by this value.
                    mySQLCommand.Parameters.AddWithValue("@ArchiveRowID", Guid.NewGuid().ToString());
                    mySQLCommand.Parameters.AddWithValue("@ArchiveState", (int)lorritorContactArchiveState);
                    mySQLCommand.Parameters.AddWithValue("@ArchiveTimestamp", DateTime.Now);
                    mySQLCommand.ExecuteNonQuery();
                    // retVal becomes true only after the insert returns. An exception leaves it
                    // false and is logged.
                    retVal = true;
                }
            }
            catch (System.Exception ex)
            {
                Log.OutputError("Error Saving Archive Contact - " + ex.Message);
            }
            finally
            {
                saving = false;
                Monitor.Exit(this);
            }
            return retVal;
        }

        /// <summary>
        /// Writes the whole call log again (after a delete).
        /// </summary>
        private void SaveCallLog()
        {
            if (sqlLiteConnection == null)
            {
                return;
            }
            Monitor.Enter(this);
            saving = true;
            SQLiteCommand mySQLCommand = new SQLiteCommand();
            mySQLCommand.Connection = sqlLiteConnection;
            mySQLCommand.Transaction = sqlLiteConnection.BeginTransaction();
            try
            {
                // CallLog has no UserName column, so this clears and rewrites the log for every
                // user of the file from callLogList.Items.
                mySQLCommand.CommandText = "Delete from CallLog";
                mySQLCommand.ExecuteNonQuery();
                foreach (LorritorCallLogRow row in this.callLogList.Items)
                {
                    // InsertCallLogRow clears the parameters on each call, so one command can be
                    // reused for all rows inside the same transaction.
                    InsertCallLogRow(mySQLCommand, row);
                }
                mySQLCommand.Transaction.Commit();
            }
            catch (System.Exception ex)
            {
                mySQLCommand.Transaction.Rollback();
                Log.OutputError("Error Saving Call Log - " + ex.Message);
            }
            finally
            {
                saving = false;
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds one call log row to the store.
        /// </summary>
        private void SaveCallLogRow(SQLiteConnection connection, LorritorCallLogRow callLogRow)
        {
            // This method works on the connection it is given rather than the field, but it still
            // takes the lock on this object like the other writers.
            if (connection == null)
            {
                return;
            }
            Monitor.Enter(this);
            saving = true;
            try
            {
                using (SQLiteCommand mySQLCommand = new SQLiteCommand())
                {
                    mySQLCommand.Connection = connection;
                    InsertCallLogRow(mySQLCommand, callLogRow);
                }
            }
            catch (System.Exception ex)
            {
                Log.OutputError("Error Saving Call Log Row - " + ex.Message);
            }
            finally
            {
                saving = false;
                Monitor.Exit(this);
            }
        }

        private static void InsertCallLogRow(SQLiteCommand mySQLCommand, LorritorCallLogRow row)
        {
            // The parameters are cleared first so the same command can be passed in again for the
            // next row.
            mySQLCommand.Parameters.Clear();
            mySQLCommand.CommandText = "INSERT INTO CallLog (ID, TimeStamp, Duration, Number, Caller, CallLogType) " +
                                       "VALUES (@ID, @TimeStamp, @Duration, @Number, @Caller, @CallLogType)";
            mySQLCommand.Parameters.AddWithValue("@ID", ToSqlText(row.Id));
            mySQLCommand.Parameters.AddWithValue("@TimeStamp", ToSqlText(row.TimeStamp));
            mySQLCommand.Parameters.AddWithValue("@Duration", ToSqlText(row.Duration));
            mySQLCommand.Parameters.AddWithValue("@Number", ToSqlText(row.Number));
            mySQLCommand.Parameters.AddWithValue("@Caller", ToSqlText(row.Caller));
            // The type is stored as its int value.
            mySQLCommand.Parameters.AddWithValue("@CallLogType", (int)row.CallLogType);
            mySQLCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Greeting names and the call sequence of the current user (StationData).
        /// </summary>
        private void SaveStationSettings()
        {
            if (string.IsNullOrEmpty(currentUserName) || sqlLiteConnection == null)
            {
                return;
            }
            Monitor.Enter(this);
            saving = true;
            SQLiteCommand mySQLCommand = new SQLiteCommand();
            mySQLCommand.Connection = sqlLiteConnection;
            mySQLCommand.Transaction = sqlLiteConnection.BeginTransaction();
            try
            {
                // Deleting before inserting keeps one StationData row per user.
                mySQLCommand.CommandText = "Delete from StationData Where UserName = @UserName";
                mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                mySQLCommand.ExecuteNonQuery();

                // Parameters are not cleared after the delete, so the @UserName added above is
                // reused by this insert. Only the other four values are added.
                mySQLCommand.CommandText = "INSERT INTO StationData (UserName, Greeting1Name, Greeting2Name, Greeting3Name, CallSequence) " +
                                           "VALUES (@UserName, @Greeting1Name, @Greeting2Name, @Greeting3Name, @CallSequence)";
                mySQLCommand.Parameters.AddWithValue("@Greeting1Name", ToSqlText(stationSettings.ManageGreetings.Greeting1Name));
                mySQLCommand.Parameters.AddWithValue("@Greeting2Name", ToSqlText(stationSettings.ManageGreetings.Greeting2Name));
                mySQLCommand.Parameters.AddWithValue("@Greeting3Name", ToSqlText(stationSettings.ManageGreetings.Greeting3Name));
                mySQLCommand.Parameters.AddWithValue("@CallSequence", stationSettings.CallSequence);
                mySQLCommand.ExecuteNonQuery();
                mySQLCommand.Transaction.Commit();
            }
            catch (System.Exception ex)
            {
                mySQLCommand.Transaction.Rollback();
                Log.OutputError("Error Saving Station Settings - " + ex.Message);
            }
            finally
            {
                saving = false;
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Text colours of the feature keys of the current user.
        /// </summary>
        private void SaveFeatureKeysConsole()
        {
            if (string.IsNullOrEmpty(currentUserName) || sqlLiteConnection == null)
            {
                return;
            }
            Monitor.Enter(this);
            saving = true;
            SQLiteCommand mySQLCommand = new SQLiteCommand();
            mySQLCommand.Connection = sqlLiteConnection;
            mySQLCommand.Transaction = sqlLiteConnection.BeginTransaction();
            try
            {
                mySQLCommand.CommandText = "Delete from FeatureKeys Where UserName = @UserName";
                mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                mySQLCommand.ExecuteNonQuery();

                foreach (LorritorFeatureKeyColor keyColor in lorritorFeatureKeysConsole.ButtonList)
                {
                    // Each key needs a fresh set of parameters, so @UserName is added again after
                    // the clear.
                    mySQLCommand.Parameters.Clear();
                    mySQLCommand.CommandText = "INSERT INTO FeatureKeys (UserName, CodeValue, TextColor) VALUES (@UserName, @CodeValue, @TextColor)";
                    mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                    mySQLCommand.Parameters.AddWithValue("@CodeValue", ToSqlText(keyColor.CodeValue));
                    mySQLCommand.Parameters.AddWithValue("@TextColor", ToSqlText(keyColor.TextColor));
                    mySQLCommand.ExecuteNonQuery();
                }
                mySQLCommand.Transaction.Commit();
            }
            catch (System.Exception ex)
            {
                mySQLCommand.Transaction.Rollback();
                Log.OutputError("Error Saving Feature Keys Console - " + ex.Message);
            }
            finally
            {
                saving = false;
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Writes one find-me/follow-me list and its entries.
        /// </summary>
        private static void InsertFindMeFollowMeItems(SQLiteCommand mySQLCommand, FindMeFollowMeItems item, string id, FindMeFollowMeType type)
        {
            // The list row is written first, and each entry points back to it through ListID = id.
            mySQLCommand.Parameters.Clear();
            mySQLCommand.CommandText = "INSERT INTO FindMeFollowMeItems (ID, Name, Type) VALUES (@ID, @Name, @Type)";
            mySQLCommand.Parameters.AddWithValue("@ID", id);
            mySQLCommand.Parameters.AddWithValue("@Name", ToSqlText(item.Name));
            mySQLCommand.Parameters.AddWithValue("@Type", (int)type);
            mySQLCommand.ExecuteNonQuery();

            foreach (FindMeFollowMeDataItem dataItem in item.DataItems)
            {
                // An entry without an ID gets a new Guid. The Guid is written back into the
                // object, so memory and the store keep the same ID.
                if (string.IsNullOrEmpty(dataItem.Id))
                {
                    dataItem.Id = Guid.NewGuid().ToString();
                }
                mySQLCommand.Parameters.Clear();
                mySQLCommand.CommandText = "INSERT INTO FindMeFollowMeDataItem " +
                    "(ID, ListID, Enabled, Priority, StartTime, EndTime, RingCount, Name, Number, VMail) " +
                    "VALUES (@ID, @ListID, @Enabled, @Priority, @StartTime, @EndTime, @RingCount, @Name, @Number, @VMail)";
                mySQLCommand.Parameters.AddWithValue("@ID", dataItem.Id);
                mySQLCommand.Parameters.AddWithValue("@ListID", id);
                mySQLCommand.Parameters.AddWithValue("@Enabled", dataItem.Enabled ? 1 : 0);
                mySQLCommand.Parameters.AddWithValue("@Priority", dataItem.Priority);
                mySQLCommand.Parameters.AddWithValue("@StartTime", dataItem.StartTime);
                mySQLCommand.Parameters.AddWithValue("@EndTime", dataItem.EndTime);
                mySQLCommand.Parameters.AddWithValue("@RingCount", dataItem.RingCount);
                mySQLCommand.Parameters.AddWithValue("@Name", ToSqlText(dataItem.Name));
                mySQLCommand.Parameters.AddWithValue("@Number", ToSqlText(dataItem.Number));
                mySQLCommand.Parameters.AddWithValue("@VMail", dataItem.VMail ? 1 : 0);
                mySQLCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the named find-me/follow-me lists again; the current schedule (ID '0') is kept.
        /// </summary>
        private void SaveFindMeFollowMe()
        {
            if (sqlLiteConnection == null || findMeFollowMe == null)
            {
                return;
            }
            Monitor.Enter(this);
            saving = true;
            SQLiteCommand mySQLCommand = new SQLiteCommand();
            mySQLCommand.Connection = sqlLiteConnection;
            mySQLCommand.Transaction = sqlLiteConnection.BeginTransaction();
            try
            {
                // Every list except the one with ID '0' is deleted, including its entries, so the
                // current schedule kept by SaveCurrentScheduleFindMeFollowMe survives this
                // rewrite.
                mySQLCommand.CommandText = "Delete from FindMeFollowMeDataItem Where ListID <> '0'";
                mySQLCommand.ExecuteNonQuery();
                mySQLCommand.CommandText = "Delete from FindMeFollowMeItems Where ID <> '0'";
                mySQLCommand.ExecuteNonQuery();

                foreach (FindMeFollowMeItems item in findMeFollowMe.Items)
                {
                    // An empty ID, or one equal to the reserved '0', is replaced with a new Guid.
                    // This stops a named list from overwriting the current schedule, and the new
                    // ID stays on the in-memory item.
                    if (string.IsNullOrEmpty(item.Id) || item.Id == "0")
                    {
                        item.Id = Guid.NewGuid().ToString();
                    }
                    InsertFindMeFollowMeItems(mySQLCommand, item, item.Id, item.FindMeFollowMeType);
                }
                mySQLCommand.Transaction.Commit();
            }
            catch (System.Exception ex)
            {
                mySQLCommand.Transaction.Rollback();
                Log.OutputError("Error Saving Find Me Follow Me - " + ex.Message);
            }
            finally
            {
                saving = false;
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the current schedule as the list with ID '0'; schedule mode is on while it has
        /// entries.
        /// </summary>
        private void SaveCurrentScheduleFindMeFollowMe()
        {
            if (sqlLiteConnection == null || findMeFollowMe == null)
            {
                return;
            }
            Monitor.Enter(this);
            saving = true;
            SQLiteCommand mySQLCommand = new SQLiteCommand();
            mySQLCommand.Connection = sqlLiteConnection;
            mySQLCommand.Transaction = sqlLiteConnection.BeginTransaction();
            try
            {
                // Only the rows with ID '0' are replaced. The named lists written by
                // SaveFindMeFollowMe stay as they are.
                mySQLCommand.CommandText = "Delete from FindMeFollowMeDataItem Where ListID = '0'";
                mySQLCommand.ExecuteNonQuery();
                mySQLCommand.CommandText = "Delete from FindMeFollowMeItems Where ID = '0'";
                mySQLCommand.ExecuteNonQuery();

                FindMeFollowMeItems current = findMeFollowMe.CurrentFindMeFollowMeDataItem;
                // The schedule is written with the fixed ID "0" whatever item.Id it holds, and
                // with the type of the current item.
                InsertFindMeFollowMeItems(mySQLCommand, current, "0", current.FindMeFollowMeType);
                mySQLCommand.Transaction.Commit();
                // ScheduleMode changes only after a successful commit, so a rolled-back save
                // leaves it as it was. For example, zero entries turn schedule mode off even
                // though the empty list row is stored.
                coreTelephonySettings.ExtensionSettings.ScheduleMode = (current.DataItems.Count > 0);
            }
            catch (System.Exception ex)
            {
                mySQLCommand.Transaction.Rollback();
                Log.OutputError("Error Saving Current Find Me Follow Me - " + ex.Message);
            }
            finally
            {
                saving = false;
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the stored current schedule and ends schedule mode; the lists in memory stay.
        /// </summary>
        private void ClearCurrentScheduleFindMeFollowMe()
        {
            // The two deletes run as separate statements. ScheduleMode is set to false afterwards
            // even when a delete failed and was only logged, or when there is no connection.
            ExecuteSave("Current Find Me Follow Me", "Delete from FindMeFollowMeDataItem Where ListID = '0'");
            ExecuteSave("Current Find Me Follow Me", "Delete from FindMeFollowMeItems Where ID = '0'");
            coreTelephonySettings.ExtensionSettings.ScheduleMode = false;
        }

        #endregion
    }
}
