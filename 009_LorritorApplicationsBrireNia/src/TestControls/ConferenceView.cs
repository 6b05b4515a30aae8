/*
 * Shows conference members and drives conference calls through ElroZoTapi for testing. Outside
 * design mode the constructor subscribes to two ElroZoTapi events: extension status updates cache
 * three flags, and conference status updates rebuild the member list. The Call and Join buttons
 * pick their action from those cached flags. Release removes the selected member by its call ID,
 * and Refresh asks ElroZoTapi to refresh the conference status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Shared.Code;

namespace Lorritor.Applications.BrireNia.TestControls
{
    /// <summary>
    /// Test panel whose buttons act on the extension and conference state reported by
    /// ElroZoTapi events.
    /// </summary>
    public class ConferenceView : UserControl
    {
        private Button releaseButton;
        private Button joinButton;
        private Button callConfButton;
        private TextBox addToConfTextBox;
        private Label label1;
        private ListView conferenceMembersListView;
        private ColumnHeader numColumnHeader;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader numberColumnHeader;
        private ColumnHeader callIDColumnHeader;
        private Button refreshButton;
        /// <summary>
        /// Cached copies of the last extension status. All start false, so until the first
        /// ExtensionStatusChanged arrives, the Call button dials and Join refuses.
        /// </summary>
        private bool conference = false;
        private bool connected = false;
        private bool extensionHold = false;
        private System.ComponentModel.IContainer components = null;

        public ConferenceView()
        {
            InitializeComponent();
            // Skipped in design mode so the designer does not subscribe to ElroZoTapi events.
            if (!LorritorHelper.IsInDesignMode())
            {
                ElroZoTapi.ConferenceStatusChanged += new ConferenceStatusChangedEventHandler(ElroZoTapi_ConferenceStatusChanged);

                ElroZoTapi.ExtensionStatusChanged += new ExtensionStatusUpdateEventHandler(ElroZoTapi_ExtensionStatusChanged);
            }
        }

        /// <summary>
        /// Only stores the flags; nothing on screen changes until a button handler reads them.
        /// </summary>
        private void ElroZoTapi_ExtensionStatusChanged(ExtensionStatusEventArgs extensionStatusChangedEventArg)
        {
            conference = extensionStatusChangedEventArg.Conference;
            connected = extensionStatusChangedEventArg.Connected;
            extensionHold = extensionStatusChangedEventArg.ExtensionHold;
        }

        private void ElroZoTapi_ConferenceStatusChanged(ConferenceStatusEventArgs conferenceStatusChangedEventArg)
        {
            int numCounter = 1;
            ListViewItem lvi = null;

            // The list is rebuilt from scratch on each update, so an empty ConferenceList leaves
            // it empty. Row numbers start at 1 and follow list order; for example, three members
            // give rows 1, 2 and 3.
            conferenceMembersListView.Items.Clear();

            foreach (ConferenceMember conferenceMember in conferenceStatusChangedEventArg.ConferenceList)
            {
                lvi = conferenceMembersListView.Items.Add(numCounter.ToString());
                lvi.SubItems.Add(conferenceMember.Name);
                lvi.SubItems.Add(conferenceMember.Number);
                lvi.SubItems.Add(conferenceMember.CallID);
                // The member object is kept in Tag so that Release can read its CallID later.
                lvi.Tag = conferenceMember;
                numCounter++;
            }
        }

        private void callConfButton_Click(object sender, EventArgs e)
        {
            string member = this.addToConfTextBox.Text;
            member = member.Trim();
            // Input that is empty or only whitespace does nothing, and the text box keeps its
            // contents.
            if (!string.IsNullOrEmpty(member))
            {
                // With neither a connected call nor a conference, the number is dialed as a new
                // call; otherwise it is added to the conference. Either way the text box is
                // cleared after the request.
                if (!connected && !conference)
                {
                    ElroZoTapi.DialNumber(member, "");
                    this.addToConfTextBox.Text = "";
                }
                else if(connected || conference)
                {
                    ElroZoTapi.AddToConference(member);
                    this.addToConfTextBox.Text = "";
                }
            }
        }

        private void joinButton_Click(object sender, EventArgs e)
        {
            // Joining needs a connected call plus either an active conference or an extension on
            // hold. For example, connected with hold true and conference false is accepted.
            if(connected && (conference || extensionHold))
                ElroZoTapi.JoinConference();
            else
                MessageBox.Show("Invalid state to join");
        }

        private void releaseButton_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected; with none selected the click
            // does nothing.
            if (conferenceMembersListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = conferenceMembersListView.SelectedItems[0];
                if (lvi.Tag != null)
                {
                    ConferenceMember confMem = (ConferenceMember)lvi.Tag;
                    ElroZoTapi.RemoveFromConference(confMem.CallID);
                }
            }
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            // The list view is not touched here; it is redrawn only when a ConferenceStatusChanged
            // event arrives.
            ElroZoTapi.RefreshConferenceStatus();
        }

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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.releaseButton = new System.Windows.Forms.Button();
            this.joinButton = new System.Windows.Forms.Button();
            this.callConfButton = new System.Windows.Forms.Button();
            this.addToConfTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.conferenceMembersListView = new System.Windows.Forms.ListView();
            this.numColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.numberColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.callIDColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.refreshButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // releaseButton
            // 
            this.releaseButton.Location = new System.Drawing.Point(457, 6);
            this.releaseButton.Name = "releaseButton";
            this.releaseButton.Size = new System.Drawing.Size(111, 23);
            this.releaseButton.TabIndex = 11;
            this.releaseButton.Text = "Release Member";
            this.releaseButton.UseVisualStyleBackColor = true;
            this.releaseButton.Click += new System.EventHandler(this.releaseButton_Click);
            // 
            // joinButton
            // 
            this.joinButton.Location = new System.Drawing.Point(302, 6);
            this.joinButton.Name = "joinButton";
            this.joinButton.Size = new System.Drawing.Size(75, 23);
            this.joinButton.TabIndex = 10;
            this.joinButton.Text = "Join";
            this.joinButton.UseVisualStyleBackColor = true;
            this.joinButton.Click += new System.EventHandler(this.joinButton_Click);
            // 
            // callConfButton
            // 
            this.callConfButton.Location = new System.Drawing.Point(221, 6);
            this.callConfButton.Name = "callConfButton";
            this.callConfButton.Size = new System.Drawing.Size(75, 23);
            this.callConfButton.TabIndex = 9;
            this.callConfButton.Text = "Call";
            this.callConfButton.UseVisualStyleBackColor = true;
            this.callConfButton.Click += new System.EventHandler(this.callConfButton_Click);
            // 
            // addToConfTextBox
            // 
            this.addToConfTextBox.Location = new System.Drawing.Point(114, 6);
            this.addToConfTextBox.Name = "addToConfTextBox";
            this.addToConfTextBox.Size = new System.Drawing.Size(100, 20);
            this.addToConfTextBox.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Add To Conference";
            // 
            // conferenceMembersListView
            // 
            this.conferenceMembersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conferenceMembersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.numColumnHeader,
            this.nameColumnHeader,
            this.numberColumnHeader,
            this.callIDColumnHeader});
            this.conferenceMembersListView.FullRowSelect = true;
            this.conferenceMembersListView.Location = new System.Drawing.Point(0, 35);
            this.conferenceMembersListView.MultiSelect = false;
            this.conferenceMembersListView.Name = "conferenceMembersListView";
            this.conferenceMembersListView.Size = new System.Drawing.Size(674, 201);
            this.conferenceMembersListView.TabIndex = 6;
            this.conferenceMembersListView.UseCompatibleStateImageBehavior = false;
            this.conferenceMembersListView.View = System.Windows.Forms.View.Details;
            // 
            // numColumnHeader
            // 
            this.numColumnHeader.Text = "#";
            this.numColumnHeader.Width = 30;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 200;
            // 
            // numberColumnHeader
            // 
            this.numberColumnHeader.Text = "Number";
            this.numberColumnHeader.Width = 120;
            // 
            // callIDColumnHeader
            // 
            this.callIDColumnHeader.Text = "Call ID";
            this.callIDColumnHeader.Width = 130;
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(599, 6);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 12;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // ConferenceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.releaseButton);
            this.Controls.Add(this.joinButton);
            this.Controls.Add(this.callConfButton);
            this.Controls.Add(this.addToConfTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.conferenceMembersListView);
            this.Name = "ConferenceView";
            this.Size = new System.Drawing.Size(677, 239);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
