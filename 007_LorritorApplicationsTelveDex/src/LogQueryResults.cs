/*
 * Loads log files from a folder into one list of LogEntry rows, records session boundaries and the
 * first row of each date while loading, and then narrows those rows through four lists in a fixed
 * order. ExecuteQuery fills LogEntryTypeFiltered by entry type and by date or session range.
 * FilterAppName, FilterFilename and FilterFunction then each read the previous list and fill
 * LogNameFiltered, LogFileFiltered and LogEntriesFiltered. Each stage marks as Visible the filter
 * items of the next stage's dictionary for the entries it keeps, so the stages must run in this
 * order. AddEntry pushes one live entry through the same stages using the criteria stored by the
 * last query.
 */
using System;
using System.Collections;
using System.Drawing;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo;
using Lorritor.Applications.TelveDex.Properties;
using System.Windows.Forms;
using System.IO;

namespace Lorritor.Applications.TelveDex
{
    #region  LogQueryResults Class
    // --------------------------------------------------------------------------
    //
    //	Business:	Logging
    //	Category:	LogQueryResults Class
    //  Function:   This module provides the LogQueryResults Class
    //
    // ---------------------------------------------------------------------------
    public class LogQueryResults
    {
        /// <summary>
        /// Every loaded or added entry in load order; the row numbers held by sessions and by
        /// logIndex are positions in this list.
        /// </summary>
        private ArrayList logEntries;
        /// <summary>
        /// First stage output: entries that pass the type mask and the date or session range of the
        /// last query.
        /// </summary>
        private ArrayList logEntryTypeFiltered;
        private ArrayList logNameFiltered;
        private ArrayList logFileFiltered;
        private ArrayList logEntriesFiltered;
        /// <summary>
        /// dicNames, dicFiles and dicFunctions hold one filter item per distinct application name,
        /// file name and function seen, plus the All item that Reset puts first.
        /// </summary>
        private LogFilterItemDictionary dicNames;
        private LogFilterItemDictionary dicFiles;
        private LogFilterItemDictionary dicFunctions;
        private string logDirectoryLocation = "";
        /// <summary>
        /// DateRowIndex items, one added each time the entry date changes while loading, giving the
        /// first row of that date.
        /// </summary>
        private ArrayList logIndex;
        /// <summary>
        /// LogSession items in creation order; after LoadLogs the first one is a sentinel with ID
        /// -1 whose range covers all rows.
        /// </summary>
        private ArrayList logSessions;
        private LogSession lastSession = null;
        /// <summary>
        /// Timestamp of the latest entry of the current session; it becomes a session's EndDateTime
        /// when the next session starts.
        /// </summary>
        private DateTime lastLogDateTime = LogQueryCriteria.NullDate;
        private Color currentSessionColor;
        /// <summary>
        /// ID of the session whose colour AddFilterLogFunction applied last; -1 makes the first
        /// kept entry count as a session change.
        /// </summary>
        private int currentSessionColorID = -1;
        private bool loading = false;

        // Stored Criteria
        LogFilterItem allName = new LogFilterItem("All", true, true, true);
        /// <summary>
        /// The three All items are the same objects on every Reset, so whatever state they hold
        /// carries over when logs are reloaded.
        /// </summary>
        LogFilterItem allFiles = new LogFilterItem("All", true, true, true);
        LogFilterItem allFunctions = new LogFilterItem("All", true, true, true);
        /// <summary>
        /// Copies of the last query's criteria, read by the per-entry stage methods so that
        /// AddEntry filters a live entry the same way the query did.
        /// </summary>
        private DateTime startDateCurrentQuery = LogQueryCriteria.NullDate;
        private DateTime endDateCurrentQuery = LogQueryCriteria.NullDate;
        private int logEntryTypeFilter = 0;
        private QueryType queryType = QueryType.AllDates;
        private int selectedSessionID = -1;
        /// <summary>
        /// Set by the Filter methods from the CheckedItem of each All item; when true, that stage
        /// keeps every entry that reaches it.
        /// </summary>
        private bool allLogAppName = false;
        private bool allLogFilename = false;
        private bool allLogFunction = false;
        private string messageText = "";

