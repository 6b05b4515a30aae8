/*
 * Shows log entries in a virtual list view and lets the user filter them by date, session, entry
 * type, message text and the application, file and function lists. Logs are loaded into
 * logQueryResults, which holds both the full and the filtered entry lists. Live entries arrive
 * through LogNotification into a synchronized queue; a polling thread drains the queue into
 * AddEntry, which only raises flags, and timer_Tick later applies those flags to the view and the
 * filter lists. The querying and workingItem flags let code change controls without their change
 * handlers starting another query or cascade. Settings are read from XML at construction and
 * written back from FormClosed.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Management;
using System.Runtime.Remoting;

using System.ServiceProcess;

using ElroZo = Lorritor.CoreServices.ElroZo;
using Lorritor.Shared.Code;

namespace Lorritor.Applications.TelveDex
{
    public partial class LogViewerForm : Form, ElroZo.Logging.ILogViewer
    {
        private delegate void AddLogEntry(ElroZo.Logging.LogEntry logEntry);
        /// <summary>
        /// Header texts for the optional columns. RefreshColumnWidths maps a header back to its
        /// width setting by comparing against these exact strings, so a header and its lookup
        /// change together.
        /// </summary>
        private const string colNameSession = "Session";
        private const string colNameTimestamp = "Timestamp";
        private const string colNameApplicationName = "Application Name";
        private const string colNameFileName = "File Name";
        private const string colNameFunctionName = "Function Name";
        private const string colNameLineNumber = "Line#";
        private const string colNameMessage = "Message";
    
    #region Variables
        /// <summary>
        /// Folder that holds the settings file. The constructor points it at the user's
        /// application-data folder unless a RunLocal folder sits next to the executable.
        /// </summary>
        private string workingDirectory = "";
        private string settingsFilename = "LogViewerSettings.xml";

        /// <summary>
        /// Holds the loaded entries (LogEntries), the filtered subset (LogEntriesFiltered) that the
        /// virtual list view indexes into, the sessions, and the name, file and function filter
        /// dictionaries.
        /// </summary>
        private LogQueryResults logQueryResults = new LogQueryResults();
        /// <summary>
        /// The criteria object taken from the query combo. RefreshQuery writes the filter controls
        /// into it and dereferences it without a check, so a query must be selected before any
        /// query runs.
        /// </summary>
        private LogQueryCriteria currentLogQuery = null;

        private ElroZo.Logging.LogViewing lorritorLogView = null;
        private LogViewerSettings logViewerSettings = null;

        /// <summary>
        /// synchQ is a synchronized wrapper over primaryQ. LogNotification enqueues through it and
        /// MainLoop dequeues through it, while MainLoop's count checks read primaryQ directly.
        /// </summary>
        private Queue primaryQ = null;
        private Queue synchQ = null;
        /// <summary>
        /// Set by FormClosed. MainLoop reads it on every pass and leaves its polling loop once it
        /// is true.
        /// </summary>
        private bool exitLoop = false;
        /// <summary>
        /// Raised while code itself changes filter controls (in LoadLogs, UpdateUI, RefreshQuery
        /// and timer_Tick). RefreshQuery returns at once while it is set, which keeps programmatic
        /// control changes from starting queries.
        /// </summary>
        private bool querying = false;
        /// <summary>
        /// Set from Log.HasSubscription at each LoadLogs. Its only effect is the "Active
        /// Connection" text that RefreshQuery puts in the third status panel.
        /// </summary>
        private bool dynamicLogConnection = false;
        /// <summary>
        /// While true, MainLoop leaves incoming entries queued instead of adding them.
        /// </summary>
        private bool pauseNewEntries = false;
        /// <summary>
        /// Guard that makes the three application list boxes' SelectedIndexChanged handlers do
        /// nothing while list items, checks or selections are being rewritten in code.
        /// </summary>
        private bool workingItem = false;
        /// <summary>
        /// Only AddEntry sets these two flags and only timer_Tick clears them. Several entries
        /// arriving between ticks therefore produce a single refresh.
        /// </summary>
        private bool newSession = false;
        private bool newEntry = false;
    #endregion

        /// <summary>
        /// The order of setup matters here. Settings must load before anything reads
        /// logViewerSettings (splitter, columns, LoadLogs, window placement). The filter type and
        /// entry type lists must be filled before LoadLogs runs the first query against them. The
        /// polling thread starts last, once every field it touches exists.
        /// </summary>
        public LogViewerForm()
        {
            InitializeComponent();
            // Mono sizes an auto-sized tool strip panel to its first row, which hides the toolbar under the menu.
            if (Type.GetType("Mono.Runtime") != null) toolStripContainer1.TopToolStripPanel.AutoSize = false;

            // The images are added in this order so that their positions 0 to 4 match the indices
            // that listViewLogEntry_RetrieveVirtualItem assigns to Debug, Information, Warning,
            // Error and Fatal.
            imageList.Images.Add(Properties.Resources.Debug);
            imageList.Images.Add(Properties.Resources.Information);
            imageList.Images.Add(Properties.Resources.Warning);
            imageList.Images.Add(Properties.Resources.Error);
            imageList.Images.Add(Properties.Resources.Fatal);

            // The default location is the per-user application data folder; a RunLocal folder
            // beside the executable replaces it.
            workingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\LORRITOR\LorritorLogging";
            string commandPath = Application.StartupPath + Path.DirectorySeparatorChar.ToString() + "RunLocal";

            if (Directory.Exists(commandPath))
            {
                workingDirectory = commandPath;
            }

            // LoadSettings falls back to a new LogViewerSettings object on failure, so the
            // settings reads that follow always have an object to read from.
            LoadSettings();

            lorritorLogView = new ElroZo.Logging.LogViewing();
            // Hands this form, as an ILogViewer, to LogViewerProxyCallback. LogNotification is the
            // viewer entry point, and it only queues, so it can run on any thread.
            ElroZo.Logging.LogViewerProxyCallback.AttachViewer(this);

            ElroZo.Logging.Log.LoggingAuthorized = 31;
            ElroZo.Logging.Log.DebugOutput = true;

            // Only programs on this machine log to the viewer (tcp://127.0.0.1), so the channel
            // listens on loopback alone.
            IDictionary channelProperties = new Hashtable();
            channelProperties["port"] = ElroZo.Logging.Log.GetLogViewingConnectionPort();
            channelProperties["bindTo"] = "127.0.0.1";
            System.Runtime.Remoting.Channels.Tcp.TcpChannel channel = new System.Runtime.Remoting.Channels.Tcp.TcpChannel(channelProperties, null, null);
            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(channel, false);
            // Publishes LogViewing as a singleton under the URI LORRITORLogViewingUri on the
            // loopback channel registered just above.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(Lorritor.CoreServices.ElroZo.Logging.LogViewing), "LORRITORLogViewingUri", WellKnownObjectMode.Singleton);

            primaryQ = new Queue();
            synchQ = Queue.Synchronized(primaryQ);

            // In virtual mode the list view owns no items. It asks RetrieveVirtualItem for each
            // row it paints by index, and VirtualListSize is the only row count it knows about.
            listViewLogEntry.VirtualMode = true;
            listViewLogEntry.VirtualListSize = 0;
            // Restores the height and collapsed state of the filter panel that SaveLocation
            // stored.
            splitContainer.SplitterDistance = logViewerSettings.FilterBoxHeight;
            splitContainer.Panel1Collapsed = logViewerSettings.FilterBoxHidden;


            // Creates the column headers from the width settings, then brings the column menu
            // checks in line with them.
            BuildColumns();
            RefreshColVisiblityMenu();

            // The dropdown shows the query types in this order. RefreshQuery and UpdateUI read and
            // set the selection by value, so this order only affects how the list is displayed.
            filterTypeComboBox.Items.Add(QueryType.AllDates);
            filterTypeComboBox.Items.Add(QueryType.OnDate);
            filterTypeComboBox.Items.Add(QueryType.AfterDate);
            filterTypeComboBox.Items.Add(QueryType.AfterTimestamp);
            filterTypeComboBox.Items.Add(QueryType.DateRange);
            filterTypeComboBox.Items.Add(QueryType.TimestampRange);
            filterTypeComboBox.Items.Add(QueryType.PreviousDays);
            filterTypeComboBox.Items.Add(QueryType.Session);
            filterTypeComboBox.Items.Add(QueryType.ActiveSession);

            // Keep this order: UpdateUI selects entry types by index, using 0 for Debug through 4
            // for Fatal.
            entryListBox.Items.Add(ElroZo.Logging.LogEntryType.Debug);
            entryListBox.Items.Add(ElroZo.Logging.LogEntryType.Information);
            entryListBox.Items.Add(ElroZo.Logging.LogEntryType.Warning);
            entryListBox.Items.Add(ElroZo.Logging.LogEntryType.Error);
            entryListBox.Items.Add(ElroZo.Logging.LogEntryType.Fatal);

            // An empty folder means the active system logs. The saved last query name is
            // reselected if it still exists; otherwise FillQueryCombo selects index 0.
            LoadLogs("", logViewerSettings.LastQueryName);


            // Window placement is applied after loading, from the values SaveLocation stored.
            this.Location = logViewerSettings.WindowLocation;
            this.Size = logViewerSettings.WindowSize;
            if(logViewerSettings.WindowMax)this.WindowState = FormWindowState.Maximized;


            // MainLoop runs on a foreground thread until exitLoop is set. FormClosed has to set
            // that flag, or this thread keeps the process running after the form is gone.
            Thread loopThread = new Thread(new ThreadStart(MainLoop));
            loopThread.Start();

        }
        
        #region ElroZo.Logging.ILogViewer Members

        /// <summary>
        /// Called from outside the UI thread. It only enqueues, so all list and control work stays
        /// with MainLoop and timer_Tick.
        /// </summary>
        public void LogNotification(ElroZo.Logging.LogEntry logEntry)
        {
            synchQ.Enqueue(logEntry);
        }

        /// <summary>
        /// Runs for each dequeued entry. Turning the timer off and back on restarts its interval,
        /// so while entries keep arriving the tick is postponed until a full interval after the
        /// latest one.
        /// </summary>
        public void AddEntry(ElroZo.Logging.LogEntry logEntry)
        {
            timer.Enabled = false;
            bool sessionChanged = false;
            bool entryAdded = false;


            // The result says whether the entry was added to the results, and sessionChanged is
            // set through the ref parameter. Each is folded into its flag without clearing it, so
            // a true flag survives until timer_Tick consumes it.
            entryAdded = logQueryResults.AddEntry(logEntry, ref sessionChanged);
            if (!newEntry) newEntry = entryAdded;
            if (!newSession) newSession = sessionChanged;
            timer.Enabled = true;

        }

        #endregion

        /// <summary>
        /// Builds the row for e.ItemIndex on demand from LogEntriesFiltered, so VirtualListSize
        /// must never exceed that list's count. A cell is added only for a column whose width
        /// setting is non-negative, the same test BuildColumns uses to create that column. For
        /// example, with the file column hidden (a width of -120) the cells are type, session,
        /// timestamp, application, function, line and message.
        /// </summary>
        private void listViewLogEntry_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            ElroZo.Logging.LogEntry logEntry = (ElroZo.Logging.LogEntry)logQueryResults.LogEntriesFiltered[e.ItemIndex];
            // A value of -1 leaves the row without an icon for any entry type not listed below.
            int imageIndex = -1;

            if (logEntry.EntryType == ElroZo.Logging.LogEntryType.Debug) imageIndex = 0;
            else if (logEntry.EntryType == ElroZo.Logging.LogEntryType.Information) imageIndex = 1;
            else if (logEntry.EntryType == ElroZo.Logging.LogEntryType.Warning) imageIndex = 2;
            else if (logEntry.EntryType == ElroZo.Logging.LogEntryType.Error) imageIndex = 3;
            else if (logEntry.EntryType == ElroZo.Logging.LogEntryType.Fatal) imageIndex = 4;

            // The type text fills the first column, which BuildColumns always creates using
            // ColWidthIcon.
            e.Item = new ListViewItem("     " + logEntry.EntryType.ToString(), imageIndex);
            if (logViewerSettings.ColWidthSession >= 0) e.Item.SubItems.Add(logEntry.SessionID.ToString());
            if (logViewerSettings.ColWidthTimestamp >= 0) e.Item.SubItems.Add(logEntry.DisplayTimestamp);
            if (logViewerSettings.ColWidthAppName >= 0) e.Item.SubItems.Add(logEntry.ApplicationName);
            if (logViewerSettings.ColWidthFile >= 0) e.Item.SubItems.Add(logEntry.ApplicationFilename);
            if (logViewerSettings.ColWidthFunction >= 0) e.Item.SubItems.Add(logEntry.ApplicationFunction);
            if (logViewerSettings.ColWidthLine >= 0) e.Item.SubItems.Add(logEntry.ApplicationLineNumber.ToString());
            if (logViewerSettings.ColWidthMessage >= 0) e.Item.SubItems.Add(logEntry.Entry);
            
            // The per-entry BackColor is used only when alternating session colours are turned on;
            // otherwise every row is white.
            if (logViewerSettings.ShowSessionAlternatingColor)
                e.Item.BackColor = logEntry.BackColor;
            else
                e.Item.BackColor = Color.White;
        }

        /// <summary>
        /// Applies the changes AddEntry flagged, but only once logQueryResults has finished
        /// loading. While it is still loading, the timer stays enabled and the next tick tries
        /// again. Each completed pass disables the timer, so it runs again only after AddEntry or
        /// LoadLogs enables it.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {

            if (!logQueryResults.IsLoading())
            {

                timer.Enabled = false;

                if (newEntry || newSession)
                {
                    newEntry = false;

                    // If the last row was selected, the view follows new rows to the end.
                    // Otherwise the existing selection is scrolled into view, and with no
                    // selection the last row is selected.
                    bool atEnd = false;
                    if (listViewLogEntry.Items.Count > 0 && listViewLogEntry.Items[listViewLogEntry.Items.Count - 1].Selected)
                        atEnd = true;

                    // New rows appear by enlarging VirtualListSize; RetrieveVirtualItem then
                    // fetches them as they are painted.
                    listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;

                    if (atEnd)
                    {
                        SelectLastEntry();
                    }
                    else
                    {
                        int sIndex = -1;
                        if (listViewLogEntry.SelectedIndices.Count > 0)
                            sIndex = listViewLogEntry.SelectedIndices[0];

                        if (sIndex >= 0)
                            listViewLogEntry.EnsureVisible(sIndex);
                        else
                            SelectLastEntry();
                    }
                }

                // A new session means the session combo is rebuilt. querying is raised so that
                // reselecting a session does not start a query through sessionComboBox's handler;
                // a Session or ActiveSession query is then rerun explicitly afterwards.
                if (newSession)
                {
                    newSession = false;
                    querying = true;
                    // If no session was selected, the combo is not rebuilt on this pass.
                    // newSession has already been cleared, though.
                    LogSession selectedSession = (LogSession)sessionComboBox.SelectedItem;

                    if (selectedSession != null)
                    {
                        int sessionId = selectedSession.SessionID;
                        // For ActiveSession the newest session (LastSession) is selected after the
                        // rebuild, instead of the session that was selected before.
                        if (logQueryResults.QueryType == QueryType.ActiveSession)
                            sessionId = logQueryResults.LastSession.SessionID;

                        LoadSessionsCombo();
                        sessionComboBox.SelectedItem = logQueryResults.GetSession(sessionId);
                        querying = false;

                        if (logQueryResults.QueryType == QueryType.Session || logQueryResults.QueryType == QueryType.ActiveSession)
                            RefreshQuery();
                    }
                    querying = false;
                }
                else
                    statusStrip.Items[1].Text = logQueryResults.LogEntriesFiltered.Count.ToString() + " of " + logQueryResults.LogEntries.Count.ToString() + " Rows";


                // The lists are refilled with clearCheck set to false, so existing checks stay.
                // workingItem is raised during this, and then restored to its earlier value, so
                // the list boxes' change handlers ignore the selections that UpdateListBoxUI
                // makes.
                bool oldWorkingItem = workingItem;
                workingItem = true;
                FillListBox(logQueryResults.DicNames, applicationNameListBox, false);
                UpdateListBoxUI(applicationNameListBox);
                FillListBox(logQueryResults.DicFiles, applicationFileListBox, false);
                UpdateListBoxUI(applicationFileListBox);
                FillListBox(logQueryResults.DicFunctions, applicationFunctionListBox, false);
                UpdateListBoxUI(applicationFunctionListBox);
                workingItem = oldWorkingItem;
            }
        }

        private void LogViewerForm_Load(object sender, EventArgs e)
        {
            // Selects the last row and brings it into view once the form loads.
            SelectLastEntry();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close(); // ends Application.Run as Application.Exit does, and under Mono also raises FormClosed (settings saved, MainLoop ended)
        }

        /// <summary>
        /// Runs LorritorCopyFiles.exe with quoted arguments: the upgrade folder, the startup
        /// folder, the running executable's path, an empty argument, and three file names. It then
        /// closes this form, which saves settings through FormClosed. If either the folder or the
        /// executable is missing, the user sees a message box and an error entry is logged.
        /// </summary>
        private void softwareUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(logViewerSettings.UpgradeLocation))
            {
                string exePath = Application.StartupPath + @"\LorritorCopyFiles.exe";
                string oldAppExe = Application.ExecutablePath;

                if (File.Exists(exePath))
                {
                    ElroZo.Logging.Log.OutputInfo("Upgrading . . . " + Application.ProductName);

                    Process copyFilesProcess = new Process();
                    copyFilesProcess.StartInfo.WorkingDirectory = "";
                    copyFilesProcess.StartInfo.FileName = exePath;
                    copyFilesProcess.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" \"{2}\" \"\" \"TelveDex.exe\" \"LorritorUtilities.dll\" \"TalvoTo.dll\"", logViewerSettings.UpgradeLocation, Application.StartupPath, oldAppExe);
                    copyFilesProcess.StartInfo.CreateNoWindow = false;
                    copyFilesProcess.Start();
                    this.Close(); // ends Application.Run as Application.Exit does, and under Mono also raises FormClosed (settings saved, MainLoop ended)
                }
                else
                {
                    MessageBox.Show("Upgrade Executable '" + exePath + "' does not exist.");
                    ElroZo.Logging.Log.OutputError("Upgrade Executable '" + exePath + "' does not exist.");

                }

            }
            else
            {
                MessageBox.Show("Unable to upgrade, path is invalid '" + logViewerSettings.UpgradeLocation + "'");
                ElroZo.Logging.Log.OutputError("Unable to upgrade, path is invalid '" + logViewerSettings.UpgradeLocation + "'");
            }

        }

        /// <summary>
        /// Switching to another saved query: UpdateUI loads its criteria into the controls with
        /// querying raised, so their handlers stay quiet, and then RefreshQuery runs once with the
        /// new values.
        /// </summary>
        private void queriesToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentLogQuery = (LogQueryCriteria)queriesToolStripComboBox.SelectedItem;
            UpdateUI(currentLogQuery);
            RefreshQuery();
        }

        /// <summary>
        /// Each test menu item writes one entry of the named type through the shared Log API.
        /// </summary>
        private void testLogDebugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElroZo.Logging.Log.OutputDebug("Test Debug Menu");
        }

        private void testLogInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElroZo.Logging.Log.OutputInfo("Test Information Menu");
        }

        private void testLogWarningToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElroZo.Logging.Log.OutputWarning("Test Warning Menu");
        }

        private void testLogErrorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElroZo.Logging.Log.OutputError("Test Error Menu");
        }

        private void testLogFatalToolStripMenuItem_Click(object sender, EventArgs e)
        {
           ElroZo.Logging.Log.OutputFatal("Test Fatal Menu");
        }
        /// <summary>
        /// Each message contains embedded newlines, one for each of the five entry types, to
        /// exercise multi-line entries.
        /// </summary>
        private void testMultiLineMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElroZo.Logging.Log.OutputDebug("MultiLine\nTest\nMessage Debug");
            ElroZo.Logging.Log.OutputInfo("MultiLine\nTest\nMessage Info");
            ElroZo.Logging.Log.OutputWarning("MultiLine\nTest\nMessage Warning");
            ElroZo.Logging.Log.OutputError("MultiLine\nTest\nMessage Error");
            ElroZo.Logging.Log.OutputFatal("MultiLine\nTest\nMessage Fatal");
        }
        /// <summary>
        /// A change in the application name selection cascades down. Checks follow the selection
        /// first. Names then narrow the file list, files narrow the function list, and functions
        /// narrow the entries. The order matters because each Filter call decides what the next
        /// dictionary shows. The list size is zeroed first so no rows are requested while
        /// LogEntriesFiltered is rebuilt. RefreshListData stores the resulting choices in the
        /// selected query.
        /// </summary>
        private void applicationNameListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!workingItem)
            {
                workingItem = true;
                listViewLogEntry.VirtualListSize = 0;

                SelectListboxItems(applicationNameListBox);
                UpdateListBoxUI(applicationNameListBox);

                logQueryResults.FilterAppName();
                FillListBox(logQueryResults.DicFiles, applicationFileListBox, false);
                UpdateListBoxUI(applicationFileListBox);

                logQueryResults.FilterFilename();
                FillListBox(logQueryResults.DicFunctions, applicationFunctionListBox, false);
                UpdateListBoxUI(applicationFunctionListBox);
                logQueryResults.FilterFunction();

                RefreshListData();

                listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
                statusStrip.Items[1].Text = logQueryResults.LogEntriesFiltered.Count.ToString() + " of " + logQueryResults.LogEntries.Count.ToString() + " Rows";
                SelectLastEntry();

                workingItem = false;
            }
        }
        /// <summary>
        /// The same cascade as for the name list, starting one level down; the name list is left as
        /// it is.
        /// </summary>
        private void applicationFileListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!workingItem)
            {
                workingItem = true;
                listViewLogEntry.VirtualListSize = 0;

                SelectListboxItems(applicationFileListBox);
                UpdateListBoxUI(applicationFileListBox);
                logQueryResults.FilterFilename();

                FillListBox(logQueryResults.DicFunctions, applicationFunctionListBox, false);
                UpdateListBoxUI(applicationFunctionListBox);
                logQueryResults.FilterFunction();                

                RefreshListData();

                listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
                statusStrip.Items[1].Text = logQueryResults.LogEntriesFiltered.Count.ToString() + " of " + logQueryResults.LogEntries.Count.ToString() + " Rows";
                SelectLastEntry();

                workingItem = false;
            }
        }
        /// <summary>
        /// The last level of the cascade: only the function checks and the entry filter change.
        /// </summary>
        private void applicationFunctionListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!workingItem)
            {
                workingItem = true;
                listViewLogEntry.VirtualListSize = 0;

                SelectListboxItems(applicationFunctionListBox);
                UpdateListBoxUI(applicationFunctionListBox);
                logQueryResults.FilterFunction();

                RefreshListData();

                listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
                statusStrip.Items[1].Text = logQueryResults.LogEntriesFiltered.Count.ToString() + " of " + logQueryResults.LogEntries.Count.ToString() + " Rows";
                SelectLastEntry();

                workingItem = false;
            }
        }

        private void testLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestLoggingDlg dlg = new TestLoggingDlg();
            dlg.ShowDialog();
        }
        /// <summary>
        /// Every column toggle first saves the current widths, so a width the user dragged is kept.
        /// It then flips the sign of the setting: a negative width means hidden and keeps its size
        /// for when the column is shown again. For example, 80 becomes -80 (hidden) and later 80
        /// again. BuildColumns resets VirtualListSize to 0, so it is set again afterwards.
        /// </summary>
        private void sessionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshColumnWidths();
            logViewerSettings.ColWidthSession = logViewerSettings.ColWidthSession * -1;
            BuildColumns();
            listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
        }
        /// <summary>
        /// The same sign-flip toggle, applied to the Timestamp column.
        /// </summary>
        private void timestampToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshColumnWidths();
            logViewerSettings.ColWidthTimestamp = logViewerSettings.ColWidthTimestamp * -1;
            BuildColumns();
            listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
        }
        /// <summary>
        /// A new query starts with default criteria. An empty name is ignored. FillQueryCombo then
        /// selects the first query with that name, and if names are duplicated that is the first
        /// match in combo order.
        /// </summary>
        private void toolStripButtonNewFilter_Click(object sender, EventArgs e)
        {
            ElroZo.TextEntryDlg dlg = new ElroZo.TextEntryDlg("New Filter", "Filter Name", "", 64);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (dlg.TextValue != "")
                {
                    LogQueryCriteria newQuery = new LogQueryCriteria();
                    newQuery.Name = dlg.TextValue;

                    logViewerSettings.SavedQueries.Add(newQuery);
                    FillQueryCombo(dlg.TextValue);
                }
            }
        }
        /// <summary>
        /// Works on the currently selected query. The default query cannot be renamed. After a
        /// rename, the combo is refilled and re-sorted, and the renamed query is reselected by its
        /// new name.
        /// </summary>
        private void toolStripButtonRenameFilter_Click(object sender, EventArgs e)
        {
            LogQueryCriteria selectedQuery = (LogQueryCriteria)queriesToolStripComboBox.SelectedItem;

            if (!selectedQuery.DefaultQuery)
            {
                ElroZo.TextEntryDlg dlg = new ElroZo.TextEntryDlg("Rename Filter", "Filter Name", selectedQuery.Name, 64);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (dlg.TextValue != "")
                    {
                        selectedQuery.Name = dlg.TextValue;
                        FillQueryCombo(dlg.TextValue);
                    }
                }
            }
            else
            {
                MessageBox.Show("Cannot Rename Default Filter", Application.ProductName);
            }
        }
        /// <summary>
        /// The default query cannot be deleted. After a deletion, FillQueryCombo("") selects index
        /// 0, which is where it places the default query.
        /// </summary>
        private void toolStripButtonDeleteFilter_Click(object sender, EventArgs e)
        {
            LogQueryCriteria selectedQuery = (LogQueryCriteria)queriesToolStripComboBox.SelectedItem;

            if (!selectedQuery.DefaultQuery)
            {
                if (MessageBox.Show("Are you sure you wish to delete filter '" + selectedQuery.Name + "'?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    logViewerSettings.SavedQueries.Remove(selectedQuery);
                    FillQueryCombo("");
                }

            }
            else
            {
                MessageBox.Show("Cannot Delete Default Filter", Application.ProductName);
            }
        }
        /// <summary>
        /// The same sign-flip toggle, applied to the Application Name column.
        /// </summary>
        private void applicationNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshColumnWidths();

            logViewerSettings.ColWidthAppName = logViewerSettings.ColWidthAppName * -1;
            BuildColumns();
            listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
        }
        /// <summary>
        /// The same sign-flip toggle, applied to the File Name column.
        /// </summary>
        private void fileNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshColumnWidths();

            logViewerSettings.ColWidthFile = logViewerSettings.ColWidthFile * -1;
            BuildColumns();
            listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
        }
        /// <summary>
        /// The same sign-flip toggle, applied to the Function Name column.
        /// </summary>
        private void functionNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshColumnWidths();

            logViewerSettings.ColWidthFunction = logViewerSettings.ColWidthFunction * -1;
            BuildColumns();
            listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
        }
        /// <summary>
        /// The same sign-flip toggle, applied to the line number column.
        /// </summary>
        private void lineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshColumnWidths();

            logViewerSettings.ColWidthLine = logViewerSettings.ColWidthLine * -1;
            BuildColumns();
            listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
        }
        /// <summary>
        /// The same sign-flip toggle, applied to the Message column.
        /// </summary>
        private void messageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshColumnWidths();

            logViewerSettings.ColWidthMessage = logViewerSettings.ColWidthMessage * -1;
            BuildColumns();
            listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
        }

        /// <summary>
        /// Animates the filter panel in five steps. Each step is a fifth of the current splitter
        /// distance, and it is negative when the panel is showing, so the panel shrinks. A
        /// collapsed panel is first uncollapsed at distance 0 and then grows. For example, a
        /// distance of 200 gives steps of 40, so showing passes through 40, 80, 120, 160 and 200.
        /// Afterwards the original distance and minimum size come back, and a panel that was
        /// visible ends up collapsed.
        /// </summary>
        private void toolStripButtonHideShowFilter_Click(object sender, EventArgs e)
        {
            int numberOfSteps = 5;
            int i = 0;
            bool origCollapsed = splitContainer.Panel1Collapsed;
            int origSplitterDistance = splitContainer.SplitterDistance;
            int origPanel1MinSize = splitContainer.Panel1MinSize;

            int StepSize = origSplitterDistance / numberOfSteps;

            if (!splitContainer.Panel1Collapsed)
                StepSize = StepSize * -1;

            // A minimum size of 0 lets the splitter pass through small distances during the
            // animation; the original minimum is restored at the end.
            splitContainer.Panel1MinSize = 0;
            while (i < numberOfSteps)
            {

                if (splitContainer.Panel1Collapsed && i == 0)
                {
                    splitContainer.SplitterDistance = 0;
                    splitContainer.Panel1Collapsed = false;
                }
                splitContainer.SplitterDistance += StepSize;

                // DoEvents lets each step paint. It also processes any other pending input while
                // the animation runs.
                Application.DoEvents();
                i++;
            }

            if (!origCollapsed)
                splitContainer.Panel1Collapsed = true;

            splitContainer.SplitterDistance = origSplitterDistance;
            splitContainer.Panel1MinSize = origPanel1MinSize;

            Application.DoEvents();
        }
        /// <summary>
        /// Ignored while querying is set, because UpdateUI itself sets this combo. Otherwise the
        /// new type is written into the selected query, UpdateUI shows the matching date, day or
        /// session controls, and the query reruns.
        /// </summary>
        private void filterTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!querying)
            {
                currentLogQuery = (LogQueryCriteria)queriesToolStripComboBox.SelectedItem;            
                currentLogQuery.QueryType = (QueryType)filterTypeComboBox.SelectedItem;
                UpdateUI(currentLogQuery);
                RefreshQuery();
            }
        }
        /// <summary>
        /// Each of these filter controls reruns the query. Because RefreshQuery returns at once
        /// while querying is set, the changes UpdateUI and RefreshQuery make to these controls do
        /// not recurse.
        /// </summary>
        private void sessionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshQuery();
        }
        private void entryListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshQuery();
        }

        private void numOfDaysTextBox_TextChanged(object sender, EventArgs e)
        {
            RefreshQuery();
        }
        private void startDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            RefreshQuery();
        }
        private void endDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            RefreshQuery();
        }
        private void messageTextBox_TextChanged(object sender, EventArgs e)
        {
            RefreshQuery();
        }
 
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBoxDlg dlg = new AboutBoxDlg();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Loads the logs in the chosen folder in place of the current results, after a
        /// confirmation. The empty query name makes FillQueryCombo select index 0.
        /// </summary>
        private void selectLogFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog ofd = new FolderBrowserDialog();

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show("Are you sure you wish to load the log in this folder?\r\rIf the logging service is active it will\ncontinue to process logging.\nLogging updates to the Log Viewer will stop." , Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes  )LoadLogs(ofd.SelectedPath, "");

            }
        }
        /// <summary>
        /// An empty folder argument makes LoadLogs use the active system log location.
        /// </summary>
        private void loadActiveLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Are you sure you wish to load the system logs?\r\rAn attempt will also be made to subscribe to dynamic logging.", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes) 
                LoadLogs("","");
        }

        /// <summary>
        /// Writes the filtered entries, one per line using ToString, in their list order. If the
        /// chosen file already exists, the entries are appended to it.
        /// </summary>
        private void exportToTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

            saveFileDialog1.Title = "Save Query Log Result...";
            saveFileDialog1.Filter = "Log file (*.log)|*.log|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;



            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                using (StreamWriter file = new StreamWriter(saveFileDialog1.FileName, true /* append */))
                {
                    foreach(ElroZo.Logging.LogEntry logEntry in logQueryResults.LogEntriesFiltered)
                    {
                        file.WriteLine(logEntry.ToString());
                        
                    }
                    file.Close();
                }
            }
        }
        /// <summary>
        /// Pausing only stops MainLoop from draining the queue. Entries keep collecting in primaryQ
        /// and are added after unpausing, and unpausing also reruns the query.
        /// </summary>
        private void pauseLoggingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pauseNewEntries = !pauseNewEntries;
            pauseLoggingToolStripMenuItem.Checked = pauseNewEntries;
            toggleNspMessagesToolStripButton.Checked = pauseNewEntries;
            if (!pauseNewEntries)RefreshQuery();
        }
        /// <summary>
        /// Increments the session ID through Log and then writes an info entry.
        /// </summary>
        private void createANewLoggingSessionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ElroZo.Logging.Log.IncrementSessionID(false);
            ElroZo.Logging.Log.OutputInfo("New Session Added by Log Viewer");
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // A manual refresh reruns the query only when LoggingViewMode is set in the settings.
            if (logViewerSettings.LoggingViewMode) RefreshQuery();
        }

        /// <summary>
        /// On OK, the dialog's settings object replaces logViewerSettings. The query combo is then
        /// refilled from it, reselecting the previous query by name, or index 0 if it no longer
        /// exists.
        /// </summary>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogQueryCriteria selectedQuery = (LogQueryCriteria)queriesToolStripComboBox.SelectedItem;
            string currentSelectedQuery = selectedQuery.Name;

            LogViewerOptionsDlg dlg = new LogViewerOptionsDlg(logViewerSettings);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                logViewerSettings = dlg.LogViewerSettings;
                FillQueryCombo(currentSelectedQuery);
            }
        }

        private void systemInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SystemInformationDlg dlg = new SystemInformationDlg();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Saves settings, then sets exitLoop; MainLoop sees it within one 250 ms sleep and ends.
        /// Finally detaches this form from LogViewerProxyCallback.
        /// </summary>
        private void LogViewerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSettings();
            exitLoop = true;

            ElroZo.Logging.LogViewerProxyCallback.DetachViewer();
        }

        /// <summary>
        /// Refresh rereads the service status before it is checked. The logs are reloaded right
        /// after Start returns, and ServiceController.Start does not wait for the Running state.
        /// Any exception, such as a missing service or a refused request, is traced and shown to
        /// the user.
        /// </summary>
        private void startLoggingServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                serviceController.Refresh();

                if (serviceController.Status != ServiceControllerStatus.Running)
                {
                    serviceController.Start();
                    LoadLogs("","");
                }
                else
                    MessageBox.Show("Service is already running.");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("The Log Loading failed: " + ex.ToString());
                MessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// The same pattern as start: the status is reread, the service is stopped unless it is
        /// already stopped, the logs are reloaded, and failures are traced and shown.
        /// </summary>
        private void stopLoggingServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                serviceController.Refresh();

                if (serviceController.Status != ServiceControllerStatus.Stopped)
                {
                    serviceController.Stop();
                    LoadLogs("", "");
                }
                else
                    MessageBox.Show("Service is already stopped.");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("The Log Loading failed: " + ex.ToString());
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Stops the service unless it is already stopped, waits a fixed 5000 ms, and rereads the
        /// status. It then starts the service and reloads the logs only if the service is not
        /// Running.
        /// </summary>
        private void restartLoggingServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                serviceController.Refresh();

                if (serviceController.Status != ServiceControllerStatus.Stopped)
                {
                    serviceController.Stop();
                }

                Thread.Sleep(5000);

                serviceController.Refresh();


                if (serviceController.Status != ServiceControllerStatus.Running)
                {
                    serviceController.Start();
                    LoadLogs("", "");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("The Log Loading failed: " + ex.ToString());
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// A circular, case-insensitive search of the message text in LogEntriesFiltered. It starts
        /// next to the first selected row, or at row 0 when nothing is selected, and wraps at
        /// either end. The start row itself is checked last. For example, with 10 rows and row 8
        /// selected, a forward search visits 9, 0, 1, and so on through 8. A hit selects the row
        /// and scrolls to it; a miss changes nothing.
        /// </summary>
        private void SearchMessages(string searchText, bool forward)
        {
            if (searchText != "" && logQueryResults.LogEntriesFiltered.Count > 0)
            {
                int startIndex = 0;
                if (listViewLogEntry.SelectedIndices.Count > 0)
                    startIndex = listViewLogEntry.SelectedIndices[0];

                int saveIndex = startIndex;
                ElroZo.Logging.LogEntry logEntry = null;

                do
                {
                    if (forward)
                    {
                        saveIndex++;
                        if (saveIndex >= logQueryResults.LogEntriesFiltered.Count)
                            saveIndex = 0;
                    }
                    else
                    {
                        saveIndex--;
                        if (saveIndex < 0)
                            saveIndex = logQueryResults.LogEntriesFiltered.Count - 1;
                    }

                    logEntry = (ElroZo.Logging.LogEntry)logQueryResults.LogEntriesFiltered[saveIndex];
                    if (logEntry.Entry.ToLower().Contains(searchText.ToLower()))
                    {
                        // Selects only rows the view already reports, which matters when
                        // VirtualListSize lags behind the filtered list.
                        if (listViewLogEntry.Items.Count > saveIndex)
                        {
                            listViewLogEntry.Items[saveIndex].Selected = true;
                            listViewLogEntry.EnsureVisible(saveIndex);
                        }
                        break;
                    }

                } while (saveIndex != startIndex);

            }

        }

        private void prevButton_Click(object sender, EventArgs e)
        {
            // Searches backwards for the text in the search box, then returns focus to the list.
            SearchMessages(searchTextBox.Text, false);
            listViewLogEntry.Focus();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            SearchMessages(searchTextBox.Text, true);
            listViewLogEntry.Focus();
        }

        /// <summary>
        /// Creates the working folder if needed, then loads the XML settings. On any exception it
        /// shows the message, uses a new LogViewerSettings, and returns false.
        /// </summary>
        private bool LoadSettings()
        {
            if (!Directory.Exists(workingDirectory))
                Directory.CreateDirectory(workingDirectory);

            bool loaded = false;
            try
            {
                logViewerSettings = LogViewerSettings.Load(workingDirectory + Path.DirectorySeparatorChar.ToString() + settingsFilename);
                loaded = true;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Unable to load settings data!" + System.Environment.NewLine + System.Environment.NewLine + ex.Message,
                    System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                logViewerSettings = new LogViewerSettings();
            }

            return loaded;
        }

        /// <summary>
        /// Reloads logs from logDir, or from the active system location when logDir is empty,
        /// limited by MaxLogToLoad. While loading, the list size is zeroed and the timer is
        /// stopped, so neither RetrieveVirtualItem nor timer_Tick reads results that are only
        /// partly loaded. querying is raised so that refilling the session combo does not start a
        /// query. The requested query name is then reselected, and the status bar shows the log
        /// folder or why the load failed.
        /// </summary>
        private void LoadLogs(string logDir, string selectedQuery)
        {
            if (!ElroZo.SplashWindow.IsSplashVisible())
            {
                ElroZo.SplashWindow.SplashBackground = Properties.Resources.LORRITORLogo;
                ElroZo.SplashWindow.ShowSplash(250);
            }

            selectLogFolderToolStripMenuItem.Checked = false;
            loadActiveLogsToolStripMenuItem.Checked = false;
            statusStrip.Items[1].Text = "Loading . . .";
            // DoEvents lets the "Loading" text paint before the load blocks the UI thread.
            Application.DoEvents();


            listViewLogEntry.VirtualListSize = 0;
            timer.Enabled = false;
            querying = true;

            bool logsLoaded = logQueryResults.LoadLogs(logDir, logViewerSettings.MaxLogToLoad);

            LoadSessionsCombo();
            dynamicLogConnection = ElroZo.Logging.Log.HasSubscription();

            FillQueryCombo(selectedQuery);
            querying = false;
            timer.Enabled = true;

            // Checks the menu item that matches the source: active logs for an empty folder,
            // otherwise the chosen folder.
            if (logsLoaded)
            {
                if (logDir == "")
                    loadActiveLogsToolStripMenuItem.Checked = true;
                else
                    selectLogFolderToolStripMenuItem.Checked = true;

                statusStrip.Items[0].Text = logQueryResults.LogDirectoryLocation;
                statusStrip.Items[0].ToolTipText = statusStrip.Items[0].Text;
            }
            else
            {
                // When loading failed, the service status chooses the message. Stopped gives "Not
                // Running", any other status gives "Not Available", and an exception from the
                // controller is treated as not running.
                try
                {
                    serviceController.Refresh();
                    if (serviceController.Status == ServiceControllerStatus.Stopped)
                    {
                        statusStrip.Items[0].Text = "Logging Service Is Not Running";
                        statusStrip.Items[0].ToolTipText = statusStrip.Items[0].Text;
                    }
                    else
                    {
                        statusStrip.Items[0].Text = "Logging Service Is Not Available";
                        statusStrip.Items[0].ToolTipText = statusStrip.Items[0].Text;
                    }
                }
                catch
                {
                    statusStrip.Items[0].Text = "Logging Service Is Not Running";
                    statusStrip.Items[0].ToolTipText = statusStrip.Items[0].Text;
                }
            }

            if (ElroZo.SplashWindow.IsSplashAvailable())
                ElroZo.SplashWindow.HideSplash();

        }

        /// <summary>
        /// Refills the session combo in the order of logQueryResults.LogSessions. Clearing it drops
        /// the selection, so callers reselect a session themselves.
        /// </summary>
        private void LoadSessionsCombo()
        {
            sessionComboBox.Items.Clear();

            foreach (LogSession logSession in logQueryResults.LogSessions)
            {
                sessionComboBox.Items.Add(logSession);
            }
        }

        /// <summary>
        /// Polls the queue every 250 ms on its own thread. When entries are waiting and not paused,
        /// it hands LorritorHelper.UIThread a lambda, along with this form, that drains every
        /// queued entry into AddEntry. A new entry therefore waits up to one poll and one timer
        /// interval before it shows.
        /// </summary>
        private void MainLoop()
        {

            ElroZo.Logging.LogEntry logEntry = null;
            while (!exitLoop)
            {
                if (!pauseNewEntries)
                {
                    if (primaryQ.Count >= 1)
                    {
                        LorritorHelper.UIThread(this, () =>
                            {
                                while (primaryQ.Count > 0)
                                {
                                    logEntry = (ElroZo.Logging.LogEntry)synchQ.Dequeue();
                                    AddEntry(logEntry);
                                }
                            }
                        );
                    }
                }

                Thread.Sleep(250);
            }
        }
        /// <summary>
        /// Adds a "Default Filter" when no queries are saved. The first query flagged DefaultQuery
        /// is kept out of the sorted fill and inserted at index 0, so it heads the list while the
        /// others are sorted by display text. For example, Zeta, the default and Alpha show as the
        /// default, Alpha, Zeta. A second flagged query is sorted with the others. An empty name
        /// selects index 0. Otherwise the first exact, culture-aware Name match is selected, with
        /// index 0 as the fallback.
        /// </summary>
        private void FillQueryCombo(string selectedQuery)
        {
            if (logViewerSettings.SavedQueries.Count <= 0)
            {
                LogQueryCriteria defaultQuery = new LogQueryCriteria();
                defaultQuery.Name = "Default Filter";
                defaultQuery.DefaultQuery = true;
                logViewerSettings.SavedQueries.Add(defaultQuery);
            }

            queriesToolStripComboBox.Items.Clear();
            LogQueryCriteria defaultQueryCriteria = null;
            queriesToolStripComboBox.Sorted = true;
            foreach (LogQueryCriteria logQueryCriteria in logViewerSettings.SavedQueries)
            {
                if (defaultQueryCriteria == null && logQueryCriteria.DefaultQuery)
                    defaultQueryCriteria = logQueryCriteria;
                else
                    queriesToolStripComboBox.Items.Add(logQueryCriteria);
            }
            // Sorting is turned off before the insert, so the default query stays at index 0
            // instead of being sorted into place.
            queriesToolStripComboBox.Sorted = false;

            if (defaultQueryCriteria != null)
                queriesToolStripComboBox.Items.Insert(0, defaultQueryCriteria);            

            if (selectedQuery.CompareTo("") == 0)
            {
                queriesToolStripComboBox.SelectedIndex = 0;
            }
            else
            {
                bool found = false;
                foreach (LogQueryCriteria logQueryCriteria in queriesToolStripComboBox.Items)
                {
                    if (logQueryCriteria.Name.CompareTo(selectedQuery) == 0)
                    {
                        queriesToolStripComboBox.SelectedItem = logQueryCriteria;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    queriesToolStripComboBox.SelectedIndex = 0;
                }

            }
        }

        /// <summary>
        /// Refills a filter list box from its dictionary, in OrderedKeys order. The first item
        /// flagged All is placed at index 0. The other items are listed only when Visible, and
        /// hidden items lose their check. The box is rebuilt only when its contents differ, so a
        /// list that has not changed keeps its selection across timer ticks. Setting clearCheck
        /// forces a rebuild and clears every check.
        /// </summary>
        private void FillListBox(LogFilterItemDictionary dic, ListBox fillListBox, bool clearCheck)
        {
            LogFilterItem logFilterItem = null;
            LogFilterItem logFilterItemAll = null;
            ArrayList arrayList = new ArrayList();
            bool update = false;

            foreach (String key in dic.OrderedKeys)
            {
                logFilterItem = dic[key];

                if (logFilterItem != null)
                {
                    if (logFilterItemAll == null && logFilterItem.All)
                    {
                        logFilterItemAll = logFilterItem;
                        if (clearCheck) logFilterItemAll.CheckedItem = false; //reset
                    }
                    else
                    {
                        if (logFilterItem.Visible)
                        {
                            arrayList.Add(logFilterItem);
                            if (clearCheck) logFilterItem.CheckedItem = false; //reset
                        }
                        else
                            logFilterItem.CheckedItem = false; //reset
                    }
                }
            }

            // Three visible items against a box of four rows, all found by FindString, means no
            // rebuild. Any difference in count, or any item not found, sets update.
            if (arrayList.Count == fillListBox.Items.Count - 1)
            { // One off for the All
                foreach (LogFilterItem logFilterItem1 in arrayList)
                {
                    if (fillListBox.FindString(logFilterItem1.ToString()) < 0)
                    {
                        update = true;
                        break;
                    }
                }
            }
            else
            {
                update = true;
            }

            if (update || clearCheck)
            {
                fillListBox.Sorted = true;
                fillListBox.Items.Clear();

                foreach (LogFilterItem logFilterItem1 in arrayList)
                {
                    fillListBox.Items.Add(logFilterItem1);
                }
                fillListBox.Sorted = false;

                if (logFilterItemAll != null)
                    fillListBox.Items.Insert(0, logFilterItemAll);
            }
        }

        /// <summary>
        /// Reruns the current query from the controls, and does nothing while querying is already
        /// set. The results are cleared with the list size at 0. The per-type control values are
        /// copied into currentLogQuery and the selected entry types are summed into its filter. The
        /// query then runs, and the three filter lists are rebuilt in cascade. Each list is filled
        /// with its checks cleared, checked again from the query's saved names, and then used to
        /// narrow the next level.
        /// </summary>
        private void RefreshQuery()
        {
            if (!querying)
            {
                querying = true;

                listViewLogEntry.VirtualListSize = 0;
                logQueryResults.ClearResults();

                listViewLogEntry.GridLines = logViewerSettings.DisplayGrid;

                bool gotADate = false;
                LogSession selectedSession = null;
            
                // The type and message are read from the controls on every run, so the saved query
                // object follows the UI.
                currentLogQuery.QueryType = (QueryType)filterTypeComboBox.SelectedItem;
                currentLogQuery.MessageText = messageTextBox.Text.Trim();

                if (currentLogQuery.QueryType == QueryType.AllDates)
                {
                    gotADate = true;
                }
                else if (currentLogQuery.QueryType == QueryType.AfterDate)
                {
                    currentLogQuery.StartDateTime = startDateTimePicker.Value.Date;
                }
                else if (currentLogQuery.QueryType == QueryType.OnDate)
                {
                    currentLogQuery.StartDateTime = startDateTimePicker.Value.Date;
                    // OnDate covers the picked day from midnight to midnight plus EndOfDay.
                    currentLogQuery.EndDateTime = startDateTimePicker.Value.Date + LogQueryCriteria.EndOfDay;
                }
                else if (currentLogQuery.QueryType == QueryType.AfterTimestamp)
                {
                    currentLogQuery.StartDateTime = startDateTimePicker.Value;
                }
                else if (currentLogQuery.QueryType == QueryType.DateRange)
                {
                    currentLogQuery.StartDateTime = startDateTimePicker.Value.Date;
                    currentLogQuery.EndDateTime = endDateTimePicker.Value.Date + LogQueryCriteria.EndOfDay;

                    // An unset or reversed range is clamped to the start day, and the end picker
                    // is updated to match. For example, a start on day D with an end picked before
                    // D gives an end of D plus EndOfDay.
                    if ((currentLogQuery.EndDateTime == LogQueryCriteria.NullDate) || (currentLogQuery.EndDateTime < currentLogQuery.StartDateTime))
                    {
                        currentLogQuery.EndDateTime = currentLogQuery.StartDateTime.Date + LogQueryCriteria.EndOfDay;
                        endDateTimePicker.Value = currentLogQuery.EndDateTime;
                    }
                }
                else if (currentLogQuery.QueryType == QueryType.TimestampRange)
                {
                    currentLogQuery.StartDateTime = startDateTimePicker.Value;
                    currentLogQuery.EndDateTime = endDateTimePicker.Value;

                    if ((currentLogQuery.EndDateTime == LogQueryCriteria.NullDate) || (currentLogQuery.EndDateTime < currentLogQuery.StartDateTime))
                    {
                        currentLogQuery.EndDateTime = currentLogQuery.StartDateTime.Date + LogQueryCriteria.EndOfDay;
                        endDateTimePicker.Value = currentLogQuery.EndDateTime;
                    }
                }
                else if (currentLogQuery.QueryType == QueryType.PreviousDays)
                {
                    // Text that is not a number counts as 0, and negative values are raised to 0.
                    // The box is rewritten with the value used, so "abc" and "-3" both become "0".
                    // The TextChanged that this rewrite raises returns at once because querying is
                    // set.
                    currentLogQuery.PreviousDays = 0;
                    int result = 0;
                    if (int.TryParse(numOfDaysTextBox.Text, out result))
                    {
                        if (result < 0)
                            result = 0;

                        currentLogQuery.PreviousDays = result;
                    }

                    numOfDaysTextBox.Text = result.ToString();
                    gotADate = true;
                }
                else if (currentLogQuery.QueryType == QueryType.Session || currentLogQuery.QueryType == QueryType.ActiveSession)
                {
                    // The session ID is -1 when no session is selected.
                    selectedSession = (LogSession)sessionComboBox.SelectedItem;
                    if (selectedSession != null)
                        currentLogQuery.QuerySessionID = selectedSession.SessionID;
                    else
                        currentLogQuery.QuerySessionID = -1;
                }

                // The filter is the sum of the selected types' enum values. UpdateUI tests it with
                // a bitwise AND, so it acts as a mask when those values are distinct bits.
                currentLogQuery.LogEntryTypeFilter = 0;
                foreach (ElroZo.Logging.LogEntryType logEntryType in entryListBox.SelectedItems)
                {
                    currentLogQuery.LogEntryTypeFilter = currentLogQuery.LogEntryTypeFilter + (int)logEntryType;
                }

                // The query runs only when the type supplies a date or a session. AllDates and
                // PreviousDays set gotADate, the session types need a selected session, and the
                // rest need a StartDateTime other than NullDate. Otherwise the results stay
                // cleared.
                if ((gotADate == true || selectedSession != null) || currentLogQuery.StartDateTime != LogQueryCriteria.NullDate)
                {

                    string resultDescription = "";

                    if (logQueryResults.ExecuteQuery(currentLogQuery, ref resultDescription))
                    {
                        // workingItem stays up while the lists are refilled and checked again, so
                        // their change handlers do not start cascades of their own.
                        workingItem = true;

                        FillListBox(logQueryResults.DicNames, applicationNameListBox, true);
                        LogFilterItem logFilterItem = null;

                        foreach (string appName in currentLogQuery.ApplicationNames)
                        {
                            logFilterItem = logQueryResults.DicNames[appName];
                            // Saved names that are missing or not visible now are skipped, so a
                            // query saved against older logs simply loses those checks.
                            if (logFilterItem != null && logFilterItem.Visible) logFilterItem.CheckedItem = true;
                        }
                        UpdateListBoxUI(applicationNameListBox);


                        logQueryResults.FilterAppName();

                        FillListBox(logQueryResults.DicFiles, applicationFileListBox, true);
                        foreach (string fileName in currentLogQuery.ApplicationFiles)
                        {
                            logFilterItem = logQueryResults.DicFiles[fileName];
                            if (logFilterItem != null && logFilterItem.Visible) logFilterItem.CheckedItem = true;
                        }
                        UpdateListBoxUI(applicationFileListBox);

                        logQueryResults.FilterFilename();

                        FillListBox(logQueryResults.DicFunctions, applicationFunctionListBox, true);
                        foreach (string functionName in currentLogQuery.ApplicationFunctions)
                        {
                            logFilterItem = logQueryResults.DicFunctions[functionName];
                            if (logFilterItem != null && logFilterItem.Visible) logFilterItem.CheckedItem = true;
                        }
                        UpdateListBoxUI(applicationFunctionListBox);

                        logQueryResults.FilterFunction();


                        RefreshListData();

                        statusStrip.Items[1].Text = logQueryResults.LogEntriesFiltered.Count.ToString() + " of " + logQueryResults.LogEntries.Count.ToString() + " Rows";

                        workingItem = false;
                    }
                    else
                    {
                        // On failure, the description the query returned replaces the row count in
                        // the status bar.
                        statusStrip.Items[1].Text = resultDescription;
                    }
                }

                if (dynamicLogConnection)
                    statusStrip.Items[2].Text = "Active Connection";
                else
                    statusStrip.Items[2].Text = "";

                // The size is set from the filtered count on every path, including a query that
                // was skipped or failed.
                listViewLogEntry.VirtualListSize = logQueryResults.LogEntriesFiltered.Count;
                SelectLastEntry();

                querying = false;
            }
        }
        /// <summary>
        /// Loads a query's criteria into the filter controls, and does nothing for null. querying
        /// is raised so the controls' change handlers return without running a query. First the
        /// query type decides which of the pickers, the day box and the session combo are visible,
        /// and whether the pickers show a date or a date with time. Then the saved type, message,
        /// entry-type mask and type-specific values are written in.
        /// </summary>
        private void UpdateUI(LogQueryCriteria currentLogQuery)
        {
            if (currentLogQuery != null)
            {
                querying = true;

                QueryType queryType = currentLogQuery.QueryType;

                if (queryType == QueryType.AllDates)
                {
                    startDateLabel.Visible = false;
                    startDateTimePicker.Visible = false;
                    EndDateLabel.Visible = false;
                    endDateTimePicker.Visible = false;
                    numOfDaysTextBox.Visible = false;
                    sessionComboBox.Visible = false;
                }
                else if (queryType == QueryType.AfterTimestamp)
                {
                    startDateLabel.Visible = true;
                    startDateLabel.Text = "Start Timestamp";
                    startDateTimePicker.Visible = true;
                    startDateTimePicker.CustomFormat = "MM/dd/yyyy HH:mm:ss";
                    EndDateLabel.Visible = false;
                    endDateTimePicker.Visible = false;
                    numOfDaysTextBox.Visible = false;
                    sessionComboBox.Visible = false;
                }
                else if (queryType == QueryType.DateRange)
                {
                    startDateLabel.Visible = true;
                    startDateLabel.Text = "Start Date";
                    startDateTimePicker.Visible = true;
                    startDateTimePicker.CustomFormat = "MM/dd/yyyy";

                    // When a range type is shown, the end picker is moved so it never sits before
                    // the start.
                    if (endDateTimePicker.Value < startDateTimePicker.Value)
                        endDateTimePicker.Value = startDateTimePicker.Value + LogQueryCriteria.EndOfDay;

                    EndDateLabel.Text = "End Date";
                    EndDateLabel.Visible = true;
                    endDateTimePicker.Visible = true;
                    endDateTimePicker.CustomFormat = "MM/dd/yyyy";
                    numOfDaysTextBox.Visible = false;
                    sessionComboBox.Visible = false;
                }
                else if (queryType == QueryType.TimestampRange)
                {
                    startDateLabel.Visible = true;
                    startDateLabel.Text = "Start Timestamp";
                    startDateTimePicker.Visible = true;
                    startDateTimePicker.CustomFormat = "MM/dd/yyyy HH:mm:ss";

                    if (endDateTimePicker.Value < startDateTimePicker.Value)
                        endDateTimePicker.Value = startDateTimePicker.Value + LogQueryCriteria.EndOfDay;

                    EndDateLabel.Text = "End Timestamp";
                    EndDateLabel.Visible = true;
                    endDateTimePicker.Visible = true;
                    endDateTimePicker.CustomFormat = "MM/dd/yyyy HH:mm:ss";
                    numOfDaysTextBox.Visible = false;
                    sessionComboBox.Visible = false;
                }
                else if (queryType == QueryType.Session || queryType == QueryType.ActiveSession)
                {
                    startDateLabel.Visible = true;
                    startDateLabel.Text = "Session";
                    startDateTimePicker.Visible = false;
                    EndDateLabel.Visible = false;
                    endDateTimePicker.Visible = false;
                    numOfDaysTextBox.Visible = false;
                    sessionComboBox.Visible = true;

                    if (queryType == QueryType.ActiveSession)
                        sessionComboBox.Enabled = false;
                    else
                        sessionComboBox.Enabled = true;
                }
                else if (queryType == QueryType.PreviousDays)
                {
                    startDateLabel.Visible = true;
                    startDateLabel.Text = "Number of Days";
                    startDateTimePicker.Visible = false;
                    EndDateLabel.Visible = false;
                    endDateTimePicker.Visible = false;
                    numOfDaysTextBox.Visible = true;
                    sessionComboBox.Visible = false;
                }
                else {
                    // Of the query types in the dropdown, only OnDate and AfterDate reach this
                    // branch, and both use the single date picker.
                    if (queryType == QueryType.OnDate)
                        startDateLabel.Text = "Date";
                    else
                        startDateLabel.Text = "Start Date";

                    startDateLabel.Visible = true;
                    startDateTimePicker.Visible = true;
                    startDateTimePicker.CustomFormat = "MM/dd/yyyy";
                    EndDateLabel.Visible = false;
                    endDateTimePicker.Visible = false;
                    numOfDaysTextBox.Visible = false;
                    sessionComboBox.Visible = false;
                }

                filterTypeComboBox.SelectedItem = currentLogQuery.QueryType;
                messageTextBox.Text = currentLogQuery.MessageText;

                // Entry types are selected again from the mask. Each SelectedIndex assignment adds
                // to the selection when the box allows several selections, so a mask holding the
                // Warning and Error bits selects rows 2 and 3.
                entryListBox.SelectedItems.Clear();
                if (((int)ElroZo.Logging.LogEntryType.Debug & currentLogQuery.LogEntryTypeFilter) > 0) entryListBox.SelectedIndex = 0;
                if (((int)ElroZo.Logging.LogEntryType.Information & currentLogQuery.LogEntryTypeFilter) > 0) entryListBox.SelectedIndex = 1;
                if (((int)ElroZo.Logging.LogEntryType.Warning & currentLogQuery.LogEntryTypeFilter) > 0) entryListBox.SelectedIndex = 2;
                if (((int)ElroZo.Logging.LogEntryType.Error & currentLogQuery.LogEntryTypeFilter) > 0) entryListBox.SelectedIndex = 3;
                if (((int)ElroZo.Logging.LogEntryType.Fatal & currentLogQuery.LogEntryTypeFilter) > 0) entryListBox.SelectedIndex = 4;



                if (currentLogQuery.QueryType == QueryType.AllDates)
                {
                    // no UI changes
                }
                else if (currentLogQuery.QueryType == QueryType.OnDate)
                {
                    startDateTimePicker.Value = currentLogQuery.StartDateTime.Date;
                }
                else if (currentLogQuery.QueryType == QueryType.AfterDate)
                {
                    startDateTimePicker.Value = currentLogQuery.StartDateTime.Date;
                }
                else if (currentLogQuery.QueryType == QueryType.AfterTimestamp)
                {
                    startDateTimePicker.Value = currentLogQuery.StartDateTime;
                }
                else if (currentLogQuery.QueryType == QueryType.DateRange)
                {
                    startDateTimePicker.Value = currentLogQuery.StartDateTime.Date;
                    endDateTimePicker.Value = currentLogQuery.EndDateTime.Date;
                }
                else if (currentLogQuery.QueryType == QueryType.TimestampRange)
                {
                    startDateTimePicker.Value = currentLogQuery.StartDateTime;
                    endDateTimePicker.Value = currentLogQuery.EndDateTime;
                }
                else if (currentLogQuery.QueryType == QueryType.PreviousDays)
                {
                    numOfDaysTextBox.Text = currentLogQuery.PreviousDays.ToString();
                }
                else if (currentLogQuery.QueryType == QueryType.Session)
                {
                    // If the saved session is no longer listed, the first session is selected
                    // instead.
                    sessionComboBox.SelectedItem = logQueryResults.GetSession(currentLogQuery.QuerySessionID);

                    if (sessionComboBox.SelectedIndex == -1 && sessionComboBox.Items.Count > 0)
                    {
                        sessionComboBox.SelectedIndex = 0;
                    }
                }
                else if (currentLogQuery.QueryType == QueryType.ActiveSession)
                {
                    // ActiveSession always shows the last entry in the session combo.
                    if (sessionComboBox.Items.Count > 0)
                        sessionComboBox.SelectedItem = sessionComboBox.Items[sessionComboBox.Items.Count - 1];
                }
                querying = false;
            }
        }


        /// <summary>
        /// Turns the list box's raw selection into checks, then clears the selection. If the first
        /// selected row is an All row that was not checked, or nothing is selected and row 0 is
        /// All, only All ends up checked. Otherwise every selected row is checked, and All is
        /// unchecked if it was selected along with other rows. For example, with All checked,
        /// selecting All and AppB leaves only AppB checked.
        /// </summary>
        private void SelectListboxItems(ListBox listBox)
        {
            LogFilterItem logFilterItem = null;
            LogFilterItem logFilterItemAll = null;
            int i = 0;
            int index = -1;
            int selectCount = 0;

            if (listBox.SelectedIndices.Count > 0)
            {
                index = listBox.SelectedIndices[i];
                logFilterItem = (LogFilterItem)listBox.Items[index];
                if (logFilterItem.All)
                {
                    if (!logFilterItem.CheckedItem)
                    {
                        logFilterItemAll = logFilterItem;
                    }
                }
            }
            else
            {
                if (listBox.Items.Count > 0)
                {
                    logFilterItem = (LogFilterItem)listBox.Items[0];
                    if (logFilterItem.All)
                    {
                        logFilterItemAll = logFilterItem;
                    }
                }
            }

            i = 0;
            while (i < listBox.Items.Count)
            {
                logFilterItem = (LogFilterItem)listBox.Items[i];
                logFilterItem.CheckedItem = false;
                i++;
            }

            if (logFilterItemAll != null)
            {
                logFilterItemAll.CheckedItem = true;
            }
            else
            {
                i = 0;
                while (i < listBox.SelectedIndices.Count)
                {
                    index = listBox.SelectedIndices[i];

                    logFilterItem = (LogFilterItem)listBox.Items[index];
                    logFilterItem.CheckedItem = true;
                    selectCount++;
                    if (logFilterItem.All) logFilterItemAll = logFilterItem;

                    i++;
                }

                if (logFilterItemAll != null && logFilterItemAll.CheckedItem && selectCount > 1) logFilterItemAll.CheckedItem = false;
            }

            // UpdateListBoxUI rebuilds the selection from the checks afterwards.
            listBox.SelectedIndices.Clear();
        }
 
        /// <summary>
        /// Copies checks back into the selection: each checked row that is not All gets selected.
        /// If nothing ends up selected, row 0 is selected and checked, which is the All row
        /// whenever FillListBox placed one. These selections raise SelectedIndexChanged, which is
        /// why callers keep workingItem raised.
        /// </summary>
        private void UpdateListBoxUI(ListBox listBox)
        {
            LogFilterItem logFilterItem = null;
            int i = 0;
            while (i < listBox.Items.Count)
            {
                logFilterItem = (LogFilterItem)listBox.Items[i];
                if (!logFilterItem.All && logFilterItem.CheckedItem) listBox.SelectedIndex = i;
                i++;
            }

            if (listBox.SelectedIndices.Count <= 0)
            {
                if (listBox.Items.Count > 0)
                {
                    listBox.SelectedIndex = 0;
                    logFilterItem = (LogFilterItem)listBox.Items[0];
                    logFilterItem.CheckedItem = true;
                }
            }
        }
        /// <summary>
        /// Saves the selected, checked rows other than All from the three filter lists into the
        /// selected query's name lists. RefreshQuery uses those names to check the rows again, and
        /// they are saved with the settings. A selection of only All stores empty lists.
        /// </summary>
        private void RefreshListData()
        {
            LogQueryCriteria selectedQuery = (LogQueryCriteria)queriesToolStripComboBox.SelectedItem;

            if (selectedQuery != null)
            {
                LogFilterItem logFilterItem = null;
                int i = 0;
                int index = -1;

                selectedQuery.ApplicationNames.Clear();
                while (i < applicationNameListBox.SelectedIndices.Count)
                {
                    index = applicationNameListBox.SelectedIndices[i];
                    logFilterItem = (LogFilterItem)applicationNameListBox.Items[index];
                    if (logFilterItem != null && !logFilterItem.All && logFilterItem.CheckedItem) selectedQuery.ApplicationNames.Add(logFilterItem.Name);
                    i++;
                }

                i = 0;
                selectedQuery.ApplicationFiles.Clear();
                while (i < applicationFileListBox.SelectedIndices.Count)
                {
                    index = applicationFileListBox.SelectedIndices[i];
                    logFilterItem = (LogFilterItem)applicationFileListBox.Items[index];
                    if (logFilterItem != null && !logFilterItem.All && logFilterItem.CheckedItem) selectedQuery.ApplicationFiles.Add(logFilterItem.Name);
                    i++;
                }

                i = 0;
                selectedQuery.ApplicationFunctions.Clear();
                while (i < applicationFunctionListBox.SelectedIndices.Count)
                {
                    index = applicationFunctionListBox.SelectedIndices[i];
                    logFilterItem = (LogFilterItem)applicationFunctionListBox.Items[index];
                    if (logFilterItem != null && !logFilterItem.All && logFilterItem.CheckedItem) selectedQuery.ApplicationFunctions.Add(logFilterItem.Name);
                    i++;
                }
            }
        }

        /// <summary>
        /// Rebuilds the headers. The icon and type column is always added, then each optional
        /// column whose width setting is non-negative, in the same order RetrieveVirtualItem adds
        /// cells. The two must stay in step or cells land under the wrong headers. VirtualListSize
        /// is reset to 0 here, so callers set it again afterwards.
        /// </summary>
        private void BuildColumns()
        {
            if (!listViewLogEntry.VirtualMode) listViewLogEntry.Items.Clear(); // a virtual list has no items to clear; Mono throws here
            listViewLogEntry.Columns.Clear();
            listViewLogEntry.VirtualListSize = 0;

            ColumnHeader columnHeader = listViewLogEntry.Columns.Add("", logViewerSettings.ColWidthIcon, HorizontalAlignment.Left);
            if (logViewerSettings.ColWidthSession >= 0) columnHeader = listViewLogEntry.Columns.Add(colNameSession, logViewerSettings.ColWidthSession, HorizontalAlignment.Left);
            if (logViewerSettings.ColWidthTimestamp >= 0) columnHeader = listViewLogEntry.Columns.Add(colNameTimestamp, logViewerSettings.ColWidthTimestamp, HorizontalAlignment.Left);
            if (logViewerSettings.ColWidthAppName >= 0) columnHeader = listViewLogEntry.Columns.Add(colNameApplicationName, logViewerSettings.ColWidthAppName, HorizontalAlignment.Left);
            if (logViewerSettings.ColWidthFile >= 0) columnHeader = listViewLogEntry.Columns.Add(colNameFileName, logViewerSettings.ColWidthFile, HorizontalAlignment.Left);
            if (logViewerSettings.ColWidthFunction >= 0) columnHeader = listViewLogEntry.Columns.Add(colNameFunctionName, logViewerSettings.ColWidthFunction, HorizontalAlignment.Left);
            if (logViewerSettings.ColWidthLine >= 0) columnHeader = listViewLogEntry.Columns.Add(colNameLineNumber, logViewerSettings.ColWidthLine, HorizontalAlignment.Left);
            if (logViewerSettings.ColWidthMessage >= 0) columnHeader = listViewLogEntry.Columns.Add(colNameMessage, logViewerSettings.ColWidthMessage, HorizontalAlignment.Left);

            statusStrip.Items[1].Text = logQueryResults.LogEntriesFiltered.Count.ToString() + " of " + logQueryResults.LogEntries.Count.ToString() + " Rows";
            RefreshColVisiblityMenu();
        }

        /// <summary>
        /// Runs only while the form is visible. The window is put back to Normal first, so Location
        /// and Size record the normal bounds rather than the maximized or minimized ones. Whether
        /// it was maximized is kept separately in WindowMax.
        /// </summary>
        private void SaveLocation()
        {
 
            if(this.Visible)
            {
                bool max = (this.WindowState == FormWindowState.Maximized);
                if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }

                logViewerSettings.WindowMax = max;
                logViewerSettings.WindowLocation = this.Location;
                logViewerSettings.WindowSize = this.Size;
                logViewerSettings.FilterBoxHidden = splitContainer.Panel1Collapsed;
                logViewerSettings.FilterBoxHeight = splitContainer.SplitterDistance;
            }
        }


        /// <summary>
        /// Copies the current header widths into the settings by matching each header's text
        /// against the column-name constants. Hidden columns have no header, so their negative
        /// widths stay as they are. Column 0 is always the icon column.
        /// </summary>
        private void RefreshColumnWidths()
        {
            ColumnHeader columnHeader = listViewLogEntry.Columns[0];

            logViewerSettings.ColWidthIcon = columnHeader.Width;
            for (int i = 1; i < listViewLogEntry.Columns.Count; i++)
            {
                columnHeader = listViewLogEntry.Columns[i];
                switch (columnHeader.Text)
                {
                    case colNameSession:
                        logViewerSettings.ColWidthSession = columnHeader.Width;
                        break;
                    case colNameTimestamp:
                        logViewerSettings.ColWidthTimestamp = columnHeader.Width;
                        break;
                    case colNameApplicationName:
                        logViewerSettings.ColWidthAppName = columnHeader.Width;
                        break;
                    case colNameFileName:
                        logViewerSettings.ColWidthFile = columnHeader.Width;
                        break;
                    case colNameFunctionName:
                        logViewerSettings.ColWidthFunction = columnHeader.Width;
                        break;
                    case colNameLineNumber:
                        logViewerSettings.ColWidthLine = columnHeader.Width;
                        break;
                    case colNameMessage:
                        logViewerSettings.ColWidthMessage = columnHeader.Width;
                        break;
                }
            }
        }
        /// <summary>
        /// A column's menu item is checked only when its width is positive; a negative width means
        /// the column is hidden.
        /// </summary>
        private void RefreshColVisiblityMenu()
        {
            if (logViewerSettings.ColWidthSession > 0) sessionToolStripMenuItem.Checked = true; else sessionToolStripMenuItem.Checked = false;
            if (logViewerSettings.ColWidthTimestamp > 0) timestampToolStripMenuItem.Checked = true; else timestampToolStripMenuItem.Checked = false;
            if (logViewerSettings.ColWidthAppName > 0) applicationNameToolStripMenuItem.Checked = true; else applicationNameToolStripMenuItem.Checked = false;
            if (logViewerSettings.ColWidthFile > 0) fileNameToolStripMenuItem.Checked = true; else fileNameToolStripMenuItem.Checked = false;
            if (logViewerSettings.ColWidthFunction > 0) functionNameToolStripMenuItem.Checked = true; else functionNameToolStripMenuItem.Checked = false;
            if (logViewerSettings.ColWidthLine > 0) lineToolStripMenuItem.Checked = true; else lineToolStripMenuItem.Checked = false;
            if (logViewerSettings.ColWidthMessage > 0) messageToolStripMenuItem.Checked = true; else messageToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Gathers window placement, the last query name and the column widths into the settings,
        /// then writes them to the working folder. A write that fails is reported to the user and
        /// returns false.
        /// </summary>
        private bool SaveSettings()
        {
            bool saved = false;

            LogQueryCriteria selQuery = (LogQueryCriteria)queriesToolStripComboBox.SelectedItem;

            SaveLocation();

            if (selQuery != null)
                logViewerSettings.LastQueryName = selQuery.ToString();
            else
                logViewerSettings.LastQueryName = "";

            RefreshColumnWidths();

            try
            {
                logViewerSettings.Save(workingDirectory + Path.DirectorySeparatorChar.ToString() + settingsFilename);
                saved = true;

            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Unable to save data!" + System.Environment.NewLine + System.Environment.NewLine + ex.Message,
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return saved;
        }

        /// <summary>
        /// Selects the last row and scrolls to it; an empty view is left alone.
        /// </summary>
        private void SelectLastEntry()
        {
            if (listViewLogEntry.Items.Count > 0)
            {
                listViewLogEntry.Items[listViewLogEntry.Items.Count - 1].Selected = true;
                listViewLogEntry.EnsureVisible(0); // Mono keeps the old scroll offset when the virtual list shrinks
                listViewLogEntry.EnsureVisible(listViewLogEntry.Items.Count - 1);
            }
        }
    }
}
