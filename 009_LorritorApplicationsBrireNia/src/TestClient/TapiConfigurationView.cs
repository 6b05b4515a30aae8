/*
 * A Windows Forms user control that shows and edits one telephone extension's connection settings
 * and mirrors that extension's live call state. RefreshSettings reads an ExtensionSettings object
 * from ElroZoTapi into the text boxes, radio buttons and check boxes. The Update button writes the
 * boxes back into that same object, validates it, sends it to ElroZoTapi.UpdateExtensionSettings
 * and reloads. Live state arrives only through the ExtensionStatusChanged event; Load and the
 * Refresh button just ask the core to raise it. Two flags, busyGUI and manualSetting, guard
 * against re-entrant updates and against check-box changes made by the code itself.
 */
namespace Lorritor.Applications.BrireNia.TestClient
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Lorritor.CoreServices.ElroZo;
    using Lorritor.CoreServices.ElroZo.Tapi;
    using Lorritor.CoreServices.ElroZo.Tapi.GUI;
    using Lorritor.CoreServices.ElroZo.Tapi.Keys;
    using Lorritor.CoreServices.ElroZo.Logging;
    using Lorritor.Shared.Code;

    /// <summary>
    /// Summary description for TapiConfigurationView.
    /// </summary>
    public class TapiConfigurationView : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label extLabel;
        private System.Windows.Forms.TextBox extensionTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label nspPrivateIPLabel;
        private System.Windows.Forms.TextBox nspPrivateIPTextBox;
        private System.Windows.Forms.Label nspPublicIPLabel;
        private System.Windows.Forms.TextBox nspPublicIPTextBox;
        private System.Windows.Forms.Label portNumberPrefixLabel;
        private System.Windows.Forms.TextBox portNumberPrefixTextBox;
        private System.Windows.Forms.Label vipPortLabel;
        private System.Windows.Forms.TextBox vipPortTextBox;
        private System.Windows.Forms.RadioButton remoteRadioButton;
        private System.Windows.Forms.RadioButton localRadioButton;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.Button updateDisplayButton;
        private System.Windows.Forms.Button speakerButton;
        private System.Windows.Forms.Label operatingModeLabel;
        /// <summary>
        /// Phone display panel; it is refreshed once in the constructor and again each time the
        /// Update Display button is clicked.
        /// </summary>
        private ExtensionDisplayCtrl lorritorPhoneDisplayCtrl;
        private System.Windows.Forms.Label callIDDisplayLabel;
        private System.Windows.Forms.TextBox callIDTextBox;
        private System.Windows.Forms.CheckBox connectedCheckBox;
        private System.Windows.Forms.CheckBox ringingCheckBox;
        private System.Windows.Forms.CheckBox vmButtonPressedCheckBox;
        private System.Windows.Forms.CheckBox vmPlayPressedCheckBox;
        private System.Windows.Forms.Label hookModeDisplayLabel;
        private System.Windows.Forms.TextBox hookModeTextBox;
        private System.Windows.Forms.Label speakerVolumeLabel;
        private System.Windows.Forms.ProgressBar speakerVolumeProgressBar;
        private System.Windows.Forms.Label handSetLabel;
        private System.Windows.Forms.ProgressBar handsetVolumeProgressBar;
        private System.Windows.Forms.Label headSetLabel;
        private System.Windows.Forms.ProgressBar headsetVolumeProgressBar;
        private System.Windows.Forms.Label connectToLabel;
        private System.Windows.Forms.TextBox connectedToTextBox;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.CheckBox keepHeartBeatAliveCheckBox;
        private System.Windows.Forms.CheckBox forceOpConActiveCheckBox;
        private System.Windows.Forms.CheckBox serviceObserveCheckBox;
        private System.Windows.Forms.CheckBox recordingMemoCheckBox;
        private System.Windows.Forms.CheckBox recordingMonitorModeCheckBox;
        private System.Windows.Forms.CheckBox callLogPrivacyAllowedCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox offHookTimeTextBox;
        private System.Windows.Forms.CheckBox backAnnounceReadyCheckBox;
        private System.Windows.Forms.CheckBox backAnnounceActiveCheckBox;
        private System.Windows.Forms.CheckBox extensionHoldCheckBox;
        private System.Windows.Forms.CheckBox conferenceCheckBox;
        private System.Windows.Forms.TextBox connectToNumTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox extHoldNumberTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button releaseButton;
        private System.Windows.Forms.TextBox confCountTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox hookStatusCheckBox;
        private System.Windows.Forms.CheckBox dialingCheckBox;
        private System.Windows.Forms.CheckBox recordingConversionCheckBox;
        private System.Windows.Forms.TextBox dialingNumberTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox confHostTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox processAsDbOwnerCheckBox;
        private System.Windows.Forms.CheckBox scheduleModeCheckBox;
        private System.Windows.Forms.CheckBox apiModeCheckBox;

        /// <summary>
        /// Settings object from the latest RefreshSettings. updateButton_Click edits this same
        /// instance, so it stays null until RefreshSettings has run, which only the constructor
        /// does outside design mode.
        /// </summary>
        ExtensionSettings extensionSettings = null;
        /// <summary>
        /// Set while updateButton_Click is working, so a click handled during one of its
        /// Application.DoEvents calls skips the body instead of running it again.
        /// </summary>
        bool busyGUI = false;
        /// <summary>
        /// True while the code itself assigns processAsDbOwnerCheckBox.Checked, so that box's
        /// CheckedChanged handler skips the password prompt.
        /// </summary>
        bool manualSetting = false;
        
        private System.ComponentModel.IContainer components = null;

        public TapiConfigurationView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The designer also runs this constructor, so the core calls and event subscriptions
            // are skipped when the control is hosted there.
            if (!LorritorHelper.IsInDesignMode())
            {
                RefreshSettings();
                lorritorPhoneDisplayCtrl.RefreshDisplay();
                // From here on the core pushes state into this view through these two handlers,
                // which write straight into the controls.
                ElroZoTapi.ExtensionStatusChanged += new ExtensionStatusUpdateEventHandler(ElroZoTapi_ExtensionStatusChanged);
                ElroZoTapi.SystemConfigUpdate +=new SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);
                
            }

        }

        /// <summary>
        /// Asks the core for the current extension state; the state fields are filled only by
        /// ElroZoTapi_ExtensionStatusChanged.
        /// </summary>
        private void TapiConfigurationView_Load(object sender, System.EventArgs e)
        {
            ElroZoTapi.RefreshExtensionStatus();
        }

        void ElroZoTapi_SystemConfigUpdate(SystemConfigEventArg arg)
        {
            // Any system configuration change reloads the whole settings panel, so text typed but
            // not yet sent with Update is overwritten.
            RefreshSettings();  
        }
     
        public void RefreshSettings()
        {
            // Replaces the held object, so the next updateButton_Click edits and sends this fresh
            // copy.
            extensionSettings = ElroZoTapi.GetExtensionSettings();
            extensionTextBox.Text = extensionSettings.Extension;
            passwordTextBox.Text = extensionSettings.Password;
            nspPrivateIPTextBox.Text = extensionSettings.NspPrivateIPAddress;
			nspPublicIPTextBox.Text = extensionSettings.NspPublicIPAddress;
			// The numbers are shown as decimal text and read back with int.Parse in
			// updateButton_Click.
			portNumberPrefixTextBox.Text = extensionSettings.PortNumberPrefix.ToString();
			vipPortTextBox.Text = extensionSettings.VipPort.ToString();

			// Both radio buttons sit in groupBox1, so checking one clears the other and exactly
			// one mode is shown.
			if ( extensionSettings.LocalOperatingMode )
				localRadioButton.Checked = true;
			else
				remoteRadioButton.Checked = true;

            checkValidExtensionPassword();
            // Setting Checked from code does not raise the Click events that normally call
            // UpdateLocalRemoteSelection, so it is called here to bring the enabled state of the
            // remote-only boxes into line.
            UpdateLocalRemoteSelection();
            
            keepHeartBeatAliveCheckBox.Checked = ElroZoTapi.GetKeepHeartbeatActive();
            forceOpConActiveCheckBox.Checked = Lorritor.CoreServices.ElroZo.Tapi.Operator.LorritorOperator.GetForceOperatorConsoleActive();

            scheduleModeCheckBox.Checked = extensionSettings.ScheduleMode;
            apiModeCheckBox.Checked = extensionSettings.LorritorAPIMode;

            // The flag keeps this programmatic assignment from opening the password dialog in
            // processAsDbOwnerCheckBox_CheckedChanged.
            manualSetting = true;
            processAsDbOwnerCheckBox.Checked = ElroZoTapi.GetSetProcessAsDbOwner();
            manualSetting = false;
        }

        /// <summary>
        /// Copies every field of the event argument into the State group. Nothing is cached, so
        /// each event fully replaces what is shown.
        /// </summary>
        void ElroZoTapi_ExtensionStatusChanged(ExtensionStatusEventArgs arg)
        {
            callIDTextBox.Text = arg.CurrentCallID;
            hookStatusCheckBox.Checked = arg.HookStatus;
            dialingCheckBox.Checked = arg.Dialing;
            connectedCheckBox.Checked = arg.Connected;
            ringingCheckBox.Checked = arg.Ringing;
            vmButtonPressedCheckBox.Checked = arg.VmButtonPressed;
            vmPlayPressedCheckBox.Checked = arg.VmPlayPressed;
            serviceObserveCheckBox.Checked = arg.ServiceObserve;
            recordingMemoCheckBox.Checked = arg.RecordingMemo;
            recordingConversionCheckBox.Checked = arg.RecordingConversation;
            recordingMonitorModeCheckBox.Checked = arg.RecordingMonitorMode;
            callLogPrivacyAllowedCheckBox.Checked = arg.CallLogPrivacyAllowed;
            offHookTimeTextBox.Text = arg.OffHookTime.ToString();
            connectedToTextBox.Text = arg.ConnectedTo;
            hookModeTextBox.Text = arg.ExtHookMode.ToString();
            dialingNumberTextBox.Text = arg.DialingNum;
            backAnnounceReadyCheckBox.Checked = arg.BackgroundAnnounceReady;
            backAnnounceActiveCheckBox.Checked = arg.BackgroundAnnounceActive;
            extensionHoldCheckBox.Checked = arg.ExtensionHold;
            conferenceCheckBox.Checked = arg.Conference;
            confCountTextBox.Text = arg.ConferenceCount.ToString();
            confHostTextBox.Text = arg.ConferenceHost;
            connectToNumTextBox.Text = arg.ConnectedNum;
            extHoldNumberTextBox.Text = arg.ExtensionHoldNum;
            // Each volume bar has Maximum 7 and the default Minimum 0, so a volume outside 0..7
            // makes Value throw ArgumentOutOfRangeException. For example, VolumeSpeaker 4 fills
            // four sevenths of the bar.
            speakerVolumeProgressBar.Value = arg.VolumeSpeaker;
            handsetVolumeProgressBar.Value = arg.VolumeHandset;
            headsetVolumeProgressBar.Value   = arg.VolumeHeadset;
        }

        private void updateDisplayButton_Click(object sender, System.EventArgs e)
        {
            lorritorPhoneDisplayCtrl.RefreshDisplay();
        }

        private void refreshButton_Click(object sender, System.EventArgs e)
        {
            // The State group changes only when the core raises ExtensionStatusChanged in response
            // to this request.
            ElroZoTapi.RefreshExtensionStatus();
        }

        private void speakerButton_Click(object sender, System.EventArgs e)
        {
            LorritorKeysFeatures.Speaker();
        }

        /// <summary>
        /// Local mode disables the public IP and VIP port boxes. updateButton_Click still reads and
        /// parses both of them whichever mode is chosen.
        /// </summary>
        private void UpdateLocalRemoteSelection()
        {
            if (localRadioButton.Checked)
            {
                nspPublicIPTextBox.Enabled = false;
                vipPortTextBox.Enabled = false;
            }
            else
            {
                nspPublicIPTextBox.Enabled = true;
                vipPortTextBox.Enabled = true;
            }
        }

        private void extensionText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }

        private void passwordText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }

        private void nspPrivateIPTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }

        private void nspPublicIPTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }

        private void portNumberPrefixTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }

        private void vipPortTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }

        private bool checkValidExtensionPassword()
        {
            return true;
        }

        private void localRadioButton_Click(object sender, System.EventArgs e)
        {
            UpdateLocalRemoteSelection();
        }

        private void remoteRadioButton_Click(object sender, System.EventArgs e)
        {
            UpdateLocalRemoteSelection();
        }

        private void updateButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!busyGUI)
                {
                    busyGUI = true;
                    updateButton.Enabled = false;
                    // Lets the disabled button repaint before the work below runs.
                    Application.DoEvents();

                    // Values are written onto the held object before validation, so after a
                    // rejected update the object keeps the edited values even though the core
                    // never received them.
                    extensionSettings.NspPrivateIPAddress = nspPrivateIPTextBox.Text;
                    extensionSettings.Extension = extensionTextBox.Text;
                    extensionSettings.Password = passwordTextBox.Text;
                    extensionSettings.NspPublicIPAddress = nspPublicIPTextBox.Text;
                    // int.Parse throws FormatException on empty or non-numeric text such as "" or
                    // "12a". The catch block below handles this, and fields assigned before the
                    // failing line keep their new values.
                    extensionSettings.VipPort = int.Parse(vipPortTextBox.Text);
                    extensionSettings.PortNumberPrefix = int.Parse(portNumberPrefixTextBox.Text);
                    extensionSettings.LocalOperatingMode = localRadioButton.Checked;

                    string errorMsg = "";
                    // On a validation error the message is shown and logged, the button is
                    // re-enabled and the handler returns without contacting the core.
                    if (!extensionSettings.ValidateExtensionSettings(out errorMsg))
                    {
                        System.Windows.Forms.MessageBox.Show("Extension Settings Error:\r\r" + errorMsg);
                        Log.OutputError("Extension Settings Error:\r\r" + errorMsg);

                        updateButton.Enabled = true;
                        Application.DoEvents();

                        busyGUI = false;
                        return;
                    }

                    // errorMsg is passed by ref so it can receive the core's reason.
                    // RefreshSettings runs whether or not the update succeeded, so the boxes then
                    // show whatever the core now holds.
                    bool success = ElroZoTapi.UpdateExtensionSettings(extensionSettings, ref errorMsg);
                    RefreshSettings();
                    Application.DoEvents();

                    if (!success)
                    {
                        System.Windows.Forms.MessageBox.Show("Error:\r\n\r\n" + errorMsg);
                        Log.OutputError("Error - " + errorMsg);
                    }

                    updateButton.Enabled = true;
                    Application.DoEvents();
                }
                busyGUI = false;
            }
            catch (Exception ex)
            {
                // Re-enables the button and clears busyGUI so the view stays usable after a parse
                // or core failure.
                System.Windows.Forms.MessageBox.Show("Error:" + Environment.NewLine + Environment.NewLine + ex.Message);
                Log.OutputError("Error: - " + ex.Message + " - " + ex.StackTrace);
                updateButton.Enabled = true;
                busyGUI = false;
            }
        }

        private void keepHeartBeatAliveCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // This handler has no guard flag, so it also runs when RefreshSettings assigns the
            // box.
            ElroZoTapi.SetKeepHeartbeatActive(keepHeartBeatAliveCheckBox.Checked);
        }

        private void forceOpConActiveCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            Lorritor.CoreServices.ElroZo.Tapi.Operator.LorritorOperator.SetForceOperatorConsoleActive(forceOpConActiveCheckBox.Checked);
        }

        private void releaseButton_Click(object sender, System.EventArgs e)
        {
            LorritorKeysFeatures.Release();
        }

        private void processAsDbOwnerCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only changes made by the user reach the password prompt; changes made by the code
            // set manualSetting first.
            if (!manualSetting)
            {
                bool setting = false;

                // Opens a modal dialog asking for a password and blocks until it closes.
                TextEntryDlg dlg = new TextEntryDlg("Enter Password", "Password", "", 32, true);
                DialogResult result = dlg.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // Only text exactly equal to this fixed string passes. Any other text, or
                    // closing the dialog without OK, leaves setting false.
                    if (dlg.TextValue == "<DB_OWNER_PASSWORD>")
                    {
                        // Passes the box's new state, so unchecking the box also asks the core to
                        // change the setting.
                        if (ElroZoTapi.SetProcessAsDbOwner(processAsDbOwnerCheckBox.Checked))
                        {
                            setting = true;
                        }
                        else
                        {
                            MessageBox.Show("Unable to set to Process as Database Owner\nunless you are not already the Database Owner and\nyou are an ACD Supervisor");
                        }
                    }
                }

                // Every path except a successful core call forces the box back to unchecked. The
                // flag keeps that assignment from re-entering this handler. Example: the user
                // ticks the box, then cancels the dialog, and the box clears again.
                if (setting == false)
                {
                    manualSetting = true;
                    processAsDbOwnerCheckBox.Checked = false;
                }
                manualSetting = false;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components holds only designer-created non-control components. The child controls
            // are disposed by base.Dispose.
            if( disposing )
            {
                if(components != null)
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
            this.extLabel = new System.Windows.Forms.Label();
            this.extensionTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.nspPrivateIPLabel = new System.Windows.Forms.Label();
            this.nspPrivateIPTextBox = new System.Windows.Forms.TextBox();
            this.nspPublicIPLabel = new System.Windows.Forms.Label();
            this.nspPublicIPTextBox = new System.Windows.Forms.TextBox();
            this.portNumberPrefixLabel = new System.Windows.Forms.Label();
            this.portNumberPrefixTextBox = new System.Windows.Forms.TextBox();
            this.vipPortLabel = new System.Windows.Forms.Label();
            this.vipPortTextBox = new System.Windows.Forms.TextBox();
            this.remoteRadioButton = new System.Windows.Forms.RadioButton();
            this.localRadioButton = new System.Windows.Forms.RadioButton();
            this.updateButton = new System.Windows.Forms.Button();
            this.updateDisplayButton = new System.Windows.Forms.Button();
            this.speakerButton = new System.Windows.Forms.Button();
            this.operatingModeLabel = new System.Windows.Forms.Label();
            this.callIDDisplayLabel = new System.Windows.Forms.Label();
            this.callIDTextBox = new System.Windows.Forms.TextBox();
            this.connectedCheckBox = new System.Windows.Forms.CheckBox();
            this.ringingCheckBox = new System.Windows.Forms.CheckBox();
            this.vmButtonPressedCheckBox = new System.Windows.Forms.CheckBox();
            this.vmPlayPressedCheckBox = new System.Windows.Forms.CheckBox();
            this.hookModeDisplayLabel = new System.Windows.Forms.Label();
            this.hookModeTextBox = new System.Windows.Forms.TextBox();
            this.speakerVolumeLabel = new System.Windows.Forms.Label();
            this.speakerVolumeProgressBar = new System.Windows.Forms.ProgressBar();
            this.handSetLabel = new System.Windows.Forms.Label();
            this.handsetVolumeProgressBar = new System.Windows.Forms.ProgressBar();
            this.headSetLabel = new System.Windows.Forms.Label();
            this.headsetVolumeProgressBar = new System.Windows.Forms.ProgressBar();
            this.connectToLabel = new System.Windows.Forms.Label();
            this.connectedToTextBox = new System.Windows.Forms.TextBox();
            this.refreshButton = new System.Windows.Forms.Button();
            this.keepHeartBeatAliveCheckBox = new System.Windows.Forms.CheckBox();
            this.forceOpConActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.serviceObserveCheckBox = new System.Windows.Forms.CheckBox();
            this.recordingMemoCheckBox = new System.Windows.Forms.CheckBox();
            this.recordingMonitorModeCheckBox = new System.Windows.Forms.CheckBox();
            this.callLogPrivacyAllowedCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.offHookTimeTextBox = new System.Windows.Forms.TextBox();
            this.backAnnounceReadyCheckBox = new System.Windows.Forms.CheckBox();
            this.backAnnounceActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.extensionHoldCheckBox = new System.Windows.Forms.CheckBox();
            this.conferenceCheckBox = new System.Windows.Forms.CheckBox();
            this.connectToNumTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.extHoldNumberTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.confHostTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dialingNumberTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.confCountTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.hookStatusCheckBox = new System.Windows.Forms.CheckBox();
            this.dialingCheckBox = new System.Windows.Forms.CheckBox();
            this.recordingConversionCheckBox = new System.Windows.Forms.CheckBox();
            this.releaseButton = new System.Windows.Forms.Button();
            this.lorritorPhoneDisplayCtrl = new ExtensionDisplayCtrl();
            this.processAsDbOwnerCheckBox = new System.Windows.Forms.CheckBox();
            this.scheduleModeCheckBox = new System.Windows.Forms.CheckBox();
            this.apiModeCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // extLabel
            // 
            this.extLabel.AutoSize = true;
            this.extLabel.Location = new System.Drawing.Point(20, 26);
            this.extLabel.Name = "extLabel";
            this.extLabel.Size = new System.Drawing.Size(96, 13);
            this.extLabel.TabIndex = 0;
            this.extLabel.Text = "Extension Number:";
            // 
            // extensionTextBox
            // 
            this.extensionTextBox.Location = new System.Drawing.Point(149, 23);
            this.extensionTextBox.MaxLength = 99;
            this.extensionTextBox.Name = "extensionTextBox";
            this.extensionTextBox.Size = new System.Drawing.Size(75, 20);
            this.extensionTextBox.TabIndex = 1;
            this.extensionTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.extensionText_KeyPress);
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(235, 30);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(56, 13);
            this.passwordLabel.TabIndex = 2;
            this.passwordLabel.Text = "Password:";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(291, 23);
            this.passwordTextBox.MaxLength = 99;
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(75, 20);
            this.passwordTextBox.TabIndex = 3;
            this.passwordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passwordText_KeyPress);
            // 
            // nspPrivateIPLabel
            // 
            this.nspPrivateIPLabel.AutoSize = true;
            this.nspPrivateIPLabel.Location = new System.Drawing.Point(20, 59);
            this.nspPrivateIPLabel.Name = "nspPrivateIPLabel";
            this.nspPrivateIPLabel.Size = new System.Drawing.Size(122, 13);
            this.nspPrivateIPLabel.TabIndex = 4;
            this.nspPrivateIPLabel.Text = "NSP Private IP Address:";
            // 
            // nspPrivateIPTextBox
            // 
            this.nspPrivateIPTextBox.Location = new System.Drawing.Point(149, 59);
            this.nspPrivateIPTextBox.MaxLength = 15;
            this.nspPrivateIPTextBox.Name = "nspPrivateIPTextBox";
            this.nspPrivateIPTextBox.Size = new System.Drawing.Size(77, 20);
            this.nspPrivateIPTextBox.TabIndex = 5;
            this.nspPrivateIPTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nspPrivateIPTextBox_KeyPress);
            // 
            // nspPublicIPLabel
            // 
            this.nspPublicIPLabel.AutoSize = true;
            this.nspPublicIPLabel.Location = new System.Drawing.Point(235, 62);
            this.nspPublicIPLabel.Name = "nspPublicIPLabel";
            this.nspPublicIPLabel.Size = new System.Drawing.Size(118, 13);
            this.nspPublicIPLabel.TabIndex = 6;
            this.nspPublicIPLabel.Text = "NSP Public IP Address:";
            // 
            // nspPublicIPTextBox
            // 
            this.nspPublicIPTextBox.Location = new System.Drawing.Point(359, 56);
            this.nspPublicIPTextBox.MaxLength = 15;
            this.nspPublicIPTextBox.Name = "nspPublicIPTextBox";
            this.nspPublicIPTextBox.Size = new System.Drawing.Size(100, 20);
            this.nspPublicIPTextBox.TabIndex = 7;
            this.nspPublicIPTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nspPublicIPTextBox_KeyPress);
            // 
            // portNumberPrefixLabel
            // 
            this.portNumberPrefixLabel.AutoSize = true;
            this.portNumberPrefixLabel.Location = new System.Drawing.Point(21, 90);
            this.portNumberPrefixLabel.Name = "portNumberPrefixLabel";
            this.portNumberPrefixLabel.Size = new System.Drawing.Size(98, 13);
            this.portNumberPrefixLabel.TabIndex = 8;
            this.portNumberPrefixLabel.Text = "Port Number Prefix:";
            // 
            // portNumberPrefixTextBox
            // 
            this.portNumberPrefixTextBox.Location = new System.Drawing.Point(151, 87);
            this.portNumberPrefixTextBox.MaxLength = 2;
            this.portNumberPrefixTextBox.Name = "portNumberPrefixTextBox";
            this.portNumberPrefixTextBox.Size = new System.Drawing.Size(75, 20);
            this.portNumberPrefixTextBox.TabIndex = 9;
            this.portNumberPrefixTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.portNumberPrefixTextBox_KeyPress);
            // 
            // vipPortLabel
            // 
            this.vipPortLabel.AutoSize = true;
            this.vipPortLabel.Location = new System.Drawing.Point(235, 90);
            this.vipPortLabel.Name = "vipPortLabel";
            this.vipPortLabel.Size = new System.Drawing.Size(49, 13);
            this.vipPortLabel.TabIndex = 10;
            this.vipPortLabel.Text = "VIP Port:";
            // 
            // vipPortTextBox
            // 
            this.vipPortTextBox.Location = new System.Drawing.Point(291, 87);
            this.vipPortTextBox.MaxLength = 5;
            this.vipPortTextBox.Name = "vipPortTextBox";
            this.vipPortTextBox.Size = new System.Drawing.Size(107, 20);
            this.vipPortTextBox.TabIndex = 11;
            this.vipPortTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.vipPortTextBox_KeyPress);
            // 
            // remoteRadioButton
            // 
            this.remoteRadioButton.AutoSize = true;
            this.remoteRadioButton.Location = new System.Drawing.Point(185, 116);
            this.remoteRadioButton.Name = "remoteRadioButton";
            this.remoteRadioButton.Size = new System.Drawing.Size(62, 17);
            this.remoteRadioButton.TabIndex = 14;
            this.remoteRadioButton.TabStop = true;
            this.remoteRadioButton.Text = "Remote";
            this.remoteRadioButton.UseVisualStyleBackColor = true;
            this.remoteRadioButton.Click += new System.EventHandler(this.remoteRadioButton_Click);
            // 
            // localRadioButton
            // 
            this.localRadioButton.AutoSize = true;
            this.localRadioButton.Location = new System.Drawing.Point(119, 116);
            this.localRadioButton.Name = "localRadioButton";
            this.localRadioButton.Size = new System.Drawing.Size(51, 17);
            this.localRadioButton.TabIndex = 13;
            this.localRadioButton.TabStop = true;
            this.localRadioButton.Text = "Local";
            this.localRadioButton.UseVisualStyleBackColor = true;
            this.localRadioButton.Click += new System.EventHandler(this.localRadioButton_Click);
            // 
            // updateButton
            // 
            this.updateButton.Location = new System.Drawing.Point(396, 115);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(75, 23);
            this.updateButton.TabIndex = 15;
            this.updateButton.Text = "Update";
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // updateDisplayButton
            // 
            this.updateDisplayButton.Location = new System.Drawing.Point(10, 95);
            this.updateDisplayButton.Name = "updateDisplayButton";
            this.updateDisplayButton.Size = new System.Drawing.Size(91, 23);
            this.updateDisplayButton.TabIndex = 1;
            this.updateDisplayButton.Text = "Update Display";
            this.updateDisplayButton.Click += new System.EventHandler(this.updateDisplayButton_Click);
            // 
            // speakerButton
            // 
            this.speakerButton.Location = new System.Drawing.Point(106, 95);
            this.speakerButton.Name = "speakerButton";
            this.speakerButton.Size = new System.Drawing.Size(67, 23);
            this.speakerButton.TabIndex = 2;
            this.speakerButton.Text = "Speaker";
            this.speakerButton.Click += new System.EventHandler(this.speakerButton_Click);
            // 
            // operatingModeLabel
            // 
            this.operatingModeLabel.AutoSize = true;
            this.operatingModeLabel.Location = new System.Drawing.Point(21, 115);
            this.operatingModeLabel.Name = "operatingModeLabel";
            this.operatingModeLabel.Size = new System.Drawing.Size(86, 13);
            this.operatingModeLabel.TabIndex = 12;
            this.operatingModeLabel.Text = "Operating Mode:";
            // 
            // callIDDisplayLabel
            // 
            this.callIDDisplayLabel.AutoSize = true;
            this.callIDDisplayLabel.Location = new System.Drawing.Point(9, 21);
            this.callIDDisplayLabel.Name = "callIDDisplayLabel";
            this.callIDDisplayLabel.Size = new System.Drawing.Size(41, 13);
            this.callIDDisplayLabel.TabIndex = 0;
            this.callIDDisplayLabel.Text = "Call ID:";
            // 
            // callIDTextBox
            // 
            this.callIDTextBox.Location = new System.Drawing.Point(56, 18);
            this.callIDTextBox.Name = "callIDTextBox";
            this.callIDTextBox.ReadOnly = true;
            this.callIDTextBox.Size = new System.Drawing.Size(128, 20);
            this.callIDTextBox.TabIndex = 1;
            // 
            // connectedCheckBox
            // 
            this.connectedCheckBox.AutoSize = true;
            this.connectedCheckBox.Enabled = false;
            this.connectedCheckBox.Location = new System.Drawing.Point(370, 51);
            this.connectedCheckBox.Name = "connectedCheckBox";
            this.connectedCheckBox.Size = new System.Drawing.Size(81, 17);
            this.connectedCheckBox.TabIndex = 11;
            this.connectedCheckBox.Text = "Connected:";
            this.connectedCheckBox.UseVisualStyleBackColor = true;
            // 
            // ringingCheckBox
            // 
            this.ringingCheckBox.AutoSize = true;
            this.ringingCheckBox.Enabled = false;
            this.ringingCheckBox.Location = new System.Drawing.Point(12, 49);
            this.ringingCheckBox.Name = "ringingCheckBox";
            this.ringingCheckBox.Size = new System.Drawing.Size(65, 17);
            this.ringingCheckBox.TabIndex = 7;
            this.ringingCheckBox.Text = "Ringing:";
            this.ringingCheckBox.UseVisualStyleBackColor = true;
            // 
            // vmButtonPressedCheckBox
            // 
            this.vmButtonPressedCheckBox.AutoSize = true;
            this.vmButtonPressedCheckBox.Enabled = false;
            this.vmButtonPressedCheckBox.Location = new System.Drawing.Point(12, 113);
            this.vmButtonPressedCheckBox.Name = "vmButtonPressedCheckBox";
            this.vmButtonPressedCheckBox.Size = new System.Drawing.Size(120, 17);
            this.vmButtonPressedCheckBox.TabIndex = 24;
            this.vmButtonPressedCheckBox.Text = "VM Button Pressed:";
            this.vmButtonPressedCheckBox.UseVisualStyleBackColor = true;
            // 
            // vmPlayPressedCheckBox
            // 
            this.vmPlayPressedCheckBox.AutoSize = true;
            this.vmPlayPressedCheckBox.Enabled = false;
            this.vmPlayPressedCheckBox.Location = new System.Drawing.Point(132, 113);
            this.vmPlayPressedCheckBox.Name = "vmPlayPressedCheckBox";
            this.vmPlayPressedCheckBox.Size = new System.Drawing.Size(109, 17);
            this.vmPlayPressedCheckBox.TabIndex = 25;
            this.vmPlayPressedCheckBox.Text = "VM Play Pressed:";
            this.vmPlayPressedCheckBox.UseVisualStyleBackColor = true;
            // 
            // hookModeDisplayLabel
            // 
            this.hookModeDisplayLabel.AutoSize = true;
            this.hookModeDisplayLabel.Location = new System.Drawing.Point(300, 22);
            this.hookModeDisplayLabel.Name = "hookModeDisplayLabel";
            this.hookModeDisplayLabel.Size = new System.Drawing.Size(66, 13);
            this.hookModeDisplayLabel.TabIndex = 3;
            this.hookModeDisplayLabel.Text = "Hook Mode:";
            // 
            // hookModeTextBox
            // 
            this.hookModeTextBox.Location = new System.Drawing.Point(371, 19);
            this.hookModeTextBox.Name = "hookModeTextBox";
            this.hookModeTextBox.ReadOnly = true;
            this.hookModeTextBox.Size = new System.Drawing.Size(188, 20);
            this.hookModeTextBox.TabIndex = 4;
            // 
            // speakerVolumeLabel
            // 
            this.speakerVolumeLabel.AutoSize = true;
            this.speakerVolumeLabel.Location = new System.Drawing.Point(9, 169);
            this.speakerVolumeLabel.Name = "speakerVolumeLabel";
            this.speakerVolumeLabel.Size = new System.Drawing.Size(88, 13);
            this.speakerVolumeLabel.TabIndex = 33;
            this.speakerVolumeLabel.Text = "Speaker Volume:";
            // 
            // speakerVolumeProgressBar
            // 
            this.speakerVolumeProgressBar.Location = new System.Drawing.Point(104, 168);
            this.speakerVolumeProgressBar.Maximum = 7;
            this.speakerVolumeProgressBar.Name = "speakerVolumeProgressBar";
            this.speakerVolumeProgressBar.Size = new System.Drawing.Size(100, 17);
            this.speakerVolumeProgressBar.Step = 1;
            this.speakerVolumeProgressBar.TabIndex = 34;
            // 
            // handSetLabel
            // 
            this.handSetLabel.AutoSize = true;
            this.handSetLabel.Location = new System.Drawing.Point(227, 169);
            this.handSetLabel.Name = "handSetLabel";
            this.handSetLabel.Size = new System.Drawing.Size(88, 13);
            this.handSetLabel.TabIndex = 35;
            this.handSetLabel.Text = "Handset Volume:";
            // 
            // handsetVolumeProgressBar
            // 
            this.handsetVolumeProgressBar.Location = new System.Drawing.Point(317, 168);
            this.handsetVolumeProgressBar.Maximum = 7;
            this.handsetVolumeProgressBar.Name = "handsetVolumeProgressBar";
            this.handsetVolumeProgressBar.Size = new System.Drawing.Size(100, 17);
            this.handsetVolumeProgressBar.Step = 1;
            this.handsetVolumeProgressBar.TabIndex = 36;
            // 
            // headSetLabel
            // 
            this.headSetLabel.AutoSize = true;
            this.headSetLabel.Location = new System.Drawing.Point(440, 168);
            this.headSetLabel.Name = "headSetLabel";
            this.headSetLabel.Size = new System.Drawing.Size(88, 13);
            this.headSetLabel.TabIndex = 37;
            this.headSetLabel.Text = "Headset Volume:";
            // 
            // headsetVolumeProgressBar
            // 
            this.headsetVolumeProgressBar.Location = new System.Drawing.Point(530, 169);
            this.headsetVolumeProgressBar.Maximum = 7;
            this.headsetVolumeProgressBar.Name = "headsetVolumeProgressBar";
            this.headsetVolumeProgressBar.Size = new System.Drawing.Size(100, 16);
            this.headsetVolumeProgressBar.Step = 1;
            this.headsetVolumeProgressBar.TabIndex = 38;
            // 
            // connectToLabel
            // 
            this.connectToLabel.AutoSize = true;
            this.connectToLabel.Location = new System.Drawing.Point(449, 51);
            this.connectToLabel.Name = "connectToLabel";
            this.connectToLabel.Size = new System.Drawing.Size(78, 13);
            this.connectToLabel.TabIndex = 12;
            this.connectToLabel.Text = "Connected To:";
            // 
            // connectedToTextBox
            // 
            this.connectedToTextBox.Location = new System.Drawing.Point(533, 49);
            this.connectedToTextBox.Name = "connectedToTextBox";
            this.connectedToTextBox.ReadOnly = true;
            this.connectedToTextBox.Size = new System.Drawing.Size(105, 20);
            this.connectedToTextBox.TabIndex = 13;
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(649, 162);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 39;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // keepHeartBeatAliveCheckBox
            // 
            this.keepHeartBeatAliveCheckBox.AutoSize = true;
            this.keepHeartBeatAliveCheckBox.Location = new System.Drawing.Point(259, 99);
            this.keepHeartBeatAliveCheckBox.Name = "keepHeartBeatAliveCheckBox";
            this.keepHeartBeatAliveCheckBox.Size = new System.Drawing.Size(127, 17);
            this.keepHeartBeatAliveCheckBox.TabIndex = 4;
            this.keepHeartBeatAliveCheckBox.Text = "Keep Heartbeat Alive";
            this.keepHeartBeatAliveCheckBox.UseVisualStyleBackColor = true;
            this.keepHeartBeatAliveCheckBox.CheckedChanged += new System.EventHandler(this.keepHeartBeatAliveCheckBox_CheckedChanged);
            // 
            // forceOpConActiveCheckBox
            // 
            this.forceOpConActiveCheckBox.AutoSize = true;
            this.forceOpConActiveCheckBox.Location = new System.Drawing.Point(10, 131);
            this.forceOpConActiveCheckBox.Name = "forceOpConActiveCheckBox";
            this.forceOpConActiveCheckBox.Size = new System.Drawing.Size(171, 17);
            this.forceOpConActiveCheckBox.TabIndex = 5;
            this.forceOpConActiveCheckBox.Text = "Force Operator Console Active";
            this.forceOpConActiveCheckBox.UseVisualStyleBackColor = true;
            this.forceOpConActiveCheckBox.CheckedChanged += new System.EventHandler(this.forceOpConActiveCheckBox_CheckedChanged);
            // 
            // serviceObserveCheckBox
            // 
            this.serviceObserveCheckBox.AutoSize = true;
            this.serviceObserveCheckBox.Enabled = false;
            this.serviceObserveCheckBox.Location = new System.Drawing.Point(737, 113);
            this.serviceObserveCheckBox.Name = "serviceObserveCheckBox";
            this.serviceObserveCheckBox.Size = new System.Drawing.Size(108, 17);
            this.serviceObserveCheckBox.TabIndex = 30;
            this.serviceObserveCheckBox.Text = "Service Observe:";
            this.serviceObserveCheckBox.UseVisualStyleBackColor = true;
            // 
            // recordingMemoCheckBox
            // 
            this.recordingMemoCheckBox.AutoSize = true;
            this.recordingMemoCheckBox.Enabled = false;
            this.recordingMemoCheckBox.Location = new System.Drawing.Point(385, 113);
            this.recordingMemoCheckBox.Name = "recordingMemoCheckBox";
            this.recordingMemoCheckBox.Size = new System.Drawing.Size(110, 17);
            this.recordingMemoCheckBox.TabIndex = 27;
            this.recordingMemoCheckBox.Text = "Recording Memo:";
            this.recordingMemoCheckBox.UseVisualStyleBackColor = true;
            // 
            // recordingMonitorModeCheckBox
            // 
            this.recordingMonitorModeCheckBox.AutoSize = true;
            this.recordingMonitorModeCheckBox.Enabled = false;
            this.recordingMonitorModeCheckBox.Location = new System.Drawing.Point(641, 113);
            this.recordingMonitorModeCheckBox.Name = "recordingMonitorModeCheckBox";
            this.recordingMonitorModeCheckBox.Size = new System.Drawing.Size(96, 17);
            this.recordingMonitorModeCheckBox.TabIndex = 29;
            this.recordingMonitorModeCheckBox.Text = "Monitior Mode:";
            this.recordingMonitorModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // callLogPrivacyAllowedCheckBox
            // 
            this.callLogPrivacyAllowedCheckBox.AutoSize = true;
            this.callLogPrivacyAllowedCheckBox.Enabled = false;
            this.callLogPrivacyAllowedCheckBox.Location = new System.Drawing.Point(239, 113);
            this.callLogPrivacyAllowedCheckBox.Name = "callLogPrivacyAllowedCheckBox";
            this.callLogPrivacyAllowedCheckBox.Size = new System.Drawing.Size(142, 17);
            this.callLogPrivacyAllowedCheckBox.TabIndex = 26;
            this.callLogPrivacyAllowedCheckBox.Text = "Call Log Privacy Allowed";
            this.callLogPrivacyAllowedCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(565, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Offhook Time";
            // 
            // offHookTimeTextBox
            // 
            this.offHookTimeTextBox.Location = new System.Drawing.Point(642, 20);
            this.offHookTimeTextBox.Name = "offHookTimeTextBox";
            this.offHookTimeTextBox.ReadOnly = true;
            this.offHookTimeTextBox.Size = new System.Drawing.Size(93, 20);
            this.offHookTimeTextBox.TabIndex = 6;
            // 
            // backAnnounceReadyCheckBox
            // 
            this.backAnnounceReadyCheckBox.AutoSize = true;
            this.backAnnounceReadyCheckBox.Enabled = false;
            this.backAnnounceReadyCheckBox.Location = new System.Drawing.Point(12, 140);
            this.backAnnounceReadyCheckBox.Name = "backAnnounceReadyCheckBox";
            this.backAnnounceReadyCheckBox.Size = new System.Drawing.Size(170, 17);
            this.backAnnounceReadyCheckBox.TabIndex = 31;
            this.backAnnounceReadyCheckBox.Text = "Background Announce Ready";
            this.backAnnounceReadyCheckBox.UseVisualStyleBackColor = true;
            // 
            // backAnnounceActiveCheckBox
            // 
            this.backAnnounceActiveCheckBox.AutoSize = true;
            this.backAnnounceActiveCheckBox.Enabled = false;
            this.backAnnounceActiveCheckBox.Location = new System.Drawing.Point(188, 140);
            this.backAnnounceActiveCheckBox.Name = "backAnnounceActiveCheckBox";
            this.backAnnounceActiveCheckBox.Size = new System.Drawing.Size(169, 17);
            this.backAnnounceActiveCheckBox.TabIndex = 32;
            this.backAnnounceActiveCheckBox.Text = "Background Announce Active";
            this.backAnnounceActiveCheckBox.UseVisualStyleBackColor = true;
            // 
            // extensionHoldCheckBox
            // 
            this.extensionHoldCheckBox.AutoSize = true;
            this.extensionHoldCheckBox.Enabled = false;
            this.extensionHoldCheckBox.Location = new System.Drawing.Point(467, 81);
            this.extensionHoldCheckBox.Name = "extensionHoldCheckBox";
            this.extensionHoldCheckBox.Size = new System.Drawing.Size(97, 17);
            this.extensionHoldCheckBox.TabIndex = 21;
            this.extensionHoldCheckBox.Text = "Extension Hold";
            this.extensionHoldCheckBox.UseVisualStyleBackColor = true;
            // 
            // conferenceCheckBox
            // 
            this.conferenceCheckBox.AutoSize = true;
            this.conferenceCheckBox.Enabled = false;
            this.conferenceCheckBox.Location = new System.Drawing.Point(12, 81);
            this.conferenceCheckBox.Name = "conferenceCheckBox";
            this.conferenceCheckBox.Size = new System.Drawing.Size(81, 17);
            this.conferenceCheckBox.TabIndex = 16;
            this.conferenceCheckBox.Text = "Conference";
            this.conferenceCheckBox.UseVisualStyleBackColor = true;
            // 
            // connectToNumTextBox
            // 
            this.connectToNumTextBox.Location = new System.Drawing.Point(737, 49);
            this.connectToNumTextBox.Name = "connectToNumTextBox";
            this.connectToNumTextBox.ReadOnly = true;
            this.connectToNumTextBox.Size = new System.Drawing.Size(102, 20);
            this.connectToNumTextBox.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(644, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Connected Num:";
            // 
            // extHoldNumberTextBox
            // 
            this.extHoldNumberTextBox.Location = new System.Drawing.Point(641, 78);
            this.extHoldNumberTextBox.Name = "extHoldNumberTextBox";
            this.extHoldNumberTextBox.ReadOnly = true;
            this.extHoldNumberTextBox.Size = new System.Drawing.Size(102, 20);
            this.extHoldNumberTextBox.TabIndex = 23;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(577, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Ext Hold:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.operatingModeLabel);
            this.groupBox1.Controls.Add(this.extLabel);
            this.groupBox1.Controls.Add(this.extensionTextBox);
            this.groupBox1.Controls.Add(this.passwordLabel);
            this.groupBox1.Controls.Add(this.passwordTextBox);
            this.groupBox1.Controls.Add(this.nspPrivateIPLabel);
            this.groupBox1.Controls.Add(this.nspPrivateIPTextBox);
            this.groupBox1.Controls.Add(this.nspPublicIPLabel);
            this.groupBox1.Controls.Add(this.nspPublicIPTextBox);
            this.groupBox1.Controls.Add(this.portNumberPrefixLabel);
            this.groupBox1.Controls.Add(this.portNumberPrefixTextBox);
            this.groupBox1.Controls.Add(this.vipPortLabel);
            this.groupBox1.Controls.Add(this.vipPortTextBox);
            this.groupBox1.Controls.Add(this.updateButton);
            this.groupBox1.Controls.Add(this.localRadioButton);
            this.groupBox1.Controls.Add(this.remoteRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(385, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(487, 143);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Extension Information";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.confHostTextBox);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.dialingNumberTextBox);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.confCountTextBox);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.hookStatusCheckBox);
            this.groupBox2.Controls.Add(this.dialingCheckBox);
            this.groupBox2.Controls.Add(this.offHookTimeTextBox);
            this.groupBox2.Controls.Add(this.backAnnounceActiveCheckBox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.backAnnounceReadyCheckBox);
            this.groupBox2.Controls.Add(this.recordingMonitorModeCheckBox);
            this.groupBox2.Controls.Add(this.recordingConversionCheckBox);
            this.groupBox2.Controls.Add(this.refreshButton);
            this.groupBox2.Controls.Add(this.extHoldNumberTextBox);
            this.groupBox2.Controls.Add(this.headsetVolumeProgressBar);
            this.groupBox2.Controls.Add(this.recordingMemoCheckBox);
            this.groupBox2.Controls.Add(this.headSetLabel);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.handsetVolumeProgressBar);
            this.groupBox2.Controls.Add(this.connectedCheckBox);
            this.groupBox2.Controls.Add(this.handSetLabel);
            this.groupBox2.Controls.Add(this.ringingCheckBox);
            this.groupBox2.Controls.Add(this.speakerVolumeProgressBar);
            this.groupBox2.Controls.Add(this.callLogPrivacyAllowedCheckBox);
            this.groupBox2.Controls.Add(this.speakerVolumeLabel);
            this.groupBox2.Controls.Add(this.extensionHoldCheckBox);
            this.groupBox2.Controls.Add(this.hookModeTextBox);
            this.groupBox2.Controls.Add(this.conferenceCheckBox);
            this.groupBox2.Controls.Add(this.hookModeDisplayLabel);
            this.groupBox2.Controls.Add(this.serviceObserveCheckBox);
            this.groupBox2.Controls.Add(this.vmPlayPressedCheckBox);
            this.groupBox2.Controls.Add(this.vmButtonPressedCheckBox);
            this.groupBox2.Controls.Add(this.connectToNumTextBox);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.connectToLabel);
            this.groupBox2.Controls.Add(this.connectedToTextBox);
            this.groupBox2.Controls.Add(this.callIDTextBox);
            this.groupBox2.Controls.Add(this.callIDDisplayLabel);
            this.groupBox2.Location = new System.Drawing.Point(15, 175);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(857, 197);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Extension State";
            // 
            // confHostTextBox
            // 
            this.confHostTextBox.Location = new System.Drawing.Point(371, 78);
            this.confHostTextBox.Name = "confHostTextBox";
            this.confHostTextBox.ReadOnly = true;
            this.confHostTextBox.Size = new System.Drawing.Size(80, 20);
            this.confHostTextBox.TabIndex = 20;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(278, 81);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(87, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "Conference Host";
            // 
            // dialingNumberTextBox
            // 
            this.dialingNumberTextBox.Location = new System.Drawing.Point(239, 49);
            this.dialingNumberTextBox.Name = "dialingNumberTextBox";
            this.dialingNumberTextBox.ReadOnly = true;
            this.dialingNumberTextBox.Size = new System.Drawing.Size(125, 20);
            this.dialingNumberTextBox.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(154, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Dialing Number";
            // 
            // confCountTextBox
            // 
            this.confCountTextBox.Location = new System.Drawing.Point(208, 78);
            this.confCountTextBox.Name = "confCountTextBox";
            this.confCountTextBox.ReadOnly = true;
            this.confCountTextBox.Size = new System.Drawing.Size(60, 20);
            this.confCountTextBox.TabIndex = 18;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(109, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Conference Count";
            // 
            // hookStatusCheckBox
            // 
            this.hookStatusCheckBox.AutoSize = true;
            this.hookStatusCheckBox.Enabled = false;
            this.hookStatusCheckBox.Location = new System.Drawing.Point(202, 22);
            this.hookStatusCheckBox.Name = "hookStatusCheckBox";
            this.hookStatusCheckBox.Size = new System.Drawing.Size(88, 17);
            this.hookStatusCheckBox.TabIndex = 2;
            this.hookStatusCheckBox.Text = "Hook Status:";
            this.hookStatusCheckBox.UseVisualStyleBackColor = true;
            // 
            // dialingCheckBox
            // 
            this.dialingCheckBox.AutoSize = true;
            this.dialingCheckBox.Enabled = false;
            this.dialingCheckBox.Location = new System.Drawing.Point(83, 49);
            this.dialingCheckBox.Name = "dialingCheckBox";
            this.dialingCheckBox.Size = new System.Drawing.Size(61, 17);
            this.dialingCheckBox.TabIndex = 8;
            this.dialingCheckBox.Text = "Dialing:";
            this.dialingCheckBox.UseVisualStyleBackColor = true;
            // 
            // recordingConversionCheckBox
            // 
            this.recordingConversionCheckBox.AutoSize = true;
            this.recordingConversionCheckBox.Enabled = false;
            this.recordingConversionCheckBox.Location = new System.Drawing.Point(495, 113);
            this.recordingConversionCheckBox.Name = "recordingConversionCheckBox";
            this.recordingConversionCheckBox.Size = new System.Drawing.Size(143, 17);
            this.recordingConversionCheckBox.TabIndex = 28;
            this.recordingConversionCheckBox.Text = "Recording Conversation:";
            this.recordingConversionCheckBox.UseVisualStyleBackColor = true;
            // 
            // releaseButton
            // 
            this.releaseButton.Location = new System.Drawing.Point(179, 95);
            this.releaseButton.Name = "releaseButton";
            this.releaseButton.Size = new System.Drawing.Size(75, 23);
            this.releaseButton.TabIndex = 3;
            this.releaseButton.Text = "Release";
            this.releaseButton.UseVisualStyleBackColor = true;
            this.releaseButton.Click += new System.EventHandler(this.releaseButton_Click);
            // 
            // lorritorPhoneDisplayCtrl
            // 
            this.lorritorPhoneDisplayCtrl.Location = new System.Drawing.Point(10, 3);
            this.lorritorPhoneDisplayCtrl.Name = "lorritorPhoneDisplayCtrl";
            this.lorritorPhoneDisplayCtrl.Size = new System.Drawing.Size(369, 80);
            this.lorritorPhoneDisplayCtrl.TabIndex = 0;
            // 
            // processAsDbOwnerCheckBox
            // 
            this.processAsDbOwnerCheckBox.AutoSize = true;
            this.processAsDbOwnerCheckBox.Location = new System.Drawing.Point(202, 131);
            this.processAsDbOwnerCheckBox.Name = "processAsDbOwnerCheckBox";
            this.processAsDbOwnerCheckBox.Size = new System.Drawing.Size(130, 17);
            this.processAsDbOwnerCheckBox.TabIndex = 6;
            this.processAsDbOwnerCheckBox.Text = "Process as DB Owner";
            this.processAsDbOwnerCheckBox.UseVisualStyleBackColor = true;
            this.processAsDbOwnerCheckBox.CheckedChanged += new System.EventHandler(this.processAsDbOwnerCheckBox_CheckedChanged);
            // 
            // scheduleModeCheckBox
            // 
            this.scheduleModeCheckBox.AutoSize = true;
            this.scheduleModeCheckBox.Enabled = false;
            this.scheduleModeCheckBox.Location = new System.Drawing.Point(10, 152);
            this.scheduleModeCheckBox.Name = "scheduleModeCheckBox";
            this.scheduleModeCheckBox.Size = new System.Drawing.Size(101, 17);
            this.scheduleModeCheckBox.TabIndex = 9;
            this.scheduleModeCheckBox.Text = "Schedule Mode";
            this.scheduleModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // apiModeCheckBox
            // 
            this.apiModeCheckBox.AutoSize = true;
            this.apiModeCheckBox.Enabled = false;
            this.apiModeCheckBox.Location = new System.Drawing.Point(202, 154);
            this.apiModeCheckBox.Name = "apiModeCheckBox";
            this.apiModeCheckBox.Size = new System.Drawing.Size(73, 17);
            this.apiModeCheckBox.TabIndex = 10;
            this.apiModeCheckBox.Text = "API Mode";
            this.apiModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // TapiConfigurationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.apiModeCheckBox);
            this.Controls.Add(this.scheduleModeCheckBox);
            this.Controls.Add(this.processAsDbOwnerCheckBox);
            this.Controls.Add(this.releaseButton);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.forceOpConActiveCheckBox);
            this.Controls.Add(this.keepHeartBeatAliveCheckBox);
            this.Controls.Add(this.lorritorPhoneDisplayCtrl);
            this.Controls.Add(this.speakerButton);
            this.Controls.Add(this.updateDisplayButton);
            this.Name = "TapiConfigurationView";
            this.Size = new System.Drawing.Size(885, 378);
            this.Load += new System.EventHandler(this.TapiConfigurationView_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
