/*
 * Lets a tester pick one of twenty ElroZoTapi dynamic list types and shows that list's schema and
 * rows in a grid. Choosing a type, toggling Force Refresh or pressing Refresh only sends a request
 * through DynamicList.RefreshDynamicList. The grid is filled later, when a DynamicListUpdate event
 * carries a list whose type matches the current selection, while a SystemConfigUpdate event clears
 * it. The initialized flag is set only outside design mode, after both events are subscribed, and
 * it gates the refresh request and both event handlers. Exceptions in each step are written to
 * Trace and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.Shared.Code;

namespace Lorritor.Applications.BrireNia.TestControls
{    
    public class DynamicListsView : UserControl
    {
        /// <summary>
        /// Last list that matched the selected type and was drawn; it is replaced on each matching
        /// update.
        /// </summary>
        private DynamicList dynamicList = null;
        private Label labelDynamicLists;
        private ComboBox dynamicListsComboBox;
        private CheckBox forceRefreshCheckBox;
        private ListView dynamicListsListView;
        /// <summary>
        /// Stays false in design mode, which keeps RefreshList and both event handlers from doing
        /// anything there.
        /// </summary>
        private bool initialized = false;

        public DynamicListsView()
        {
            try
            {
                this.InitializeComponent();

                // The items are the enum values themselves, so SelectedItem can be cast straight
                // back to DynamicListType. Index 0, ExtensionList, is the entry selected on Load.
                this.dynamicListsComboBox.Items.Add(DynamicListType.ExtensionList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.DepartmentList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.GuestInfoMBList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.QAMailboxList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.SpeedDialList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.COLineList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.RemoteCabinetList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.TenantList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.TextMessagingIPList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.AgentsList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.AgentsLoggedInList);

                this.dynamicListsComboBox.Items.Add(DynamicListType.ACDManagersList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.ACDStatsList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.ServiceObserveList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.AbbreviatedDialingList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.CellularMgmtList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.VideoAdapterList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.AscCardInfoList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.GroupMailBoxList);
                this.dynamicListsComboBox.Items.Add(DynamicListType.CascadeMemberList);

                if (!LorritorHelper.IsInDesignMode())
                {
                    // Handlers are attached before initialized becomes true, and RefreshList runs
                    // only after that.
                    DynamicList.DynamicListUpdate += new DynamicListUpdateEventHandler(ElroZoTapi_DynamicListUpdate);
                    ElroZoTapi.SystemConfigUpdate += new SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);
                    initialized = true;
                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("DynamicListsView" + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void DynamicListsView_Load(object sender, EventArgs e)
        {
            if (!LorritorHelper.IsInDesignMode())
            {
                // Moving the selection to index 0 raises SelectedIndexChanged, which sends the
                // first refresh request.
                dynamicListsComboBox.SelectedIndex = 0;
            }
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            this.RefreshList();
        }

        private void dynamicListsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.RefreshList();
        }

        private void forceRefreshCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.RefreshList();
        }

        private void DynamicListsView_VisibleChanged(object sender, EventArgs e)
        {
            try
            {               
                if (this.Visible)
                {
                    
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("DynamicListsView_VisibleChanged" + ex.Message + " - " + ex.StackTrace);
            }
            finally
            {

            }
        }

        #region LorritorTAPIEventHandlers
        private void ElroZoTapi_SystemConfigUpdate(SystemConfigEventArg arg)
        {
            // A configuration change clears both rows and columns rather than redrawing, because a
            // null list is passed.
            if(initialized)
                this.RefreshDynamicList(null);
        }

        private void ElroZoTapi_DynamicListUpdate(DynamicListEventArg arg)
        {
            // Every list update comes through here; RefreshDynamicList drops the ones that are not
            // for the selected type.
            if(initialized)
                this.RefreshDynamicList(arg.DynamicList);
        }
        #endregion

        #region Private Methods
        private void RefreshDynamicList(DynamicList dl)
        {
            try
            {
                // Null means clear: the grid is emptied and the stored list is left as it was.
                if (dl == null)
                {
                    this.dynamicListsListView.Items.Clear();
                    this.dynamicListsListView.Columns.Clear();
                }
                else
                {
                    // With no selection (index -1) the update is ignored and the grid keeps its
                    // old contents.
                    if (this.dynamicListsComboBox.SelectedIndex >= 0)
                    {
                        DynamicListType? dynamicListType = (DynamicListType)this.dynamicListsComboBox.SelectedItem;

                        // An update for another type leaves the grid and the stored list
                        // untouched. For example, a DepartmentList arriving while ExtensionList is
                        // selected is ignored.
                        if (dynamicListType.HasValue && dl.DynamicListType == dynamicListType)
                        {
                            this.dynamicList = dl;
                            // Columns are cleared as well as items, because each list type can
                            // have a different schema.
                            this.dynamicListsListView.Items.Clear();
                            this.dynamicListsListView.Columns.Clear();
                                                        
                            // Create columns from the schema.
                            foreach (DynamicListSchema column in this.dynamicList.Schema)
                            {
                                // One column per schema entry, in schema order, titled with the
                                // field name.
                                this.dynamicListsListView.Columns.Add(column.FieldName);
                            }

                            // Create rows from the data.
                            foreach (string key in this.dynamicList.DynamicListDataDictionary.Keys)
                            {
                                DynamicListRow row = this.dynamicList.DynamicListDataDictionary[key];
                                ListViewItem lvi = null;

                                // Create sub items for each column.
                                foreach (string column in row.DynamicListRowDataDictionary.Keys)
                                {
                                    // Cells follow the row dictionary's enumeration order, with
                                    // the first value as the item text and later ones as subitems.
                                    // A row with no values adds no item, since lvi stays null.
                                    string subItem = row.DynamicListRowDataDictionary[column];

                                    if (lvi == null)
                                    {
                                        lvi = dynamicListsListView.Items.Add(subItem);
                                    }
                                    else
                                    {
                                        lvi.SubItems.Add(subItem);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("RefreshDynamicList" + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void RefreshList()
        {
            try
            {
                // Skipped while the control is hidden or before initialization. Nothing is queued,
                // so no request is sent until a later trigger.
                if (this.Visible && this.initialized)
                {
                    DynamicListType dynamicListType = (DynamicListType)this.dynamicListsComboBox.SelectedItem;

                    // Force Refresh checked passes true, otherwise false. The grid itself changes
                    // only in the DynamicListUpdate handler.
                    if (this.forceRefreshCheckBox.Checked)
                        DynamicList.RefreshDynamicList(dynamicListType, true);
                    else
                        DynamicList.RefreshDynamicList(dynamicListType, false);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("RefreshList" + ex.Message + " - " + ex.StackTrace);
            }
        }
        #endregion

        #region Designer Code
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.labelDynamicLists = new System.Windows.Forms.Label();
            this.dynamicListsComboBox = new System.Windows.Forms.ComboBox();
            this.forceRefreshCheckBox = new System.Windows.Forms.CheckBox();
            this.dynamicListsListView = new System.Windows.Forms.ListView();
            this.refreshButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDynamicLists
            // 
            this.labelDynamicLists.AutoSize = true;
            this.labelDynamicLists.Location = new System.Drawing.Point(9, 12);
            this.labelDynamicLists.Name = "labelDynamicLists";
            this.labelDynamicLists.Size = new System.Drawing.Size(67, 13);
            this.labelDynamicLists.TabIndex = 0;
            this.labelDynamicLists.Text = "Dynamic List";
            // 
            // dynamicListsComboBox
            // 
            this.dynamicListsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dynamicListsComboBox.FormattingEnabled = true;
            this.dynamicListsComboBox.Location = new System.Drawing.Point(99, 9);
            this.dynamicListsComboBox.Name = "dynamicListsComboBox";
            this.dynamicListsComboBox.Size = new System.Drawing.Size(202, 21);
            this.dynamicListsComboBox.TabIndex = 1;
            this.dynamicListsComboBox.SelectedIndexChanged += new System.EventHandler(this.dynamicListsComboBox_SelectedIndexChanged);
            // 
            // forceRefreshCheckBox
            // 
            this.forceRefreshCheckBox.AutoSize = true;
            this.forceRefreshCheckBox.Location = new System.Drawing.Point(388, 11);
            this.forceRefreshCheckBox.Name = "forceRefreshCheckBox";
            this.forceRefreshCheckBox.Size = new System.Drawing.Size(93, 17);
            this.forceRefreshCheckBox.TabIndex = 2;
            this.forceRefreshCheckBox.Text = "Force Refresh";
            this.forceRefreshCheckBox.UseVisualStyleBackColor = true;
            this.forceRefreshCheckBox.CheckedChanged += new System.EventHandler(this.forceRefreshCheckBox_CheckedChanged);
            // 
            // dynamicListsListView
            // 
            this.dynamicListsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dynamicListsListView.FullRowSelect = true;
            this.dynamicListsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.dynamicListsListView.Location = new System.Drawing.Point(4, 42);
            this.dynamicListsListView.Name = "dynamicListsListView";
            this.dynamicListsListView.Size = new System.Drawing.Size(501, 208);
            this.dynamicListsListView.TabIndex = 3;
            this.dynamicListsListView.UseCompatibleStateImageBehavior = false;
            this.dynamicListsListView.View = System.Windows.Forms.View.Details;
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(307, 7);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 5;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // DynamicListsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.dynamicListsListView);
            this.Controls.Add(this.forceRefreshCheckBox);
            this.Controls.Add(this.dynamicListsComboBox);
            this.Controls.Add(this.labelDynamicLists);
            this.Name = "DynamicListsView";
            this.Size = new System.Drawing.Size(508, 253);
            this.Load += new System.EventHandler(this.DynamicListsView_Load);
            this.VisibleChanged += new System.EventHandler(this.DynamicListsView_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Button refreshButton;
        #endregion
    }
}
