/*
 * Subscribes to eight ElroZoTapi events, and each handler formats its event's arguments into one
 * line of text. SetValue writes that text into a row named by the item, so a row appears the first
 * time its event arrives and is overwritten after that. The Refresh button only sends requests,
 * and the list changes only when a matching event comes in. Rows keep the order in which their
 * first events arrived.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Shared.Code;

namespace Lorritor.Applications.BrireNia.TestControls
{
    /// <summary>
    /// Ext Status tab: the extension state ElroZoTapi raises (current mode, caller ID, call
    /// forward, holding calls, ringing extensions, local site, area codes, page zones), one row
    /// per item with its last value. Refresh requests each of them from the core.
    /// </summary>
    public class ExtensionStatusView : UserControl
    {
        private Button refreshButton;
        private ListView statusListView;
        private ColumnHeader itemColumnHeader;
        private ColumnHeader valueColumnHeader;
        private System.ComponentModel.IContainer components = null;

        public ExtensionStatusView()
        {
            InitializeComponent();
            // Subscribing is skipped in the designer, so opening the control in the designer
            // doesn't hook the design-time process to the core's static events.
            if (!LorritorHelper.IsInDesignMode())
            {
                ElroZoTapi.CurrentModeChanged += new CurrentModeChangedUpdateEventHandler(ElroZoTapi_CurrentModeChanged);
                ElroZoTapi.CallerIdChanged += new CallerIdChangedUpdateEventHandler(ElroZoTapi_CallerIdChanged);
                ElroZoTapi.CallForwardChanged += new CallForwardChangedUpdateEventHandler(ElroZoTapi_CallForwardChanged);
                ElroZoTapi.HoldingCallsEvent += new HoldingCallsUpdateEventHandler(ElroZoTapi_HoldingCallsEvent);
                ElroZoTapi.RingingExtensionsEvent += new RingingExtensionsEventHandler(ElroZoTapi_RingingExtensionsEvent);
                ElroZoTapi.LocalSiteEvent += new LocalSiteEventHandler(ElroZoTapi_LocalSiteEvent);
                ElroZoTapi.AreaCodesEvent += new AreaCodesEventHandler(ElroZoTapi_AreaCodesEvent);
                ElroZoTapi.PageZonesAllowedEvent += new PageZonesAllowedEventHandler(ElroZoTapi_PageZonesAllowedEvent);
            }
        }

        /// <summary>
        /// Shows value in the row named item, adding the row the first time.
        /// </summary>
        private void SetValue(string item, string value)
        {
            // The Items indexer looks up a row by its Name key. Items.Add(item, item, -1) sets
            // both the key and the text to item, so the next call finds the same row. The empty
            // subitem added alongside it makes index 1 exist before it is written.
            ListViewItem lvi = statusListView.Items[item];
            if (lvi == null)
            {
                lvi = statusListView.Items.Add(item, item, -1);
                lvi.SubItems.Add("");
            }
            lvi.SubItems[1].Text = value;
        }

        private static string Join(ArrayList list)
        {
            // The list must hold only strings, or ToArray(typeof(string)) throws
            // InvalidCastException. An empty list gives an empty value.
            return String.Join(", ", (string[])list.ToArray(typeof(string)));
        }

        private void ElroZoTapi_CurrentModeChanged(CurrentModeEventArgs arg)
        {
            SetValue("Current Mode", String.Format("Mute {0}, DND {1}, Day/Night {2} (authorized {3}), VM Monitor {4}, Quick Switch {5}, Greeting Reminder {6}",
                arg.Mute, arg.Dnd, arg.LorritorDayNightMode, arg.DayNightModeAuthorized, arg.VoiceMailMonitorMode, arg.QuickSwitchReady, arg.PersonalGreetingReminder));
        }

        private void ElroZoTapi_CallerIdChanged(CallerIdEventArgs arg)
        {
            SetValue("Caller ID", String.Format("{0} {1}, Call ID {2}, CO Line {3}, Off Hook {4}, Recall {5}, Camped On {6}",
                arg.CallerName, arg.CallerNumber, arg.CallID, arg.CoLineNumber, arg.OffHookTime, arg.Recall, arg.CampedOn));
        }

        private void ElroZoTapi_CallForwardChanged(CallForwardEventArgs arg)
        {
            SetValue("Call Forward", String.Format("{0} {1}, No Answer {2} {3}",
                arg.CallFwdType, arg.CallFwdNumber, arg.CallFwdNAStatus, arg.CallFwdNaNumber));
        }

        private void ElroZoTapi_HoldingCallsEvent(HoldingCallsEventArgs arg)
        {
            string value = String.Format("System Wide {0}, Exclusive {1}", arg.SystemWideHolds, arg.ExclusiveHold);
            // Each held call adds a "; name number Port p time" part, so with no held calls the
            // row shows only the two hold counts.
            foreach (HeldCall heldCall in arg.HeldCallList)
            {
                value += String.Format("; {0} {1} Port {2} {3}", heldCall.Name, heldCall.Number, heldCall.Port, heldCall.Time);
            }
            SetValue("Holding Calls", value);
        }

        private void ElroZoTapi_RingingExtensionsEvent(RingingExtensionsEventArgs arg)
        {
            // The row name includes the event type, so each type keeps its own row, for example
            // one per distinct RingingExtensionEventType value.
            SetValue("Ringing " + arg.RingingExtensionEventType, Join(arg.NumbersList));
        }

        private void ElroZoTapi_LocalSiteEvent(LocalSiteEventArgs arg)
        {
            SetValue("Local Site", arg.Site);
        }

        private void ElroZoTapi_AreaCodesEvent(AreaCodesEventArgs arg)
        {
            // One event fills two rows, one for the 7-digit list and one for the 10-digit list.
            SetValue("Local 7 Digit Area Codes", Join(arg.Local7List));
            SetValue("Local 10 Digit Area Codes", Join(arg.Local10List));
        }

        private void ElroZoTapi_PageZonesAllowedEvent(PageZonesAllowedEventArgs arg)
        {
            SetValue("Page Zones Allowed", String.Format("Broadcast {0}, 0 {1}, 1 {2}, 2 {3}, 3 {4}, 4 {5}, 5 {6}, 6 {7}, 8 {8}, 9 {9}",
                arg.Broadcast, arg.PageZone0, arg.PageZone1, arg.PageZone2, arg.PageZone3, arg.PageZone4,
                arg.PageZone5, arg.PageZone6, arg.PageZone8, arg.PageZone9));
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            // There are seven requests here but eight events. Caller ID has no request, so its row
            // appears only when the core raises that event by itself.
            ElroZoTapi.RefreshCurrentMode();
            ElroZoTapi.RefreshCallForward();
            ElroZoTapi.RequestHoldingCalls();
            ElroZoTapi.RequestRingingExtensions();
            ElroZoTapi.RefreshLocalSiteNumber();
            ElroZoTapi.RefreshAreaCodeList();
            ElroZoTapi.RequestPageZonesAllowed();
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
            this.statusListView = new System.Windows.Forms.ListView();
            this.itemColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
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
            // statusListView
            // 
            this.statusListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.itemColumnHeader,
            this.valueColumnHeader});
            this.statusListView.FullRowSelect = true;
            this.statusListView.Location = new System.Drawing.Point(0, 35);
            this.statusListView.Name = "statusListView";
            this.statusListView.Size = new System.Drawing.Size(674, 201);
            this.statusListView.TabIndex = 1;
            this.statusListView.UseCompatibleStateImageBehavior = false;
            this.statusListView.View = System.Windows.Forms.View.Details;
            // 
            // itemColumnHeader
            // 
            this.itemColumnHeader.Text = "Item";
            this.itemColumnHeader.Width = 160;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 500;
            // 
            // ExtensionStatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.statusListView);
            this.Name = "ExtensionStatusView";
            this.Size = new System.Drawing.Size(677, 239);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