        public LogQueryResults()
        {
            logEntries = new ArrayList();
            logEntryTypeFiltered = new ArrayList();
            logNameFiltered = new ArrayList();
            logFileFiltered = new ArrayList();
            logEntriesFiltered = new ArrayList();
            logSessions = new ArrayList();
            logIndex = new ArrayList();
            dicNames = new LogFilterItemDictionary();
            dicFiles = new LogFilterItemDictionary();
            dicFunctions = new LogFilterItemDictionary();
            startDateCurrentQuery = LogQueryCriteria.NullDate;
            endDateCurrentQuery = LogQueryCriteria.NullDate;
        }

        public bool IsLoading()
        {
            return (this.loading);
        }

        /// <summary>
        /// Reads the .log files of logLocation, or of the running logger's folder when logLocation
        /// is empty, and returns false only when that folder does not exist. Live logging is paused
        /// or unsubscribed during the load so entries do not arrive while the lists are rebuilt.
        /// </summary>
        public bool LoadLogs(string logLocation, int maxToLoad)
        {
            bool loaded = false;
            bool resetSubscription = false;
            loading = true;
            // Sentinel session with ID -1 starting at row 0; RefreshLastSession never sets its
            // EndingRow, so it stays -1, which ExecuteQuery reads as running to the last row.
            lastSession = new LogSession(-1, 0, LogQueryCriteria.NullDate);
            lastSession.EndingRow = -1;
            lastSession.EndDateTime = LogQueryCriteria.NullDate;
            DateTime lastDate = LogQueryCriteria.NullDate;
            lastLogDateTime = LogQueryCriteria.NullDate;

            // Reset clears logSessions, so the sentinel can only be added after it.
            this.Reset();
            logSessions.Add(lastSession);

            string logDirectory = "";
            if (logLocation == "")
            {
                if (Lorritor.CoreServices.ElroZo.Logging.Log.IsLoggingAvailable())
                {
                    logDirectory = Lorritor.CoreServices.ElroZo.Logging.Log.GetLoggingDirectory();

                    Lorritor.CoreServices.ElroZo.Logging.Log.PauseLogProcessing(true);
                    Lorritor.CoreServices.ElroZo.Logging.Log.SetSubscription(false);
                    // Only this branch pauses the logger, so only this branch resumes it at the
                    // end; the other branch turns the subscription off and leaves it off.
                    resetSubscription = true;
                    // Waiting for the Logging Queue for clean up to be done. 
                    System.Threading.Thread.Sleep(1000);
                }
            }
            else
            {
                if (Lorritor.CoreServices.ElroZo.Logging.Log.IsLoggingAvailable())
                {
                    if (Lorritor.CoreServices.ElroZo.Logging.Log.HasSubscription())
                        Lorritor.CoreServices.ElroZo.Logging.Log.SetSubscription(false);
                }
                logDirectory = logLocation;
            }

            // Cleared first so a failed load leaves LogDirectoryLocation empty; it is set only
            // once the folder has been read.
            this.logDirectoryLocation = "";
            if (Directory.Exists(logDirectory))
            {

                string[] files = Directory.GetFiles(logDirectory, "*.log");
                ArrayList filesList = new ArrayList(files);
                // Files are read in name order; the date index and the early stop in the query
                // scan assume that the resulting rows run forward in time.
                filesList.Sort();
                int splashFileLoadSize = 0;

                if (Lorritor.CoreServices.ElroZo.SplashWindow.IsSplashAvailable())
                {
                    // maxToLoad limits loading only when a splash window exists; 0 or a value
                    // above the file count means all files. Example: 10 files and maxToLoad 3 give
                    // splashFileLoadSize 3.
                    if ((maxToLoad == 0) || ( maxToLoad > filesList.Count ) )
                        splashFileLoadSize = filesList.Count;
                    else
                        splashFileLoadSize = maxToLoad;

                    // The progress bar appears only when more than two files will load.
                    if (splashFileLoadSize > 2)
                    {
                        Lorritor.CoreServices.ElroZo.SplashWindow.SetLabelText("");
                        Lorritor.CoreServices.ElroZo.SplashWindow.ShowLabel(true);
                        Lorritor.CoreServices.ElroZo.SplashWindow.ProgressBar.Step = 1;
                        Lorritor.CoreServices.ElroZo.SplashWindow.ProgressBar.Value = 0;
                        Lorritor.CoreServices.ElroZo.SplashWindow.ProgressBar.Minimum = 0;
                        Lorritor.CoreServices.ElroZo.SplashWindow.ProgressBar.Maximum = splashFileLoadSize;
                        Lorritor.CoreServices.ElroZo.SplashWindow.ProgressBar.Visible = true;
                        Lorritor.CoreServices.ElroZo.SplashWindow.SplashBackground = Resources.LORRITORLogo_Loading;
                    }

                    Application.DoEvents();
                }

                int fileCount = 0;
                foreach (string logFile in filesList)
                {
                    // Skips the oldest files by name: with 10 files and splashFileLoadSize 3, only
                    // indexes 7, 8 and 9 load. With no splash window the size stays 0 and every
                    // file loads.
                    if (splashFileLoadSize == 0 || fileCount >= (filesList.Count - splashFileLoadSize) ) 
                    {
                        if (Lorritor.CoreServices.ElroZo.SplashWindow.IsSplashAvailable())
                        {
                            if (splashFileLoadSize > 2)
                            {
                                string fileName = "";

                                Lorritor.CoreServices.ElroZo.SplashWindow.ProgressBar.Value += 1;
                                // Steps past the last separator of the full path from GetFiles so
                                // only the file name is shown.
                                int fileNameIndex = logFile.LastIndexOf(Path.DirectorySeparatorChar);
                                if ((fileNameIndex > 0) && fileNameIndex < logFile.Length)
                                    fileNameIndex ++;
                                fileName = logFile.Substring(fileNameIndex);
                                Lorritor.CoreServices.ElroZo.SplashWindow.SetLabelText("Loading. . ." + fileName);
                                Application.DoEvents();
                            }
                        }
                        // Session, last date and last timestamp are passed by reference so that
                        // session and date tracking carry across file boundaries.
                        LoadLogFile(logFile, ref lastSession, ref lastDate, ref lastLogDateTime);
                    }
                    
                    fileCount++;
                }

                if (Lorritor.CoreServices.ElroZo.SplashWindow.IsSplashAvailable())
                {
                    // Tests the full file count rather than splashFileLoadSize; this block only
                    // hides the label and bar and restores the background.
                    if (files.Length > 2)
                    {
                        Lorritor.CoreServices.ElroZo.SplashWindow.SetLabelText("");
                        Lorritor.CoreServices.ElroZo.SplashWindow.ShowLabel(false);
                        Lorritor.CoreServices.ElroZo.SplashWindow.ProgressBar.Visible = false;
                        Application.DoEvents();

                        Lorritor.CoreServices.ElroZo.SplashWindow.SplashBackground = Resources.LORRITORLogo;
                        Application.DoEvents();
                    }
                }

                loaded = true;
                this.logDirectoryLocation = logDirectory;
            }

            currentSessionColor = Color.White;
            if (resetSubscription)
            {
                System.Threading.Thread.Sleep(250);
                Lorritor.CoreServices.ElroZo.Logging.Log.SetSubscription(true);
                Lorritor.CoreServices.ElroZo.Logging.Log.PauseLogProcessing(false);
            }

            loading = false;
            return (loaded);
        }
        /// <summary>
        /// Empties all entries, sessions, the date index and the four result lists, then re-adds
        /// the All items first so they lead each OrderedKeys list.
        /// </summary>
        public void Reset()
        {
            logEntries.Clear();
            logIndex.Clear();
            logSessions.Clear();
            ClearResults();
            dicNames.Clear();
            dicFiles.Clear();
            dicFunctions.Clear();
            dicNames.Add(allName.Name, allName);
            dicFiles.Add(allFiles.Name, allFiles);
            dicFunctions.Add(allFunctions.Name, allFunctions);
        }

