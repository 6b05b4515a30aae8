/*
 * Drives a Windows Forms test dialog for telephony lines exposed through the ATAPI wrapper. The
 * TapiManager is initialized on load, and its lines are bound to a combo box; picking one shows
 * its addresses, version and capabilities. Connecting monitors the chosen line and subscribes to
 * its call events, which arrive possibly off the UI thread and are re-posted through BeginInvoke
 * before they touch controls. The list view keeps one row per TapiCall, stored in the row's Tag,
 * and the selected row decides which button captions and actions are offered. Button captions
 * double as state: click handlers compare them as literal strings, including their "&" mnemonics.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Lorritor.Applications.BrireNia.ATAPI;
using System.Text;
using System.Linq;

namespace Lorritor.Applications.BrireNia.TestControls
{
    /// <summary>
    /// Holds the connected line in _line, set by btnConn_Click and read by the call event handlers,
    /// dialing and exit, so those paths assume a connect has happened first.
    /// </summary>
    public class TapiTestDlg : Form
    {
        private TapiLine _line;
        /// <summary>
        /// Indexes into a row's SubItems, where index 0 is the row's own text (the line name), so 1
        /// is the call id, 2 the state, 3 the caller and 4 the called party, matching the five
        /// column headers.
        /// </summary>
        private const int COLUMNS_CID = 1;
        private const int COLUMNS_STATE = 2;
        private const int COLUMNS_CALLER = 3;
        private const int COLUMNS_CALLED = 4;
        /// <summary>
        /// Created with the form but only usable after Initialize succeeds in Form1_Load; Shutdown
        /// is called from both the closing handler and the exit button.
        /// </summary>
        private TapiManager _mgr = new TapiManager("TAPI_Tester.Net4");
        /// <summary>
        /// Built once when the form is constructed as month/day/year followed by " - ", so every
        /// log entry carries that date as its prefix, with the current time of day appended per
        /// entry.
        /// </summary>
        private string today = System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + "/" + System.DateTime.Now.Year + " - ";
        /// <summary>
        /// InitializeComponent must run first because LogActivity writes into rtbActivity, which it
        /// creates.
        /// </summary>
        public TapiTestDlg()
        {
            InitializeComponent();
            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - TAPI Tester started;" + Environment.NewLine);
        }

        #region TAPI manager integration
        private void Form1_Load(object sender, EventArgs e)
        {
            // Initialize reports success as a bool rather than throwing; only on success are the
            // lines bound, so a failed start leaves the combo box empty and nothing else can be
            // selected.
            if (_mgr.Initialize())
            {
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - TSP manager activated;" + Environment.NewLine);
                // Binding the line list lets comboBox1_SelectedIndexChanged fill in addresses and
                // capabilities for whichever line becomes selected.
                cbxTSPS.DataSource = _mgr.Lines;
            }
            else
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - TAPI manager failed;" + Environment.NewLine);
        }

        private void Tapi_Test_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the one caused by btnExit_Click setting DialogResult.
            _mgr.Shutdown();
            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - TAPI manager shut down;" + Environment.NewLine);
        }

        #endregion TAPI manager integration
        #region TAPI line handling
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection means the bound list had no lines, which is logged instead of
            // shown.
            if (cbxTSPS.SelectedItem != null)
            {
                TapiLine tl = (TapiLine)cbxTSPS.SelectedItem;
                lbxDevices.DataSource = tl.Addresses;

                StringBuilder sb = new StringBuilder();
                // The version is split into two 16-bit halves: the high word is printed first and
                // the low word second, so a value of 0x00020001 prints as "2.1".
                sb.AppendFormat("Device ID: {0}\n", tl.Id);
                sb.AppendFormat("Negotiated Version: {0}.{1}",
                    ((long)tl.NegotiatedVersion & 0xffff0000) >> 16,
                    (long)tl.NegotiatedVersion & 0xffff);
                sb.Append("\n");
                // Capabilities is formatted with the "f" specifier; the following Replace then
                // turns every "\n" in the built text, including any inside that formatted text,
                // into the platform line ending for the rich text box.
                sb.Append(tl.Capabilities.ToString("f"));
                sb.Replace("\n", Environment.NewLine);
                rtbCaps.Text = sb.ToString();
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Device changed to ID " + tl.Id + " - '" + tl.Name + "';" + Environment.NewLine);
            }
            else
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - No TSPs found in the system... how odd;" + Environment.NewLine);
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            if (cbxTSPS.SelectedItem != null)
            {
                TapiLine tl = (TapiLine)cbxTSPS.SelectedItem;
                // Passes this form's window handle, so any configuration UI the line opens has
                // this dialog as its owner.
                tl.Config(this.Handle, null);
            }
        }

        private void btnConn_Click(object sender, EventArgs e)
        {
            // Connect is taken only when a line is selected and the caption still reads
            // "C&onnect"; the caption is switched to "D&isconnect" only after monitoring starts,
            // so a failed seize leaves the button in connect mode.
            if (cbxTSPS.SelectedItem != null && this.btnConn.Text == "C&onnect")
            {
                _line = (TapiLine)cbxTSPS.SelectedItem;
                try
                {
                    // Handlers are attached before Monitor so call events raised as soon as
                    // monitoring begins are not missed.
                    _line.NewCall += new EventHandler<NewCallEventArgs>(OnNewCall);
                    _line.CallStateChanged += new EventHandler<CallStateEventArgs>(OnCallStateChanged);
                    _line.CallInfoChanged += new EventHandler<CallInfoChangeEventArgs>(OnCallInfoChanged);
                    _line.Monitor();
                    // Enabling btnADR with the dial box shown puts the panel in dial mode until a
                    // call row is selected.
                    btnADR.Enabled = true;
                    lblDial.Visible = true;
                    cbxDial.Visible = true;
                    this.rtbActivity.Text += today + System.DateTime.Now.TimeOfDay + " - Device '" + _line.Name + "' seized and awaiting activity;" + Environment.NewLine;
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Device ID: {0}\n", _line.Id);
                    sb.AppendFormat("Negotiated Version: {0}.{1}",
                        ((long)_line.NegotiatedVersion & 0xffff0000) >> 16,
                        (long)_line.NegotiatedVersion & 0xffff);
                    sb.Append("\n");
                    sb.Append(_line.Capabilities.ToString("f"));
                    sb.Replace("\n", Environment.NewLine);
                    this.LogActivity(sb.ToString());
                    // Moving the caret to the end and scrolling keeps the newest log text in view
                    // after the capability dump.
                    this.rtbActivity.SelectionStart = this.rtbActivity.Text.Length;
                    this.rtbActivity.ScrollToCaret();
                    this.btnConn.Text = "D&isconnect";
                    // Calls already present on the line when monitoring starts get rows here,
                    // built the same way as in OnNewCall, so they can be selected and handled like
                    // new ones.
                    TapiCall[] tc = _line.GetCalls();
                    foreach (TapiCall tcx in tc)
                    {
                        ListViewItem lvi = new ListViewItem(_line.Name);
                        lvi.Tag = tcx;
                        lvi.SubItems.AddRange(new string[] { string.Format("0x{0:X}", tcx.Id),
                                                                   tcx.CallState.ToString(),
                                                                   string.Format("{0} {1}", tcx.CallerId, tcx.CallerName),
                                                                   string.Format("{0} {1}", tcx.CalledId, tcx.CalledName)});
                        lvCalls.Items.Add(lvi);
                        this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Call added for '" + tcx.CallerId.ToString() + "' : '" + tcx.CallState.ToString() + "';" + Environment.NewLine);
                    }
                }
                catch (TapiException ex)
                {
                    this.LogError(ex.Message + " - " + ex.StackTrace + " - " + ex.StackTrace);
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - '" + _line.Name + "' could not be seized;" + Environment.NewLine);
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Error: '" + ex.Message + "';" + Environment.NewLine);
                }
            }
            else if (this.btnConn.Text == "D&isconnect")
            {
                try
                {
                    _line.Close();
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - '" + _line.Name + "' was closed;" + Environment.NewLine);
                    this.btnConn.Text = "C&onnect";
                }
                catch (TapiException ex)
                {
                    this.LogError(ex.Message + " - " + ex.StackTrace);
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - '" + _line.Name + "' could not be closed;" + Environment.NewLine);
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Error: '" + ex.Message + "';" + Environment.NewLine);
                }
            }
        }
        void OnRinging(object sender, RingEventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler<RingEventArgs> eh = new EventHandler<RingEventArgs>(OnRinging);
                BeginInvoke(eh, new object[] { sender, e });
            }
        }
        #endregion TAPI line handling
        #region TAPI call handling
        /// <summary>
        /// When raised off the UI thread, the handler re-posts itself with the same arguments
        /// through BeginInvoke and returns; the posted call then takes the else branch on the UI
        /// thread. The dial path also calls it directly from the UI thread to add a row for a call
        /// it created.
        /// </summary>
        void OnNewCall(object sender, NewCallEventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler<NewCallEventArgs> eh = new EventHandler<NewCallEventArgs>(OnNewCall);
                BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Call added for '" + e.Call.CallerId.ToString() + "' : '" + e.Call.CallState.ToString() + "';" + Environment.NewLine);
                TapiLine tl = _line;
                TapiCall t = e.Call;
                // The row text is the monitored line's name; Tag keeps the TapiCall object itself,
                // which later handlers match by reference.
                ListViewItem lvi = new ListViewItem(tl.Name);
                lvi.Tag = t;
                lvi.SubItems.AddRange(new string[] { string.Format("0x{0:X}", t.Id),
                                                       t.CallState.ToString(),
                                                       string.Format("{0} {1}", t.CallerId, t.CallerName),
                                                       string.Format("{0} {1}", t.CalledId, t.CalledName)});
                lvCalls.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Uses the same BeginInvoke re-posting as OnNewCall, so the list view and buttons are only
        /// changed on the UI thread.
        /// </summary>
        void OnCallStateChanged(object sender, CallStateEventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler<CallStateEventArgs> eh = new EventHandler<CallStateEventArgs>(OnCallStateChanged);
                BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                // The wording follows the call's origin: Inbound gives "from", Outbound gives
                // "to", and any other origin gives "with", followed by the caller id and the old
                // and new states.
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Call " + (e.Call.CallOrigin == CallOrigins.Inbound ? "from" : e.Call.CallOrigin == CallOrigins.Outbound ? "to" : "with") + " '" + e.Call.CallerId.ToString() + "' changed from '" + e.OldCallState.ToString() + "' to '" + e.CallState.ToString() + "';" + Environment.NewLine);
                TapiLine tl = _line;
                TapiCall t = e.Call;
                foreach (ListViewItem lvi in lvCalls.Items)
                {
                    // Rows are matched by reference to the event's call object, so a call without
                    // a row, for example one never added through OnNewCall or GetCalls, is
                    // silently ignored.
                    if (lvi.Tag == t)
                    {
                        lvi.SubItems[COLUMNS_STATE].Text = t.CallState.ToString();
                        // Buttons are only recalculated when the changed call is the selected one,
                        // so a state change on another row does not alter the panel.
                        if (GetActiveCall() == t)
                            AdjustButtonState(t);
                        // An Idle call is disposed and its row removed, so GetActiveCall can no
                        // longer hand it to the button handlers; the break right after stops the
                        // loop once the collection has changed.
                        if (t.CallState == CallState.Idle)
                        {
                            t.Dispose();
                            lvCalls.Items.Remove(lvi);
                        }
                        break;
                    }
                }
            }
        }

        private void OnCallInfoChanged(object sender, CallInfoChangeEventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler<CallInfoChangeEventArgs> eh = new EventHandler<CallInfoChangeEventArgs>(OnCallInfoChanged);
                BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                TapiLine tl = _line;
                TapiCall t = e.Call;
                // The change code is treated as bit flags: if either NumberChanged or
                // CallerInfoChanged is set the masked value is nonzero and both party columns are
                // rewritten; any other change alone leaves the row untouched.
                if ((e.Change & (CallInfoChangeCodes.NumberChanged | CallInfoChangeCodes.CallerInfoChanged)) > 0)
                {
                    foreach (ListViewItem lvi in lvCalls.Items)
                    {
                        if (lvi.Tag == t)
                        {
                            lvi.SubItems[COLUMNS_CALLER].Text = string.Format("{0} {1}", t.CallerId, t.CallerName);
                            lvi.SubItems[COLUMNS_CALLED].Text = string.Format("{0} {1}", t.CalledId, t.CalledName);
                            break;
                        }
                    }
                }
            }
        }
        #endregion TAPI call handling
        #region Display status
        delegate void StringCallback(string p);
        /// <summary>
        /// When called off the UI thread it re-posts itself through BeginInvoke; on the UI thread
        /// it shows the text in the status bar and starts timer1, whose tick clears it again.
        /// </summary>
        void LogError(string p)
        {
            if (this.InvokeRequired)
            {
                StringCallback sb = new StringCallback(LogError);
                BeginInvoke(sb, new object[] { p });
            }
            else
            {
                toolStripStatusLabel1.Text = p;
                timer1.Enabled = true;
            }
        }
        delegate void ActivityCallback(string p);
        /// <summary>
        /// Appends by reassigning the whole Text of the rich text box, re-posting through
        /// BeginInvoke first when called from another thread such as an asynchronous completion
        /// callback.
        /// </summary>
        void LogActivity(string p)
        {
            if (this.InvokeRequired)
            {
                ActivityCallback ac = new ActivityCallback(LogActivity);
                BeginInvoke(ac, new object[] { p });
            }
            else
                this.rtbActivity.Text += p;
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes each LogError message clear on a single tick (the
            // interval is 500 ms) instead of repeating.
            timer1.Enabled = false;
            toolStripStatusLabel1.Text = string.Empty;
        }
        #endregion Display status
        #region Control call handling
        private void lvCalls_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With MultiSelect off at most one row is selected; deselecting every row passes null,
            // which puts the panel back into dial mode.
            AdjustButtonState(GetActiveCall());
        }

        private TapiCall GetActiveCall()
        {
            // Returns the Tag of the single selected row, or null when nothing is selected.
            if (lvCalls.SelectedItems.Count > 0)
                return (TapiCall)lvCalls.SelectedItems[0].Tag;
            else
                return null;
        }
        private void AdjustButtonState(TapiCall tCall)
        {
            if (tCall != null)
            {
                // Caption choice for an outbound call: CanDrop gives "&Release", otherwise
                // "&Dial". For any other origin: CanAnswer gives "&Answer", else CanDrop gives
                // "&Release", else "&Dial". A ringing inbound call with CanAnswer set therefore
                // shows "&Answer", and btnADR_Click branches on exactly these strings.
                this.btnADR.Text = tCall.CallOrigin == CallOrigins.Outbound ? tCall.Features.CanDrop ? "&Release" : "&Dial" : tCall.Features.CanAnswer ? "&Answer" : tCall.Features.CanDrop ? "&Release" : "&Dial";
                // The dial number box is only meaningful in dial mode, so it is hidden for answer
                // and release.
                if (btnADR.Text != "&Dial")
                {
                    this.cbxDial.Visible = false;
                    this.lblDial.Visible = false;
                }
                // The action button is enabled and shown only when the call offers at least one of
                // answer, drop or dial.
                this.btnADR.Enabled = tCall.Features.CanAnswer || tCall.Features.CanDrop || tCall.Features.CanDial ? true : false;
                this.btnADR.Visible = tCall.Features.CanAnswer || tCall.Features.CanDrop || tCall.Features.CanDial ? true : false;
                // Hold and transfer are offered for every selected call whatever its features;
                // their handlers depend on taking ownership succeeding.
                this.btnHold.Enabled = true;
                this.btnHold.Visible = true;
                this.btnXfer.Enabled = true;
                this.btnXfer.Visible = true;
                this.lblXfer.Visible = true;
                this.cbxXfer.Visible = true;
            }
            else
            {
                // With no call selected the panel resets to dial mode and the hold caption goes
                // back to "&Hold", so the next selected call starts in hold mode.
                this.btnADR.Text = "&Dial";
                this.cbxDial.Visible = true;
                this.lblDial.Visible = true;
                this.btnADR.Enabled = true;
                this.btnADR.Visible = true;
                this.btnHold.Text = "&Hold";
                this.btnHold.Enabled = false;
                this.btnHold.Visible = false;
                this.btnXfer.Enabled = false;
                this.btnXfer.Visible = false;
                this.lblXfer.Visible = false;
                this.cbxXfer.Visible = false;
            }
        }
        private void btnHold_Click(object sender, EventArgs e)
        {
            TapiCall call = this.GetActiveCall();
            if (call != null)
            {
                // Ownership is requested before any call action; if it fails the reason has
                // already been logged and the click does nothing more.
                if (!this.AdjustCallPrivilege(call))
                    return;
                if (this.btnHold.Text == "&Hold")
                {
                    // The caption is switched as soon as the request is issued, before the hold
                    // outcome is known.
                    this.btnHold.Text = "&Unhold";
                    // The lambda runs when the asynchronous hold completes; EndHold surfaces any
                    // failure as a TapiException, which is logged, and LogActivity marshals back
                    // to the UI thread if needed.
                    call.BeginHold(ar =>
                    {
                        this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempting to hold call;" + Environment.NewLine);
                        try
                        {
                            call.EndHold(ar);
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - The call is on hold;" + Environment.NewLine);
                        }
                        catch (TapiException ex)
                        {
                            this.LogError(ex.Message + " - " + ex.StackTrace);
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Cannot hold the call: '" + ex.Message + "';" + Environment.NewLine);
                        }
                    }, null);

                }
                else if (this.btnHold.Text == "&Unhold")
                {
                    this.btnHold.Text = "&Hold";
                    // Mirrors the hold branch: the caption returns to "&Hold" at once and
                    // EndUnhold inside the completion callback reports any failure.
                    call.BeginUnhold(ar =>
                    {
                        this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempting to pick up the held call;" + Environment.NewLine);
                        try
                        {
                            call.EndUnhold(ar);
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Call picked up from hold;" + Environment.NewLine);
                        }
                        catch (TapiException ex)
                        {
                            this.LogError(ex.Message + " - " + ex.StackTrace);
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Unable to pick the call up from hold: '" + ex.Message + "';" + Environment.NewLine);
                        }
                    }, null);
                }
            }
        }

        private void btnXfer_Click(object sender, EventArgs e)
        {
            TapiCall call = this.GetActiveCall();
            if (call != null)
            {
                if (!this.AdjustCallPrivilege(call))
                    return;
                // The transfer number must be non-empty, must keep at least one character after
                // ParsePhone filtering, and the call must report CanBlindTransfer; each failed
                // check logs its own reason instead of transferring.
                if (this.cbxXfer.Text.Length > 0)
                {
                    string strPhone = ParsePhone(cbxXfer.Text);
                    if (strPhone.Length > 0)
                    {
                        if (call.Features.CanBlindTransfer)
                        {
                            // The cleaned number is passed as the transfer target with 0 as the
                            // second argument.
                            call.BlindTransfer(strPhone, 0);
                        }
                        else
                        {
                            this.LogError("This device cannot perform a blind transfer!");
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to transfer failed - 'BlindTransfer Not Supported';" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        this.LogError("The transfer-to number is not valid. Entries can only contain the following chracters: [0-9][,][#][*].");
                        this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to transfer failed - 'Invalid transfer-to number';" + Environment.NewLine);
                    }
                }
                else
                {
                    this.LogError("You must enter a number to transfer to.");
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to transfer failed - 'Null transfer-to number';" + Environment.NewLine);
                }
                if (this.btnXfer.Text == "&Hold")
                {
                    this.btnXfer.Text = "&Unhold";
                    call.BeginHold(ar =>
                    {
                        this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempting to hold call;" + Environment.NewLine);
                        try
                        {
                            call.EndHold(ar);
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - The call is on hold;" + Environment.NewLine);
                        }
                        catch (TapiException ex)
                        {
                            this.LogError(ex.Message + " - " + ex.StackTrace);
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Cannot hold the call: '" + ex.Message + "';" + Environment.NewLine);
                        }
                    }, null);

                }
            }
        }

        /// <summary>
        /// Returns true once the call's Privilege is set to Owner and false when the wrapper throws
        /// a TapiException, logging the outcome either way, so callers can stop early.
        /// </summary>
        private bool AdjustCallPrivilege(TapiCall call)
        {
            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempting to take call ownership;" + Environment.NewLine);
            try
            {
                call.Privilege = Privilege.Owner;
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - We now own the call;" + Environment.NewLine);
                return true;
            }
            catch (TapiException ex)
            {
                this.LogError(string.Format("Cannot set ownership: {0}", ex.Message));
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Cannot set ownership: '" + ex.Message + "';" + Environment.NewLine);
            }
            return false;
        }
        /// <summary>
        /// Exit runs in order: close the line if connected, shut down the manager, then set
        /// DialogResult. A failure at either step logs and returns, leaving the dialog open.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (_line != null)
                    {
                        // The name is read before Close so the log entry does not depend on the
                        // line object after it has been closed.
                        string n = _line.Name;
                        _line.Close();
                        this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - '" + n + "' was closed;" + Environment.NewLine);
                    }
                }
                catch (TapiException ex)
                {
                    this.LogError(ex.Message + " - " + ex.StackTrace);
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - '" + _line.Name + "' could not be closed;" + Environment.NewLine);
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Error: '" + ex.Message + "';" + Environment.NewLine);
                    return;
                }
                try
                {
                    _mgr.Shutdown();
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - TSP Manager destroyed;" + Environment.NewLine);
                }
                catch (TapiException ex)
                {
                    this.LogError(ex.Message + " - " + ex.StackTrace);
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - TSP Manager could not be destroyed;" + Environment.NewLine);
                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Error: '" + ex.Message + "';" + Environment.NewLine);
                    return;
                }
                // When the form is shown modally, setting DialogResult closes it and reports OK to
                // the caller.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                this.LogError(string.Format("Cannot exit: {0}", ex.Message));
                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to exit application failed: '" + ex.Message + "';" + Environment.NewLine);
            }
        }

        /// <summary>
        /// Writes the activity log's text to the file chosen in the save dialog; Cancel writes nothing.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Save Activity Log...";
            dialog.Filter = "Text Files (*.txt)|*.txt|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // WriteAllText creates the file or overwrites an existing one with the log's
                // current text.
                System.IO.File.WriteAllText(dialog.FileName, this.rtbActivity.Text);
            }
        }

        private void btnADR_Click(object sender, EventArgs e)
        {
            // Dispatches on the caption set by AdjustButtonState; a caption other than these three
            // does nothing.
            switch (this.btnADR.Text)
            {
                case "&Answer":
                    TapiCall call_a = this.GetActiveCall();
                    if (call_a != null)
                    {
                        if (!this.AdjustCallPrivilege(call_a))
                            return;
                        // The answer completes asynchronously; EndAnswer in the callback raises
                        // any failure, which is logged rather than thrown to the UI.
                        call_a.BeginAnswer(ar =>
                        {
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempting to answer ringing call;" + Environment.NewLine);
                            try
                            {
                                call_a.EndAnswer(ar);
                                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Call answered;" + Environment.NewLine);
                            }
                            catch (TapiException ex)
                            {
                                this.LogError(ex.Message + " - " + ex.StackTrace);
                                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to answer call failed: '" + ex.Message + "';" + Environment.NewLine);
                            }
                        }, null);
                    }
                    break;
                case "&Release":
                    TapiCall call_r = this.GetActiveCall();
                    if (call_r != null)
                    {
                        if (!this.AdjustCallPrivilege(call_r))
                            return;
                        // Same pattern as answering: BeginDrop starts the release and EndDrop
                        // inside the callback reports whether it worked.
                        call_r.BeginDrop(ar =>
                        {
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempting to release call;" + Environment.NewLine);
                            try
                            {
                                call_r.EndDrop(ar);
                                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Call released;" + Environment.NewLine);
                            }
                            catch (TapiException ex)
                            {
                                this.LogError(ex.Message + " - " + ex.StackTrace + " - " + ex.StackTrace);
                                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to release call failed: '" + ex.Message + "';" + Environment.NewLine);
                            }
                        }, null);
                    }
                    break;
                case "&Dial":
                    TapiCall tc = this.GetActiveCall();
                    // Dialing only starts a new call when no row is selected; with a selected call
                    // in dial mode the click does nothing.
                    if (tc == null)
                    {
                        if (this.cbxDial.Text.Length > 0)
                        {
                            string strPhone = ParsePhone(cbxDial.Text);
                            if (strPhone.Length > 0)
                            {
                                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempting to dial - '" + strPhone + "';" + Environment.NewLine);
                                try
                                {
                                    // Call parameters set a passthrough bearer mode plus the dial
                                    // pause and dial speed values passed to MakeCall.
                                    MakeCallParams mp = new MakeCallParams();
                                    mp.BearerMode = BearerModes.Passthrough;
                                    mp.DialPause = 1000;
                                    mp.DialSpeed = 200;
                                    tc = _line.MakeCall(strPhone, null, mp);
                                    // The input is cleared only after MakeCall returns, so a
                                    // failed dial keeps the typed number for another try.
                                    cbxDial.Text = "";
                                    // The new call is added to the list by calling OnNewCall
                                    // directly with Owner privilege; this runs on the UI thread,
                                    // so it takes the row-building branch at once.
                                    OnNewCall(_line, new NewCallEventArgs(tc, Privilege.Owner));
                                }
                                catch (TapiException ex)
                                {
                                    this.LogError(ex.Message + " - " + ex.StackTrace);
                                    this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to dial failed - '" + ex.Message + "';" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                this.LogError("The dial number is not valid. Entries can only contain the following chracters: [0-9][,][#][*].");
                                this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to dial failed - 'Invalid dial number';" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            this.LogError("You must enter a number to dial.");
                            this.LogActivity(today + System.DateTime.Now.TimeOfDay + " - Attempt to dial failed - 'Null dial number';" + Environment.NewLine);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Keeps only digits, commas, asterisks and hash signs in their original order, so "12-34
        /// *5#" becomes "1234*5#"; an empty input or one with none of these characters yields an
        /// empty string, which callers reject as invalid.
        /// </summary>
        private string ParsePhone(string strRawValue)
        {
            string strClean = "";
            if (strRawValue.Length > 0)
            {
                foreach (char cData in strRawValue.ToCharArray())
                    if (char.IsDigit(cData) || cData == char.Parse(",") || cData == char.Parse("*") || cData == char.Parse("#"))
                        strClean = strClean + cData.ToString();

                return strClean;
            }
            return strClean;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing it stops and releases the timer with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and wires the handlers used above: the line combo box to
        /// comboBox1_SelectedIndexChanged, lvCalls selection to lvCalls_SelectedIndexChanged, and
        /// Load and FormClosing to the manager start and stop. lvCalls uses Details view with
        /// MultiSelect off, so GetActiveCall sees at most one row; timer1 ticks every 500 ms.
        /// btnExit is both AcceptButton and CancelButton, so Enter and Esc run the exit path.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxTSPS = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbxDevices = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnChange = new System.Windows.Forms.Button();
            this.rtbCaps = new System.Windows.Forms.RichTextBox();
            this.btnConn = new System.Windows.Forms.Button();
            this.btnADR = new System.Windows.Forms.Button();
            this.btnHold = new System.Windows.Forms.Button();
            this.btnXfer = new System.Windows.Forms.Button();
            this.cbxDial = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblDial = new System.Windows.Forms.Label();
            this.lblXfer = new System.Windows.Forms.Label();
            this.cbxXfer = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rtbActivity = new System.Windows.Forms.RichTextBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lvCalls = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Installed TSPs:";
            // 
            // cbxTSPS
            // 
            this.cbxTSPS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTSPS.FormattingEnabled = true;
            this.cbxTSPS.Location = new System.Drawing.Point(13, 25);
            this.cbxTSPS.Name = "cbxTSPS";
            this.cbxTSPS.Size = new System.Drawing.Size(227, 21);
            this.cbxTSPS.TabIndex = 1;
            this.cbxTSPS.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Devices:";
            // 
            // lbxDevices
            // 
            this.lbxDevices.FormattingEnabled = true;
            this.lbxDevices.Location = new System.Drawing.Point(13, 66);
            this.lbxDevices.Name = "lbxDevices";
            this.lbxDevices.Size = new System.Drawing.Size(313, 69);
            this.lbxDevices.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "TSP Capabilities:";
            // 
            // btnChange
            // 
            this.btnChange.Location = new System.Drawing.Point(251, 25);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(75, 23);
            this.btnChange.TabIndex = 8;
            this.btnChange.Text = "&Change";
            this.btnChange.UseVisualStyleBackColor = true;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // rtbCaps
            // 
            this.rtbCaps.Location = new System.Drawing.Point(13, 155);
            this.rtbCaps.Name = "rtbCaps";
            this.rtbCaps.ReadOnly = true;
            this.rtbCaps.Size = new System.Drawing.Size(313, 89);
            this.rtbCaps.TabIndex = 9;
            this.rtbCaps.Text = "";
            // 
            // btnConn
            // 
            this.btnConn.Location = new System.Drawing.Point(485, 25);
            this.btnConn.Name = "btnConn";
            this.btnConn.Size = new System.Drawing.Size(75, 23);
            this.btnConn.TabIndex = 10;
            this.btnConn.Text = "C&onnect";
            this.btnConn.UseVisualStyleBackColor = true;
            this.btnConn.Click += new System.EventHandler(this.btnConn_Click);
            // 
            // btnADR
            // 
            this.btnADR.Enabled = false;
            this.btnADR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnADR.Location = new System.Drawing.Point(137, 44);
            this.btnADR.Name = "btnADR";
            this.btnADR.Size = new System.Drawing.Size(75, 23);
            this.btnADR.TabIndex = 11;
            this.btnADR.Text = "&Dial";
            this.btnADR.UseVisualStyleBackColor = true;
            this.btnADR.Click += new System.EventHandler(this.btnADR_Click);
            // 
            // btnHold
            // 
            this.btnHold.Enabled = false;
            this.btnHold.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnHold.Location = new System.Drawing.Point(137, 82);
            this.btnHold.Name = "btnHold";
            this.btnHold.Size = new System.Drawing.Size(75, 23);
            this.btnHold.TabIndex = 12;
            this.btnHold.Text = "&Hold";
            this.btnHold.UseVisualStyleBackColor = true;
            this.btnHold.Visible = false;
            this.btnHold.Click += new System.EventHandler(this.btnHold_Click);
            // 
            // btnXfer
            // 
            this.btnXfer.Enabled = false;
            this.btnXfer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnXfer.Location = new System.Drawing.Point(137, 115);
            this.btnXfer.Name = "btnXfer";
            this.btnXfer.Size = new System.Drawing.Size(75, 23);
            this.btnXfer.TabIndex = 13;
            this.btnXfer.Text = "&Transfer";
            this.btnXfer.UseVisualStyleBackColor = true;
            this.btnXfer.Visible = false;
            this.btnXfer.Click += new System.EventHandler(this.btnXfer_Click);
            // 
            // cbxDial
            // 
            this.cbxDial.FormattingEnabled = true;
            this.cbxDial.Location = new System.Drawing.Point(10, 46);
            this.cbxDial.Name = "cbxDial";
            this.cbxDial.Size = new System.Drawing.Size(121, 21);
            this.cbxDial.TabIndex = 15;
            this.cbxDial.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lblDial);
            this.panel1.Controls.Add(this.lblXfer);
            this.panel1.Controls.Add(this.cbxXfer);
            this.panel1.Controls.Add(this.btnADR);
            this.panel1.Controls.Add(this.btnHold);
            this.panel1.Controls.Add(this.cbxDial);
            this.panel1.Controls.Add(this.btnXfer);
            this.panel1.Location = new System.Drawing.Point(339, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(224, 178);
            this.panel1.TabIndex = 16;
            // 
            // lblDial
            // 
            this.lblDial.AutoSize = true;
            this.lblDial.Location = new System.Drawing.Point(7, 30);
            this.lblDial.Name = "lblDial";
            this.lblDial.Size = new System.Drawing.Size(68, 13);
            this.lblDial.TabIndex = 19;
            this.lblDial.Text = "Dial Number:";
            this.lblDial.Visible = false;
            // 
            // lblXfer
            // 
            this.lblXfer.AutoSize = true;
            this.lblXfer.Location = new System.Drawing.Point(7, 101);
            this.lblXfer.Name = "lblXfer";
            this.lblXfer.Size = new System.Drawing.Size(65, 13);
            this.lblXfer.TabIndex = 18;
            this.lblXfer.Text = "Transfer To:";
            this.lblXfer.Visible = false;
            // 
            // cbxXfer
            // 
            this.cbxXfer.FormattingEnabled = true;
            this.cbxXfer.Location = new System.Drawing.Point(10, 117);
            this.cbxXfer.Name = "cbxXfer";
            this.cbxXfer.Size = new System.Drawing.Size(121, 21);
            this.cbxXfer.TabIndex = 16;
            this.cbxXfer.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 360);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Activity Log:";
            // 
            // rtbActivity
            // 
            this.rtbActivity.BackColor = System.Drawing.SystemColors.Control;
            this.rtbActivity.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rtbActivity.Location = new System.Drawing.Point(13, 376);
            this.rtbActivity.Name = "rtbActivity";
            this.rtbActivity.Size = new System.Drawing.Size(550, 194);
            this.rtbActivity.TabIndex = 18;
            this.rtbActivity.Text = "";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(15, 576);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(116, 23);
            this.btnExport.TabIndex = 19;
            this.btnExport.Text = "&Save Activity Log";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(485, 576);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 20;
            this.btnExit.Text = "Close";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lvCalls
            // 
            this.lvCalls.AutoArrange = false;
            this.lvCalls.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lvCalls.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvCalls.HideSelection = false;
            this.lvCalls.Location = new System.Drawing.Point(13, 257);
            this.lvCalls.MultiSelect = false;
            this.lvCalls.Name = "lvCalls";
            this.lvCalls.Size = new System.Drawing.Size(550, 100);
            this.lvCalls.TabIndex = 21;
            this.lvCalls.UseCompatibleStateImageBehavior = false;
            this.lvCalls.View = System.Windows.Forms.View.Details;
            this.lvCalls.SelectedIndexChanged += new System.EventHandler(this.lvCalls_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Line";
            this.columnHeader1.Width = 104;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Call";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "State";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Caller";
            this.columnHeader4.Width = 131;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Called";
            this.columnHeader5.Width = 150;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 615);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(574, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 22;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(480, 17);
            this.toolStripStatusLabel1.Text = "Ready";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TapiTestDlg
            // 
            this.AcceptButton = this.btnExit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(574, 637);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lvCalls);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.rtbActivity);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnConn);
            this.Controls.Add(this.rtbCaps);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbxDevices);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbxTSPS);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TapiTestDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TAPI API Test";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Tapi_Test_Form_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Container that owns components needing disposal, here timer1, and is released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxTSPS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox lbxDevices;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.RichTextBox rtbCaps;
        private System.Windows.Forms.Button btnConn;
        private System.Windows.Forms.Button btnADR;
        private System.Windows.Forms.Button btnHold;
        private System.Windows.Forms.Button btnXfer;
        private System.Windows.Forms.ComboBox cbxDial;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblDial;
        private System.Windows.Forms.Label lblXfer;
        private System.Windows.Forms.ComboBox cbxXfer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RichTextBox rtbActivity;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnExit;
        /// <summary>
        /// Each row's Tag holds its TapiCall; rows are added by btnConn_Click and OnNewCall and
        /// removed when a call turns Idle.
        /// </summary>
        private System.Windows.Forms.ListView lvCalls;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        /// <summary>
        /// Enabled by LogError and disabled again by its own first tick, which also clears the
        /// status text.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
