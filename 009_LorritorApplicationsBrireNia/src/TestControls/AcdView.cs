/*
 * Displays live ACD department statistics and a wrap-up countdown in a user control. Updates from
 * DynamicList arrive as five list types. The extension and department lists build lookup
 * dictionaries, and the agents and logged-in lists tag each extension with department numbers. The
 * stats list is joined against the department dictionary into AgentDepartment rows, which
 * PopulateList renders. A one-second timer redraws the wrap label and, while any department has a
 * running wait, re-renders the table so the Wait column keeps counting. The timer, the list
 * handler and PopulateList share the dictionaries and stats list under a monitor on the control
 * itself, and selecting a department row fills the lower list with that department's agents.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Timers;

using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Tapi.Keys;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.Applications.BrireNia.TestControls
{
    public class AcdView : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Button wrapButton;
        private System.Windows.Forms.Label wrapTimerLabel;
        private System.Windows.Forms.ListView acdListView;
        private System.Windows.Forms.ColumnHeader deptColumnHeader;
        private System.Windows.Forms.ColumnHeader deptNoColumnHeader;
        private System.Windows.Forms.ColumnHeader queueColumnHeader;
        private System.Windows.Forms.ColumnHeader waitColumnHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader loggedInColumnHeader;
        private System.Windows.Forms.ColumnHeader acdCallsColumnHeader;
        private System.Windows.Forms.ColumnHeader pbxCallsColumnHeader;
        private System.Windows.Forms.ColumnHeader serviceLevelColumnHeader;
        private System.Windows.Forms.ColumnHeader answeredColumnHeader;
        private System.Windows.Forms.ColumnHeader abondinedColumnHeader;
        private System.Windows.Forms.ColumnHeader avgQueueColumnHeader;
        private SplitContainer splitContainer;
        private ListView agentsListView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Button refreshButton;

        /// <summary>
        /// Department rows keyed by department number, rebuilt by each DepartmentList update; the
        /// stats handler drops any stats row whose department is not in here.
        /// </summary>
        private Dictionary<string, DepartmentDynamicListRow> departmentDictionary = new Dictionary<string, DepartmentDynamicListRow>();
        /// <summary>
        /// Agents keyed by extension, replaced by each ExtensionList update; the AgentsList and
        /// AgentsLoggedInList updates only fill in departments for extensions already present here.
        /// </summary>
        private Dictionary<string, AgentExtensionDepartment> extensionDictionary = new Dictionary<string,AgentExtensionDepartment>();
        /// <summary>
        /// AgentDepartment rows built from the last ACDStatsList update; read by the timer and
        /// PopulateList and rebuilt by the list handler, each while holding the monitor on this
        /// control.
        /// </summary>
        private ArrayList acdStatsList = new ArrayList();

        /// <summary>
        /// A System.Timers timer raises Elapsed on a pool thread, so the label and list updates it
        /// triggers are passed through UIThread.
        /// </summary>
        private System.Timers.Timer wrapTimer = new System.Timers.Timer();
        private DateTime wrapTimeStart = DateTime.Now;
        /// <summary>
        /// Length of the current wrap; zero means count up from wrapTimeStart instead of counting
        /// down.
        /// </summary>
        private TimeSpan wrapTimeSpan = new TimeSpan();
        /// <summary>
        /// Set and cleared by wrap status updates; while false the label is forced to 00:00.
        /// </summary>
        private bool inWrapMode = false;

        private System.ComponentModel.IContainer components = null;

        public AcdView()
        {
            InitializeComponent();

            // In the designer the timer is never started and no static events are subscribed.
            if (!LorritorHelper.IsInDesignMode())
            {
                wrapTimer.Interval = 1000;
                wrapTimer.Elapsed += new ElapsedEventHandler(wrapTimer_Elapsed);
                wrapTimer.Enabled = true;

                // The list handler is subscribed before RefreshAcd so that updates raised by the
                // refresh are not missed.
                DynamicList.DynamicListUpdate += new CoreServices.ElroZo.Tapi.DynamicLists.DynamicListUpdateEventHandler(DynamicList_DynamicListUpdate);
                this.RefreshAcd();
                

                ElroZoTapi.WrapStatusUpdate += new CoreServices.ElroZo.Tapi.WrapStatusUpdateEventHandler(ElroZoTapi_WrapStatusUpdate);
                ElroZoTapi.SystemConfigUpdate += new CoreServices.ElroZo.Tapi.SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);
            }

        }

        private void ElroZoTapi_WrapStatusUpdate(global::Lorritor.CoreServices.ElroZo.Tapi.WrapStatusEventArg arg)
        {
            // Starting a wrap records the start time; WRAP_FOREVER maps to a zero span, which the
            // timer treats as open-ended and counts up. For a WrapTime of 30 the label counts down
            // from 00:30.
            if (arg.WrapMode)
            {
                inWrapMode = true;
                wrapTimeStart = System.DateTime.Now;
                if (arg.WrapTime == WrapStatusEventArg.WRAP_FOREVER)
                    wrapTimeSpan = new System.TimeSpan(0, 0, 0);
                else
                    wrapTimeSpan = new System.TimeSpan(0, 0, arg.WrapTime);
            }
            else
            {
                // Ending a wrap clears the label at once rather than waiting for the next tick.
                inWrapMode = false;
                UpdateWrapDisplay("00:00");
            }

        }
        
        private void ElroZoTapi_SystemConfigUpdate(Lorritor.CoreServices.ElroZo.Tapi.SystemConfigEventArg arg)
        {
            // A configuration change may alter departments or extensions, so all five lists are
            // requested again.
            this.RefreshAcd();
        }

        private void wrapTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped while this tick runs and re-enabled at the end, so a slow redraw does not
            // overlap the next Elapsed on another pool thread.
            wrapTimer.Enabled = false;
            TimeSpan span;
            // A zero span gives the time elapsed since the wrap started; otherwise this gives the
            // time remaining. For example, a 30 s wrap 12 s in leaves 18 s, shown as 00:18.
            if (this.wrapTimeSpan.TotalSeconds == 0)
            {
                span = System.DateTime.Now - wrapTimeStart;
            }
            else
            {
                span = (this.wrapTimeSpan - (System.DateTime.Now - wrapTimeStart));
            }
            // Shows 00:00 outside a wrap and once a countdown has passed zero.
            if (!inWrapMode || span.TotalSeconds <= 0)
            {
                UpdateWrapDisplay("00:00");
            }
            else
            {
                // The mm:ss format uses only the Minutes and Seconds components, which roll over
                // each hour, so anything from an hour up is capped at 60:00. Without the cap, 3725
                // s would show as 02:05.
                if (span.TotalSeconds >= 3600)
                {
                    UpdateWrapDisplay("60:00");
                }
                else
                {

                    // get minutes and seconds
                    string sDisplay = string.Format("{0:00}:{1:00}", span.Minutes , span.Seconds );
                    UpdateWrapDisplay (sDisplay);
                }
            }


            // Takes the same monitor as the list handler, so acdStatsList is not read while it is
            // being rebuilt.
            bool anyWaitActive = false;
            lock (this)
            {
                foreach (AgentDepartment dept in acdStatsList)
                {
                    if (dept.WaitActive)
                    {
                        anyWaitActive = true;
                        break;
                    }
                }
            }
            // Rebuilds the table each second only while some department has a running wait, so its
            // Wait column advances. Otherwise the table stays as the last stats update left it.
            if (anyWaitActive)
                this.PopulateList();

            wrapTimer.Enabled = true;
        }

        /// <summary>
        /// Rebuilds acdListView from acdStatsList, one row per department, with subitems added in
        /// the order of the designer's column headers.
        /// </summary>
        private void PopulateList()
        {
            (this.acdListView).UIThread(delegate
            {
                // Holds the same monitor as the timer and the list handler while reading
                // acdStatsList.
                System.Threading.Monitor.Enter(this);
                int i = 0;

                // Selection is kept by position, not by department: the row at the old index is
                // selected again after the rebuild, and with no selection the first row is
                // selected.
                int iSelectedIndex = -1;

                if (acdListView.SelectedIndices.Count > 0)
                    iSelectedIndex = acdListView.SelectedIndices[0];
                else
                    iSelectedIndex = 0;

                acdListView.Items.Clear();
                ListViewItem item = null;
                foreach (AgentDepartment dept in acdStatsList)
                {
                    item = acdListView.Items.Add(dept.Name);
                    // The Tag carries the row's AgentDepartment so the selection handler can read
                    // its department number.
                    item.Tag = dept;
                    item.SubItems.Add(dept.Department);
                    item.SubItems.Add(dept.LoggedInCount);
                    item.SubItems.Add(dept.Queue);

                    int iSec = 0;
                    // The Wait column counts seconds since StartWaitTime, which the stats handler
                    // back-dates so the count carries on from the reported wait. Inactive
                    // departments show 00:00.
                    if (dept.WaitActive)
                    {
                        iSec = (int)(DateTime.Now - dept.StartWaitTime).TotalSeconds;
                    }
                    // As with the wrap label, only minutes and seconds are shown, so a wait of
                    // 3725 s reads 02:05.
                    TimeSpan span = new TimeSpan(0, 0, iSec);
                    item.SubItems.Add(string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds));


                    item.SubItems.Add(dept.AcdCalls);
                    item.SubItems.Add(dept.PbxCalls);
                    item.SubItems.Add(dept.ServiceLevel);
                    item.SubItems.Add(dept.Answered);
                    item.SubItems.Add(dept.Abondoned);
                    // Average queue time arrives as a string of seconds, and anything unparseable
                    // shows 00:00. For example, "90" becomes 01:30.
                    if (!int.TryParse(dept.AvqQueue, out iSec))
                    {
                        iSec = 0;
                    }
                    span = new TimeSpan(0, 0, iSec);
                    item.SubItems.Add(string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds));

                    if (i == iSelectedIndex)
                        item.Selected = true;

                    i++;
                }
                System.Threading.Monitor.Exit(this);
            });
        }

        /// <summary>
        /// Label writes go through UIThread because callers include the timer's pool thread.
        /// </summary>
        private void UpdateWrapDisplay(string display)
        {
            (wrapTimerLabel).UIThread(delegate
            {
                wrapTimerLabel.Text = display;
            }
            );
        }

        private void wrapButton_Click(object sender, System.EventArgs e)
        {
            // Only sends the wrap command; the label is driven solely by WrapStatusUpdate events,
            // not by this click.
            LorritorKeysCommands.AcdWrap();
        }

        /// <summary>
        /// Handles one DynamicList update at a time under the control's monitor, dispatching on
        /// list type. Lookups depend on earlier lists: the agent lists need the extension
        /// dictionary, and stats need the department dictionary. Any exception is logged and the
        /// rest of that update is skipped, leaving the collection being filled only partly built.
        /// </summary>
        private void DynamicList_DynamicListUpdate(DynamicListEventArg arg)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if (arg.DynamicList.DynamicListType == DynamicListType.ExtensionList)
                {
                    // Each extension update replaces every AgentExtensionDepartment with a fresh,
                    // empty one. Department membership and login state therefore stay empty until
                    // the next AgentsList and AgentsLoggedInList updates.
                    this.extensionDictionary.Clear();

                    foreach (string key in arg.DynamicList.DynamicListDataDictionary.Keys)
                    {
                        DynamicListRow da = (DynamicListRow)arg.DynamicList.DynamicListDataDictionary[key];
                        ExtensionDynamicListRow row = new ExtensionDynamicListRow(da);

                        AgentExtensionDepartment agentExtension = new AgentExtensionDepartment();
                        agentExtension.Name = row.Name;
                        agentExtension.Extension = row.Extension;
                        agentExtension.InDepartments.Clear();
                        agentExtension.Loggedin.Clear();

                        // Dictionary.Add throws on a repeated extension; the catch below logs it
                        // and filling stops there.
                        this.extensionDictionary.Add(agentExtension.Extension, agentExtension);
                    }
                }
                else if (arg.DynamicList.DynamicListType == DynamicListType.DepartmentList)
                {
                    this.departmentDictionary.Clear();


                    foreach (string key in arg.DynamicList.DynamicListDataDictionary.Keys)
                    {
                        DynamicListRow da = (DynamicListRow)arg.DynamicList.DynamicListDataDictionary[key];
                        DepartmentDynamicListRow row = new DepartmentDynamicListRow(da);

                        // Keyed by department number, the same value that stats rows and agent
                        // rows carry.
                        this.departmentDictionary.Add(row.Department, row);
                    }
                }
                else if (arg.DynamicList.DynamicListType == DynamicListType.AgentsList)
                {
                    AgentExtensionDepartment agentDept = null;

                    // Memberships are cleared on every known agent first, so an agent removed from
                    // a department drops out instead of keeping a stale entry.
                    foreach (string key in this.extensionDictionary.Keys)
                    {
                        agentDept = (AgentExtensionDepartment)this.extensionDictionary[key];
                        agentDept.InDepartments.Clear();
                    }

                    foreach (string key in arg.DynamicList.DynamicListDataDictionary.Keys)
                    {
                        DynamicListRow da = (DynamicListRow)arg.DynamicList.DynamicListDataDictionary[key];
                        AgentLoggedInDynamicListRow row = new AgentLoggedInDynamicListRow(da);

                        // Each row lists the extensions of one department. Extensions not in the
                        // dictionary are skipped, so this list only takes effect after an
                        // extension list has arrived.
                        foreach (string ext in row.AgentItems)
                        {
                            if (this.extensionDictionary.ContainsKey(ext))
                            {
                                agentDept = (AgentExtensionDepartment)this.extensionDictionary[ext];
                                agentDept.InDepartments.Add(row.Department);
                            }
                        }
                    }
                }
                else if (arg.DynamicList.DynamicListType == DynamicListType.AgentsLoggedInList)
                {
                    AgentExtensionDepartment agentDept = null;

                    // Uses the same clear-then-fill pattern as the agents list, but records the
                    // departments each agent is logged into.
                    foreach (string key in this.extensionDictionary.Keys)
                    {
                        agentDept = (AgentExtensionDepartment)this.extensionDictionary[key];
                        agentDept.Loggedin.Clear();
                    }

                    foreach (string key in arg.DynamicList.DynamicListDataDictionary.Keys)
                    {
                        DynamicListRow da = (DynamicListRow)arg.DynamicList.DynamicListDataDictionary[key];
                        AgentLoggedInDynamicListRow row = new AgentLoggedInDynamicListRow(da);

                        foreach (string ext in row.AgentItems)
                        {
                            if (this.extensionDictionary.ContainsKey(ext))
                            {
                                agentDept = (AgentExtensionDepartment)this.extensionDictionary[ext];
                                agentDept.Loggedin.Add(row.Department);
                            }
                        }
                    }

                }
                else if (arg.DynamicList.DynamicListType == DynamicListType.ACDStatsList)
                {
                    this.acdStatsList.Clear();


                    foreach (string key in arg.DynamicList.DynamicListDataDictionary.Keys)
                    {
                        DynamicListRow da = (DynamicListRow)arg.DynamicList.DynamicListDataDictionary[key];
                        ACDStatsDynamicListRow row = new ACDStatsDynamicListRow(da);
                        // Stats for departments not in the department dictionary are dropped, so a
                        // stats update that arrives before any department update leaves the table
                        // empty.
                        if (this.departmentDictionary.ContainsKey(row.Department))
                        {
                            DepartmentDynamicListRow deptRow = (DepartmentDynamicListRow)this.departmentDictionary[row.Department];
                            AgentDepartment dept = new AgentDepartment();
                            this.acdStatsList.Add(dept);
                            dept.Name = deptRow.Name;
                            dept.Department = deptRow.Department;
                            dept.AcdDept = true;
                            dept.WaitActive = false;
                            dept.Wait = row.Wait;
                            dept.Queue = row.Queue;
                            dept.LoggedInCount = row.Agents;
                            dept.AcdCalls = row.AcdCalls;
                            dept.PbxCalls = row.PbxCalls;
                            dept.ServiceLevel = row.ServiceLevel;
                            dept.Answered = row.Answered;
                            dept.Abondoned = row.Abandoned;
                            dept.AvqQueue = row.AvqQueue;

                            int iWait = 0;
                            if (!int.TryParse(dept.Wait, out iWait))
                            {
                                iWait = 0;
                            }
                            int iQueue = 0;
                            if (!int.TryParse(dept.Queue, out iQueue))
                            {
                                iQueue = 0;
                            }
                            // A queued call with a reported wait of 0 is given 1 s so the wait
                            // still counts as active. For example, Queue "2" with Wait "0" shows
                            // 00:01 at once.
                            if (iQueue > 0 && iWait == 0)
                                iWait = 1;

                            if (iWait > 0 || iQueue > 0)
                            {
                                // Back-dates the start by the reported wait: Wait "20" sets
                                // StartWaitTime 20 s ago, so the row shows 00:20 and then rises
                                // each tick. With both wait and queue at 0, the department stays
                                // inactive and shows 00:00.
                                dept.StartWaitTime = DateTime.Now - new TimeSpan(0, 0, iWait);
                                dept.WaitActive = true;
                            }
                        }
                    }
                    // Redraws only after stats updates; the other list types change data the table
                    // does not show.
                    this.PopulateList();
                }
            }
            catch (Exception ex)
            {
                Log.OutputError("Error processing dynamic list - " + ex.Message + " - " + ex.StackTrace);
                
            }
            finally
            {
                // Released in finally so that a failed update does not leave the monitor held.
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Fills the lower list with every agent whose InDepartments contains the selected
        /// department's number, marking YES when Loggedin also contains it. Clearing and
        /// reselecting rows in PopulateList raises this event too, so the agent list is rebuilt
        /// along with the table.
        /// </summary>
        private void acdListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.agentsListView.Items.Clear();

            if (this.acdListView.SelectedItems.Count > 0)
            {
                ListViewItem item = this.acdListView.SelectedItems[0];
                AgentDepartment dept = (AgentDepartment)item.Tag;

                AgentExtensionDepartment agent = null;

                foreach (string key in this.extensionDictionary.Keys)
                {
                    agent = (AgentExtensionDepartment)this.extensionDictionary[key];
                    if (agent.InDepartments.Contains(dept.Department))
                    {
                        ListViewItem newItem = new ListViewItem();
                        newItem = this.agentsListView.Items.Add(agent.Name);
                        newItem.SubItems.Add(agent.Extension);
                        if (agent.Loggedin.Contains(dept.Department))
                            newItem.SubItems.Add("YES");
                        else
                            newItem.SubItems.Add("-----");
                    }
                }




            }


        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            this.RefreshAcd();
        }

        /// <summary>
        /// Requests all five lists in the order the handler's lookups depend on: extensions and
        /// departments come before the agent lists and stats that look them up.
        /// </summary>
        private void RefreshAcd()
        {
            DynamicList.RefreshDynamicList(DynamicListType.ExtensionList , true);
            DynamicList.RefreshDynamicList(DynamicListType.DepartmentList , true);
            DynamicList.RefreshDynamicList(DynamicListType.AgentsList, true);
            DynamicList.RefreshDynamicList(DynamicListType.AgentsLoggedInList, true);
            DynamicList.RefreshDynamicList(DynamicListType.ACDStatsList, true);
        }
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.wrapButton = new System.Windows.Forms.Button();
            this.wrapTimerLabel = new System.Windows.Forms.Label();
            this.acdListView = new System.Windows.Forms.ListView();
            this.deptColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.deptNoColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.loggedInColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.queueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.waitColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.acdCallsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.pbxCallsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.serviceLevelColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.answeredColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.abondinedColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.avgQueueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.agentsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.refreshButton = new System.Windows.Forms.Button();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // wrapButton
            // 
            this.wrapButton.Location = new System.Drawing.Point(3, 6);
            this.wrapButton.Name = "wrapButton";
            this.wrapButton.Size = new System.Drawing.Size(75, 23);
            this.wrapButton.TabIndex = 12;
            this.wrapButton.Text = "Wrap";
            this.wrapButton.UseVisualStyleBackColor = true;
            this.wrapButton.Click += new System.EventHandler(this.wrapButton_Click);
            // 
            // wrapTimerLabel
            // 
            this.wrapTimerLabel.AutoSize = true;
            this.wrapTimerLabel.Location = new System.Drawing.Point(184, 11);
            this.wrapTimerLabel.Name = "wrapTimerLabel";
            this.wrapTimerLabel.Size = new System.Drawing.Size(34, 13);
            this.wrapTimerLabel.TabIndex = 11;
            this.wrapTimerLabel.Text = "00:00";
            // 
            // acdListView
            // 
            this.acdListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.deptColumnHeader,
            this.deptNoColumnHeader,
            this.loggedInColumnHeader,
            this.queueColumnHeader,
            this.waitColumnHeader,
            this.acdCallsColumnHeader,
            this.pbxCallsColumnHeader,
            this.serviceLevelColumnHeader,
            this.answeredColumnHeader,
            this.abondinedColumnHeader,
            this.avgQueueColumnHeader});
            this.acdListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.acdListView.FullRowSelect = true;
            this.acdListView.HideSelection = false;
            this.acdListView.Location = new System.Drawing.Point(0, 0);
            this.acdListView.MultiSelect = false;
            this.acdListView.Name = "acdListView";
            this.acdListView.Size = new System.Drawing.Size(625, 139);
            this.acdListView.TabIndex = 10;
            this.acdListView.UseCompatibleStateImageBehavior = false;
            this.acdListView.View = System.Windows.Forms.View.Details;
            this.acdListView.SelectedIndexChanged += new System.EventHandler(this.acdListView_SelectedIndexChanged);
            // 
            // deptColumnHeader
            // 
            this.deptColumnHeader.Text = "Department";
            this.deptColumnHeader.Width = 150;
            // 
            // deptNoColumnHeader
            // 
            this.deptNoColumnHeader.Text = "Dept #";
            this.deptNoColumnHeader.Width = 50;
            // 
            // loggedInColumnHeader
            // 
            this.loggedInColumnHeader.Text = "Logged In";
            // 
            // queueColumnHeader
            // 
            this.queueColumnHeader.Text = "Queue";
            this.queueColumnHeader.Width = 50;
            // 
            // waitColumnHeader
            // 
            this.waitColumnHeader.Text = "Wait";
            this.waitColumnHeader.Width = 50;
            // 
            // acdCallsColumnHeader
            // 
            this.acdCallsColumnHeader.Text = "ACD Calls";
            // 
            // pbxCallsColumnHeader
            // 
            this.pbxCallsColumnHeader.Text = "PBX Calls";
            // 
            // serviceLevelColumnHeader
            // 
            this.serviceLevelColumnHeader.Text = "Svc Level";
            // 
            // answeredColumnHeader
            // 
            this.answeredColumnHeader.Text = "Anwsered";
            // 
            // abondinedColumnHeader
            // 
            this.abondinedColumnHeader.Text = "Abondoned";
            this.abondinedColumnHeader.Width = 75;
            // 
            // avgQueueColumnHeader
            // 
            this.avgQueueColumnHeader.Text = "Avg. Queue";
            this.avgQueueColumnHeader.Width = 75;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(110, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Wrap Timer:";
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.Location = new System.Drawing.Point(3, 35);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.acdListView);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.agentsListView);
            this.splitContainer.Size = new System.Drawing.Size(625, 279);
            this.splitContainer.SplitterDistance = 139;
            this.splitContainer.TabIndex = 14;
            // 
            // agentsListView
            // 
            this.agentsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.agentsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.agentsListView.FullRowSelect = true;
            this.agentsListView.HideSelection = false;
            this.agentsListView.Location = new System.Drawing.Point(0, 0);
            this.agentsListView.MultiSelect = false;
            this.agentsListView.Name = "agentsListView";
            this.agentsListView.Size = new System.Drawing.Size(625, 136);
            this.agentsListView.TabIndex = 11;
            this.agentsListView.UseCompatibleStateImageBehavior = false;
            this.agentsListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Ext";
            this.columnHeader2.Width = 50;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Logged In";
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(514, 6);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 15;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // AcdView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.wrapButton);
            this.Controls.Add(this.wrapTimerLabel);
            this.Name = "AcdView";
            this.Size = new System.Drawing.Size(631, 317);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
    /// <summary>
    /// One agent, stored by extension in AcdView. InDepartments holds the department numbers the
    /// agent belongs to and Loggedin holds those it is logged into, both filled by AcdView's list
    /// handler.
    /// </summary>
    public class AgentExtensionDepartment
    {
        private string extension = "";
        private string name = "";
        private System.Collections.ArrayList inDepartments = new System.Collections.ArrayList();
        private System.Collections.ArrayList loggedIn = new System.Collections.ArrayList();

        public AgentExtensionDepartment()
        {
        }

        public string Extension
        {
            get
            {
                return extension;
            }
            set
            {
                extension = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// Returns the list itself, so AcdView clears and adds to it in place; there is no setter.
        /// </summary>
        public System.Collections.ArrayList InDepartments
        {
            get
            {
                return inDepartments;
            }
        }
        public System.Collections.ArrayList Loggedin
        {
            get
            {
                return loggedIn;
            }
        }
    }

    /// <summary>
    /// One row of the ACD table. Counts and times are stored as the strings received; AcdView
    /// parses Wait, Queue and AvqQueue itself and treats unparseable values as 0.
    /// </summary>
    public class AgentDepartment
    {
        private string department = "";
        private string name = "";
        private string loggedInCount = "0";
        private string wait = "0";
        private string queue = "0";

        private bool waitActive = false;
        /// <summary>
        /// Only meaningful while WaitActive is true. AcdView sets it in the past so that the
        /// current time minus it equals the current wait.
        /// </summary>
        private DateTime startWaitTime = System.DateTime.Now;

        private string acdCalls = "";
        private string pbxCalls = "";
        private string serviceLevel = "";
        private string answered = "";
        private string abondoned = "";
        private string avqQueue = "";

        private bool acdDept = false;

        public AgentDepartment()
        {
        }

        public string Department
        {
            get
            {
                return department;
            }
            set
            {
                department = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public string LoggedInCount
        {
            get
            {
                return loggedInCount;
            }
            set
            {
                loggedInCount = value;
            }
        }
        public string Wait
        {
            get
            {
                return wait;
            }
            set
            {
                wait = value;
            }
        }
        public string Queue
        {
            get
            {
                return queue;
            }
            set
            {
                queue = value;
            }
        }
        public bool WaitActive
        {
            get
            {
                return waitActive;
            }
            set
            {
                waitActive = value;
            }
        }
        public DateTime StartWaitTime
        {
            get
            {
                return startWaitTime;
            }
            set
            {
                startWaitTime = value;
            }
        }
        public string AcdCalls
        {
            get
            {
                return acdCalls;
            }
            set
            {
                acdCalls = value;
            }
        }
        public string PbxCalls
        {
            get
            {
                return pbxCalls;
            }
            set
            {
                pbxCalls = value;
            }
        }
        public string ServiceLevel
        {
            get
            {
                return serviceLevel;
            }
            set
            {
                serviceLevel = value;
            }
        }
        public string Answered
        {
            get
            {
                return answered;
            }
            set
            {
                answered = value;
            }
        }
        public string Abondoned
        {
            get
            {
                return abondoned;
            }
            set
            {
                abondoned = value;
            }
        }
        public string AvqQueue
        {
            get
            {
                return avqQueue;
            }
            set
            {
                avqQueue = value;
            }
        }
        public bool AcdDept
        {
            get
            {
                return acdDept;
            }
            set
            {
                acdDept = value;
            }
        }
    }
}