        /// <summary>
        /// ExecuteQuery appends to LogEntryTypeFiltered without clearing it, so this has to run
        /// before a new query or rows from the earlier one stay in the lists.
        /// </summary>
        public void ClearResults()
        {
            logEntryTypeFiltered.Clear();
            logNameFiltered.Clear();
            logFileFiltered.Clear();
            logEntriesFiltered.Clear();
        }

        /// <summary>
        /// This function adds new log entries to the Log View window.
        /// </summary>
        /// <param name="logEntry">Log Entry to add in the log window.</param>
        /// <param name="newSession">Indicates whether a new session needs to be added.</param>
        /// <returns></returns>
        public bool AddEntry(LogEntry logEntry, ref bool newSession)
        {
            bool added = false;
            bool complete = false;

            // Check to see if we need to refresh for a different session
            newSession = RefreshLastSession(logEntry, ref lastSession, ref lastLogDateTime);
            // RefreshLastSession ran just before this Add, so a new session's StartingRow is the
            // row this entry takes. Entries added here are not recorded in logIndex.
            LogEntries.Add(logEntry);
            if (!dicNames.Contains(logEntry.ApplicationName))
            {
                dicNames.Add(logEntry.ApplicationName,
                    new LogFilterItem(logEntry.ApplicationName, false, false, false));
            }
            
            if (!dicFiles.Contains(logEntry.ApplicationFilename))
            {
                dicFiles.Add(logEntry.ApplicationFilename,
                    new LogFilterItem(logEntry.ApplicationFilename, false, false, false));
            }
            if (!dicFunctions.Contains(logEntry.ApplicationFunction))
            {
                dicFunctions.Add(logEntry.ApplicationFunction,
                    new LogFilterItem(logEntry.ApplicationFunction, false, false, false));
            }

            // In an ActiveSession view the selected session follows each new session, so the new
            // session's entries pass the session check.
            if (newSession && queryType == QueryType.ActiveSession)
                selectedSessionID = logEntry.SessionID;

            // The stages run in the same order as a full query, each using the flags and
            // visibility left by the last Filter calls; the end-of-range flag is not used here.
            if (AddPriliminaryEntry(logEntry, out complete))
            {
                LogFilterItem lf = DicNames[logEntry.ApplicationName];
                if (lf != null)
                    lf.Visible = true;

                if (AddFilterLogAppName(logEntry))
                {
                    if (AddFilterLogFilename(logEntry))
                    {
                        if (AddFilterLogFunction(logEntry))
                        {
                            added = true;
                        }
                    }
                }
            }
            // True only when the entry passed every stage and was appended to LogEntriesFiltered.
            return (added);
        }

