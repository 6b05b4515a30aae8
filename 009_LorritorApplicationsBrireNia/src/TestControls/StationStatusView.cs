/*
 * Shows the status pushed through the static ElroZoTapi.StatusUpdate event as a summary line and
 * one list row per CO line and per station. Each event rebuilds the label and every row from the
 * delivered StationsStatus. The Refresh button only asks the core to send the status again, so the
 * view changes only when the event next fires.
 */
using System;
using System.Windows.Forms;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Shared.Code;

namespace Lorritor.Applications.BrireNia.TestControls
{
    /// <summary>
    /// Status tab: the station status that ElroZoTapi.StatusUpdate delivers, one row per CO line
    /// and per station. Refresh asks the core for it (RefreshStationStatus).
    /// </summary>
    public class StationStatusView : UserControl
    {
        private Button refreshButton;
        private Label summaryLabel;
        private ListView stationsListView;
        private ColumnHeader portColumnHeader;
        private ColumnHeader extensionColumnHeader;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader statusColumnHeader;
        private System.ComponentModel.IContainer components = null;

        public StationStatusView()
        {
            InitializeComponent();
            if (!LorritorHelper.IsInDesignMode())
            {
                // Subscribed only outside design mode, so the designer builds the control without
                // touching the core's static event.
                ElroZoTapi.StatusUpdate += new StationStatusUpdateEventHandler(ElroZoTapi_StatusUpdate);
            }
        }

        private void ElroZoTapi_StatusUpdate(StationStatusEventArg arg)
        {
            StationsStatus stationsStatus = arg.StationStatus;
            // A null status leaves the previous summary and rows as they were.
            if (stationsStatus == null)
                return;

            summaryLabel.Text = String.Format("System {0}   CO Lines: {1}   Extensions: {2}",
                stationsStatus.IpAddress, stationsStatus.CoLines, stationsStatus.Extensions);

            // BeginUpdate and EndUpdate hold off repainting while every row is cleared and
            // re-added, so the list redraws once.
            stationsListView.BeginUpdate();
            stationsListView.Items.Clear();

            // CO lines are labelled by position starting at 1, so the third PortStatus becomes "CO
            // 3". Its Extension and Name cells stay empty so that the status lands in the fourth
            // column.
            int coLine = 1;
            foreach (PortStatus portStatus in stationsStatus.CoLinesStatus)
            {
                ListViewItem lvi = stationsListView.Items.Add("CO " + coLine);
                lvi.SubItems.Add("");
                lvi.SubItems.Add("");
                lvi.SubItems.Add(portStatus.ToString());
                coLine++;
            }

            // Station rows follow all CO rows in the dictionary's enumeration order, each giving
            // port, extension, name and status.
            foreach (Station station in stationsStatus.StationPortDictionary.Values)
            {
                ListViewItem lvi = stationsListView.Items.Add(station.Port.ToString());
                lvi.SubItems.Add(station.Extension);
                lvi.SubItems.Add(station.Name);
                lvi.SubItems.Add(station.StationStatus.ToString());
            }
            stationsListView.EndUpdate();
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            // Nothing is redrawn here; the rows change only when StatusUpdate fires with the new
            // status.
            ElroZoTapi.RefreshStationStatus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.refreshButton = new System.Windows.Forms.Button();
            this.summaryLabel = new System.Windows.Forms.Label();
            this.stationsListView = new System.Windows.Forms.ListView();
            this.portColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.extensionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.statusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(6, 6);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 0;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // summaryLabel
            // 
            this.summaryLabel.AutoSize = true;
            this.summaryLabel.Location = new System.Drawing.Point(90, 11);
            this.summaryLabel.Name = "summaryLabel";
            this.summaryLabel.Size = new System.Drawing.Size(0, 13);
            this.summaryLabel.TabIndex = 1;
            // 
            // stationsListView
            // 
            this.stationsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stationsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.portColumnHeader,
            this.extensionColumnHeader,
            this.nameColumnHeader,
            this.statusColumnHeader});
            this.stationsListView.FullRowSelect = true;
            this.stationsListView.Location = new System.Drawing.Point(0, 35);
            this.stationsListView.Name = "stationsListView";
            this.stationsListView.Size = new System.Drawing.Size(674, 201);
            this.stationsListView.TabIndex = 2;
            this.stationsListView.UseCompatibleStateImageBehavior = false;
            this.stationsListView.View = System.Windows.Forms.View.Details;
            // 
            // portColumnHeader
            // 
            this.portColumnHeader.Text = "Port";
            this.portColumnHeader.Width = 60;
            // 
            // extensionColumnHeader
            // 
            this.extensionColumnHeader.Text = "Extension";
            this.extensionColumnHeader.Width = 80;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 200;
            // 
            // statusColumnHeader
            // 
            this.statusColumnHeader.Text = "Status";
            this.statusColumnHeader.Width = 120;
            // 
            // StationStatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.summaryLabel);
            this.Controls.Add(this.stationsListView);
            this.Name = "StationStatusView";
            this.Size = new System.Drawing.Size(677, 239);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
