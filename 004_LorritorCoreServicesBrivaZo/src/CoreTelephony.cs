/*
 * Loads per-user telephony data from the shared SQLite connection (sqlLiteConnection) into the
 * in-memory models, and writes account codes and the key console back. Most loaders are keyed on
 * currentUserName and read columns with direct casts, so a NULL or wrongly typed column throws and
 * aborts that load. Most loaders fill a local object and assign the field only after every row is
 * read; on failure several of them log, reset the field to an empty instance and rethrow.
 * LoadCurrentScheduleFindMeFollowMe writes into the object that LoadFindMeFollowMe assigns, so it
 * must run after it. The two save methods set the saving flag, then delete the user's rows and
 * reinsert them inside one transaction; they log and roll back on error without rethrowing.
 */
namespace Lorritor.CoreServices.BrivaZo
{
    #region "Usings"
    using System;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Lorritor.CoreServices.ElroZo.ClientServer;
    using Lorritor.CoreServices.ElroZo.Logging;
    using Lorritor.CoreServices.ElroZo.Tapi;
    using Lorritor.CoreServices.ElroZo.Tapi.AccountCodes;
    using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
    using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
    using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
    using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

    #endregion

    public partial class CoreTelephony : ICoreTapiServer
    {
        #region "Initialization"

        /// <summary>
        /// Builds the Find Me Follow Me lists in two passes. The first pass reads every list header
        /// except the reserved ID '0'. The second pass runs one query per list to load its data
        /// items in priority order.
        /// </summary>
        private void LoadFindMeFollowMe()
        {
            // Both readers are declared outside the try so the finally block can close whichever
            // reader is still held when an exception escapes.
            SQLiteDataReader sqlLiteReader = null;
            SQLiteDataReader innerReader = null;

            try
            {
                FindMeFollowMe findMeFollowMe = new FindMeFollowMe();
                // The row with ID '0' is left out because it holds the current schedule, which
                // LoadCurrentScheduleFindMeFollowMe loads separately.
                string cmd = "Select * from FindMeFollowMeItems Where ID <> '0' Order By Name";

                SQLiteCommand mySQLCommand = new SQLiteCommand();
                mySQLCommand.Connection = sqlLiteConnection;
                mySQLCommand.CommandText = string.Format(cmd);
                sqlLiteReader = mySQLCommand.ExecuteReader();

                FindMeFollowMeItems actionItem;
                while (sqlLiteReader.Read())
                {
                    actionItem = new FindMeFollowMeItems();
                    actionItem.Id = (string)sqlLiteReader["ID"];
                    actionItem.Name = (string)sqlLiteReader["Name"];
                    // SQLite INTEGER values come back boxed as Int64, and a boxed Int64 can only
                    // be unboxed to long. The value is therefore unboxed as long and then cast to
                    // the enum.
                    actionItem.FindMeFollowMeType = (FindMeFollowMeType)((long)sqlLiteReader["Type"]);
                    findMeFollowMe.Items.Add(actionItem);
                }

                // Loop through the FindMeFollowMe Items
                foreach (FindMeFollowMeItems item in findMeFollowMe.Items)
                {
                    actionItem = item;

                    // Get the FindMeFollowMeDataItem
                    cmd = "Select * from FindMeFollowMeDataItem Where ListID = @ListID Order By Priority";
                    SQLiteCommand mySQLCommand2 = new SQLiteCommand();
                    mySQLCommand2.Connection = sqlLiteConnection;
                    mySQLCommand2.CommandText = cmd;
                    mySQLCommand2.Parameters.AddWithValue("@ListID", actionItem.Id);
                    innerReader = mySQLCommand2.ExecuteReader();

                    // Read each FindMeFollowMeDataItem
                    while (innerReader.Read())
                    {
                        FindMeFollowMeDataItem dataItem = new FindMeFollowMeDataItem();
                        dataItem.Id = (string)innerReader["ID"];
                        dataItem.ListId = (string)innerReader["ListID"];
                        // Only a stored 1 gives true; 0 or any other integer gives false. VMail
                        // below follows the same rule.
                        dataItem.Enabled = (long)innerReader["Enabled"] == 1 ? true : false;
                        // The value is unboxed as long first and then narrowed to int. A direct
                        // (int) unbox of the boxed Int64 would throw InvalidCastException.
                        dataItem.Priority = (int)(long)innerReader["Priority"];
                        dataItem.StartTime = (DateTime)innerReader["StartTime"];
                        dataItem.EndTime = (DateTime)innerReader["EndTime"];
                        dataItem.RingCount = (int)(long)innerReader["RingCount"];
                        dataItem.Name = (string)innerReader["Name"];
                        dataItem.Number =  (string)innerReader["Number"];
                        dataItem.VMail = (long)innerReader["VMail"] == 1 ? true : false;

                        actionItem.DataItems.Add(dataItem);
                    }
                }

                // The field is swapped in only after both passes finish, so other code never sees
                // a half-built set of lists.
                this.findMeFollowMe = findMeFollowMe;
            }
            catch (System.Exception ex)
            {
                Log.OutputError("Error Loading Find Me Follow Me - " + ex.Message);
                // A previously loaded set is kept if one exists; otherwise an empty one is
                // created. Either way the field stays non-null after the exception is rethrown to
                // the caller.
                if (this.findMeFollowMe == null)
                {
                    this.findMeFollowMe = new FindMeFollowMe();
                }
                throw;
            }
            finally
            {
                if (sqlLiteReader != null)
                {
                    sqlLiteReader.Close();
                }

                if (innerReader != null)
                {
                    innerReader.Close();
                }
            }
        }