        public bool ExecuteQuery(LogQueryCriteria logQueryCriteria, ref string errorMessage)
        {
            bool queryOkay = true;
            errorMessage = "";
            // Start and end are compared only for the two range types and only when neither date
            // is NullDate; other query types accept any pair of dates.
            if (logQueryCriteria.StartDateTime != LogQueryCriteria.NullDate && 
                logQueryCriteria.EndDateTime != LogQueryCriteria.NullDate)
            {
                if (logQueryCriteria.QueryType == QueryType.DateRange ||
                    logQueryCriteria.QueryType == QueryType.TimestampRange)
                {
                    if (logQueryCriteria.StartDateTime > logQueryCriteria.EndDateTime)
                    {
                        queryOkay = false;
                        errorMessage = "Error: End Date/Time is before the Start Date/Time";
                    }
                }
            }

            if (queryOkay)
            {
                LogEntry logEntry;
                bool previousComplete = false;
                LogFilterItem lf = null;
                int startIndex = 0;
                int endIndex = -1;
                bool complete = false;

                // Stored so AddPriliminaryEntry and later AddEntry calls apply the same type mask,
                // query type and message text.
                logEntryTypeFilter = logQueryCriteria.LogEntryTypeFilter;
                queryType = logQueryCriteria.QueryType;
                messageText = logQueryCriteria.MessageText;

                #region Reset Visibility
                // Only the All item stays visible; names become visible again below as their
                // entries pass the first stage.
                foreach (string key in DicNames.OrderedKeys)
                {
                    lf = DicNames[key];
                    if (lf.All)
                        lf.Visible = true;
                    else
                        lf.Visible = false;
                }
#endregion
                startIndex = 0;
                endIndex = -1;
                complete = false;

                #region Date Range
                this.startDateCurrentQuery = logQueryCriteria.StartDateTime;
                this.endDateCurrentQuery = logQueryCriteria.EndDateTime;
                this.selectedSessionID = logQueryCriteria.QuerySessionID;

                // Set the Date Range
                if (queryType == QueryType.AllDates)
                {
                    startDateCurrentQuery = LogQueryCriteria.NullDate;
                    endDateCurrentQuery = LogQueryCriteria.NullDate;
                    // Both dates at NullDate make AddPriliminaryEntry keep every entry that passes
                    // the type mask.
                    endIndex = LogEntries.Count;
                }
                else if (queryType == QueryType.OnDate ||
                    queryType == QueryType.AfterDate ||
                    queryType == QueryType.AfterTimestamp ||
                    queryType == QueryType.DateRange ||
                    queryType == QueryType.TimestampRange)
                {
                    // Jumps to the first row of the first indexed date on or after the start date;
                    // the time of day is checked per entry by AddPriliminaryEntry.
                    startIndex = LookupDateRangeIndex(startDateCurrentQuery);
                    if (queryType == QueryType.AfterDate || queryType == QueryType.AfterTimestamp)
                    {
                        endDateCurrentQuery = LogQueryCriteria.NullDate;
                    }
                    endIndex = LogEntries.Count;
                    
                }
                else if (queryType == QueryType.PreviousDays && logQueryCriteria.PreviousDays >= 0)
                {
                    // Example: PreviousDays 2 covers from midnight two days back through today
                    // 23:59:59. A negative PreviousDays skips this branch and reaches the last
                    // one, which scans all rows with the criteria's own dates.
                    startDateCurrentQuery = DateTime.Now.Date - new TimeSpan(logQueryCriteria.PreviousDays, 0, 0, 0);
                    endDateCurrentQuery = DateTime.Now.Date + LogQueryCriteria.EndOfDay;
                    startIndex = LookupDateRangeIndex(startDateCurrentQuery);
                    endIndex = LogEntries.Count;
                }
                else if (queryType == QueryType.Session || queryType == QueryType.ActiveSession)
                {
                    LogSession ls = null;
                    foreach (LogSession lsCurrent in logSessions)
                    {
                        if (lsCurrent.SessionID == logQueryCriteria.QuerySessionID)
                        {
                            ls = lsCurrent;
                            break;
                        }
                    }
                    // An unknown ID falls back to the first session, which after LoadLogs is the
                    // sentinel covering all rows, while selectedSessionID still holds the
                    // requested ID, so only entries with that ID pass. QuerySessionID -1 matches
                    // the sentinel directly and keeps entries of every session.
                    if (ls == null && logSessions.Count > 0)
                    {
                        ls = (LogSession)logSessions[0];
                    }
                    if (ls != null)
                    {
                        // EndingRow is exclusive: it is the row where the next session began.
                        // Example: session 7 on rows 0 to 4 and session 8 from row 5 give session
                        // 7 an EndingRow of 5.
                        startIndex = ls.StartingRow;
                        if (ls.EndingRow == -1)
                            endIndex = LogEntries.Count;
                        else
                            endIndex = ls.EndingRow;
                    }
                }
                else
                {
                    endIndex = LogEntries.Count;
                }
#endregion
                previousComplete = false;
                // complete holds whether the entry was kept; previousComplete is set once an entry
                // lies after the end date, which ends the scan because later rows are taken to be
                // later in time.
                while (startIndex < endIndex)
                {
                    logEntry = (LogEntry)LogEntries[startIndex];
                    complete = AddPriliminaryEntry(logEntry, out previousComplete);
                    if (complete)
                    {
                        lf = DicNames[logEntry.ApplicationName];
                        if (lf != null)
                            lf.Visible = true;
                    }
                    if (previousComplete)
                    {
                        break;
                    }
                    startIndex++;
                }
            }

            return (queryOkay);
        }

