/*
 * Shows three fixed greeting slots in a grid and lets the user rename, record, play, delete and
 * choose the default greeting through the ManageGreetings type. Startup subscribes to two
 * ElroZoTapi events and asks for a refresh. When a ManageGreeting station programming notification
 * arrives, its ManageGreetings object is stored, RefreshUI copies names, recorded state and the
 * default flag into rows 0 to 2, and the view is enabled. A row's index plus one is the greeting
 * number passed to Record, Play and Delete and stored as DefaultRecording. The playing and
 * recording flags turn the Record and Play buttons into Stop until an on-hook extension status
 * clears them, and Shutdown removes both event handlers.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.VIP7.PribeLor
{
    public partial class ManageGreetingsView : StationProgrammingBaseView
    {
	    /// <summary>
	    /// Last ManageGreetings object taken from a ManageGreeting notification; it is null until
	    /// the first one arrives, and RefreshUI and UpdateButtons do nothing while it is null.
	    /// </summary>
	    private ManageGreetings manageGreetings = null;
	    /// <summary>
	    /// Set when Play starts a greeting and cleared only by an on-hook extension status; while
	    /// set, the Play button reads Stop.
	    /// </summary>
	    private bool playing = false;
	    /// <summary>
	    /// Set when Record starts and cleared only by an on-hook extension status; while set, the
	    /// Record button reads Stop.
	    /// </summary>
	    private bool recording = false;
	    /// <summary>
	    /// Raised while the constructor or RefreshUI writes grid cells, so that handlers which
	    /// check it ignore those programmatic changes.
	    /// </summary>
	    private bool initializing = false;

        //----------------------------------------------------------------------
        //	Procedures
        //----------------------------------------------------------------------
        #region Procedures

        public ManageGreetingsView()
        {
             // Grid events such as SelectionChanged can fire while rows are added and filled, so
             // the flag is raised before any grid work.
             initializing = true;

            //Tell Visual Studio to draw the form.
            InitializeComponent();

            //Disabled
            this.Enabled = false;

            //Hide done button
            doneButton.Visible = false;

            //add rows
            manageGreetingKryptonDataGridView.Rows.Add();
            manageGreetingKryptonDataGridView.Rows.Add();
            manageGreetingKryptonDataGridView.Rows.Add();

            //
            // Set Values for the first column
            //
            DataGridViewRow row = this.manageGreetingKryptonDataGridView.Rows[0];
            // Column 0 holds the read-only greeting number, one more than the row index: row 0
            // shows 1 and row 2 shows 3. Every later method indexes rows 0 to 2 directly.
            DataGridViewCell cell = row.Cells[0];
            cell.Value = "1";

            row = this.manageGreetingKryptonDataGridView.Rows[1];
            cell = row.Cells[0];
            cell.Value = "2";

            row = this.manageGreetingKryptonDataGridView.Rows[2];
            cell = row.Cells[0];
            cell.Value = "3";

            initializing = false;
        }

        private void ManageGreetingsView_Load(object sender, EventArgs e)
        {
             // Fills the rows only if manageGreetings is already set; otherwise the grid stays
             // blank until the notification handler calls RefreshUI.
             RefreshUI();
        }

        private void RefreshUI()
        {
            int index = -1;
            if (manageGreetingKryptonDataGridView.SelectedRows.Count > 0)
            {
                var selectedRow = manageGreetingKryptonDataGridView.SelectedRows[0];
                index = selectedRow.Index;
            }

             // Cell writes below run with the flag raised, so guarded grid handlers skip them.
             initializing = true;

            if (this.manageGreetings != null)
            {
                //
                // First Row
                //
                DataGridViewRow row = this.manageGreetingKryptonDataGridView.Rows[0];
                DataGridViewCell cell = row.Cells[1];
                cell.Value = manageGreetings.Greeting1Name;

                cell = row.Cells[2];
                if (manageGreetings.Greeting1Active)
                {
                    cell.Value = "Recorded";
                }
                else
                {
                    cell.Value = "Not Recorded";
                }

                // Each row compares DefaultRecording with its own greeting number, so at most one
                // row shows Yes; for example, DefaultRecording 2 gives No, Yes, No.
                cell = row.Cells[3];
                if (manageGreetings.DefaultRecording == 1)
                {
                    cell.Value = "Yes";
                }
                else
                {
                    cell.Value = "No";
                }

                //
                // row 2
                //
                row = this.manageGreetingKryptonDataGridView.Rows[1];
                cell = row.Cells[1];
                cell.Value = manageGreetings.Greeting2Name;

                cell = row.Cells[2];
                if (manageGreetings.Greeting2Active)
                {
                    cell.Value = "Recorded";
                }
                else
                {
                    cell.Value = "Not Recorded";
                }

                cell = row.Cells[3];
                if (manageGreetings.DefaultRecording == 2)
                {
                    cell.Value = "Yes";
                }
                else
                {
                    cell.Value = "No";
                }


                //
                // row 3
                //
                row = this.manageGreetingKryptonDataGridView.Rows[2];
                cell = row.Cells[1];
                cell.Value = manageGreetings.Greeting3Name;

                cell = row.Cells[2];
                if (manageGreetings.Greeting3Active)
                {
                    cell.Value = "Recorded";
                }
                else
                {
                    cell.Value = "Not Recorded";
                }

                cell = row.Cells[3];
                if (manageGreetings.DefaultRecording == 3)
                {
                    cell.Value = "Yes";
                }
                else
                {
                    cell.Value = "No";
                }


                // Buttons are recomputed here because recorded state may have changed, and that
                // state decides whether Play and Delete are enabled.
                UpdateButtons();
            }


             // Cleared even when manageGreetings was null and no cells were written.
             initializing = false;

        }

        public override void InitializeDialogMode(ref int width, ref int height)
        {
	        // Passes the dialog's client size back to the caller through the ref parameters.
	        width= 550;
	        height = 240;
            titleGroupBox.Text = "";
	        // In dialog mode the Done button, which the constructor hid, is shown so the user can
	        // close the dialog.
	        doneButton.Visible = true;
        }

        public override void Startup()
        {
            // Handlers are attached before the refresh requests, so any event raised in response
            // reaches this view.
            ElroZoTapi.ExtensionStatusChanged += new ExtensionStatusUpdateEventHandler(this.ElroZoTapi_ExtensionStatusChanged);
            ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);

            ManageGreetings.Refresh();
	        ElroZoTapi.RefreshExtensionStatus();
        }

        public override void Shutdown()
        {
            // Removing a new delegate works because delegates compare equal by target and method,
            // so the handler attached in Startup is detached.
            ElroZoTapi.ExtensionStatusChanged -= new ExtensionStatusUpdateEventHandler(this.ElroZoTapi_ExtensionStatusChanged);
            ElroZoTapi.StationProgrammingEvent -= new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
        }

        void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
        {
            // Other notification types are ignored; only ManageGreeting carries the
            // ManageGreetings object that is cast here.
            if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.ManageGreeting)
            {
                this.manageGreetings = ((ManageGreetings)stationProgrammingEventEventArg.StationProgrammingBase);
                RefreshUI();
                   // The view becomes usable only after the first such notification, since the
                   // constructor disabled it.
                   this.Enabled = true;
            }
        }

        private void greetingsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
	        UpdateButtons();
        }

        private void ElroZoTapi_ExtensionStatusChanged(ExtensionStatusEventArgs extensionStatusChangedEventArg)
        {
	        // An on-hook status is the only place the playing and recording flags are cleared, so
	        // the Record and Play buttons change from Stop back to their normal text here.
	        if (extensionStatusChangedEventArg.ExtHookMode == OffHookMode.OnHook)
	        {
		        playing = false;
		        recording = false;
	        }

	        UpdateButtons();
        }


        private void renameButton_Click(object sender, EventArgs e)
        {
        }

        private void recordButton_Click(object sender, EventArgs e)
        {
	        // A second click while recording sends Stop; the flag stays set until an on-hook
	        // status arrives.
	        if (recording)
	        {
		        ManageGreetings.Stop();
	        }
	        else
	        {
	            int index = -1;
	            if (manageGreetingKryptonDataGridView.SelectedRows.Count > 0)
	            {
	                DataGridViewRow selectedRow = manageGreetingKryptonDataGridView.SelectedRows[0];
	                index = selectedRow.Index;

	                // Greeting numbers start at 1 while row indexes start at 0, so row 1 records
	                // greeting 2. Without a selected row nothing is sent and the flag stays false.
	                ManageGreetings.Record(index + 1);
        		    
	                recording = true;
	            }
	        }
        }

        private void playButton_Click(object sender, EventArgs e)
        {
	        if (playing)
	        {
		        // Same pattern as Record: Stop while playing, otherwise play the greeting number
		        // of the selected row.
		        ManageGreetings.Stop();
	        }
	        else
	        {
	            int index = -1;
	            if (manageGreetingKryptonDataGridView.SelectedRows.Count > 0)
	            {
	                DataGridViewRow selectedRow = manageGreetingKryptonDataGridView.SelectedRows[0];
	                index = selectedRow.Index;

	                ManageGreetings.Play(index + 1);

	                playing = true;
	            }
	        }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            int index = -1;
            if (manageGreetingKryptonDataGridView.SelectedRows.Count > 0)
            {
                DataGridViewRow selectedRow = manageGreetingKryptonDataGridView.SelectedRows[0];
                index = selectedRow.Index;

	            // Sends the selected row's greeting number, so row 0 deletes greeting 1; with no
	            // selection nothing happens.
	            ManageGreetings.Delete(index + 1);
            }
        }

        private void defaultButton_Click(object sender, EventArgs e)
        {
            int index = -1;
            if (manageGreetingKryptonDataGridView.SelectedRows.Count > 0)
            {
                DataGridViewRow selectedRow = manageGreetingKryptonDataGridView.SelectedRows[0];
                index = selectedRow.Index;

                // Sets the default to the selected greeting number and commits it on the stored
                // instance; the Yes and No column changes only when RefreshUI next runs.
                manageGreetings.DefaultRecording = index + 1;
                manageGreetings.Commit();
            }
        }

        private void doneButton_Click(object sender, EventArgs e)
        {
            // Without a parent dialog the click does nothing.
            if (ParentDialog != null)
            {
                ParentDialog.DialogResult = DialogResult.OK;
            }
        }

        private void manageGreetingKryptonDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!initializing)
            {
            }
        }

        /// <summary>
        /// Recomputes the text and enabled state of all four action buttons from the selected row
        /// and the playing and recording flags. Record is enabled for any selected row 0 to 2, Play
        /// and Delete only when that row's greeting is recorded, and Default for any selection. For
        /// example, with row 1 selected, not playing, and Greeting2Active false, Play and Delete
        /// are disabled while Record and Default are enabled.
        /// </summary>
        private void UpdateButtons()
        {
            try
            {
                if (manageGreetings != null)
                {
                    bool selected = false;
                    int index = -1;
                    if (manageGreetingKryptonDataGridView.SelectedRows.Count > 0)
                    {
                        selected = true;
                        DataGridViewRow selectedRow = manageGreetingKryptonDataGridView.SelectedRows[0];
                        index = selectedRow.Index;
                    }

                    //Record Button
                    if (recording)
                    {
                        // While recording, the button acts as Stop and stays enabled only while a
                        // row is selected.
                        recordButton.Text = "Stop";
                        recordButton.Enabled = selected;
                    }
                    else
                    {
                        recordButton.Text = "Record";
                        if (index == 0)
                        {
                            recordButton.Enabled = selected;
                        }
                        else if (index == 1)
                        {
                            recordButton.Enabled = selected;
                        }
                        else if (index == 2)
                        {
                            recordButton.Enabled = selected;
                        }
                        else
                        {
                            // No selection leaves index at -1, which lands here.
                            recordButton.Enabled = false;
                        }

                    }

                    //Play Button
                    if (playing)
                    {
                        playButton.Text = "Stop";
                        playButton.Enabled = selected;
                    }
                    else
                    {
                        playButton.Text = "Play";
                        if (index == 0)
                        {
                            playButton.Enabled = selected && manageGreetings.Greeting1Active;
                        }
                        else if (index == 1)
                        {
                            playButton.Enabled = selected && manageGreetings.Greeting2Active;
                        }
                        else if (index == 2)
                        {
                            playButton.Enabled = selected && manageGreetings.Greeting3Active;
                        }
                        else
                        {
                            playButton.Enabled = false;
                        }
                    }

                    //delete button
                    if (index == 0)
                    {
                        deleteButton.Enabled = selected && manageGreetings.Greeting1Active;
                    }
                    else if (index == 1)
                    {
                        deleteButton.Enabled = selected && manageGreetings.Greeting2Active;
                    }
                    else if (index == 2)
                    {
                        deleteButton.Enabled = selected && manageGreetings.Greeting3Active;
                    }
                    else
                    {
                        deleteButton.Enabled = false;
                    }

                    //default button
                    defaultButton.Enabled = selected;
                }
            }
            catch (Exception ex)
            {
                // Any exception while updating buttons is written to the debug log with its
                // message and stack trace and is not rethrown, so buttons already changed keep
                // their new state.
                Log.OutputDebug("Crash Error - " + ex.Message + " - " + ex.StackTrace);
            }
        }
        #endregion

        private void manageGreetingKryptonDataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!initializing)
            {
                if (e.ColumnIndex == 1)
                {
                }
            }
        }

        private void manageGreetingKryptonDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (!initializing)
            {
                // Only the Name column is editable; the designer makes the other three columns
                // read-only.
                if (e.ColumnIndex == 1)
                {
                    DataGridViewRow row = this.manageGreetingKryptonDataGridView.Rows[e.RowIndex];
                    DataGridViewCell cell = row.Cells[e.ColumnIndex];

                    // Fallback names are used when the edited cell is null or empty; for example,
                    // clearing the name on row 2 stores "Greeting 3".
                    string name = "";
                    if (e.RowIndex == 0)
                    {
                        name = "Greeting 1";
                    }
                    else if (e.RowIndex == 1)
                    {
                        name = "Greeting 2";
                    }
                    else if (e.RowIndex == 2)
                    {
                        name = "Greeting 3";
                    }

                    if (!string.IsNullOrEmpty((string)cell.Value))
                    {
                        // Names longer than 64 characters are cut to their first 64; a
                        // 70-character entry keeps characters 0 to 63.
                        if (((string)cell.Value).Length > 64)
                        {
                            name = ((string)cell.Value).Substring(0, 64);
                        }
                        else
                        {
                            name = (string) cell.Value;
                        }
                    }

                    // The name goes to the greeting that matches the edited row.
                    if (e.RowIndex == 0)
                    {
                        this.manageGreetings.Greeting1Name = name;
                    }
                    else if (e.RowIndex == 1)
                    {
                        this.manageGreetings.Greeting2Name = name;
                    }
                    else if (e.RowIndex == 2)
                    {
                        this.manageGreetings.Greeting3Name = name;
                    }

                    // Each finished edit is committed at once, even if the name did not change.
                    this.manageGreetings.Commit();
                }
            }
        }

        private void manageGreetingKryptonDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {

            }
        }

        private void manageGreetingKryptonDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                // Selection changes made during the constructor or RefreshUI do not update the
                // buttons here; RefreshUI calls UpdateButtons itself when it has data.
                UpdateButtons();
            }
        }

        private void manageGreetingKryptonDataGridView_ColumnHeadersHeightChanged(object sender, EventArgs e)
        {
            // Forces the header height back to 23 whenever it changes, which keeps the grid's
            // fixed layout inside its group box.
            manageGreetingKryptonDataGridView.ColumnHeadersHeight = 23;
        }

	}
}
