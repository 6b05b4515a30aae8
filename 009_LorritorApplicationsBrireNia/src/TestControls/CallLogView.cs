/*
 * A user control that lists call-log rows and lets the user redial or delete the selected row.
 * Outside design mode, the constructor subscribes to the call log's row and state notifications
 * and then asks it to refresh. Each row notification clears the list and rebuilds it from the
 * event's rows, putting each row's Id in the item's Tag. Call reads the Number and Caller cells of
 * the first selected item, and Delete passes its Tag text to the call log. Call and Delete are
 * enabled only while a row is selected.
 */
namespace Lorritor.Applications.BrireNia.TestControls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows.Forms;

	using Lorritor.Shared.Code;
	using Lorritor.CoreServices.ElroZo.Tapi;
	using Lorritor.CoreServices.ElroZo.Tapi.CallLog;

	public class CallLogView : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listViewCallLog;
		private System.Windows.Forms.ColumnHeader columnHeaderTimeStamp;
		private System.Windows.Forms.Button buttonWithStyleRefresh;
		private System.Windows.Forms.ColumnHeader columnHeaderDuration;
		private System.Windows.Forms.ColumnHeader columnHeaderNumber;
		private System.Windows.Forms.ColumnHeader columnHeaderCaller;
		private System.Windows.Forms.ColumnHeader columnHeaderCallType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button buttonWithStyleDelete;
		private System.Windows.Forms.Button buttonWithStyleCall;

		private LorritorCPState callState = LorritorCPState.Unknown;

		public CallLogView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Subscribing and refreshing are skipped while the designer hosts the control, so
			// design time never touches the call log.
			if (!LorritorHelper.IsInDesignMode())
			{
				LorritorCallLog.CallLogNotificationEvent += new CallLogNotificationEventHandler(ElroZoTapi_CallLogNotificationEvent);
				LorritorCallLog.CallLogStateNotificationEvent += new CallLogStateNotificationEventHandler(ElroZoTapi_CallLogStateNotificationEvent);
				// The handlers are attached before this call, so any notification the refresh
				// raises is already handled here.
				LorritorCallLog.Refresh();
				RefreshButtons();
			}
		}

		private void CallLogView_Load(object sender, System.EventArgs e)
		{
		}

		private void ElroZoTapi_CallLogNotificationEvent(CallLogNotificationEventArg arg)
		{
			Trace.WriteLine("New Call");

			// The list is rebuilt from scratch, so any selection is lost and the RefreshButtons
			// call at the end disables Call and Delete.
			listViewCallLog.Items.Clear();

			ListViewItem listViewItem = null;
			foreach (LorritorCallLogRow callLogRow in arg.CallLogList.Items)
			{
				// Subitems must keep the column order: time stamp, duration, number, caller, call
				// type. The Call handler reads Number at index 2 and Caller at index 3.
				listViewItem = listViewCallLog.Items.Add(callLogRow.TimeStamp);
				listViewItem.SubItems.Add(callLogRow.Duration);
				listViewItem.SubItems.Add(callLogRow.Number);
				listViewItem.SubItems.Add(callLogRow.Caller);
				listViewItem.SubItems.Add(callLogRow.CallLogType.ToString());

				// The row Id kept here is what Delete later turns back into a string to name the
				// entry.
				listViewItem.Tag = (object) callLogRow.Id;
			}

			RefreshButtons();
		}

		private void ElroZoTapi_CallLogStateNotificationEvent(CallLogStateNotificationEventArg arg)
		{
			// The reported state is stored, and the buttons are then recomputed from the current
			// selection.
			callState = arg.CPState;
			RefreshButtons();
		}

		private void buttonWithStyleRefresh_Click(object sender, System.EventArgs e)
		{
			LorritorCallLog.Refresh();
		}

		private void buttonWithStyleCall_Click(object sender, System.EventArgs e)
		{
			if (listViewCallLog.SelectedItems.Count > 0)
			{
				ListViewItem listViewItem = listViewCallLog.SelectedItems[0];
				if (listViewItem != null)
				{
					string callerName = listViewItem.SubItems[3].Text;
					string callNumber = listViewItem.SubItems[2].Text;
					// Spaces and hyphens are stripped before dialing, so "030 123-45" becomes
					// "03012345".
					callNumber = callNumber.Replace(" ", "");
					callNumber = callNumber.Replace("-", "");

					ElroZoTapi.DialNumber(callNumber, callerName);
				}
			}
		}

		private void buttonWithStyleDelete_Click(object sender, System.EventArgs e)
		{
			if (listViewCallLog.SelectedItems.Count > 0)
			{
				ListViewItem listViewItem = listViewCallLog.SelectedItems[0];
				if (listViewItem != null)
				{
					// The outcome is reported only through a message box, and the list is left as
					// it is.
					bool deleted = LorritorCallLog.DeleteEntry(listViewItem.Tag.ToString());

					if(deleted)
						MessageBox.Show("Deleted");
					else
						MessageBox.Show("Not Deleted");
				}
			}
		}

		private void listViewCallLog_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshButtons();
		}

		private void RefreshButtons()
		{
			// The selection count alone decides both buttons.
			if (listViewCallLog.SelectedItems.Count > 0)
			{
				buttonWithStyleCall.Enabled = true;
				buttonWithStyleDelete.Enabled = true;
			}
			else
			{
				buttonWithStyleCall.Enabled = false;
				buttonWithStyleDelete.Enabled = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.listViewCallLog = new System.Windows.Forms.ListView();
			this.columnHeaderTimeStamp = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDuration = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderNumber = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderCaller = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderCallType = new System.Windows.Forms.ColumnHeader();
			this.buttonWithStyleRefresh = new System.Windows.Forms.Button();
			this.buttonWithStyleDelete = new System.Windows.Forms.Button();
			this.buttonWithStyleCall = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewCallLog
			// 
			this.listViewCallLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewCallLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeaderTimeStamp,
																							  this.columnHeaderDuration,
																							  this.columnHeaderNumber,
																							  this.columnHeaderCaller,
																							  this.columnHeaderCallType});
			this.listViewCallLog.FullRowSelect = true;
			this.listViewCallLog.HideSelection = false;
			this.listViewCallLog.Location = new System.Drawing.Point(3, 2);
			this.listViewCallLog.Name = "listViewCallLog";
			this.listViewCallLog.Size = new System.Drawing.Size(393, 258);
			this.listViewCallLog.TabIndex = 0;
			this.listViewCallLog.UseCompatibleStateImageBehavior = false;
			this.listViewCallLog.View = System.Windows.Forms.View.Details;
			this.listViewCallLog.SelectedIndexChanged += new System.EventHandler(this.listViewCallLog_SelectedIndexChanged);
			// 
			// columnHeaderTimeStamp
			// 
			this.columnHeaderTimeStamp.Text = "Time Stamp";
			this.columnHeaderTimeStamp.Width = 120;
			// 
			// columnHeaderDuration
			// 
			this.columnHeaderDuration.Text = "Duration";
			this.columnHeaderDuration.Width = 120;
			// 
			// columnHeaderNumber
			// 
			this.columnHeaderNumber.Text = "Number";
			this.columnHeaderNumber.Width = 120;
			// 
			// columnHeaderCaller
			// 
			this.columnHeaderCaller.Text = "Caller";
			this.columnHeaderCaller.Width = 120;
			// 
			// columnHeaderCallType
			// 
			this.columnHeaderCallType.Text = "Call Type";
			this.columnHeaderCallType.Width = 120;
			// 
			// buttonWithStyleRefresh
			// 
			this.buttonWithStyleRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonWithStyleRefresh.Location = new System.Drawing.Point(402, 6);
			this.buttonWithStyleRefresh.Name = "buttonWithStyleRefresh";
			this.buttonWithStyleRefresh.Size = new System.Drawing.Size(75, 23);
			this.buttonWithStyleRefresh.TabIndex = 1;
			this.buttonWithStyleRefresh.Text = "Refresh";
			this.buttonWithStyleRefresh.Click += new System.EventHandler(this.buttonWithStyleRefresh_Click);
			// 
			// buttonWithStyleDelete
			// 
			this.buttonWithStyleDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonWithStyleDelete.Location = new System.Drawing.Point(402, 101);
			this.buttonWithStyleDelete.Name = "buttonWithStyleDelete";
			this.buttonWithStyleDelete.Size = new System.Drawing.Size(75, 23);
			this.buttonWithStyleDelete.TabIndex = 3;
			this.buttonWithStyleDelete.Text = "Delete";
			this.buttonWithStyleDelete.Click += new System.EventHandler(this.buttonWithStyleDelete_Click);
			// 
			// buttonWithStyleCall
			// 
			this.buttonWithStyleCall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonWithStyleCall.Location = new System.Drawing.Point(402, 72);
			this.buttonWithStyleCall.Name = "buttonWithStyleCall";
			this.buttonWithStyleCall.Size = new System.Drawing.Size(75, 23);
			this.buttonWithStyleCall.TabIndex = 2;
			this.buttonWithStyleCall.Text = "Call";
			this.buttonWithStyleCall.Click += new System.EventHandler(this.buttonWithStyleCall_Click);
			// 
			// CallLogView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonWithStyleCall);
			this.Controls.Add(this.buttonWithStyleDelete);
			this.Controls.Add(this.buttonWithStyleRefresh);
			this.Controls.Add(this.listViewCallLog);
			this.Name = "CallLogView";
			this.Size = new System.Drawing.Size(485, 260);
			this.Load += new System.EventHandler(this.CallLogView_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