        public LogSession GetSession(int sessionID)
        {
            LogSession ls = null;
            foreach (LogSession lsCurrent in logSessions)
            {
                if (lsCurrent.SessionID == sessionID)
                {
                    ls = lsCurrent;
                    break;
                }
            }
            return ls;
        }

        private bool AddPriliminaryEntry(LogEntry logEntry, out bool complete)
        {
            bool added = false;
            complete = false;
            // Bit test against the stored mask; an entry type sharing no bit with it is dropped
            // and can never set complete.
            if (((int)logEntry.EntryType & logEntryTypeFilter) > 0)
            {
                if (queryType == QueryType.Session || queryType == QueryType.ActiveSession)
                {
                    // If the Query Session is New, then we show all. If it is a specific session, then we show what matches.
                    // This is used in the event that all sessions are not being shown. 
                    if (selectedSessionID == -1 || selectedSessionID == logEntry.SessionID)
                    {
                        LogEntryTypeFiltered.Add(logEntry);
                        added = true;
                    }
                }
                else
                {
                    // Date checks in order: no dates keeps all, a NullDate end keeps everything
                    // from the start on, otherwise the range is inclusive at both ends; a row
                    // before the start is dropped without ending the scan.
                    if (startDateCurrentQuery == LogQueryCriteria.NullDate && endDateCurrentQuery == LogQueryCriteria.NullDate)
                    {
                        LogEntryTypeFiltered.Add(logEntry);
                        added = true;
                    }
                    else if (logEntry.TimeStamp >= startDateCurrentQuery && endDateCurrentQuery == LogQueryCriteria.NullDate)
                    {
                        LogEntryTypeFiltered.Add(logEntry);
                        added = true;
                    }
                    else if (logEntry.TimeStamp >= startDateCurrentQuery && logEntry.TimeStamp <= endDateCurrentQuery)
                    {
                        LogEntryTypeFiltered.Add(logEntry);
                        added = true;
                    }
                    else if (logEntry.TimeStamp >= startDateCurrentQuery && logEntry.TimeStamp > endDateCurrentQuery)
                    {
                        // Only a row past the end date sets complete, and ExecuteQuery stops
                        // scanning there.
                        complete = true;
                    }
                }
            }
            return (added);
        }