        /// <summary>
        /// Fills findMeFollowMe.CurrentFindMeFollowMeDataItem in place, so findMeFollowMe must
        /// already be non-null when this runs. LoadFindMeFollowMe sets it, even when its own load
        /// fails.
        /// </summary>
        private void LoadCurrentScheduleFindMeFollowMe()
        {
            try
            {
                string cmd = "Select * from FindMeFollowMeItems Where ID = '0' Order By Name";

                SQLiteCommand mySQLCommand = new SQLiteCommand();
                mySQLCommand.Connection = sqlLiteConnection;
                mySQLCommand.CommandText = string.Format(cmd);
                SQLiteDataReader sqlLiteReader = mySQLCommand.ExecuteReader();

                bool foundSchedule = false;
                // Only the first matching header row is used. If no row exists, the current item
                // keeps its old values and no data items are read.
                if (sqlLiteReader.Read())
                {
                    findMeFollowMe.CurrentFindMeFollowMeDataItem.Id = (string)sqlLiteReader["ID"];
                    findMeFollowMe.CurrentFindMeFollowMeDataItem.Name = (string)sqlLiteReader["Name"];
                    findMeFollowMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType = 
                        (FindMeFollowMeType)((long)sqlLiteReader["Type"]);
                    // The items are cleared so that a repeated load replaces the previous schedule
                    // rather than appending to it.
                    findMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems.Clear();
                    foundSchedule = true;
                }

                // This reader is closed before the second query runs, because it is not covered by
                // a finally block.
                sqlLiteReader.Close();

                if (foundSchedule)
                {
                    // Get the FindMeFollowMeDataItem
                    cmd = "Select * from FindMeFollowMeDataItem Where ListID = '0' Order By Priority";
                    // The data items for the current schedule are stored under ListID '0',
                    // matching the header ID read above.
                    SQLiteCommand mySQLCommand2 = new SQLiteCommand();
                    mySQLCommand2.Connection = sqlLiteConnection;
                    mySQLCommand2.CommandText = string.Format(cmd);
                    int currentScheduleCount = 0;
                    SQLiteDataReader sqlLiteReader2 = mySQLCommand2.ExecuteReader();

                    while (sqlLiteReader2.Read())
                    {
                        FindMeFollowMeDataItem dataItem = new FindMeFollowMeDataItem();
                        dataItem.Id = (string)sqlLiteReader2["ID"];
                        dataItem.ListId = (string)sqlLiteReader2["ListID"];
                        dataItem.Enabled = (long)sqlLiteReader2["Enabled"] == 1 ? true : false;
                        dataItem.Priority = (int)(long)sqlLiteReader2["Priority"];
                        dataItem.StartTime = (DateTime)sqlLiteReader2["StartTime"];
                        dataItem.EndTime = (DateTime)sqlLiteReader2["EndTime"];
                        dataItem.RingCount = (int)(long)sqlLiteReader2["RingCount"];
                        dataItem.Name = (string)sqlLiteReader2["Name"];
                        dataItem.Number = (string)sqlLiteReader2["Number"];
                        dataItem.VMail = (long)sqlLiteReader2["VMail"] == 1 ? true : false;

                        // Add to the current schedule list
                        findMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems.Add(dataItem);
                        // The count stops the read after the sixth item. For example, with eight
                        // stored rows the count reaches 6 after the sixth row, 6 > 5 breaks the
                        // loop, and rows seven and eight are ignored.
                        ++currentScheduleCount;

                        // ScheduleMode is switched on as soon as one item is read. This method
                        // never switches it off, so an earlier true value remains when no items
                        // are found.
                        coreTelephonySettings.ExtensionSettings.ScheduleMode = true;
                        if (currentScheduleCount > 5)
                        {
                            break;
                        }
                    }

                    sqlLiteReader2.Close();

                    if (coreTelephonySettings.ExtensionSettings.ScheduleMode)
                    {
                        Log.OutputInfo("Schedule Mode - On");
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.OutputError("Error Loading Current Find Me Follow Me - " + ex.Message);
                // Unlike LoadFindMeFollowMe, a failure here replaces the whole object with an
                // empty one. This also discards the lists that were already loaded, and the
                // exception is then rethrown.
                this.findMeFollowMe = new FindMeFollowMe();
                throw;
            }
        }

        /// <summary>
        /// Does nothing when no user is set, leaving any existing console in the field untouched.
        /// </summary>
        private void LoadLorritorKeysConsole()
        {
            if (!string.IsNullOrEmpty(currentUserName))
            {
                try
                {
                    LorritorKeysConsole lorritorKeysConsole = new LorritorKeysConsole();
                    // Initialize supplies the fixed grid of pages and keys. Stored rows only
                    // overwrite existing slots, so keys without a row keep the defaults from
                    // Initialize.
                    lorritorKeysConsole.Initialize();

                    string cmd = "Select * from LorritorKeys Where UserName = @UserName Order By KeyPage, KeyNumber";
                    SQLiteCommand mySQLCommand = new SQLiteCommand();
                    mySQLCommand.Connection = this.sqlLiteConnection;
                    mySQLCommand.CommandText = string.Format(cmd);
                    mySQLCommand.Parameters.AddWithValue("@UserName", this.currentUserName);
                    SQLiteDataReader sqlLiteReader = mySQLCommand.ExecuteReader();
                    while (sqlLiteReader.Read())
                    {
                        int page = (int)(long)sqlLiteReader["KeyPage"];
                        int keyNumber = (int)(long)sqlLiteReader["KeyNumber"];
                        // Rows whose page or key number falls outside the initialized grid are
                        // skipped silently. For example, KeyPage 5 on a console with three pages
                        // is dropped without an error.
                        if (page >= 0 && page < lorritorKeysConsole.LorritorConsolesList.Count)
                        {
                            LorritorKeysConsolePage keyConsolePage =
                                (LorritorKeysConsolePage)lorritorKeysConsole.LorritorConsolesList[page];
                            if (keyNumber >= 0 && keyNumber < keyConsolePage.LorritorKeysList.Count)
                            {
                                LorritorDSSKey lorritorKey = (LorritorDSSKey)keyConsolePage.LorritorKeysList[keyNumber];
                                lorritorKey.Id = (string)sqlLiteReader["ID"];
                                lorritorKey.CodeValue = (string)sqlLiteReader["CodeValue"];
                                lorritorKey.Title = (string)sqlLiteReader["Title"]; 
                                lorritorKey.Name = (string)sqlLiteReader["Name"];
                                // Both key types are stored as integers and unboxed as long before
                                // being cast to their enums.
                                lorritorKey.LorritorDssKeyType = (LorritorDssKeyType)(long)sqlLiteReader["KeyType"];
                                lorritorKey.LorritorFeatureKeyType = (LorritorFeatureKeyType)(long)sqlLiteReader["FeatureKeyType"];
                                lorritorKey.Active = (long)sqlLiteReader["Active"] == 1 ? true : false;
                                lorritorKey.XMLTextColor = (string)sqlLiteReader["TextColor"];
                                lorritorKey.UseDefault = (long)sqlLiteReader["UseDefault"] == 1 ? true : false;
                                lorritorKey.VirtualKey = (long)sqlLiteReader["VirtualKey"] == 1 ? true : false;
                            }
                        }
                    }

                    // The loaded console replaces the field only after every row has been applied
                    // to it.
                    this.lorritorKeysConsole = lorritorKeysConsole;
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Loading Lorritor Keys Console - " + ex.Message);
                    // On failure the field gets a freshly initialized console, so it still has the
                    // full grid of default keys when the exception is rethrown.
                    this.lorritorKeysConsole = new LorritorKeysConsole();
                    this.lorritorKeysConsole.Initialize();
                    throw;
                }
            }
        }

        private void LoadContactData()
        {
            try
            {
                // When no user is set, nothing is loaded and the existing contacts stay in place.
                if (!string.IsNullOrEmpty(currentUserName))
                {
                    LorritorContacts localContacts = new LorritorContacts();
                    // LoadQuickContactList loads both the contact rows and the quick-list ids into
                    // the local object. The field is replaced only when both succeed.
                    LoadQuickContactList(localContacts);
                    contacts = localContacts;
                }
            }
            catch (System.Exception ex)
            {
                Log.OutputError("Error Loading ContactsData - " + ex.Message);
                // Debug.Assert only fires in debug builds; in release builds this path just logs,
                // resets contacts to empty and rethrows.
                Debug.Assert(false, "Error Loading ContactsData", ex.Message);
                this.contacts = new LorritorContacts();
                throw;
            }
        }

        /// <summary>
        /// Fills localContacts.ContactDictionary with the current user's contacts, keyed by contact
        /// Id.
        /// </summary>
        private void LoadContacts(LorritorContacts localContacts)
        {
            string cmd = "Select * from Contacts Where UserName = @UserName";

            // The reader is declared outside the try so the finally block can close it. The
            // command itself is disposed by the using block.
            SQLiteDataReader sqlLiteReader = null;
            using (SQLiteCommand mySQLCommand = new SQLiteCommand())
            {
                mySQLCommand.Connection = sqlLiteConnection;
                mySQLCommand.CommandText = string.Format(cmd);
                mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);

                try
                {
                    sqlLiteReader = mySQLCommand.ExecuteReader();

                    LorritorContactRow contactRow;
                    while (sqlLiteReader.Read())
                    {
                        contactRow = new LorritorContactRow();
                        // Every direct string cast throws InvalidCastException on a NULL column,
                        // which aborts the whole load. Email is read through GetDBNullableString
                        // instead of a cast.
                        contactRow.Id = (string)sqlLiteReader["ID"];
                        contactRow.FirstName = (string)sqlLiteReader["FirstName"];
                        contactRow.LastName = (string)sqlLiteReader["LastName"];
                        contactRow.CompanyName = (string)sqlLiteReader["CompanyName"];
                        contactRow.PhotoEtag = (string)sqlLiteReader["PhotoEtag"];
                        // PhotoUri must hold an absolute URI string or be empty (no photo). A
                        // relative value throws here and aborts the whole contact load.
                        string photoUri = (string)sqlLiteReader["PhotoUri"];
                        contactRow.PhotoUri = string.IsNullOrEmpty(photoUri) ? null : new Uri(photoUri);
                        // The column name in this lookup must match the table exactly as written,
                        // and its spelling differs from the property name.
                        contactRow.AssociatedExtension = (string)sqlLiteReader["AssocatedExtension"];
                        contactRow.IncludeInQCL = (long)sqlLiteReader["IncludeInQCL"] == 1 ? true : false;
                        contactRow.HomeNumber1 = (string)sqlLiteReader["HomeNumber1"];
                        contactRow.HomeNumber2 = (string)sqlLiteReader["HomeNumber2"];
                        // The three favourite fields are stored as integers and narrowed from long
                        // to int.
                        contactRow.HomeNumberFav = (int)(long)sqlLiteReader["HomeNumberFav"];
                        contactRow.WorkNumber1 = (string)sqlLiteReader["WorkNumber1"];
                        contactRow.WorkNumber2 = (string)sqlLiteReader["WorkNumber2"];
                        contactRow.WorkNumberFav = (int)(long)sqlLiteReader["WorkNumberFav"];
                        contactRow.CellNumber1 = (string)sqlLiteReader["CellNumber1"];
                        contactRow.CellNumber2 = (string)sqlLiteReader["CellNumber2"];
                        contactRow.CellNumberFav = (int)(long)sqlLiteReader["CellNumberFav"];
                        // The source is unboxed as long, narrowed to int and then cast to
                        // LorritorContactSource.
                        contactRow.ContactSource = (LorritorContactSource)(int)(long)sqlLiteReader["ContactSource"];
                        contactRow.SourceId = (string)sqlLiteReader["SourceID"];
                        contactRow.EmailAddress = GetDBNullableString(sqlLiteReader, "Email");

                        try
                        {
                            // When two rows share an Id, the first row read is kept and later
                            // duplicates are dropped without an error.
                            if (!localContacts.ContactDictionary.ContainsKey(contactRow.Id))
                            {
                                localContacts.ContactDictionary.Add(contactRow.Id, contactRow);
                            }
                        }
                        catch (System.Exception ex2)
                        {
                            // This inner handler logs and rethrows into the outer catch, which
                            // logs the same failure a second time before rethrowing to the caller.
                            Log.OutputError("Error Loading Contacts - " + ex2.Message);
                            Debug.Assert(false, "Error Loading contacts", ex2.Message);
                            throw;
                        }
                    }    
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Reading Contacts - " + ex.Message);
                    throw;
                }
                finally
                {
                    if (sqlLiteReader != null)
                    {
                        sqlLiteReader.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Loads the contact rows first, then appends the current user's quick-list ids to
        /// localContacts.QCL. The ids are not checked against ContactDictionary.
        /// </summary>
        private void LoadQuickContactList(LorritorContacts localContacts)
        {
            LoadContacts(localContacts);

            using (SQLiteCommand mySQLCommand = new SQLiteCommand())
            {
                string cmd;
                string id = "";
                // DISTINCT collapses repeated ids for the user. With no ORDER BY, the order of
                // entries in QCL follows whatever order SQLite returns.
                cmd = "Select distinct[id], username  from QuickContactList Where UserName = @UserName";
                mySQLCommand.Connection = sqlLiteConnection;
                mySQLCommand.CommandText = string.Format(cmd);
                mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);

                SQLiteDataReader sqlLiteReader = null;
                try
                {
                    sqlLiteReader = mySQLCommand.ExecuteReader();

                    while (sqlLiteReader.Read())
                    {
                        id = (string)sqlLiteReader["ID"];
                        
                        localContacts.QCL.Add(id);
                    }
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Error Reading QuickContactList - " + ex.Message);
                    Debug.Assert(false, "Error Reading QuickContactList", ex.Message);
                    throw;
                }
                finally
                {
                    if (sqlLiteReader != null)
                    {
                        sqlLiteReader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads every CallLog row with no user filter and appends each one to callLogList.
        /// </summary>
        private void LoadCallLog()
        {
            string DBFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + DB_LOCATION;
            string runLocalDBPath = Application.StartupPath + Path.DirectorySeparatorChar + "RunLocal";
            if (Directory.Exists(runLocalDBPath))
            {
                DBFolder = runLocalDBPath;
            }

            try
            {
                // The field is replaced before reading starts, so rows appear in callLogList as
                // they are read. A failure partway through resets it to empty.
                this.callLogList = new LorritorCallLogList();
                string cmd = "Select * from CallLog";
                SQLiteCommand mySQLCommand = new SQLiteCommand();
                mySQLCommand.Connection = this.sqlLiteConnection;
                mySQLCommand.CommandText = string.Format(cmd);
                SQLiteDataReader sqlLiteReader = mySQLCommand.ExecuteReader();
                while (sqlLiteReader.Read())
                {
                    LorritorCallLogRow row = new LorritorCallLogRow();
                    row.Id = (string)sqlLiteReader["ID"];
                    row.TimeStamp = (string)sqlLiteReader["TimeStamp"];
                    row.Duration = (string)sqlLiteReader["Duration"];
                    row.Number = (string)sqlLiteReader["Number"];
                    row.Caller = (string)sqlLiteReader["Caller"];
                    Type dataType = sqlLiteReader.GetFieldType(5);
                    // The call type is stored as an integer and unboxed as long before being cast
                    // to the enum.
                    row.CallLogType = (LorritorCallLogType)(long)sqlLiteReader["CallLogType"];
                    this.callLogList.Items.Add(row);
                }
            }
            catch (System.Exception ex)
            {
                Log.OutputError("Unable to load Call Log data! - " + ex.Message);
                this.callLogList = new LorritorCallLogList();
                throw;
            }
        }

        private void LoadStationSettings()
        {
            // Settings are reset to defaults up front, so they stay at defaults when no user is
            // set or no row exists.
            stationSettings = new StationSettings();
            if (!string.IsNullOrEmpty(this.currentUserName))
            {
                try
                {
                    string cmd = "Select * from StationData Where UserName = @UserName";
                    SQLiteCommand mySQLCommand = new SQLiteCommand();
                    mySQLCommand.Connection = this.sqlLiteConnection;
                    mySQLCommand.CommandText = string.Format(cmd);
                    mySQLCommand.Parameters.AddWithValue("@UserName", this.currentUserName);
                    SQLiteDataReader sqlLiteReader = mySQLCommand.ExecuteReader();
                    // Only the first row for the user is used. Any further rows for the same user
                    // are ignored.
                    if (sqlLiteReader.Read())
                    {
                        stationSettings.ManageGreetings.Greeting1Name = (string)sqlLiteReader["Greeting1Name"];
                        stationSettings.ManageGreetings.Greeting2Name = (string)sqlLiteReader["Greeting2Name"];
                        stationSettings.ManageGreetings.Greeting3Name = (string)sqlLiteReader["Greeting3Name"];
                        stationSettings.CallSequence = (int)(long)sqlLiteReader["CallSequence"];
                    }
                }
                catch (System.Exception ex)
                {
                    Log.OutputError("Unable to load Station Settings data! - " + ex.Message);
                    stationSettings = new StationSettings();
                    throw;
                }
            }
        }

        /// <summary>
        /// Loads one colour entry per FeatureKeys row for the user into the console's ButtonList.
        /// </summary>
        private void LoadFeatureKeysConsole()
        {
            if (!string.IsNullOrEmpty(this.currentUserName))
            {
                try
                {
                    LorritorFeatureKeysConsole featureKeysConsole = new LorritorFeatureKeysConsole();
                    featureKeysConsole.Initialize();

                    string cmd = "Select * from FeatureKeys Where UserName = @UserName";
                    SQLiteCommand mySQLCommand = new SQLiteCommand();
                    mySQLCommand.Connection = this.sqlLiteConnection;
                    mySQLCommand.CommandText = string.Format(cmd);
                    mySQLCommand.Parameters.AddWithValue("@UserName", this.currentUserName);
                    SQLiteDataReader sqlLiteReader = mySQLCommand.ExecuteReader();
                    while (sqlLiteReader.Read())
                    {
                        LorritorFeatureKeyColor keyColor = new LorritorFeatureKeyColor();
                        keyColor.UserName = (string)sqlLiteReader["UserName"];
                        keyColor.CodeValue = (string)sqlLiteReader["CodeValue"];
                        keyColor.TextColor = (string)sqlLiteReader["TextColor"];
                        // Rows are appended as read with no duplicate check, so two rows with the
                        // same CodeValue produce two entries.
                        featureKeysConsole.ButtonList.Add(keyColor);
                    }

                    this.lorritorFeatureKeysConsole = featureKeysConsole;
                }
                catch (System.Exception ex)
                {
                    // Unlike the other loaders, this handler does not reset the field. The
                    // previously assigned console stays in place and the exception is rethrown.
                    Log.OutputError("Error Loading Color Information for Feature Keys Console - " + ex.Message);
                    throw;
                }
            }
        }
        #endregion

        #region "Saving"

        /// <summary>
        /// Turns a value into text for a SQL parameter, mapping null to an empty string. For
        /// example, a null Title is stored as "", and a non-null value is stored as its ToString()
        /// text.
        /// </summary>
        private static string ToSqlText(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Saves the account codes for the current user by replacing all of their stored rows. The
        /// saving flag is raised for the duration of the save.
        /// </summary>
        private void SaveAccountCodes()
        {
            saving = true;

            if (!string.IsNullOrEmpty(currentUserName))
            {
                SQLiteCommand mySQLCommand = new SQLiteCommand();
                try
                {
                    // AccountCodesList is rebuilt from the dictionary values before the database
                    // write. This rebuild still happens when the connection is null and nothing is
                    // written.
                    this.accountCodes.AccountCodesList.Clear();
                    foreach (LorritorAccountCodesRow row in this.accountCodes.AccountCodesDictionary.Values)
                    {
                        this.accountCodes.AccountCodesList.Add(row);
                    }

                    if (sqlLiteConnection != null)
                    {
                        // The delete and all inserts share one transaction, so a failure rolls
                        // back to the rows stored before the save.
                        mySQLCommand.Transaction =
                            sqlLiteConnection.BeginTransaction();

                        // First Remove Stored Records
                        string cmd = "Delete from AccountCodes Where UserName = @UserName";
                        mySQLCommand.Connection = sqlLiteConnection;
                        mySQLCommand.CommandText = string.Format(cmd);
                        mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                        mySQLCommand.ExecuteNonQuery();

                        foreach (LorritorAccountCodesRow accountCodeRow in this.accountCodes.AccountCodesDictionary.Values)
                        {
                            LorritorAccountCodesRow row = accountCodeRow;

                            cmd = "INSERT INTO AccountCodes " +
                                "(UserName, ID, Name, AccountCode) " +
                                "VALUES " +
                                "(@UserName, @ID, @Name, @AccountCode)";

                            // Clearing the parameters removes the previous row's values, including
                            // @UserName from the delete, so @UserName is added again for each
                            // insert.
                            mySQLCommand.Parameters.Clear();
                            mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                            mySQLCommand.Parameters.AddWithValue("@ID", ToSqlText(row.Id));
                            mySQLCommand.Parameters.AddWithValue("@Name", ToSqlText(row.Name));
                            mySQLCommand.Parameters.AddWithValue("@AccountCode", ToSqlText(row.AccountCode));
                            mySQLCommand.CommandText = string.Format(cmd);
                            mySQLCommand.ExecuteNonQuery();
                        }

                        mySQLCommand.Transaction.Commit();
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors are logged and the transaction is rolled back, but nothing is
                    // rethrown, so the caller is not told that the save failed.
                    Log.OutputError("Error Saving Account Codes - " + ex.Message);
                    if (mySQLCommand.Transaction != null)
                    {
                        mySQLCommand.Transaction.Rollback();
                    }
                }
            }

            // The flag is lowered on every path, including when no user is set and when the save
            // fails.
            saving = false;
        }

        /// <summary>
        /// Saves every key on every page for the current user. Rows are batched, with several
        /// INSERT statements combined into one command text.
        /// </summary>
        private void SaveLorritorKeysConsole()
        {
            this.saving = true;

            if (!string.IsNullOrEmpty(currentUserName))
            {
                // Locking on this instance serializes the save with any other code that locks the
                // same object. The lock is released in the finally block.
                Monitor.Enter(this);
                SQLiteCommand mySQLCommand = new SQLiteCommand();
                mySQLCommand.Connection = sqlLiteConnection;
                try
                {
                    if (sqlLiteConnection != null)
                    {
                        mySQLCommand.Transaction =
                            sqlLiteConnection.BeginTransaction();

                        // First Remove Stored Records
                        string cmd = "Delete from LorritorKeys Where UserName = @UserName";
                        mySQLCommand.CommandText = string.Format(cmd);
                        // @UserName is shared by every INSERT in a batch, so it is added once here
                        // and again after each flush rather than per row.
                        mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                        mySQLCommand.ExecuteNonQuery();
                        // KeyPage and KeyNumber are written from each key's position in the lists,
                        // not from stored values, so the saved layout matches the order in memory.
                        int page = 0;
                        string batchInsertCmd = "";
                        int batchRowCount = 0;

                        foreach (LorritorKeysConsolePage keyPage in lorritorKeysConsole.LorritorConsolesList)
                        {
                            int keyCount = 0;
                            foreach (LorritorDSSKey lorritorKey in keyPage.LorritorKeysList)
                            {
                                LorritorDSSKey key = lorritorKey;
                                if (string.IsNullOrEmpty(key.Id))
                                {
                                    // A key without an Id gets a new GUID, which is written back
                                    // to the in-memory key so later saves reuse the same Id.
                                    key.Id = Guid.NewGuid().ToString();
                                }

                                if (!string.IsNullOrEmpty(batchInsertCmd))
                                {
                                    // A semicolon separates the statements in the batch.
                                    batchInsertCmd += ";";
                                }

                                // The row counter becomes the parameter suffix. For example, a
                                // three-key batch builds three INSERTs using @ID0, @ID1 and @ID2,
                                // each bound below to its own key.
                                batchInsertCmd += String.Format("INSERT INTO LorritorKeys " +
                                    "(UserName, ID, KeyPage, KeyNumber, CodeValue, Title, Name, KeyType, " +
                                    "FeatureKeyType, Active, TextColor, UseDefault, VirtualKey) " +
                                    "VALUES " +
                                    "(@UserName, @ID{0}, @KeyPage{0}, @KeyNumber{0}, @CodeValue{0}, @Title{0}, @Name{0}, @KeyType{0}, " +
                                    "@FeatureKeyType{0}, @Active{0}, @TextColor{0}, @UseDefault{0}, @VirtualKey{0})",
                                    batchRowCount);

                                mySQLCommand.Parameters.AddWithValue("@ID" + batchRowCount, key.Id);
                                mySQLCommand.Parameters.AddWithValue("@KeyPage" + batchRowCount, page);
                                mySQLCommand.Parameters.AddWithValue("@KeyNumber" + batchRowCount, keyCount);
                                mySQLCommand.Parameters.AddWithValue("@CodeValue" + batchRowCount, ToSqlText(key.CodeValue));
                                mySQLCommand.Parameters.AddWithValue("@Title" + batchRowCount, ToSqlText(key.Title));
                                mySQLCommand.Parameters.AddWithValue("@Name" + batchRowCount, ToSqlText(key.Name));
                                mySQLCommand.Parameters.AddWithValue("@KeyType" + batchRowCount, (int)key.LorritorDssKeyType);
                                mySQLCommand.Parameters.AddWithValue("@FeatureKeyType" + batchRowCount, (int)key.LorritorFeatureKeyType);
                                mySQLCommand.Parameters.AddWithValue("@Active" + batchRowCount, key.Active ? 1 : 0);
                                mySQLCommand.Parameters.AddWithValue("@TextColor" + batchRowCount, ToSqlText(key.XMLTextColor));
                                mySQLCommand.Parameters.AddWithValue("@UseDefault" + batchRowCount, key.UseDefault ? 1 : 0);
                                mySQLCommand.Parameters.AddWithValue("@VirtualKey" + batchRowCount, key.VirtualKey ? 1 : 0);

                                ++batchRowCount;
                                // Once batchRowCount reaches the value of
                                // DATABASE_RETRY_PERIOD_MILLISECONDS, the pending batch is run.
                                // The text, the counter and the parameters are then reset, so the
                                // suffixes restart at 0 without clashing with the names already
                                // used.
                                if (batchRowCount >= DATABASE_RETRY_PERIOD_MILLISECONDS)
                                {
                                    // string.Format with no arguments returns this text unchanged,
                                    // because it no longer contains any braces after the per-row
                                    // formatting.
                                    mySQLCommand.CommandText = string.Format(batchInsertCmd);
                                    mySQLCommand.ExecuteNonQuery();
                                    batchInsertCmd = "";
                                    batchRowCount = 0;
                                    mySQLCommand.Parameters.Clear();
                                    mySQLCommand.Parameters.AddWithValue("@UserName", currentUserName);
                                }

                                ++keyCount;
                            }
                            ++page;
                        }

                        // This flushes the remaining rows that did not fill a whole batch before
                        // the transaction is committed.
                        if (!string.IsNullOrEmpty(batchInsertCmd))
                        {
                            mySQLCommand.CommandText = string.Format(batchInsertCmd);
                            mySQLCommand.ExecuteNonQuery();
                        }
                        mySQLCommand.Transaction.Commit();
                    }
                }
                catch (System.Exception ex)
                {
                    // The rollback restores the rows deleted at the start. The error is logged but
                    // not rethrown, so the caller does not see the failure.
                    if (mySQLCommand.Transaction != null)
                    {
                        mySQLCommand.Transaction.Rollback();
                    }
                    Log.OutputError("Error Saving LORRITOR Keys Console - " + ex.Message);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }

            // The flag is lowered after the lock is released, including when no user is set and
            // nothing was saved.
            this.saving = false;
        }

        #endregion
    }
}
