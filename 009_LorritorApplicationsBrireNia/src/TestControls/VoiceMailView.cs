/*
 * A Windows Forms user control that lists voice mail messages and sends playback, delete, restore,
 * save-to-file, reply and callback requests for the selected row to the static LorritorVoiceMail
 * service. Outside design mode the constructor subscribes to three static service events. The list
 * notification rebuilds the rows, the call log notification records the current play or call
 * state, and the download notification drives the progress bar and the Save As / Cancel Save
 * toggle. The list and state notifications, selection changes and Load all finish in
 * RefreshButtons, which works out which buttons are enabled from the selected row's Status column
 * and the last recorded state. Each row's Tag holds the message ID that every action passes back
 * to the service.
 */
namespace Lorritor.Applications.BrireNia.TestControls
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.VoiceMail;
using Lorritor.CoreServices.ElroZo.Tapi.CallLog;


public class VoiceMailView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds one row per message; the subitem positions set by the column order are read back
        /// by index in RefreshButtons and the delete handler.
        /// </summary>
        private System.Windows.Forms.ListView    listViewVoiceMail;
        private System.Windows.Forms.ColumnHeader    columnHeaderDuration;
        private System.Windows.Forms.Button    buttonRefresh;
        private System.Windows.Forms.ColumnHeader    columnHeaderMsgID;
        private System.Windows.Forms.ColumnHeader    columnHeaderTimestamp;
        private System.Windows.Forms.ColumnHeader    columnHeaderAni;
        private System.Windows.Forms.ColumnHeader    columnHeaderCaller;
        private System.Windows.Forms.ColumnHeader    columnHeaderKSU;
        private System.Windows.Forms.ColumnHeader    columnHeaderStatus;
        /// <summary>
        /// The Enabled state of each action button is set only by RefreshButtons; Save As is also
        /// changed by the download handler and by the cancel path.
        /// </summary>
        private System.Windows.Forms.Button buttonWithStylePlay;
        private System.Windows.Forms.Button buttonWithStyleStop;
        private System.Windows.Forms.Button buttonWithStylePause;
        private System.Windows.Forms.Button buttonWithStyleRewind;
        private System.Windows.Forms.Button buttonWithStyleForward;
        private System.Windows.Forms.Button buttonWithStyleDelete;
        private System.Windows.Forms.Button buttonWithStyleSaveAs;
        private System.Windows.Forms.Button buttonWithStyleReply;
        private System.Windows.Forms.Button buttonWithStyleCallBack;
        private System.Windows.Forms.Button buttonWithStyleRestore;
        private System.Windows.Forms.Button buttonWithStyleOld;
        /// <summary>
        /// The progress bar and label start hidden and are shown and hidden only by the download
        /// event handler.
        /// </summary>
        private System.Windows.Forms.ProgressBar downloadProgressBar;
        private System.Windows.Forms.Label downloadLabel;
        /// <summary>
        /// Last state reported by CallLogStateNotificationEvent. While it is still Unknown,
        /// RefreshButtons treats playback as idle: with a row selected, Play and the non-transport
        /// buttons are enabled.
        /// </summary>
        private LorritorCPState callState = LorritorCPState.Unknown;
        /// <summary>
        /// True while a download is reported as unfinished, false once it completes, is cancelled
        /// or fails; the Save As click reads it to choose between starting a save and offering to
        /// cancel. RefreshButtons declares its own local of the same name and does not read this
        /// field.
        /// </summary>
        private bool downloading = false;


        public VoiceMailView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();


            // In the designer, no service events are hooked and no refresh is requested.
            if (!LorritorHelper.IsInDesignMode())
            {
                // These are static events, so the service holds a reference to this control
                // through its handlers.
                LorritorVoiceMail.VoiceMailNotificationEvent += new VoiceMailNotificationEventHandler(this.ElroZoTapi_VoiceMailNotificationEvent);
                LorritorVoiceMail.VoiceMailDownloadEvent += new VoiceMailDownloadEventHandler(this.ElroZoTapi_VoiceMailDownloadEvent);
                LorritorCallLog.CallLogStateNotificationEvent += new CallLogStateNotificationEventHandler(this.ElroZoTapi_CallLogStateNotificationEvent);

                // The list is still empty here, so this disables every action button until rows
                // arrive and one is selected.
                RefreshButtons();
                // Only requests the list; the rows are filled in later by
                // ElroZoTapi_VoiceMailNotificationEvent.
                LorritorVoiceMail.Refresh(true);
            }
        }


        #region Events

        private void VoiceMailView_Load(object sender, System.EventArgs e)
        {
            // Recomputes the button states again once the control is loaded.
            RefreshButtons();
        }


        /// <summary>
        /// Event fires when Lorritor Core updates Voice Mail List
        /// </summary>
        /// <param name="arg"></param>
        private void ElroZoTapi_VoiceMailNotificationEvent(VoiceMailNotificationEventArg arg)
        {
            // Any exception is logged with its stack trace and not rethrown, so a failure partway
            // leaves only the rows added so far.
            try
            {
                Trace.WriteLine("New Voice Mails");
                ListViewItem item = null;

                // Clearing also drops the selection, so the RefreshButtons call below disables the
                // action buttons until the user selects a row again.
                listViewVoiceMail.Items.Clear();

                // Rows appear in the dictionary's enumeration order.
                foreach(string key in arg.VoiceMailList.VoiceMailListDataDictionary.Keys)
                {
                    LorritorVoiceMailRow row = arg.VoiceMailList.VoiceMailListDataDictionary[key];

                    // Subitems must be added in column order: 0 ID, 1 time stamp, 2 duration, 3
                    // ANI, 4 caller, 5 KSU, 6 status. Indexes 5 and 6 are read back elsewhere.
                    item = listViewVoiceMail.Items.Add(row.MsgID);
                    item.SubItems.Add(row.TimeStamp);
                    item.SubItems.Add(row.Duration);
                    item.SubItems.Add(row.Ani);
                    item.SubItems.Add(row.Caller);
                    item.SubItems.Add(row.KsuType);
                    item.SubItems.Add(row.Status);
                    // Every action handler passes Tag.ToString() as the message ID.
                    item.Tag = row.MsgID;
                    Trace.WriteLine("ID " + row.MsgID);
                }

                RefreshButtons();
            }
            catch (Exception exc)
            {
                Log.OutputError("Exception - " + exc.Message + " - " + exc.StackTrace);
            }
        }


        /// <summary>
        /// Event fires when Lorritor Core updates CallLog State
        /// </summary>
        /// <param name="arg"></param>
        private void ElroZoTapi_CallLogStateNotificationEvent(CallLogStateNotificationEventArg arg)
        {
            Trace.WriteLine("ID " + arg.MsgID);
            Trace.WriteLine("State " + arg.CPState.ToString());

            // Only the state is kept; the message ID is traced but not stored.
            callState = arg.CPState;
            RefreshButtons();
        }


        /// <summary>
        /// Event fires on download progress
        /// </summary>
        /// <param name="arg"></param>
        private void ElroZoTapi_VoiceMailDownloadEvent(VoiceMailDownloadEventArg arg)
        {
            // A download counts as finished when the current block reaches the total, or when it
            // was cancelled or failed. For example, TotalBlocks 10 with CurrentBlock 10 takes this
            // branch.
            if(arg.TotalBlocks == arg.CurrentBlock || arg.Cancelled || arg.Error)
            {
                downloading = false;

                // The bar is filled, then four 250 ms sleeps with DoEvents between them hold the
                // full bar on screen for about a second before it is hidden. The handler's thread
                // stays busy for that time.
                downloadProgressBar.Value = downloadProgressBar.Maximum;
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
                Application.DoEvents();

                downloadProgressBar.Visible = false;
                downloadLabel.Visible = false;
                // Restores the button label after the Cancel Save text used during the download.
                buttonWithStyleSaveAs.Text = "Save As";
            }
            else
            {
                // Any other progress report marks a download in progress and turns Save As into a
                // cancel button.
                downloading = true;

                this.downloadProgressBar.Visible = true;
                this.downloadLabel.Visible = true;
                buttonWithStyleSaveAs.Text = "Cancel Save";
            }

            // An error is reported before the progress update below. Only a non-error report with
            // CurrentBlock 0 resets the bar's range.
            if(arg.Error)
            {
                MessageBox.Show("Error downloading Message - \n\n" + arg.ErrorMessage);
            }
            else if(arg.CurrentBlock == 0)
            {
                // Lowering Maximum to 0 first pulls Value back to 0, because ProgressBar clamps
                // Value to Maximum. The new range is then set.
                this.downloadProgressBar.Maximum = 0;
                this.downloadProgressBar.Maximum = arg.TotalBlocks;
                downloadLabel.Text = "Downloading . . . " + arg.FileLocation;
            }

            // Re-enables the button that the cancel path disables while waiting for the service.
            buttonWithStyleSaveAs.Enabled = true;
            downloadProgressBar.Value = arg.CurrentBlock;
        }


        /// <summary>
        /// The refreshed list arrives through the voice mail notification event.
        /// </summary>
        private void buttonRefresh_Click(object sender, System.EventArgs e)
        {
            LorritorVoiceMail.Refresh(true);
        }


        private void buttonWithStylePlay_Click(object sender, System.EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected; with none selected the click
            // does nothing.
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];

                if(item != null)
                {
                    // Button states do not change here; they change only when a call log state
                    // notification arrives.
                    LorritorVoiceMail.Play(item.Tag.ToString());
                }
            }
        }

        private void buttonWithStyleStop_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    LorritorVoiceMail.Stop(item.Tag.ToString());
                }
            }
        }

        private void buttonWithStylePause_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    LorritorVoiceMail.Pause(item.Tag.ToString());
                }
            }
        }

        private void buttonWithStyleRewind_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    LorritorVoiceMail.Rewind(item.Tag.ToString());
                }
            }
        }

        private void buttonWithStyleForward_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    LorritorVoiceMail.FastFwd(item.Tag.ToString());
                }
            }
        }

        private void buttonWithStyleDelete_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    // Reads the Status column, index 6, as the list handler filled it.
                    string status = item.SubItems[6].Text;

                    // A row whose status text is exactly "Deleted" is purged; any other status is
                    // sent to Delete. A message therefore goes through Delete before a later click
                    // can purge it.
                    if(status == "Deleted")
                        LorritorVoiceMail.Purge(item.Tag.ToString());
                    else
                        LorritorVoiceMail.Delete(item.Tag.ToString());

                    // Requests a new list so the status column reflects the change.
                    LorritorVoiceMail.Refresh(true);
                }
            }
        }

        private void buttonWithStyleSaveAs_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                // The downloading field chooses the mode: cancel a running download, or ask for a
                // file and start a save.
                if(downloading == true)
                {
                    DialogResult result = MessageBox.Show("Are you wish to cancel downloading the message?", Application.ProductName, MessageBoxButtons.YesNo);

                    if(result == DialogResult.Yes)
                    {
                        // The flag is read again after the modal question closes, so a download
                        // that ended while the box was shown is not cancelled.
                        if(downloading == true)
                        {
                            // The button stays disabled until the next download report re-enables
                            // it.
                            buttonWithStyleSaveAs.Enabled = false;
                            LorritorVoiceMail.CancelSaveWaveFile();
                        }
                    }
                }
                else
                {
                    ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                    if(item != null)
                    {
                        string filename = "";
						System.Windows.Forms.SaveFileDialog dialog = new SaveFileDialog();

						dialog.FileName = "";
						dialog.Title = "Save File...";
						dialog.Filter = "Wave Files (*.wav)|*.wav|All files (*.*)|*.*";
						dialog.FilterIndex = 1;

						if(dialog.ShowDialog() == DialogResult.OK)
						{
							filename = dialog.FileName;
                            string msgid = item.Tag.ToString();

							// A false return is reported to the user; a true return shows nothing
							// here.
							if(LorritorVoiceMail.SaveWaveFile(filename, msgid) == false)
							{
                                MessageBox.Show("Unable to save wave file, check network connection");
							}
                        }
                    }
                }
            }
        }

        private void buttonWithStyleReply_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    LorritorVoiceMail.Reply(item.Tag.ToString());
                }
            }
        }

        private void buttonWithStyleCallBack_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    LorritorVoiceMail.Callback(item.Tag.ToString());
                }
            }
        }

        private void buttonWithStyleRestore_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    // Restores the message, then requests a fresh list so its status is updated.
                    LorritorVoiceMail.Undelete(item.Tag.ToString());
                    LorritorVoiceMail.Refresh(true);
                }
            }
        }

        private void buttonWithStyleOld_Click(object sender, System.EventArgs e)
        {
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewVoiceMail.SelectedItems[0];
                
                if(item != null)
                {
                    // This button is enabled only for rows whose status is "New"; the list is then
                    // requested again.
                    LorritorVoiceMail.Save(item.Tag.ToString());
                    LorritorVoiceMail.Refresh(true);
                }
            }
        }

        private void listViewVoiceMail_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Every selection change recomputes the enabled buttons.
            RefreshButtons();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Method refreshes buttons based on list view selection
        /// </summary>
        private void RefreshButtons()
        {
            bool buttonsEnable = false;
            bool callIdle = false;
            // This local, not the field, is set only for the Paused state, where it keeps Play
            // enabled and the transport buttons disabled.
            bool downloading = false;
            string status = "";
            string ksuType = "";

            // Buttons are enabled only while a row is selected.
            if(listViewVoiceMail.SelectedItems.Count > 0)
            {
                buttonsEnable = true;

                ListViewItem item = listViewVoiceMail.SelectedItems[0];

                if(item != null)
                {
                    // Indexes 5 and 6 must match the subitem order built in the list handler.
                    ksuType = item.SubItems[5].Text;
                    status = item.SubItems[6].Text;
                }
            }

            // The resulting sets are as follows. BeginPlay enables Stop, Pause, Rewind and Forward
            // only. Paused enables Play only. EndPlay, Unknown or any other state enables Play and
            // the non-transport buttons. Replying and Calling disable everything. Restore and Old
            // also depend on the status.
            if(callState == LorritorCPState.BeginPlay)
            {
                callIdle = true;
            }
            else if(callState == LorritorCPState.Paused)
            {
                callIdle = true;
                downloading = true;
            }
            else if(callState == LorritorCPState.EndPlay)
            {
                callIdle = false;
            }
            else if(callState == LorritorCPState.Replying)
            {
                buttonsEnable = false;
            }
            else if(callState == LorritorCPState.Calling)
            {
                buttonsEnable = false;
            }

            // The non-short-circuit & and | give the same results as && and || here, since every
            // operand is a plain bool.
            buttonWithStylePlay.Enabled = (buttonsEnable == true & (callIdle == false | downloading == true));
            buttonWithStyleStop.Enabled = (buttonsEnable == true & (callIdle == true & downloading == false));
            buttonWithStylePause.Enabled = (buttonsEnable == true & (callIdle == true & downloading == false));
            buttonWithStyleRewind.Enabled = (buttonsEnable == true & (callIdle == true & downloading == false));
            buttonWithStyleForward.Enabled = (buttonsEnable == true & (callIdle == true & downloading == false));
            buttonWithStyleDelete.Enabled = (buttonsEnable == true & callIdle == false);
            buttonWithStyleSaveAs.Enabled = (buttonsEnable == true & callIdle == false);
            buttonWithStyleReply.Enabled = (buttonsEnable == true & callIdle == false);
            buttonWithStyleCallBack.Enabled = (buttonsEnable == true & callIdle == false);
            // Status comparisons are exact and case-sensitive: Restore needs "Deleted" and Old
            // needs "New".
            buttonWithStyleRestore.Enabled = (buttonsEnable == true & callIdle == false & status == "Deleted");
            buttonWithStyleOld.Enabled = (buttonsEnable == true & callIdle == false & status == "New");
        }
        #endregion


        #region Vx Designer Generated Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose; base.Dispose
			// disposes the child controls.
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
		            private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds every control and wires the click, selection and Load handlers. The list is
        /// single-select, full-row and in details view, and its column order defines the subitem
        /// indexes the code reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewVoiceMail = new System.Windows.Forms.ListView();
            this.columnHeaderMsgID = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderTimestamp = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderDuration = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderAni = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderCaller = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderKSU = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderStatus = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonRefresh = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStylePlay = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleStop = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStylePause = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleRewind = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleForward = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleDelete = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleSaveAs = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleReply = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleCallBack = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleRestore = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.buttonWithStyleOld = ((System.Windows.Forms.Button)(new System.Windows.Forms.Button()));
            this.downloadProgressBar = ((System.Windows.Forms.ProgressBar)(new System.Windows.Forms.ProgressBar()));
            this.downloadLabel = ((System.Windows.Forms.Label)(new System.Windows.Forms.Label()));
            this.SuspendLayout();
            // 
            // listViewVoiceMail
            // 
            this.listViewVoiceMail.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.listViewVoiceMail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                 this.columnHeaderMsgID,
                                                                                                 this.columnHeaderTimestamp,
                                                                                                 this.columnHeaderDuration,
                                                                                                 this.columnHeaderAni,
                                                                                                 this.columnHeaderCaller,
                                                                                                 this.columnHeaderKSU,
                                                                                                 this.columnHeaderStatus});
            this.listViewVoiceMail.FullRowSelect = true;
            this.listViewVoiceMail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewVoiceMail.HideSelection = false;
            this.listViewVoiceMail.Location = new System.Drawing.Point(3, 3);
            this.listViewVoiceMail.MultiSelect = false;
            this.listViewVoiceMail.Name = "listViewVoiceMail";
            this.listViewVoiceMail.ShowGroups = false;
            this.listViewVoiceMail.Size = new System.Drawing.Size(400, 362);
            this.listViewVoiceMail.TabIndex = 0;
            this.listViewVoiceMail.UseCompatibleStateImageBehavior = false;
            this.listViewVoiceMail.View = System.Windows.Forms.View.Details;
            this.listViewVoiceMail.SelectedIndexChanged += new System.EventHandler(this.listViewVoiceMail_SelectedIndexChanged);
            // 
            // columnHeaderMsgID
            // 
            this.columnHeaderMsgID.Text = "ID";
            // 
            // columnHeaderTimestamp
            // 
            this.columnHeaderTimestamp.Text = "Time Stamp";
            this.columnHeaderTimestamp.Width = 125;
            // 
            // columnHeaderDuration
            // 
            this.columnHeaderDuration.Text = "Duration";
            this.columnHeaderDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderDuration.Width = 100;
            // 
            // columnHeaderAni
            // 
            this.columnHeaderAni.Text = "ANI";
            this.columnHeaderAni.Width = 125;
            // 
            // columnHeaderCaller
            // 
            this.columnHeaderCaller.Text = "Caller";
            this.columnHeaderCaller.Width = 120;
            // 
            // columnHeaderKSU
            // 
            this.columnHeaderKSU.Text = "KSU";
            this.columnHeaderKSU.Width = 80;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 120;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonRefresh.Location = new System.Drawing.Point(409, 8);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonWithStylePlay
            // 
            this.buttonWithStylePlay.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStylePlay.Location = new System.Drawing.Point(409, 67);
            this.buttonWithStylePlay.Name = "buttonWithStylePlay";
            this.buttonWithStylePlay.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStylePlay.TabIndex = 2;
            this.buttonWithStylePlay.Text = "Play";
            this.buttonWithStylePlay.Click += new System.EventHandler(this.buttonWithStylePlay_Click);
            // 
            // buttonWithStyleStop
            // 
            this.buttonWithStyleStop.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleStop.Location = new System.Drawing.Point(410, 97);
            this.buttonWithStyleStop.Name = "buttonWithStyleStop";
            this.buttonWithStyleStop.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleStop.TabIndex = 3;
            this.buttonWithStyleStop.Text = "Stop";
            this.buttonWithStyleStop.Click += new System.EventHandler(this.buttonWithStyleStop_Click);
            // 
            // buttonWithStylePause
            // 
            this.buttonWithStylePause.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStylePause.Location = new System.Drawing.Point(409, 126);
            this.buttonWithStylePause.Name = "buttonWithStylePause";
            this.buttonWithStylePause.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStylePause.TabIndex = 4;
            this.buttonWithStylePause.Text = "Pause";
            this.buttonWithStylePause.Click += new System.EventHandler(this.buttonWithStylePause_Click);
            // 
            // buttonWithStyleRewind
            // 
            this.buttonWithStyleRewind.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleRewind.Location = new System.Drawing.Point(410, 155);
            this.buttonWithStyleRewind.Name = "buttonWithStyleRewind";
            this.buttonWithStyleRewind.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleRewind.TabIndex = 5;
            this.buttonWithStyleRewind.Text = "Rewind";
            this.buttonWithStyleRewind.Click += new System.EventHandler(this.buttonWithStyleRewind_Click);
            // 
            // buttonWithStyleForward
            // 
            this.buttonWithStyleForward.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleForward.Location = new System.Drawing.Point(409, 184);
            this.buttonWithStyleForward.Name = "buttonWithStyleForward";
            this.buttonWithStyleForward.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleForward.TabIndex = 6;
            this.buttonWithStyleForward.Text = "Forward";
            this.buttonWithStyleForward.Click += new System.EventHandler(this.buttonWithStyleForward_Click);
            // 
            // buttonWithStyleDelete
            // 
            this.buttonWithStyleDelete.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleDelete.Location = new System.Drawing.Point(410, 213);
            this.buttonWithStyleDelete.Name = "buttonWithStyleDelete";
            this.buttonWithStyleDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleDelete.TabIndex = 7;
            this.buttonWithStyleDelete.Text = "Delete";
            this.buttonWithStyleDelete.Click += new System.EventHandler(this.buttonWithStyleDelete_Click);
            // 
            // buttonWithStyleSaveAs
            // 
            this.buttonWithStyleSaveAs.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleSaveAs.Location = new System.Drawing.Point(410, 242);
            this.buttonWithStyleSaveAs.Name = "buttonWithStyleSaveAs";
            this.buttonWithStyleSaveAs.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleSaveAs.TabIndex = 8;
            this.buttonWithStyleSaveAs.Text = "SaveAs";
            this.buttonWithStyleSaveAs.Click += new System.EventHandler(this.buttonWithStyleSaveAs_Click);
            // 
            // buttonWithStyleReply
            // 
            this.buttonWithStyleReply.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleReply.Location = new System.Drawing.Point(410, 271);
            this.buttonWithStyleReply.Name = "buttonWithStyleReply";
            this.buttonWithStyleReply.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleReply.TabIndex = 9;
            this.buttonWithStyleReply.Text = "Reply";
            this.buttonWithStyleReply.Click += new System.EventHandler(this.buttonWithStyleReply_Click);
            // 
            // buttonWithStyleCallBack
            // 
            this.buttonWithStyleCallBack.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleCallBack.Location = new System.Drawing.Point(410, 300);
            this.buttonWithStyleCallBack.Name = "buttonWithStyleCallBack";
            this.buttonWithStyleCallBack.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleCallBack.TabIndex = 10;
            this.buttonWithStyleCallBack.Text = "Callback";
            this.buttonWithStyleCallBack.Click += new System.EventHandler(this.buttonWithStyleCallBack_Click);
            // 
            // buttonWithStyleRestore
            // 
            this.buttonWithStyleRestore.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleRestore.Location = new System.Drawing.Point(410, 329);
            this.buttonWithStyleRestore.Name = "buttonWithStyleRestore";
            this.buttonWithStyleRestore.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleRestore.TabIndex = 11;
            this.buttonWithStyleRestore.Text = "Restore";
            this.buttonWithStyleRestore.Click += new System.EventHandler(this.buttonWithStyleRestore_Click);
            // 
            // buttonWithStyleOld
            // 
            this.buttonWithStyleOld.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonWithStyleOld.Location = new System.Drawing.Point(410, 358);
            this.buttonWithStyleOld.Name = "buttonWithStyleOld";
            this.buttonWithStyleOld.Size = new System.Drawing.Size(75, 23);
            this.buttonWithStyleOld.TabIndex = 12;
            this.buttonWithStyleOld.Text = "Old";
            this.buttonWithStyleOld.Click += new System.EventHandler(this.buttonWithStyleOld_Click);
            // 
            // downloadProgressBar
            // 
            this.downloadProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.downloadProgressBar.Location = new System.Drawing.Point(7, 385);
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Size = new System.Drawing.Size(396, 10);
            this.downloadProgressBar.Step = 1;
            this.downloadProgressBar.TabIndex = 14;
            this.downloadProgressBar.Visible = false;
            // 
            // downloadLabel
            // 
            this.downloadLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.downloadLabel.AutoSize = true;
            this.downloadLabel.Location = new System.Drawing.Point(4, 368);
            this.downloadLabel.Name = "downloadLabel";
            this.downloadLabel.Size = new System.Drawing.Size(90, 13);
            this.downloadLabel.TabIndex = 13;
            this.downloadLabel.Text = "Downloading . . . ";
            this.downloadLabel.Visible = false;
            // 
            // VoiceMailView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.downloadProgressBar);
            this.Controls.Add(this.downloadLabel);
            this.Controls.Add(this.buttonWithStyleOld);
            this.Controls.Add(this.buttonWithStyleRestore);
            this.Controls.Add(this.buttonWithStyleCallBack);
            this.Controls.Add(this.buttonWithStyleReply);
            this.Controls.Add(this.buttonWithStyleSaveAs);
            this.Controls.Add(this.buttonWithStyleDelete);
            this.Controls.Add(this.buttonWithStyleForward);
            this.Controls.Add(this.buttonWithStyleRewind);
            this.Controls.Add(this.buttonWithStylePause);
            this.Controls.Add(this.buttonWithStyleStop);
            this.Controls.Add(this.buttonWithStylePlay);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.listViewVoiceMail);
            this.Name = "VoiceMailView";
            this.Size = new System.Drawing.Size(497, 398);
            this.Load += new System.EventHandler(this.VoiceMailView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

		#endregion
	}
}