        /// <summary>
        /// Second stage. Resets file-name visibility to the All item, then marks visible the file
        /// name of each entry kept here, so FilterFilename offers only files of kept entries.
        /// </summary>
        public void FilterAppName()
        {
            LogNameFiltered.Clear();
            LogFilterItem lf = null;

            foreach (string key in DicFiles.OrderedKeys)
            {
                lf = DicFiles[key];
                if (lf.All)
                    lf.Visible = true;
                else
                    lf.Visible = false;
            }

            allLogAppName = false;
            // When the All item is checked, this stage keeps every entry regardless of the
            // individual items.
            lf = DicNames["All"];
            if (lf != null)
            {
                if (lf.CheckedItem)
                    allLogAppName = true;
            }

            foreach (LogEntry le in LogEntryTypeFiltered)
            {
                AddFilterLogAppName(le);
            }
        }
 
        private bool AddFilterLogAppName(LogEntry logEntry)
        {
            bool added = false;

            LogFilterItem lf = DicNames[logEntry.ApplicationName];
            if (lf != null)
            {
                // Without All checked, an entry passes only if its name item is both checked and
                // made visible by the first stage.
                if (allLogAppName || (lf.Visible && lf.CheckedItem))
                {
                    LogNameFiltered.Add(logEntry);
                    added = true;
                }
            }

            if (added)
            {
                lf = DicFiles[logEntry.ApplicationFilename];
                if (lf != null)
                    lf.Visible = true;
            }
            return (added);
        }

        /// <summary>
        /// Third stage, same pattern: resets function visibility to the All item, then marks
        /// visible the function of each entry kept here.
        /// </summary>
        public void FilterFilename()
        {
            LogFileFiltered.Clear();
            LogFilterItem lf = null;
            foreach (String key in DicFunctions.OrderedKeys)
            {
                lf = DicFunctions[key];
                if (lf.All)
                    lf.Visible = true;
                else
                    lf.Visible = false;
            }
            allLogFilename = false;
            lf = DicFiles["All"];
            if (lf != null)
            {
                if (lf.CheckedItem)
                    allLogFilename = true;
            }

            foreach (LogEntry le in LogNameFiltered)
            {
                AddFilterLogFilename(le);
            }
        }
 
