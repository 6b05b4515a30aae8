/*
 * Shows a fixed-size, read-only window of the core telephony service's state. The left group,
 * System Information, holds connection counts, port numbers, heartbeat and ownership flags; the
 * right group holds the extension's number, voice mail password, NSP addresses and operating mode.
 * The constructor only builds the controls, and every text box, check box and radio button is
 * disabled so nothing can be edited. UpdateExtensionSettings must then be called, and called again
 * for each fresh view, to copy current values from ElroZoTapi and the CoreTelephony settings into
 * the controls; nothing here refreshes them on its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorritor.CoreServices.BrivaZo 
{
    /// <summary>
    /// A Form that displays the status of the BrivaZo.
    /// </summary>
    public class CoreTelephonyDlg : Form
        {
        /// <summary>
        /// Stays null because InitializeComponent adds no components to it, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
       
        public CoreTelephonyDlg()
            {
            // Creates and places the controls; every field shows empty until
            // UpdateExtensionSettings runs.
            InitializeComponent();    
            }

        protected override void Dispose( bool disposing )
            {
            // The container is released only on an explicit Dispose, not from a finalizer; the
            // child controls are disposed by the base Form through its Controls collection.
            if( disposing && ( components != null ) )
                {
                components.Dispose();
                }
            base.Dispose( disposing );
           }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.operatingModeGroupBox = new System.Windows.Forms.GroupBox();
            this.remoteRadioButton = new System.Windows.Forms.RadioButton();
            this.localRadioButton = new System.Windows.Forms.RadioButton();
            this.vipPortTextBox = new System.Windows.Forms.TextBox();
            this.vipPortLabel = new System.Windows.Forms.Label();
            this.portNumberPrefixTextBox = new System.Windows.Forms.TextBox();
            this.portNumberPrefixLabel = new System.Windows.Forms.Label();
            this.nspPublicIPTextBox = new System.Windows.Forms.TextBox();
            this.nspPublicIPLabel = new System.Windows.Forms.Label();
            this.nspPrivateIPTextBox = new System.Windows.Forms.TextBox();
            this.nspPrivateIPLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.extensionTextBox = new System.Windows.Forms.TextBox();
            this.extLabel = new System.Windows.Forms.Label();
            this.tspHeartbeatActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.lastTSPHeartbeatTextBox = new System.Windows.Forms.TextBox();
            this.lastlHeartbeatTSPLabel = new System.Windows.Forms.Label();
            this.cbOutsideDTPref = new System.Windows.Forms.CheckBox();
            this.gbExtension = new System.Windows.Forms.GroupBox();
            this.scheduleModeCheckBox = new System.Windows.Forms.CheckBox();
            this.IMPortTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.processAsDBOwnerCheckBox = new System.Windows.Forms.CheckBox();
            this.databaseOwnerCheckBox = new System.Windows.Forms.CheckBox();
            this.lastPortStatusUpdateTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.forceOperatorConsoleActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.vmXferListenTextBox = new System.Windows.Forms.TextBox();
            this.vmXferListenLabel = new System.Windows.Forms.Label();
            this.vmXferTextBox = new System.Windows.Forms.TextBox();
            this.vmXferLabel = new System.Windows.Forms.Label();
            this.addInPortTextBox = new System.Windows.Forms.TextBox();
            this.addInPortLabel = new System.Windows.Forms.Label();
            this.vmPortTextBox = new System.Windows.Forms.TextBox();
            this.vmPortLabel = new System.Windows.Forms.Label();
            this.maxConnectionsTextBox = new System.Windows.Forms.TextBox();
            this.maxConnectionsLabel = new System.Windows.Forms.Label();
            this.activeConnectionsTextBox = new System.Windows.Forms.TextBox();
            this.activeConnectionsLabel = new System.Windows.Forms.Label();
            this.connectedToSwitchCheckBox = new System.Windows.Forms.CheckBox();
            this.callSequenceTextBox = new System.Windows.Forms.TextBox();
            this.callSequenceLabel = new System.Windows.Forms.Label();
            this.keepHeartBeatAliveCheckBox = new System.Windows.Forms.CheckBox();
            this.statusPortTSPTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.statusPortTextBox = new System.Windows.Forms.TextBox();
            this.statusPortLabel = new System.Windows.Forms.Label();
            this.commandPortTSPTextBox = new System.Windows.Forms.TextBox();
            this.commandPortTSPLabel = new System.Windows.Forms.Label();
            this.commandPortTextBox = new System.Windows.Forms.TextBox();
            this.commandPortLabel = new System.Windows.Forms.Label();
            this.serverConnectionPortTextBox = new System.Windows.Forms.TextBox();
            this.serverConnectionPortLabel = new System.Windows.Forms.Label();
            this.gbSystemInfo = new System.Windows.Forms.GroupBox();
            this.apiModeCheckBox = new System.Windows.Forms.CheckBox();
            this.operatingModeGroupBox.SuspendLayout();
            this.gbExtension.SuspendLayout();
            this.gbSystemInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // operatingModeGroupBox
            // 
            this.operatingModeGroupBox.Controls.Add(this.remoteRadioButton);
            this.operatingModeGroupBox.Controls.Add(this.localRadioButton);
            this.operatingModeGroupBox.Location = new System.Drawing.Point(18, 184);
            this.operatingModeGroupBox.Name = "operatingModeGroupBox";
            this.operatingModeGroupBox.Size = new System.Drawing.Size(243, 58);
            this.operatingModeGroupBox.TabIndex = 25;
            this.operatingModeGroupBox.TabStop = false;
            this.operatingModeGroupBox.Text = "Operating Mode";
            // 
            // remoteRadioButton
            // 
            this.remoteRadioButton.AutoSize = true;
            this.remoteRadioButton.Enabled = false;
            this.remoteRadioButton.Location = new System.Drawing.Point(136, 24);
            this.remoteRadioButton.Name = "remoteRadioButton";
            this.remoteRadioButton.Size = new System.Drawing.Size(62, 17);
            this.remoteRadioButton.TabIndex = 1;
            this.remoteRadioButton.TabStop = true;
            this.remoteRadioButton.Text = "Remote";
            this.remoteRadioButton.UseVisualStyleBackColor = true;
            // 
            // localRadioButton
            // 
            this.localRadioButton.AutoSize = true;
            this.localRadioButton.Enabled = false;
            this.localRadioButton.Location = new System.Drawing.Point(37, 24);
            this.localRadioButton.Name = "localRadioButton";
            this.localRadioButton.Size = new System.Drawing.Size(51, 17);
            this.localRadioButton.TabIndex = 0;
            this.localRadioButton.TabStop = true;
            this.localRadioButton.Text = "Local";
            this.localRadioButton.UseVisualStyleBackColor = true;
            // 
            // vipPortTextBox
            // 
            this.vipPortTextBox.Enabled = false;
            this.vipPortTextBox.Location = new System.Drawing.Point(146, 158);
            this.vipPortTextBox.MaxLength = 5;
            this.vipPortTextBox.Name = "vipPortTextBox";
            this.vipPortTextBox.Size = new System.Drawing.Size(107, 20);
            this.vipPortTextBox.TabIndex = 24;
            // 
            // vipPortLabel
            // 
            this.vipPortLabel.AutoSize = true;
            this.vipPortLabel.Location = new System.Drawing.Point(15, 161);
            this.vipPortLabel.Name = "vipPortLabel";
            this.vipPortLabel.Size = new System.Drawing.Size(49, 13);
            this.vipPortLabel.TabIndex = 23;
            this.vipPortLabel.Text = "VIP Port:";
            // 
            // portNumberPrefixTextBox
            // 
            this.portNumberPrefixTextBox.Enabled = false;
            this.portNumberPrefixTextBox.Location = new System.Drawing.Point(144, 131);
            this.portNumberPrefixTextBox.MaxLength = 2;
            this.portNumberPrefixTextBox.Name = "portNumberPrefixTextBox";
            this.portNumberPrefixTextBox.Size = new System.Drawing.Size(107, 20);
            this.portNumberPrefixTextBox.TabIndex = 22;
            // 
            // portNumberPrefixLabel
            // 
            this.portNumberPrefixLabel.AutoSize = true;
            this.portNumberPrefixLabel.Location = new System.Drawing.Point(15, 133);
            this.portNumberPrefixLabel.Name = "portNumberPrefixLabel";
            this.portNumberPrefixLabel.Size = new System.Drawing.Size(98, 13);
            this.portNumberPrefixLabel.TabIndex = 21;
            this.portNumberPrefixLabel.Text = "Port Number Prefix:";
            // 
            // nspPublicIPTextBox
            // 
            this.nspPublicIPTextBox.Enabled = false;
            this.nspPublicIPTextBox.Location = new System.Drawing.Point(144, 105);
            this.nspPublicIPTextBox.MaxLength = 15;
            this.nspPublicIPTextBox.Name = "nspPublicIPTextBox";
            this.nspPublicIPTextBox.Size = new System.Drawing.Size(107, 20);
            this.nspPublicIPTextBox.TabIndex = 20;
            // 
            // nspPublicIPLabel
            // 
            this.nspPublicIPLabel.AutoSize = true;
            this.nspPublicIPLabel.Location = new System.Drawing.Point(15, 105);
            this.nspPublicIPLabel.Name = "nspPublicIPLabel";
            this.nspPublicIPLabel.Size = new System.Drawing.Size(118, 13);
            this.nspPublicIPLabel.TabIndex = 19;
            this.nspPublicIPLabel.Text = "NSP Public IP Address:";
            // 
            // nspPrivateIPTextBox
            // 
            this.nspPrivateIPTextBox.Enabled = false;
            this.nspPrivateIPTextBox.Location = new System.Drawing.Point(145, 78);
            this.nspPrivateIPTextBox.MaxLength = 15;
            this.nspPrivateIPTextBox.Name = "nspPrivateIPTextBox";
            this.nspPrivateIPTextBox.Size = new System.Drawing.Size(108, 20);
            this.nspPrivateIPTextBox.TabIndex = 18;
            // 
            // nspPrivateIPLabel
            // 
            this.nspPrivateIPLabel.AutoSize = true;
            this.nspPrivateIPLabel.Location = new System.Drawing.Point(15, 81);
            this.nspPrivateIPLabel.Name = "nspPrivateIPLabel";
            this.nspPrivateIPLabel.Size = new System.Drawing.Size(122, 13);
            this.nspPrivateIPLabel.TabIndex = 17;
            this.nspPrivateIPLabel.Text = "NSP Private IP Address:";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Enabled = false;
            this.passwordTextBox.Location = new System.Drawing.Point(144, 51);
            this.passwordTextBox.MaxLength = 8;
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(107, 20);
            this.passwordTextBox.TabIndex = 16;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(15, 54);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(108, 13);
            this.passwordLabel.TabIndex = 15;
            this.passwordLabel.Text = "Voice Mail Password:";
            // 
            // extensionTextBox
            // 
            this.extensionTextBox.Enabled = false;
            this.extensionTextBox.Location = new System.Drawing.Point(144, 25);
            this.extensionTextBox.MaxLength = 4;
            this.extensionTextBox.Name = "extensionTextBox";
            this.extensionTextBox.Size = new System.Drawing.Size(107, 20);
            this.extensionTextBox.TabIndex = 14;
            // 
            // extLabel
            // 
            this.extLabel.AutoSize = true;
            this.extLabel.Location = new System.Drawing.Point(15, 28);
            this.extLabel.Name = "extLabel";
            this.extLabel.Size = new System.Drawing.Size(96, 13);
            this.extLabel.TabIndex = 13;
            this.extLabel.Text = "Extension Number:";
            // 
            // tspHeartbeatActiveCheckBox
            // 
            this.tspHeartbeatActiveCheckBox.AutoSize = true;
            this.tspHeartbeatActiveCheckBox.Enabled = false;
            this.tspHeartbeatActiveCheckBox.Location = new System.Drawing.Point(20, 288);
            this.tspHeartbeatActiveCheckBox.Name = "tspHeartbeatActiveCheckBox";
            this.tspHeartbeatActiveCheckBox.Size = new System.Drawing.Size(130, 17);
            this.tspHeartbeatActiveCheckBox.TabIndex = 16;
            this.tspHeartbeatActiveCheckBox.Text = "TSP Heartbeat Active";
            this.tspHeartbeatActiveCheckBox.UseVisualStyleBackColor = true;
            // 
            // lastTSPHeartbeatTextBox
            // 
            this.lastTSPHeartbeatTextBox.Enabled = false;
            this.lastTSPHeartbeatTextBox.Location = new System.Drawing.Point(125, 315);
            this.lastTSPHeartbeatTextBox.Name = "lastTSPHeartbeatTextBox";
            this.lastTSPHeartbeatTextBox.Size = new System.Drawing.Size(128, 20);
            this.lastTSPHeartbeatTextBox.TabIndex = 15;
            // 
            // lastlHeartbeatTSPLabel
            // 
            this.lastlHeartbeatTSPLabel.AutoSize = true;
            this.lastlHeartbeatTSPLabel.Location = new System.Drawing.Point(17, 318);
            this.lastlHeartbeatTSPLabel.Name = "lastlHeartbeatTSPLabel";
            this.lastlHeartbeatTSPLabel.Size = new System.Drawing.Size(104, 13);
            this.lastlHeartbeatTSPLabel.TabIndex = 14;
            this.lastlHeartbeatTSPLabel.Text = "Last TSP Heartbeat:";
            // 
            // cbOutsideDTPref
            // 
            this.cbOutsideDTPref.AutoSize = true;
            this.cbOutsideDTPref.Enabled = false;
            this.cbOutsideDTPref.Location = new System.Drawing.Point(20, 258);
            this.cbOutsideDTPref.Name = "cbOutsideDTPref";
            this.cbOutsideDTPref.Size = new System.Drawing.Size(159, 17);
            this.cbOutsideDTPref.TabIndex = 0;
            this.cbOutsideDTPref.Text = "Outside Dialtone Preference";
            this.cbOutsideDTPref.UseVisualStyleBackColor = true;
            // 
            // gbExtension
            // 
            this.gbExtension.Controls.Add(this.extLabel);
            this.gbExtension.Controls.Add(this.operatingModeGroupBox);
            this.gbExtension.Controls.Add(this.extensionTextBox);
            this.gbExtension.Controls.Add(this.vipPortTextBox);
            this.gbExtension.Controls.Add(this.passwordLabel);
            this.gbExtension.Controls.Add(this.vipPortLabel);
            this.gbExtension.Controls.Add(this.passwordTextBox);
            this.gbExtension.Controls.Add(this.portNumberPrefixTextBox);
            this.gbExtension.Controls.Add(this.nspPrivateIPLabel);
            this.gbExtension.Controls.Add(this.portNumberPrefixLabel);
            this.gbExtension.Controls.Add(this.nspPrivateIPTextBox);
            this.gbExtension.Controls.Add(this.nspPublicIPTextBox);
            this.gbExtension.Controls.Add(this.nspPublicIPLabel);
            this.gbExtension.Controls.Add(this.cbOutsideDTPref);
            this.gbExtension.Controls.Add(this.tspHeartbeatActiveCheckBox);
            this.gbExtension.Controls.Add(this.lastTSPHeartbeatTextBox);
            this.gbExtension.Controls.Add(this.lastlHeartbeatTSPLabel);
            this.gbExtension.Location = new System.Drawing.Point(303, 12);
            this.gbExtension.Name = "gbExtension";
            this.gbExtension.Size = new System.Drawing.Size(261, 358);
            this.gbExtension.TabIndex = 26;
            this.gbExtension.TabStop = false;
            this.gbExtension.Text = "Extension Details";
            // 
            // scheduleModeCheckBox
            // 
            this.scheduleModeCheckBox.AutoSize = true;
            this.scheduleModeCheckBox.Enabled = false;
            this.scheduleModeCheckBox.Location = new System.Drawing.Point(163, 214);
            this.scheduleModeCheckBox.Name = "scheduleModeCheckBox";
            this.scheduleModeCheckBox.Size = new System.Drawing.Size(101, 17);
            this.scheduleModeCheckBox.TabIndex = 38;
            this.scheduleModeCheckBox.Text = "Schedule Mode";
            this.scheduleModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // IMPortTextBox
            // 
            this.IMPortTextBox.Enabled = false;
            this.IMPortTextBox.Location = new System.Drawing.Point(218, 181);
            this.IMPortTextBox.Name = "IMPortTextBox";
            this.IMPortTextBox.Size = new System.Drawing.Size(53, 20);
            this.IMPortTextBox.TabIndex = 36;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(151, 183);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 35;
            this.label2.Text = "IM Port:";
            // 
            // processAsDBOwnerCheckBox
            // 
            this.processAsDBOwnerCheckBox.AutoSize = true;
            this.processAsDBOwnerCheckBox.Enabled = false;
            this.processAsDBOwnerCheckBox.Location = new System.Drawing.Point(134, 286);
            this.processAsDBOwnerCheckBox.Name = "processAsDBOwnerCheckBox";
            this.processAsDBOwnerCheckBox.Size = new System.Drawing.Size(130, 17);
            this.processAsDBOwnerCheckBox.TabIndex = 34;
            this.processAsDBOwnerCheckBox.Text = "Process as DB Owner";
            this.processAsDBOwnerCheckBox.UseVisualStyleBackColor = true;
            // 
            // databaseOwnerCheckBox
            // 
            this.databaseOwnerCheckBox.AutoSize = true;
            this.databaseOwnerCheckBox.Enabled = false;
            this.databaseOwnerCheckBox.Location = new System.Drawing.Point(11, 286);
            this.databaseOwnerCheckBox.Name = "databaseOwnerCheckBox";
            this.databaseOwnerCheckBox.Size = new System.Drawing.Size(117, 17);
            this.databaseOwnerCheckBox.TabIndex = 33;
            this.databaseOwnerCheckBox.Text = "Is Database Owner";
            this.databaseOwnerCheckBox.UseVisualStyleBackColor = true;
            // 
            // lastPortStatusUpdateTextBox
            // 
            this.lastPortStatusUpdateTextBox.Enabled = false;
            this.lastPortStatusUpdateTextBox.Location = new System.Drawing.Point(95, 315);
            this.lastPortStatusUpdateTextBox.Name = "lastPortStatusUpdateTextBox";
            this.lastPortStatusUpdateTextBox.Size = new System.Drawing.Size(175, 20);
            this.lastPortStatusUpdateTextBox.TabIndex = 32;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 318);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "Last Port Status:";
            // 
            // forceOperatorConsoleActiveCheckBox
            // 
            this.forceOperatorConsoleActiveCheckBox.AutoSize = true;
            this.forceOperatorConsoleActiveCheckBox.Enabled = false;
            this.forceOperatorConsoleActiveCheckBox.Location = new System.Drawing.Point(11, 263);
            this.forceOperatorConsoleActiveCheckBox.Name = "forceOperatorConsoleActiveCheckBox";
            this.forceOperatorConsoleActiveCheckBox.Size = new System.Drawing.Size(171, 17);
            this.forceOperatorConsoleActiveCheckBox.TabIndex = 30;
            this.forceOperatorConsoleActiveCheckBox.Text = "Force Operator Console Active";
            this.forceOperatorConsoleActiveCheckBox.UseVisualStyleBackColor = true;
            // 
            // vmXferListenTextBox
            // 
            this.vmXferListenTextBox.Enabled = false;
            this.vmXferListenTextBox.Location = new System.Drawing.Point(218, 152);
            this.vmXferListenTextBox.Name = "vmXferListenTextBox";
            this.vmXferListenTextBox.Size = new System.Drawing.Size(53, 20);
            this.vmXferListenTextBox.TabIndex = 29;
            // 
            // vmXferListenLabel
            // 
            this.vmXferListenLabel.AutoSize = true;
            this.vmXferListenLabel.Location = new System.Drawing.Point(151, 154);
            this.vmXferListenLabel.Name = "vmXferListenLabel";
            this.vmXferListenLabel.Size = new System.Drawing.Size(60, 13);
            this.vmXferListenLabel.TabIndex = 28;
            this.vmXferListenLabel.Text = "Xfer Listen:";
            // 
            // vmXferTextBox
            // 
            this.vmXferTextBox.Enabled = false;
            this.vmXferTextBox.Location = new System.Drawing.Point(90, 152);
            this.vmXferTextBox.Name = "vmXferTextBox";
            this.vmXferTextBox.Size = new System.Drawing.Size(52, 20);
            this.vmXferTextBox.TabIndex = 27;
            // 
            // vmXferLabel
            // 
            this.vmXferLabel.AutoSize = true;
            this.vmXferLabel.Location = new System.Drawing.Point(8, 156);
            this.vmXferLabel.Name = "vmXferLabel";
            this.vmXferLabel.Size = new System.Drawing.Size(67, 13);
            this.vmXferLabel.TabIndex = 26;
            this.vmXferLabel.Text = "VM Xfer Port";
            // 
            // addInPortTextBox
            // 
            this.addInPortTextBox.Enabled = false;
            this.addInPortTextBox.Location = new System.Drawing.Point(218, 125);
            this.addInPortTextBox.Name = "addInPortTextBox";
            this.addInPortTextBox.Size = new System.Drawing.Size(52, 20);
            this.addInPortTextBox.TabIndex = 25;
            // 
            // addInPortLabel
            // 
            this.addInPortLabel.AutoSize = true;
            this.addInPortLabel.Location = new System.Drawing.Point(150, 126);
            this.addInPortLabel.Name = "addInPortLabel";
            this.addInPortLabel.Size = new System.Drawing.Size(38, 13);
            this.addInPortLabel.TabIndex = 24;
            this.addInPortLabel.Text = "AddIn:";
            // 
            // vmPortTextBox
            // 
            this.vmPortTextBox.Enabled = false;
            this.vmPortTextBox.Location = new System.Drawing.Point(90, 127);
            this.vmPortTextBox.Name = "vmPortTextBox";
            this.vmPortTextBox.Size = new System.Drawing.Size(52, 20);
            this.vmPortTextBox.TabIndex = 23;
            // 
            // vmPortLabel
            // 
            this.vmPortLabel.AutoSize = true;
            this.vmPortLabel.Location = new System.Drawing.Point(8, 128);
            this.vmPortLabel.Name = "vmPortLabel";
            this.vmPortLabel.Size = new System.Drawing.Size(48, 13);
            this.vmPortLabel.TabIndex = 22;
            this.vmPortLabel.Text = "VM Port:";
            // 
            // maxConnectionsTextBox
            // 
            this.maxConnectionsTextBox.Enabled = false;
            this.maxConnectionsTextBox.Location = new System.Drawing.Point(219, 47);
            this.maxConnectionsTextBox.Name = "maxConnectionsTextBox";
            this.maxConnectionsTextBox.Size = new System.Drawing.Size(52, 20);
            this.maxConnectionsTextBox.TabIndex = 21;
            // 
            // maxConnectionsLabel
            // 
            this.maxConnectionsLabel.AutoSize = true;
            this.maxConnectionsLabel.Location = new System.Drawing.Point(182, 50);
            this.maxConnectionsLabel.Name = "maxConnectionsLabel";
            this.maxConnectionsLabel.Size = new System.Drawing.Size(30, 13);
            this.maxConnectionsLabel.TabIndex = 20;
            this.maxConnectionsLabel.Text = "Max:";
            // 
            // activeConnectionsTextBox
            // 
            this.activeConnectionsTextBox.Enabled = false;
            this.activeConnectionsTextBox.Location = new System.Drawing.Point(113, 46);
            this.activeConnectionsTextBox.Name = "activeConnectionsTextBox";
            this.activeConnectionsTextBox.Size = new System.Drawing.Size(63, 20);
            this.activeConnectionsTextBox.TabIndex = 19;
            // 
            // activeConnectionsLabel
            // 
            this.activeConnectionsLabel.AutoSize = true;
            this.activeConnectionsLabel.Location = new System.Drawing.Point(8, 50);
            this.activeConnectionsLabel.Name = "activeConnectionsLabel";
            this.activeConnectionsLabel.Size = new System.Drawing.Size(102, 13);
            this.activeConnectionsLabel.TabIndex = 18;
            this.activeConnectionsLabel.Text = "Active Connections:";
            // 
            // connectedToSwitchCheckBox
            // 
            this.connectedToSwitchCheckBox.AutoSize = true;
            this.connectedToSwitchCheckBox.Enabled = false;
            this.connectedToSwitchCheckBox.Location = new System.Drawing.Point(11, 214);
            this.connectedToSwitchCheckBox.Name = "connectedToSwitchCheckBox";
            this.connectedToSwitchCheckBox.Size = new System.Drawing.Size(125, 17);
            this.connectedToSwitchCheckBox.TabIndex = 17;
            this.connectedToSwitchCheckBox.Text = "Connected to Switch";
            this.connectedToSwitchCheckBox.UseVisualStyleBackColor = true;
            // 
            // callSequenceTextBox
            // 
            this.callSequenceTextBox.Enabled = false;
            this.callSequenceTextBox.Location = new System.Drawing.Point(90, 184);
            this.callSequenceTextBox.Name = "callSequenceTextBox";
            this.callSequenceTextBox.Size = new System.Drawing.Size(52, 20);
            this.callSequenceTextBox.TabIndex = 13;
            // 
            // callSequenceLabel
            // 
            this.callSequenceLabel.AutoSize = true;
            this.callSequenceLabel.Location = new System.Drawing.Point(8, 188);
            this.callSequenceLabel.Name = "callSequenceLabel";
            this.callSequenceLabel.Size = new System.Drawing.Size(79, 13);
            this.callSequenceLabel.TabIndex = 12;
            this.callSequenceLabel.Text = "Call Sequence:";
            // 
            // keepHeartBeatAliveCheckBox
            // 
            this.keepHeartBeatAliveCheckBox.AutoSize = true;
            this.keepHeartBeatAliveCheckBox.Enabled = false;
            this.keepHeartBeatAliveCheckBox.Location = new System.Drawing.Point(11, 239);
            this.keepHeartBeatAliveCheckBox.Name = "keepHeartBeatAliveCheckBox";
            this.keepHeartBeatAliveCheckBox.Size = new System.Drawing.Size(127, 17);
            this.keepHeartBeatAliveCheckBox.TabIndex = 11;
            this.keepHeartBeatAliveCheckBox.Text = "Keep Heartbeat Alive";
            this.keepHeartBeatAliveCheckBox.UseVisualStyleBackColor = true;
            // 
            // statusPortTSPTextBox
            // 
            this.statusPortTSPTextBox.Enabled = false;
            this.statusPortTSPTextBox.Location = new System.Drawing.Point(218, 101);
            this.statusPortTSPTextBox.Name = "statusPortTSPTextBox";
            this.statusPortTSPTextBox.Size = new System.Drawing.Size(52, 20);
            this.statusPortTSPTextBox.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(150, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "TSP:";
            // 
            // statusPortTextBox
            // 
            this.statusPortTextBox.Enabled = false;
            this.statusPortTextBox.Location = new System.Drawing.Point(90, 101);
            this.statusPortTextBox.Name = "statusPortTextBox";
            this.statusPortTextBox.Size = new System.Drawing.Size(52, 20);
            this.statusPortTextBox.TabIndex = 8;
            // 
            // statusPortLabel
            // 
            this.statusPortLabel.AutoSize = true;
            this.statusPortLabel.Location = new System.Drawing.Point(8, 104);
            this.statusPortLabel.Name = "statusPortLabel";
            this.statusPortLabel.Size = new System.Drawing.Size(62, 13);
            this.statusPortLabel.TabIndex = 7;
            this.statusPortLabel.Text = "Status Port:";
            // 
            // commandPortTSPTextBox
            // 
            this.commandPortTSPTextBox.Enabled = false;
            this.commandPortTSPTextBox.Location = new System.Drawing.Point(218, 75);
            this.commandPortTSPTextBox.Name = "commandPortTSPTextBox";
            this.commandPortTSPTextBox.Size = new System.Drawing.Size(52, 20);
            this.commandPortTSPTextBox.TabIndex = 6;
            // 
            // commandPortTSPLabel
            // 
            this.commandPortTSPLabel.AutoSize = true;
            this.commandPortTSPLabel.Location = new System.Drawing.Point(150, 78);
            this.commandPortTSPLabel.Name = "commandPortTSPLabel";
            this.commandPortTSPLabel.Size = new System.Drawing.Size(31, 13);
            this.commandPortTSPLabel.TabIndex = 5;
            this.commandPortTSPLabel.Text = "TSP:";
            // 
            // commandPortTextBox
            // 
            this.commandPortTextBox.Enabled = false;
            this.commandPortTextBox.Location = new System.Drawing.Point(90, 75);
            this.commandPortTextBox.Name = "commandPortTextBox";
            this.commandPortTextBox.Size = new System.Drawing.Size(52, 20);
            this.commandPortTextBox.TabIndex = 4;
            // 
            // commandPortLabel
            // 
            this.commandPortLabel.AutoSize = true;
            this.commandPortLabel.Location = new System.Drawing.Point(8, 78);
            this.commandPortLabel.Name = "commandPortLabel";
            this.commandPortLabel.Size = new System.Drawing.Size(79, 13);
            this.commandPortLabel.TabIndex = 3;
            this.commandPortLabel.Text = "Command Port:";
            // 
            // serverConnectionPortTextBox
            // 
            this.serverConnectionPortTextBox.Enabled = false;
            this.serverConnectionPortTextBox.Location = new System.Drawing.Point(113, 17);
            this.serverConnectionPortTextBox.Name = "serverConnectionPortTextBox";
            this.serverConnectionPortTextBox.Size = new System.Drawing.Size(63, 20);
            this.serverConnectionPortTextBox.TabIndex = 2;
            // 
            // serverConnectionPortLabel
            // 
            this.serverConnectionPortLabel.AutoSize = true;
            this.serverConnectionPortLabel.Location = new System.Drawing.Point(8, 24);
            this.serverConnectionPortLabel.Name = "serverConnectionPortLabel";
            this.serverConnectionPortLabel.Size = new System.Drawing.Size(63, 13);
            this.serverConnectionPortLabel.TabIndex = 1;
            this.serverConnectionPortLabel.Text = "Server Port:";
            // 
            // gbSystemInfo
            // 
            this.gbSystemInfo.Controls.Add(this.apiModeCheckBox);
            this.gbSystemInfo.Controls.Add(this.scheduleModeCheckBox);
            this.gbSystemInfo.Controls.Add(this.IMPortTextBox);
            this.gbSystemInfo.Controls.Add(this.label2);
            this.gbSystemInfo.Controls.Add(this.processAsDBOwnerCheckBox);
            this.gbSystemInfo.Controls.Add(this.databaseOwnerCheckBox);
            this.gbSystemInfo.Controls.Add(this.lastPortStatusUpdateTextBox);
            this.gbSystemInfo.Controls.Add(this.label1);
            this.gbSystemInfo.Controls.Add(this.forceOperatorConsoleActiveCheckBox);
            this.gbSystemInfo.Controls.Add(this.vmXferListenTextBox);
            this.gbSystemInfo.Controls.Add(this.vmXferListenLabel);
            this.gbSystemInfo.Controls.Add(this.vmXferTextBox);
            this.gbSystemInfo.Controls.Add(this.vmXferLabel);
            this.gbSystemInfo.Controls.Add(this.addInPortTextBox);
            this.gbSystemInfo.Controls.Add(this.addInPortLabel);
            this.gbSystemInfo.Controls.Add(this.vmPortTextBox);
            this.gbSystemInfo.Controls.Add(this.vmPortLabel);
            this.gbSystemInfo.Controls.Add(this.maxConnectionsTextBox);
            this.gbSystemInfo.Controls.Add(this.maxConnectionsLabel);
            this.gbSystemInfo.Controls.Add(this.activeConnectionsTextBox);
            this.gbSystemInfo.Controls.Add(this.activeConnectionsLabel);
            this.gbSystemInfo.Controls.Add(this.connectedToSwitchCheckBox);
            this.gbSystemInfo.Controls.Add(this.callSequenceTextBox);
            this.gbSystemInfo.Controls.Add(this.callSequenceLabel);
            this.gbSystemInfo.Controls.Add(this.keepHeartBeatAliveCheckBox);
            this.gbSystemInfo.Controls.Add(this.statusPortTSPTextBox);
            this.gbSystemInfo.Controls.Add(this.label4);
            this.gbSystemInfo.Controls.Add(this.statusPortTextBox);
            this.gbSystemInfo.Controls.Add(this.statusPortLabel);
            this.gbSystemInfo.Controls.Add(this.commandPortTSPTextBox);
            this.gbSystemInfo.Controls.Add(this.commandPortTSPLabel);
            this.gbSystemInfo.Controls.Add(this.commandPortTextBox);
            this.gbSystemInfo.Controls.Add(this.commandPortLabel);
            this.gbSystemInfo.Controls.Add(this.serverConnectionPortTextBox);
            this.gbSystemInfo.Controls.Add(this.serverConnectionPortLabel);
            this.gbSystemInfo.Location = new System.Drawing.Point(12, 12);
            this.gbSystemInfo.Name = "gbSystemInfo";
            this.gbSystemInfo.Size = new System.Drawing.Size(281, 358);
            this.gbSystemInfo.TabIndex = 27;
            this.gbSystemInfo.TabStop = false;
            this.gbSystemInfo.Text = "System Information";
            // 
            // apiModeCheckBox
            // 
            this.apiModeCheckBox.AutoSize = true;
            this.apiModeCheckBox.Enabled = false;
            this.apiModeCheckBox.Location = new System.Drawing.Point(163, 239);
            this.apiModeCheckBox.Name = "apiModeCheckBox";
            this.apiModeCheckBox.Size = new System.Drawing.Size(73, 17);
            this.apiModeCheckBox.TabIndex = 39;
            this.apiModeCheckBox.Text = "API Mode";
            this.apiModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // CoreTelephonyDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 382);
            this.Controls.Add(this.gbSystemInfo);
            this.Controls.Add(this.gbExtension);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CoreTelephonyDlg";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Core Telephony Service Status";
            this.operatingModeGroupBox.ResumeLayout(false);
            this.operatingModeGroupBox.PerformLayout();
            this.gbExtension.ResumeLayout(false);
            this.gbExtension.PerformLayout();
            this.gbSystemInfo.ResumeLayout(false);
            this.gbSystemInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Some methods

        /// <summary>
        /// Updates the extension settings displayed on the form.
        /// </summary>
        public void UpdateExtensionSettings()
        {
            // The server port comes from ElroZoTapi and everything after it from the CoreTelephony
            // settings, each read at the moment of the call.
            serverConnectionPortTextBox.Text = Lorritor.CoreServices.ElroZo.Tapi.ElroZoTapi.GetServerConnectionPort().ToString();
            activeConnectionsTextBox.Text = CoreTelephony.CoreTelephonySettings.ActiveClientConnections.ToString();
            maxConnectionsTextBox.Text = CoreTelephony.CoreTelephonySettings.MaxNumberOfConnections.ToString();

            // Shown ports are derived as prefix times 1000 plus a base port, so a PortNumberPrefix
            // of 5 and a CommandPort of 10 display as 5010.
            commandPortTextBox.Text = (CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 +
                CoreTelephony.CoreTelephonySettings.ExtensionSettings.CommandPort).ToString();

            // TSP-side ports use PortTSPForwardPrefix instead: with a prefix of 6 and a
            // CommandPortTSP of 10 the box shows 6010, even if the non-TSP command port shows
            // 5010.
            commandPortTSPTextBox.Text = (CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortTSPForwardPrefix * 1000 +
                CoreTelephony.CoreTelephonySettings.ExtensionSettings.CommandPortTSP).ToString();

            statusPortTextBox.Text = (CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 +
                CoreTelephony.CoreTelephonySettings.ExtensionSettings.StatusPort).ToString();

            statusPortTSPTextBox.Text = (CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortTSPForwardPrefix * 1000 +
                CoreTelephony.CoreTelephonySettings.ExtensionSettings.StatusPortTSP).ToString();

            // The VM, AddIn and both transfer ports share PortNumberPrefix with the command and
            // status ports, so changing that one prefix shifts all six boxes.
            vmPortTextBox.Text = (CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 +
                CoreTelephony.CoreTelephonySettings.ExtensionSettings.VmCommandPort).ToString();

            addInPortTextBox.Text = (CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 +
                CoreTelephony.CoreTelephonySettings.ExtensionSettings.AddInPort).ToString();

            vmXferTextBox.Text = (CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 +
                CoreTelephony.CoreTelephonySettings.ExtensionSettings.WavXferPort).ToString();

            vmXferListenTextBox.Text = (CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortNumberPrefix * 1000 +
                CoreTelephony.CoreTelephonySettings.ExtensionSettings.WavXferListenPort).ToString();

            // Shown with the value's own ToString and no format string.
            lastTSPHeartbeatTextBox.Text = CoreTelephony.CoreTelephonySettings.LastTSPHeartBeatReceived.ToString();
            tspHeartbeatActiveCheckBox.Checked = CoreTelephony.CoreTelephonySettings.ReceivingTSPHeartBeat;

            connectedToSwitchCheckBox.Checked = CoreTelephony.CoreTelephonySettings.ConnectedToPhoneSystem;
            forceOperatorConsoleActiveCheckBox.Checked = CoreTelephony.CoreTelephonySettings.ForceOpConsoleActive;
            callSequenceTextBox.Text = CoreTelephony.StationSettings.CallSequence.ToString();
            keepHeartBeatAliveCheckBox.Checked = CoreTelephony.CoreTelephonySettings.KeepHeartbeatActive;
            cbOutsideDTPref.Checked = CoreTelephony.StationSettings.GeneralStationSettings.OutsideDTPref;

            // Each string is assigned and then trimmed back out of the text box, so spaces around
            // the stored value are not shown; MaxLength limits only typing, so a longer stored
            // value still appears in full.
            extensionTextBox.Text = CoreTelephony.CoreTelephonySettings.ExtensionSettings.Extension;
            extensionTextBox.Text = extensionTextBox.Text.Trim();

            passwordTextBox.Text = CoreTelephony.CoreTelephonySettings.ExtensionSettings.Password;
            passwordTextBox.Text = passwordTextBox.Text.Trim();

            nspPrivateIPTextBox.Text = CoreTelephony.CoreTelephonySettings.ExtensionSettings.NspPrivateIPAddress;
            nspPrivateIPTextBox.Text = nspPrivateIPTextBox.Text.Trim();

            nspPublicIPTextBox.Text = CoreTelephony.CoreTelephonySettings.ExtensionSettings.NspPublicIPAddress;
            nspPublicIPTextBox.Text = nspPublicIPTextBox.Text.Trim();

            // The prefix is shown alone here, while the port boxes on the left show it already
            // folded into their numbers.
            portNumberPrefixTextBox.Text = CoreTelephony.CoreTelephonySettings.ExtensionSettings.PortNumberPrefix.ToString();
            portNumberPrefixTextBox.Text = portNumberPrefixTextBox.Text.Trim();

            // The VIP and IM ports are shown as stored, with no prefix added, unlike the ports
            // computed above.
            vipPortTextBox.Text = CoreTelephony.CoreTelephonySettings.ExtensionSettings.VipPort.ToString();
            vipPortTextBox.Text = vipPortTextBox.Text.Trim();

            IMPortTextBox.Text = CoreTelephony.CoreTelephonySettings.ExtensionSettings.ImPort.ToString();
            IMPortTextBox.Text = IMPortTextBox.Text.Trim();


            // Each flag sets its check box both ways, so a check left from an earlier call is
            // cleared when the flag turns false.
            if (CoreTelephony.CoreTelephonySettings.ExtensionSettings.ScheduleMode)
            {
                scheduleModeCheckBox.Checked = true;
            }
            else
            {
                scheduleModeCheckBox.Checked = false;
            }

            // Both radio buttons sit in operatingModeGroupBox, so checking one clears the other;
            // before the first call neither is checked.
            if (CoreTelephony.CoreTelephonySettings.ExtensionSettings.LocalOperatingMode)
            {
                localRadioButton.Checked = true;
            }
            else
            {
                remoteRadioButton.Checked = true;
            }

            lastPortStatusUpdateTextBox.Text = CoreTelephony.CoreTelephonySettings.LastPortStatusUpdate.ToString();

            // The two ownership flags are read from the general settings, not the extension
            // settings.
            if (CoreTelephony.CoreTelephonySettings.IsDatabaseOwner)
            {
                databaseOwnerCheckBox.Checked = true;
            }
            else
            {
                databaseOwnerCheckBox.Checked = false;
            }

            if (CoreTelephony.CoreTelephonySettings.ProcessAsDatabaseOwner)
            {
                processAsDBOwnerCheckBox.Checked = true;
            }
            else
            {
                processAsDBOwnerCheckBox.Checked = false;
            }

            // API mode, like schedule mode, comes from the extension settings.
            if (CoreTelephony.CoreTelephonySettings.ExtensionSettings.LorritorAPIMode)
            {
                apiModeCheckBox.Checked = true;
            }
            else
            {
                apiModeCheckBox.Checked = false;
            }
   
        }

        #endregion

        /// <summary>
        /// Holds only the local and remote radio buttons, which is what makes them exclusive.
        /// </summary>
        private GroupBox operatingModeGroupBox;
        private RadioButton remoteRadioButton;
        private RadioButton localRadioButton;
        private TextBox vipPortTextBox;
        private Label vipPortLabel;
        private TextBox portNumberPrefixTextBox;
        private Label portNumberPrefixLabel;
        private TextBox nspPublicIPTextBox;
        private Label nspPublicIPLabel;
        private TextBox nspPrivateIPTextBox;
        private Label nspPrivateIPLabel;
        private TextBox passwordTextBox;
        private Label passwordLabel;
        private TextBox extensionTextBox;
        private Label extLabel;
        /// <summary>
        /// Right-hand group holding the extension details and the operating-mode group.
        /// </summary>
        private GroupBox gbExtension;
        /// <summary>
        /// Left-hand group holding the system information controls.
        /// </summary>
        private GroupBox gbSystemInfo;
        private CheckBox cbOutsideDTPref;
        private TextBox serverConnectionPortTextBox;
        private Label serverConnectionPortLabel;
        private Label statusPortLabel;
        private TextBox commandPortTSPTextBox;
        private Label commandPortTSPLabel;
        private TextBox commandPortTextBox;
        private Label commandPortLabel;
        private TextBox statusPortTextBox;
        private TextBox statusPortTSPTextBox;
        /// <summary>
        /// Caption "TSP:" beside the status TSP port box.
        /// </summary>
        private Label label4;
        private CheckBox keepHeartBeatAliveCheckBox;
        private TextBox callSequenceTextBox;
        private Label callSequenceLabel;
        private Label lastlHeartbeatTSPLabel;
        private TextBox lastTSPHeartbeatTextBox;
        private CheckBox tspHeartbeatActiveCheckBox;
        private CheckBox connectedToSwitchCheckBox;
        private TextBox activeConnectionsTextBox;
        private Label activeConnectionsLabel;
        private Label maxConnectionsLabel;
        private TextBox maxConnectionsTextBox;
        private TextBox addInPortTextBox;
        private Label addInPortLabel;
        private TextBox vmPortTextBox;
        private Label vmPortLabel;
        private Label vmXferLabel;
        private Label vmXferListenLabel;
        private TextBox vmXferTextBox;
        private TextBox vmXferListenTextBox;
        private CheckBox forceOperatorConsoleActiveCheckBox;
        private TextBox lastPortStatusUpdateTextBox;
        /// <summary>
        /// Caption "Last Port Status:" beside lastPortStatusUpdateTextBox.
        /// </summary>
        private Label label1;
        private CheckBox databaseOwnerCheckBox;
        private CheckBox processAsDBOwnerCheckBox;
        private TextBox IMPortTextBox;
        /// <summary>
        /// Caption "IM Port:" beside IMPortTextBox.
        /// </summary>
        private Label label2;
        private CheckBox scheduleModeCheckBox;
        private CheckBox apiModeCheckBox;
    }

}
