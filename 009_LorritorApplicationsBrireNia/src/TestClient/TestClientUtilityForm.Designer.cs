namespace Lorritor.Applications.BrireNia.TestClient
{
    partial class TestClientUtilityForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabMessages = new System.Windows.Forms.TabPage();
            this.tabSystem = new System.Windows.Forms.TabPage();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.tabExtStatus = new System.Windows.Forms.TabPage();
            this.tabCommands = new System.Windows.Forms.TabPage();
            this.tabDynamicLists = new System.Windows.Forms.TabPage();
            this.tabStationProgramming = new System.Windows.Forms.TabPage();
            this.tabConf = new System.Windows.Forms.TabPage();
            this.tabVideoViewer = new System.Windows.Forms.TabPage();
            this.tabVoiceMail = new System.Windows.Forms.TabPage();
            this.tabCallLog = new System.Windows.Forms.TabPage();
            this.tabOperator = new System.Windows.Forms.TabPage();
            this.tabACD = new System.Windows.Forms.TabPage();
            this.tabTesting = new System.Windows.Forms.TabPage();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.clientStatustoolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extensionSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoLaunchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.processTimer = new System.Windows.Forms.Timer(this.components);
            this.tAPITesterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tapiConfigurationView1 = new TapiConfigurationView();
            this.nspMessageView = new Lorritor.Applications.BrireNia.TestControls.NspMessageView();
            this.systemConfigView = new Lorritor.Applications.BrireNia.TestControls.SystemConfigView();
            this.stationStatusView = new Lorritor.Applications.BrireNia.TestControls.StationStatusView();
            this.extensionStatusView1 = new Lorritor.Applications.BrireNia.TestControls.ExtensionStatusView();
            this.commandsView = new Lorritor.Applications.BrireNia.TestControls.CommandsView();
            this.dynamicListsView = new Lorritor.Applications.BrireNia.TestControls.DynamicListsView();
            this.stationProgrammingView1 = new Lorritor.Applications.BrireNia.TestControls.StationProgrammingView();
            this.conferenceView1 = new Lorritor.Applications.BrireNia.TestControls.ConferenceView();
            this.videoViewerView = new Lorritor.Applications.BrireNia.TestControls.VideoViewerView();
            this.voiceMailView2 = new Lorritor.Applications.BrireNia.TestControls.VoiceMailView();
            this.callLogView1 = new Lorritor.Applications.BrireNia.TestControls.CallLogView();
            this.operatorView1 = new Lorritor.Applications.BrireNia.TestControls.OperatorView();
            this.acdView = new Lorritor.Applications.BrireNia.TestControls.AcdView();
            this.androidEmulatorView1 = new Lorritor.Applications.BrireNia.TestControls.AndroidEmulatorView();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabMessages.SuspendLayout();
            this.tabSystem.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.tabExtStatus.SuspendLayout();
            this.tabCommands.SuspendLayout();
            this.tabDynamicLists.SuspendLayout();
            this.tabStationProgramming.SuspendLayout();
            this.tabConf.SuspendLayout();
            this.tabVideoViewer.SuspendLayout();
            this.tabVoiceMail.SuspendLayout();
            this.tabCallLog.SuspendLayout();
            this.tabOperator.SuspendLayout();
            this.tabACD.SuspendLayout();
            this.tabTesting.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.statusStrip);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.toolStrip);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.menuStrip);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(832, 646);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(832, 671);
            this.toolStripContainer1.TabIndex = 11;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 49);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tapiConfigurationView1);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tabControl);
            this.splitContainer.Size = new System.Drawing.Size(832, 575);
            this.splitContainer.SplitterDistance = 370;
            this.splitContainer.TabIndex = 3;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabMessages);
            this.tabControl.Controls.Add(this.tabSystem);
            this.tabControl.Controls.Add(this.tabStatus);
            this.tabControl.Controls.Add(this.tabExtStatus);
            this.tabControl.Controls.Add(this.tabCommands);
            this.tabControl.Controls.Add(this.tabDynamicLists);
            this.tabControl.Controls.Add(this.tabStationProgramming);
            this.tabControl.Controls.Add(this.tabConf);
            this.tabControl.Controls.Add(this.tabVideoViewer);
            this.tabControl.Controls.Add(this.tabVoiceMail);
            this.tabControl.Controls.Add(this.tabCallLog);
            this.tabControl.Controls.Add(this.tabOperator);
            this.tabControl.Controls.Add(this.tabACD);
            this.tabControl.Controls.Add(this.tabTesting);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(832, 201);
            this.tabControl.TabIndex = 6;
            // 
            // tabMessages
            // 
            this.tabMessages.Controls.Add(this.nspMessageView);
            this.tabMessages.Location = new System.Drawing.Point(4, 22);
            this.tabMessages.Name = "tabMessages";
            this.tabMessages.Size = new System.Drawing.Size(824, 175);
            this.tabMessages.TabIndex = 12;
            this.tabMessages.Text = "Messages";
            // 
            // tabSystem
            // 
            this.tabSystem.Controls.Add(this.systemConfigView);
            this.tabSystem.Location = new System.Drawing.Point(4, 22);
            this.tabSystem.Name = "tabSystem";
            this.tabSystem.Size = new System.Drawing.Size(824, 175);
            this.tabSystem.TabIndex = 10;
            this.tabSystem.Text = "System";
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.stationStatusView);
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Size = new System.Drawing.Size(824, 175);
            this.tabStatus.TabIndex = 9;
            this.tabStatus.Text = "Status";
            // 
            // tabExtStatus
            // 
            this.tabExtStatus.Controls.Add(this.extensionStatusView1);
            this.tabExtStatus.Location = new System.Drawing.Point(4, 22);
            this.tabExtStatus.Name = "tabExtStatus";
            this.tabExtStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabExtStatus.Size = new System.Drawing.Size(824, 175);
            this.tabExtStatus.TabIndex = 19;
            this.tabExtStatus.Text = "Ext Status";
            this.tabExtStatus.UseVisualStyleBackColor = true;
            // 
            // tabCommands
            // 
            this.tabCommands.Controls.Add(this.commandsView);
            this.tabCommands.Location = new System.Drawing.Point(4, 22);
            this.tabCommands.Name = "tabCommands";
            this.tabCommands.Size = new System.Drawing.Size(824, 175);
            this.tabCommands.TabIndex = 7;
            this.tabCommands.Text = "Commands";
            // 
            // tabDynamicLists
            // 
            this.tabDynamicLists.Controls.Add(this.dynamicListsView);
            this.tabDynamicLists.Location = new System.Drawing.Point(4, 22);
            this.tabDynamicLists.Name = "tabDynamicLists";
            this.tabDynamicLists.Size = new System.Drawing.Size(824, 175);
            this.tabDynamicLists.TabIndex = 8;
            this.tabDynamicLists.Text = "Dynamic Lists";
            // 
            // tabStationProgramming
            // 
            this.tabStationProgramming.Controls.Add(this.stationProgrammingView1);
            this.tabStationProgramming.Location = new System.Drawing.Point(4, 22);
            this.tabStationProgramming.Name = "tabStationProgramming";
            this.tabStationProgramming.Size = new System.Drawing.Size(824, 175);
            this.tabStationProgramming.TabIndex = 18;
            this.tabStationProgramming.Text = "Station Programming";
            this.tabStationProgramming.UseVisualStyleBackColor = true;
            // 
            // tabConf
            // 
            this.tabConf.Controls.Add(this.conferenceView1);
            this.tabConf.Location = new System.Drawing.Point(4, 22);
            this.tabConf.Name = "tabConf";
            this.tabConf.Padding = new System.Windows.Forms.Padding(3);
            this.tabConf.Size = new System.Drawing.Size(824, 175);
            this.tabConf.TabIndex = 20;
            this.tabConf.Text = "Conference";
            this.tabConf.UseVisualStyleBackColor = true;
            // 
            // tabVideoViewer
            // 
            this.tabVideoViewer.Controls.Add(this.videoViewerView);
            this.tabVideoViewer.Location = new System.Drawing.Point(4, 22);
            this.tabVideoViewer.Name = "tabVideoViewer";
            this.tabVideoViewer.Size = new System.Drawing.Size(824, 175);
            this.tabVideoViewer.TabIndex = 11;
            this.tabVideoViewer.Text = "Video Viewer";
            // 
            // tabVoiceMail
            // 
            this.tabVoiceMail.Controls.Add(this.voiceMailView2);
            this.tabVoiceMail.Location = new System.Drawing.Point(4, 22);
            this.tabVoiceMail.Name = "tabVoiceMail";
            this.tabVoiceMail.Size = new System.Drawing.Size(824, 175);
            this.tabVoiceMail.TabIndex = 13;
            this.tabVoiceMail.Text = "Voice Mail";
            // 
            // tabCallLog
            // 
            this.tabCallLog.Controls.Add(this.callLogView1);
            this.tabCallLog.Location = new System.Drawing.Point(4, 22);
            this.tabCallLog.Name = "tabCallLog";
            this.tabCallLog.Size = new System.Drawing.Size(824, 175);
            this.tabCallLog.TabIndex = 14;
            this.tabCallLog.Text = "Call Log";
            // 
            // tabOperator
            // 
            this.tabOperator.Controls.Add(this.operatorView1);
            this.tabOperator.Location = new System.Drawing.Point(4, 22);
            this.tabOperator.Name = "tabOperator";
            this.tabOperator.Size = new System.Drawing.Size(824, 175);
            this.tabOperator.TabIndex = 15;
            this.tabOperator.Text = "Operator";
            // 
            // tabACD
            // 
            this.tabACD.Controls.Add(this.acdView);
            this.tabACD.Location = new System.Drawing.Point(4, 22);
            this.tabACD.Name = "tabACD";
            this.tabACD.Size = new System.Drawing.Size(824, 175);
            this.tabACD.TabIndex = 16;
            this.tabACD.Text = "ACD";
            // 
            // tabTesting
            // 
            this.tabTesting.Controls.Add(this.androidEmulatorView1);
            this.tabTesting.Location = new System.Drawing.Point(4, 22);
            this.tabTesting.Name = "tabTesting";
            this.tabTesting.Size = new System.Drawing.Size(824, 175);
            this.tabTesting.TabIndex = 4;
            this.tabTesting.Text = "Emulator";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.clientStatustoolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 624);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(832, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(642, 17);
            this.toolStripStatusLabel.Spring = true;
            this.toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clientStatustoolStripStatusLabel
            // 
            this.clientStatustoolStripStatusLabel.AutoSize = false;
            this.clientStatustoolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.clientStatustoolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.clientStatustoolStripStatusLabel.Name = "clientStatustoolStripStatusLabel";
            this.clientStatustoolStripStatusLabel.Size = new System.Drawing.Size(175, 17);
            this.clientStatustoolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStrip
            // 
            this.toolStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(832, 25);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip1";
            // 
            // menuStrip
            // 
            this.menuStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(832, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extensionSettingsToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // extensionSettingsToolStripMenuItem
            // 
            this.extensionSettingsToolStripMenuItem.Name = "extensionSettingsToolStripMenuItem";
            this.extensionSettingsToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.extensionSettingsToolStripMenuItem.Text = "Extension Settings...";
            this.extensionSettingsToolStripMenuItem.Click += new System.EventHandler(this.extensionSettingsToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoLaunchToolStripMenuItem,
            this.toolStripSeparator1,
            this.optionsToolStripMenuItem,
            this.tAPITesterToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // autoLaunchToolStripMenuItem
            // 
            this.autoLaunchToolStripMenuItem.Name = "autoLaunchToolStripMenuItem";
            this.autoLaunchToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.autoLaunchToolStripMenuItem.Text = "AutoLaunch";
            this.autoLaunchToolStripMenuItem.Click += new System.EventHandler(this.autoLaunchToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.softwareUpdateToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // softwareUpdateToolStripMenuItem
            // 
            this.softwareUpdateToolStripMenuItem.Name = "softwareUpdateToolStripMenuItem";
            this.softwareUpdateToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.softwareUpdateToolStripMenuItem.Text = "Software Update";
            this.softwareUpdateToolStripMenuItem.Click += new System.EventHandler(this.softwareUpdateToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // processTimer
            // 
            this.processTimer.Enabled = true;
            // 
            // tAPITesterToolStripMenuItem
            // 
            this.tAPITesterToolStripMenuItem.Name = "tAPITesterToolStripMenuItem";
            this.tAPITesterToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tAPITesterToolStripMenuItem.Text = "LORRITOR API Tester";
            this.tAPITesterToolStripMenuItem.Click += new System.EventHandler(this.tAPITesterToolStripMenuItem_Click);
            // 
            // tapiConfigurationView1
            // 
            this.tapiConfigurationView1.BackColor = System.Drawing.SystemColors.Control;
            this.tapiConfigurationView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tapiConfigurationView1.Location = new System.Drawing.Point(0, 0);
            this.tapiConfigurationView1.Name = "tapiConfigurationView1";
            this.tapiConfigurationView1.Size = new System.Drawing.Size(832, 370);
            this.tapiConfigurationView1.TabIndex = 0;
            // 
            // nspMessageView
            // 
            this.nspMessageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nspMessageView.Location = new System.Drawing.Point(0, 0);
            this.nspMessageView.Name = "nspMessageView";
            this.nspMessageView.Size = new System.Drawing.Size(824, 175);
            this.nspMessageView.TabIndex = 0;
            // 
            // systemConfigView
            // 
            this.systemConfigView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemConfigView.Location = new System.Drawing.Point(0, 0);
            this.systemConfigView.Name = "systemConfigView";
            this.systemConfigView.Size = new System.Drawing.Size(824, 175);
            this.systemConfigView.TabIndex = 0;
            // 
            // stationStatusView
            // 
            this.stationStatusView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stationStatusView.Location = new System.Drawing.Point(0, 0);
            this.stationStatusView.Name = "stationStatusView";
            this.stationStatusView.Size = new System.Drawing.Size(824, 175);
            this.stationStatusView.TabIndex = 0;
            // 
            // extensionStatusView1
            // 
            this.extensionStatusView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extensionStatusView1.Location = new System.Drawing.Point(3, 3);
            this.extensionStatusView1.Name = "extensionStatusView1";
            this.extensionStatusView1.Size = new System.Drawing.Size(818, 169);
            this.extensionStatusView1.TabIndex = 0;
            // 
            // commandsView
            // 
            this.commandsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commandsView.Location = new System.Drawing.Point(0, 0);
            this.commandsView.Name = "commandsView";
            this.commandsView.Size = new System.Drawing.Size(824, 175);
            this.commandsView.TabIndex = 0;
            // 
            // dynamicListsView
            // 
            this.dynamicListsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dynamicListsView.Location = new System.Drawing.Point(0, 0);
            this.dynamicListsView.Name = "dynamicListsView";
            this.dynamicListsView.Size = new System.Drawing.Size(824, 175);
            this.dynamicListsView.TabIndex = 0;
            // 
            // stationProgrammingView1
            // 
            this.stationProgrammingView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stationProgrammingView1.Location = new System.Drawing.Point(0, 0);
            this.stationProgrammingView1.Name = "stationProgrammingView1";
            this.stationProgrammingView1.Size = new System.Drawing.Size(824, 175);
            this.stationProgrammingView1.TabIndex = 0;
            // 
            // conferenceView1
            // 
            this.conferenceView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conferenceView1.Location = new System.Drawing.Point(3, 3);
            this.conferenceView1.Name = "conferenceView1";
            this.conferenceView1.Size = new System.Drawing.Size(818, 169);
            this.conferenceView1.TabIndex = 0;
            // 
            // videoViewerView
            // 
            this.videoViewerView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.videoViewerView.Location = new System.Drawing.Point(0, 0);
            this.videoViewerView.Name = "videoViewerView";
            this.videoViewerView.Size = new System.Drawing.Size(824, 175);
            this.videoViewerView.TabIndex = 0;
            // 
            // voiceMailView2
            // 
            this.voiceMailView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.voiceMailView2.Location = new System.Drawing.Point(0, 0);
            this.voiceMailView2.Name = "voiceMailView2";
            this.voiceMailView2.Size = new System.Drawing.Size(824, 175);
            this.voiceMailView2.TabIndex = 0;
            // 
            // callLogView1
            // 
            this.callLogView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.callLogView1.Location = new System.Drawing.Point(0, 0);
            this.callLogView1.Name = "callLogView1";
            this.callLogView1.Size = new System.Drawing.Size(824, 175);
            this.callLogView1.TabIndex = 0;
            // 
            // operatorView1
            // 
            this.operatorView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.operatorView1.Location = new System.Drawing.Point(0, 0);
            this.operatorView1.Name = "operatorView1";
            this.operatorView1.Size = new System.Drawing.Size(824, 175);
            this.operatorView1.TabIndex = 0;
            // 
            // acdView
            // 
            this.acdView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.acdView.Location = new System.Drawing.Point(0, 0);
            this.acdView.Name = "acdView";
            this.acdView.Size = new System.Drawing.Size(824, 175);
            this.acdView.TabIndex = 0;
            // 
            // androidEmulatorView1
            // 
            this.androidEmulatorView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.androidEmulatorView1.Location = new System.Drawing.Point(0, 0);
            this.androidEmulatorView1.Name = "androidEmulatorView1";
            this.androidEmulatorView1.Size = new System.Drawing.Size(824, 175);
            this.androidEmulatorView1.TabIndex = 0;
            // 
            // TestClientUtilityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 671);
            this.Controls.Add(this.toolStripContainer1);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "TestClientUtilityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "LORRITOR Test Client";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TestClientUtilityForm_FormClosed);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabMessages.ResumeLayout(false);
            this.tabSystem.ResumeLayout(false);
            this.tabStatus.ResumeLayout(false);
            this.tabExtStatus.ResumeLayout(false);
            this.tabCommands.ResumeLayout(false);
            this.tabDynamicLists.ResumeLayout(false);
            this.tabStationProgramming.ResumeLayout(false);
            this.tabConf.ResumeLayout(false);
            this.tabVideoViewer.ResumeLayout(false);
            this.tabVoiceMail.ResumeLayout(false);
            this.tabCallLog.ResumeLayout(false);
            this.tabOperator.ResumeLayout(false);
            this.tabACD.ResumeLayout(false);
            this.tabTesting.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.Timer processTimer;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel clientStatustoolStripStatusLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem softwareUpdateToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabTesting;
        private System.Windows.Forms.TabPage tabCommands;
        private System.Windows.Forms.TabPage tabDynamicLists;
        private Lorritor.Applications.BrireNia.TestControls.CommandsView commandsView;
        private Lorritor.Applications.BrireNia.TestControls.DynamicListsView dynamicListsView;
        private System.Windows.Forms.TabPage tabStatus;
        private Lorritor.Applications.BrireNia.TestControls.StationStatusView stationStatusView;
        private System.Windows.Forms.TabPage tabSystem;
        private Lorritor.Applications.BrireNia.TestControls.SystemConfigView systemConfigView;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extensionSettingsToolStripMenuItem;
        private System.Windows.Forms.TabPage tabVideoViewer;
        private Lorritor.Applications.BrireNia.TestControls.VideoViewerView videoViewerView;
        private TapiConfigurationView tapiConfigurationView1;
        private System.Windows.Forms.TabPage tabMessages;
        private Lorritor.Applications.BrireNia.TestControls.NspMessageView nspMessageView;
        private Lorritor.Applications.BrireNia.TestControls.AndroidEmulatorView androidEmulatorView1;
        private System.Windows.Forms.TabPage tabVoiceMail;
        private System.Windows.Forms.TabPage tabCallLog;
        private Lorritor.Applications.BrireNia.TestControls.CallLogView callLogView1;
        private Lorritor.Applications.BrireNia.TestControls.VoiceMailView voiceMailView2;
        private System.Windows.Forms.TabPage tabOperator;
        private System.Windows.Forms.TabPage tabACD;
        private Lorritor.Applications.BrireNia.TestControls.OperatorView operatorView1;
        private System.Windows.Forms.TabPage tabStationProgramming;
        private Lorritor.Applications.BrireNia.TestControls.StationProgrammingView stationProgrammingView1;
        private System.Windows.Forms.ToolStripMenuItem autoLaunchToolStripMenuItem;
        private System.Windows.Forms.TabPage tabExtStatus;
        private Lorritor.Applications.BrireNia.TestControls.ExtensionStatusView extensionStatusView1;
        private System.Windows.Forms.TabPage tabConf;
        private Lorritor.Applications.BrireNia.TestControls.ConferenceView conferenceView1;
        private Lorritor.Applications.BrireNia.TestControls.AcdView acdView;
        private System.Windows.Forms.ToolStripMenuItem tAPITesterToolStripMenuItem;
    }
}