       private bool AddFilterLogFilename(LogEntry logEntry)
        {
            bool added = false;

            LogFilterItem lf = DicFiles[logEntry.ApplicationFilename];
            if (lf != null)
            {
                if (allLogFilename || (lf.Visible && lf.CheckedItem))
                {
                    LogFileFiltered.Add(logEntry);
                    added = true;
                }
            }

            if (added)
            {
                lf = DicFunctions[logEntry.ApplicationFunction];
                if (lf != null)
                    lf.Visible = true;
            }
            return (added);
        }

        /// <summary>
        /// Last stage. Function visibility was already set by FilterFilename, so it is not reset
        /// here; the row colouring restarts instead.
        /// </summary>
        public void FilterFunction()
        {
            LogEntriesFiltered.Clear();
            currentSessionColorID = -1;
            // Starting at LightGray with ID -1 makes the first kept entry flip to White.
            currentSessionColor = Color.LightGray;
            LogFilterItem lf = null;

            lf = DicFunctions["All"];
            allLogFunction = false;
            if (lf != null)
            {
                if (lf.CheckedItem)
                    allLogFunction = true;
            }

            foreach (LogEntry le in LogFileFiltered)
            {
                AddFilterLogFunction(le);
            }
        }

        private bool AddFilterLogFunction(LogEntry logEntry)
        {
            bool added = false;

            // Used without a null test; every entry that reaches this stage had its function
            // stored in DicFunctions by LoadLogFile or AddEntry.
            LogFilterItem lf = DicFunctions[logEntry.ApplicationFunction];
            if (allLogFunction || (lf.Visible && lf.CheckedItem))
            {
                if (messageText != "")
                {
                    // Case-insensitive substring match on the entry text; an empty messageText
                    // keeps every entry that passed the item check.
                    if (logEntry.Entry.ToString().ToLower().Contains(messageText.ToLower()))
                    {
                        LogEntriesFiltered.Add(logEntry);
                        added = true;
                    }
                }
                else
                {
                    LogEntriesFiltered.Add(logEntry);
                    added = true;
                }
            }

            if (added)
            {
                // The colour flips each time the session ID changes between consecutive kept
                // entries. Example: sessions 3, 3, 5, 3 give White, White, LightGray, White.
                if (logEntry.SessionID != currentSessionColorID)
                {
                    currentSessionColorID = logEntry.SessionID;
                    if (currentSessionColor == Color.White)
                        currentSessionColor = Color.LightGray;
                    else
                        currentSessionColor = Color.White;
                }
                logEntry.BackColor = currentSessionColor;
            }
            return (added);
        }


#region Properties
        public ArrayList LogEntries
        {
            get { return (logEntries); }
        }

        public ArrayList LogEntryTypeFiltered
        {
            get { return (logEntryTypeFiltered); }
        }

        public ArrayList LogNameFiltered
        {
            get { return (logNameFiltered); }
        }

        public ArrayList LogFileFiltered
        {
            get { return (logFileFiltered); }
        }

        public ArrayList LogEntriesFiltered
        {
            get { return (logEntriesFiltered); }
        }

        public ArrayList LogSessions
        {
            get { return (logSessions); }
        }

        public string LogDirectoryLocation
        {
            get { return (this.logDirectoryLocation); }
        }

        public LogFilterItemDictionary DicNames
        {
            get { return (dicNames); }
        }

        public LogFilterItemDictionary DicFiles
        {
            get { return (dicFiles); }
        }

        public LogFilterItemDictionary DicFunctions
        {
            get { return (dicFunctions); }
        }

        public QueryType QueryType
        {
            get { return (queryType); }
        }

        public LogSession LastSession
        {
            get { return (lastSession); }
        }
#endregion
        /// <summary>
        /// Returns the row of the first index item whose date is on or after startDate, comparing
        /// dates only. Example: items for days 1, 3 and 5 at rows 0, 40 and 90 with a start of day
        /// 4 give 90. When no date qualifies it returns 0 and the scan starts at the first row.
        /// </summary>
        private int LookupDateRangeIndex(DateTime startDate)
        {
            int startRow = 0;
            foreach (DateRowIndex dri in logIndex)
            {
                if (dri.IndexDate.Date >= startDate.Date)
                {
                    startRow = dri.IndexRow;
                    break;
                }
            }
            return (startRow);
        }

        private void AddFilteredEntry(LogEntry logEntry)
        {
            LogEntriesFiltered.Add(logEntry);
        }

        /// <summary>
        /// Parses each non-empty line into a LogEntry; a negative SessionID marks a line that did
        /// not parse, which is only traced. Any exception ends this file but keeps the rows already
        /// added, and LoadLogs goes on with the next file.
        /// </summary>
        private void LoadLogFile(string logFilename, ref LogSession lastSession, ref DateTime lastDate, ref DateTime lastLogDateTime)
        {
            try
            {
                string logLine = "";
                LogEntry logEntry = null;
                if (System.IO.File.Exists(logFilename))
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(logFilename))
                    {
                        while (sr.Peek() >= 0)
                        {
                            logLine = sr.ReadLine();
                            if (logLine != "")
                            {
                                logEntry = new LogEntry(logLine);
                                if (logEntry.SessionID >= 0)
                                {
                                    // While the session continues, the latest timestamp moves
                                    // forward here; on a new session RefreshLastSession has
                                    // already set it.
                                    if (!RefreshLastSession(logEntry, ref lastSession, ref lastLogDateTime))
                                    {
                                        lastLogDateTime = logEntry.TimeStamp;
                                    }
                                    // A new index item is added whenever the date differs from the
                                    // previous row's date, with LogEntries.Count as the row this
                                    // entry is about to take.
                                    if (lastDate.Date != logEntry.TimeStamp.Date)
                                    {
                                        logIndex.Add(
                                            new DateRowIndex(logEntry.TimeStamp.Date, LogEntries.Count));
                                        lastDate = logEntry.TimeStamp;
                                    }

                                    // Deeper Filtering is done in Query completions rather
                                    // than manipulating these items and instead we support filtering
                                    logEntry.BackColor = Color.White;
                                    LogEntries.Add(logEntry);
                                    if (!dicNames.Contains(logEntry.ApplicationName))
                                    {
                                        dicNames.Add(logEntry.ApplicationName,
                                            new LogFilterItem(logEntry.ApplicationName, false, false, false));
                                    }
                                    if (!dicFiles.Contains(logEntry.ApplicationFilename))
                                    {
                                        dicFiles.Add(logEntry.ApplicationFilename,
                                            new LogFilterItem(logEntry.ApplicationFilename, false, false, false));
                                    }
                                    if (!dicFunctions.Contains(logEntry.ApplicationFunction))
                                    {
                                        dicFunctions.Add(logEntry.ApplicationFunction,
                                            new LogFilterItem(logEntry.ApplicationFunction, false, false, false));
                                    }
                                }
                                else
                                {
                                    System.Diagnostics.Trace.WriteLine("Log Entry Failed - " + 
                                        logLine);
                                }
                            }
                        }
                    }
                }
            }
            catch( Exception e )
            {
                System.Diagnostics.Trace.WriteLine("The Log Loading failed: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns true when the entry belongs to a different session than lastSession. It closes
        /// the old session with the current row count as EndingRow, except for the sentinel with ID
        /// -1, and with the last seen timestamp as EndDateTime, then appends a new session starting
        /// at this entry's row.
        /// </summary>
        private bool RefreshLastSession(LogEntry logEntry, ref LogSession lastSession, ref DateTime lastLogDateTime)
        {
            bool newSession = false;
            if (lastSession == null || lastSession.SessionID != logEntry.SessionID)
            {
                // For the first entry there is no earlier timestamp, so the entry's own time is
                // used as the old session's end time.
                if (lastLogDateTime == LogQueryCriteria.NullDate)
                    lastLogDateTime = logEntry.TimeStamp;

                if (lastSession != null)
                {
                    if (lastSession.SessionID != -1)
                        lastSession.EndingRow = LogEntries.Count;
                    lastSession.EndDateTime = lastLogDateTime;
                }
                lastSession = new LogSession(logEntry.SessionID, LogEntries.Count, logEntry.TimeStamp);
                logSessions.Add(lastSession);
                lastLogDateTime = logEntry.TimeStamp;
                
                newSession = true;
            }
            return (newSession);
        }
    }
    #endregion LogQueryResults Class
}
