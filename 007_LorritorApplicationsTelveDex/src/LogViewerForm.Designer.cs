namespace Lorritor.Applications.TelveDex
{
    partial class LogViewerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewerForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripActiveLogLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripFilterLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.nextButton = new System.Windows.Forms.Button();
            this.prevButton = new System.Windows.Forms.Button();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.messageFindLabel = new System.Windows.Forms.Label();
            this.messageTextBox = new System.Windows.Forms.TextBox();
            this.messageTextLabel = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.entryTypeLabel = new System.Windows.Forms.Label();
            this.entryListBox = new System.Windows.Forms.ListBox();
            this.applicationNameListBox = new System.Windows.Forms.ListBox();
            this.applicationNameLabel = new System.Windows.Forms.Label();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.applicationFileListBox = new System.Windows.Forms.ListBox();
            this.applicationFilenameLabel = new System.Windows.Forms.Label();
            this.applicationFunctionListBox = new System.Windows.Forms.ListBox();
            this.applicationFunctionLabel = new System.Windows.Forms.Label();
            this.numOfDaysTextBox = new System.Windows.Forms.TextBox();
            this.filterTypeComboBox = new System.Windows.Forms.ComboBox();
            this.filterTypeLabel = new System.Windows.Forms.Label();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.EndDateLabel = new System.Windows.Forms.Label();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startDateLabel = new System.Windows.Forms.Label();
            this.sessionComboBox = new System.Windows.Forms.ComboBox();
            this.listViewLogEntry = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectLogFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadActiveLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseLoggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createANewLoggingSessionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.testLogDebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testLogInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testLogWarningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testLogErrorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testLogFatalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.testMultiLineMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterCriteriaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sessionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timestampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applicationNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.functionNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startLoggingServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopLoggingServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartLoggingServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonHideShowFilter = new System.Windows.Forms.ToolStripButton();
            this.toggleNspMessagesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.queriesToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonNewFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRenameFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDeleteFilter = new System.Windows.Forms.ToolStripButton();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.serviceController = new System.ServiceProcess.ServiceController("LORRITOR Logging Service");
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(814, 565);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(814, 636);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip);
            // 
            // statusStrip
            // 
            this.statusStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripActiveLogLabel,
            this.toolStripFilterLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 0);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(814, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(524, 17);
            this.toolStripStatusLabel.Spring = true;
            this.toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripActiveLogLabel
            // 
            this.toolStripActiveLogLabel.AutoSize = false;
            this.toolStripActiveLogLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripActiveLogLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripActiveLogLabel.Name = "toolStripActiveLogLabel";
            this.toolStripActiveLogLabel.Size = new System.Drawing.Size(150, 17);
            // 
            // toolStripFilterLabel
            // 
            this.toolStripFilterLabel.AutoSize = false;
            this.toolStripFilterLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripFilterLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripFilterLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripFilterLabel.Name = "toolStripFilterLabel";
            this.toolStripFilterLabel.Size = new System.Drawing.Size(125, 17);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.groupBox);
            this.splitContainer.Panel1MinSize = 275;
            this.splitContainer.Panel2.Controls.Add(this.listViewLogEntry);
            this.splitContainer.Size = new System.Drawing.Size(814, 565);
            this.splitContainer.SplitterDistance = 275;
            this.splitContainer.TabIndex = 0;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.nextButton);
            this.groupBox.Controls.Add(this.prevButton);
            this.groupBox.Controls.Add(this.searchTextBox);
            this.groupBox.Controls.Add(this.messageFindLabel);
            this.groupBox.Controls.Add(this.messageTextBox);
            this.groupBox.Controls.Add(this.messageTextLabel);
            this.groupBox.Controls.Add(this.splitContainer1);
            this.groupBox.Controls.Add(this.numOfDaysTextBox);
            this.groupBox.Controls.Add(this.filterTypeComboBox);
            this.groupBox.Controls.Add(this.filterTypeLabel);
            this.groupBox.Controls.Add(this.endDateTimePicker);
            this.groupBox.Controls.Add(this.EndDateLabel);
            this.groupBox.Controls.Add(this.startDateTimePicker);
            this.groupBox.Controls.Add(this.startDateLabel);
            this.groupBox.Controls.Add(this.sessionComboBox);
            this.groupBox.Location = new System.Drawing.Point(13, 3);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(791, 269);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Filter Criteria";
            // 
            // nextButton
            // 
            this.nextButton.Location = new System.Drawing.Point(734, 76);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(44, 23);
            this.nextButton.TabIndex = 12;
            this.nextButton.Text = ">>";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // prevButton
            // 
            this.prevButton.Location = new System.Drawing.Point(683, 76);
            this.prevButton.Name = "prevButton";
            this.prevButton.Size = new System.Drawing.Size(45, 23);
            this.prevButton.TabIndex = 11;
            this.prevButton.Text = "<<";
            this.prevButton.UseVisualStyleBackColor = true;
            this.prevButton.Click += new System.EventHandler(this.prevButton_Click);
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(111, 76);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(566, 20);
            this.searchTextBox.TabIndex = 10;
            // 
            // messageFindLabel
            // 
            this.messageFindLabel.AutoSize = true;
            this.messageFindLabel.Location = new System.Drawing.Point(18, 81);
            this.messageFindLabel.Name = "messageFindLabel";
            this.messageFindLabel.Size = new System.Drawing.Size(87, 13);
            this.messageFindLabel.TabIndex = 9;
            this.messageFindLabel.Text = "Message Search";
            // 
            // messageTextBox
            // 
            this.messageTextBox.Location = new System.Drawing.Point(111, 49);
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.Size = new System.Drawing.Size(667, 20);
            this.messageTextBox.TabIndex = 8;
            this.messageTextBox.TextChanged += new System.EventHandler(this.messageTextBox_TextChanged);
            // 
            // messageTextLabel
            // 
            this.messageTextLabel.AutoSize = true;
            this.messageTextLabel.Location = new System.Drawing.Point(18, 53);
            this.messageTextLabel.Name = "messageTextLabel";
            this.messageTextLabel.Size = new System.Drawing.Size(78, 13);
            this.messageTextLabel.TabIndex = 7;
            this.messageTextLabel.Text = "Message Filter:";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(6, 104);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new System.Drawing.Size(779, 159);
            this.splitContainer1.SplitterDistance = 299;
            this.splitContainer1.TabIndex = 22;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.entryTypeLabel);
            this.splitContainer2.Panel1.Controls.Add(this.entryListBox);
            this.splitContainer2.Panel2.Controls.Add(this.applicationNameListBox);
            this.splitContainer2.Panel2.Controls.Add(this.applicationNameLabel);
            this.splitContainer2.Size = new System.Drawing.Size(299, 159);
            this.splitContainer2.SplitterDistance = 130;
            this.splitContainer2.TabIndex = 0;
            // 
            // entryTypeLabel
            // 
            this.entryTypeLabel.AutoSize = true;
            this.entryTypeLabel.Location = new System.Drawing.Point(4, 6);
            this.entryTypeLabel.Name = "entryTypeLabel";
            this.entryTypeLabel.Size = new System.Drawing.Size(61, 13);
            this.entryTypeLabel.TabIndex = 0;
            this.entryTypeLabel.Text = "Entry Type:";
            // 
            // entryListBox
            // 
            this.entryListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.entryListBox.FormattingEnabled = true;
            this.entryListBox.Location = new System.Drawing.Point(4, 22);
            this.entryListBox.Name = "entryListBox";
            this.entryListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.entryListBox.Size = new System.Drawing.Size(124, 134);
            this.entryListBox.TabIndex = 1;
            this.entryListBox.SelectedIndexChanged += new System.EventHandler(this.entryListBox_SelectedIndexChanged);
            // 
            // applicationNameListBox
            // 
            this.applicationNameListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.applicationNameListBox.FormattingEnabled = true;
            this.applicationNameListBox.Location = new System.Drawing.Point(3, 22);
            this.applicationNameListBox.Name = "applicationNameListBox";
            this.applicationNameListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.applicationNameListBox.Size = new System.Drawing.Size(159, 134);
            this.applicationNameListBox.TabIndex = 1;
            this.applicationNameListBox.SelectedIndexChanged += new System.EventHandler(this.applicationNameListBox_SelectedIndexChanged);
            // 
            // applicationNameLabel
            // 
            this.applicationNameLabel.AutoSize = true;
            this.applicationNameLabel.Location = new System.Drawing.Point(5, 6);
            this.applicationNameLabel.Name = "applicationNameLabel";
            this.applicationNameLabel.Size = new System.Drawing.Size(93, 13);
            this.applicationNameLabel.TabIndex = 0;
            this.applicationNameLabel.Text = "Application Name:";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.applicationFileListBox);
            this.splitContainer3.Panel1.Controls.Add(this.applicationFilenameLabel);
            this.splitContainer3.Panel2.Controls.Add(this.applicationFunctionListBox);
            this.splitContainer3.Panel2.Controls.Add(this.applicationFunctionLabel);
            this.splitContainer3.Size = new System.Drawing.Size(476, 159);
            this.splitContainer3.SplitterDistance = 225;
            this.splitContainer3.TabIndex = 0;
            // 
            // applicationFileListBox
            // 
            this.applicationFileListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.applicationFileListBox.FormattingEnabled = true;
            this.applicationFileListBox.Location = new System.Drawing.Point(3, 22);
            this.applicationFileListBox.Name = "applicationFileListBox";
            this.applicationFileListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.applicationFileListBox.Size = new System.Drawing.Size(219, 134);
            this.applicationFileListBox.TabIndex = 1;
            this.applicationFileListBox.SelectedIndexChanged += new System.EventHandler(this.applicationFileListBox_SelectedIndexChanged);
            // 
            // applicationFilenameLabel
            // 
            this.applicationFilenameLabel.AutoSize = true;
            this.applicationFilenameLabel.Location = new System.Drawing.Point(5, 6);
            this.applicationFilenameLabel.Name = "applicationFilenameLabel";
            this.applicationFilenameLabel.Size = new System.Drawing.Size(81, 13);
            this.applicationFilenameLabel.TabIndex = 0;
            this.applicationFilenameLabel.Text = "Application File:";
            // 
            // applicationFunctionListBox
            // 
            this.applicationFunctionListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.applicationFunctionListBox.FormattingEnabled = true;
            this.applicationFunctionListBox.Location = new System.Drawing.Point(1, 22);
            this.applicationFunctionListBox.Name = "applicationFunctionListBox";
            this.applicationFunctionListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.applicationFunctionListBox.Size = new System.Drawing.Size(241, 134);
            this.applicationFunctionListBox.TabIndex = 1;
            this.applicationFunctionListBox.SelectedIndexChanged += new System.EventHandler(this.applicationFunctionListBox_SelectedIndexChanged);
            // 
            // applicationFunctionLabel
            // 
            this.applicationFunctionLabel.AutoSize = true;
            this.applicationFunctionLabel.Location = new System.Drawing.Point(8, 6);
            this.applicationFunctionLabel.Name = "applicationFunctionLabel";
            this.applicationFunctionLabel.Size = new System.Drawing.Size(103, 13);
            this.applicationFunctionLabel.TabIndex = 0;
            this.applicationFunctionLabel.Text = "Application Function";
            // 
            // numOfDaysTextBox
            // 
            this.numOfDaysTextBox.Location = new System.Drawing.Point(353, 18);
            this.numOfDaysTextBox.Name = "numOfDaysTextBox";
            this.numOfDaysTextBox.Size = new System.Drawing.Size(68, 20);
            this.numOfDaysTextBox.TabIndex = 3;
            this.numOfDaysTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numOfDaysTextBox.TextChanged += new System.EventHandler(this.numOfDaysTextBox_TextChanged);
            // 
            // filterTypeComboBox
            // 
            this.filterTypeComboBox.DropDownHeight = 120;
            this.filterTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterTypeComboBox.FormattingEnabled = true;
            this.filterTypeComboBox.IntegralHeight = false;
            this.filterTypeComboBox.Location = new System.Drawing.Point(81, 20);
            this.filterTypeComboBox.Name = "filterTypeComboBox";
            this.filterTypeComboBox.Size = new System.Drawing.Size(170, 21);
            this.filterTypeComboBox.TabIndex = 1;
            this.filterTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.filterTypeComboBox_SelectedIndexChanged);
            // 
            // filterTypeLabel
            // 
            this.filterTypeLabel.AutoSize = true;
            this.filterTypeLabel.Location = new System.Drawing.Point(15, 22);
            this.filterTypeLabel.Name = "filterTypeLabel";
            this.filterTypeLabel.Size = new System.Drawing.Size(59, 13);
            this.filterTypeLabel.TabIndex = 0;
            this.filterTypeLabel.Text = "Filter Type:";
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.CustomFormat = "MM/dd/yyyy HH:mm";
            this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateTimePicker.Location = new System.Drawing.Point(583, 20);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(145, 20);
            this.endDateTimePicker.TabIndex = 6;
            this.endDateTimePicker.ValueChanged += new System.EventHandler(this.endDateTimePicker_ValueChanged);
            // 
            // EndDateLabel
            // 
            this.EndDateLabel.AutoSize = true;
            this.EndDateLabel.Location = new System.Drawing.Point(497, 23);
            this.EndDateLabel.Name = "EndDateLabel";
            this.EndDateLabel.Size = new System.Drawing.Size(80, 13);
            this.EndDateLabel.TabIndex = 5;
            this.EndDateLabel.Text = "End Date/Time";
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.CustomFormat = "MM/dd/yyyy HH:mm";
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateTimePicker.Location = new System.Drawing.Point(353, 18);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(132, 20);
            this.startDateTimePicker.TabIndex = 4;
            this.startDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // startDateLabel
            // 
            this.startDateLabel.AutoSize = true;
            this.startDateLabel.Location = new System.Drawing.Point(265, 22);
            this.startDateLabel.Name = "startDateLabel";
            this.startDateLabel.Size = new System.Drawing.Size(86, 13);
            this.startDateLabel.TabIndex = 2;
            this.startDateLabel.Text = "Start Date/Time:";
            // 
            // sessionComboBox
            // 
            this.sessionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sessionComboBox.FormattingEnabled = true;
            this.sessionComboBox.Location = new System.Drawing.Point(353, 18);
            this.sessionComboBox.Name = "sessionComboBox";
            this.sessionComboBox.Size = new System.Drawing.Size(425, 21);
            this.sessionComboBox.TabIndex = 6;
            this.sessionComboBox.SelectedIndexChanged += new System.EventHandler(this.sessionComboBox_SelectedIndexChanged);
            // 
            // listViewLogEntry
            // 
            this.listViewLogEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewLogEntry.FullRowSelect = true;
            this.listViewLogEntry.GridLines = true;
            this.listViewLogEntry.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewLogEntry.HideSelection = false;
            this.listViewLogEntry.Location = new System.Drawing.Point(0, 0);
            this.listViewLogEntry.MultiSelect = false;
            this.listViewLogEntry.Name = "listViewLogEntry";
            this.listViewLogEntry.Size = new System.Drawing.Size(814, 286);
            this.listViewLogEntry.SmallImageList = this.imageList;
            this.listViewLogEntry.TabIndex = 0;
            this.listViewLogEntry.UseCompatibleStateImageBehavior = false;
            this.listViewLogEntry.View = System.Windows.Forms.View.Details;
            this.listViewLogEntry.VirtualMode = true;
            this.listViewLogEntry.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listViewLogEntry_RetrieveVirtualItem);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Fuchsia;
            // 
            // menuStrip
            // 
            this.menuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(814, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectLogFolderToolStripMenuItem,
            this.loadActiveLogsToolStripMenuItem,
            this.exportToTextFileToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // selectLogFolderToolStripMenuItem
            // 
            this.selectLogFolderToolStripMenuItem.Name = "selectLogFolderToolStripMenuItem";
            this.selectLogFolderToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.selectLogFolderToolStripMenuItem.Text = "Select Log Folder to Load";
            this.selectLogFolderToolStripMenuItem.Click += new System.EventHandler(this.selectLogFolderToolStripMenuItem_Click);
            // 
            // loadActiveLogsToolStripMenuItem
            // 
            this.loadActiveLogsToolStripMenuItem.Name = "loadActiveLogsToolStripMenuItem";
            this.loadActiveLogsToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.loadActiveLogsToolStripMenuItem.Text = "Load Active Logs";
            this.loadActiveLogsToolStripMenuItem.Click += new System.EventHandler(this.loadActiveLogsToolStripMenuItem_Click);
            // 
            // exportToTextFileToolStripMenuItem
            // 
            this.exportToTextFileToolStripMenuItem.Name = "exportToTextFileToolStripMenuItem";
            this.exportToTextFileToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.exportToTextFileToolStripMenuItem.Text = "Export Results to a Text File...";
            this.exportToTextFileToolStripMenuItem.Click += new System.EventHandler(this.exportToTextFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(222, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pauseLoggingToolStripMenuItem,
            this.createANewLoggingSessionToolStripMenuItem,
            this.toolStripSeparator3,
            this.testLogDebugToolStripMenuItem,
            this.testLogInformationToolStripMenuItem,
            this.testLogWarningToolStripMenuItem,
            this.testLogErrorToolStripMenuItem,
            this.testLogFatalToolStripMenuItem,
            this.toolStripSeparator8,
            this.testMultiLineMessageToolStripMenuItem,
            this.testLogToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // pauseLoggingToolStripMenuItem
            // 
            this.pauseLoggingToolStripMenuItem.Name = "pauseLoggingToolStripMenuItem";
            this.pauseLoggingToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.pauseLoggingToolStripMenuItem.Text = "Pause Logging";
            this.pauseLoggingToolStripMenuItem.Click += new System.EventHandler(this.pauseLoggingToolStripMenuItem_Click);
            // 
            // createANewLoggingSessionToolStripMenuItem
            // 
            this.createANewLoggingSessionToolStripMenuItem.Name = "createANewLoggingSessionToolStripMenuItem";
            this.createANewLoggingSessionToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.createANewLoggingSessionToolStripMenuItem.Text = "Create a New Logging Session";
            this.createANewLoggingSessionToolStripMenuItem.Click += new System.EventHandler(this.createANewLoggingSessionToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(230, 6);
            // 
            // testLogDebugToolStripMenuItem
            // 
            this.testLogDebugToolStripMenuItem.Name = "testLogDebugToolStripMenuItem";
            this.testLogDebugToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1)));
            this.testLogDebugToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.testLogDebugToolStripMenuItem.Text = "Test Log Debug";
            this.testLogDebugToolStripMenuItem.Click += new System.EventHandler(this.testLogDebugToolStripMenuItem_Click);
            // 
            // testLogInformationToolStripMenuItem
            // 
            this.testLogInformationToolStripMenuItem.Name = "testLogInformationToolStripMenuItem";
            this.testLogInformationToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D2)));
            this.testLogInformationToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.testLogInformationToolStripMenuItem.Text = "Test Log Information";
            this.testLogInformationToolStripMenuItem.Click += new System.EventHandler(this.testLogInformationToolStripMenuItem_Click);
            // 
            // testLogWarningToolStripMenuItem
            // 
            this.testLogWarningToolStripMenuItem.Name = "testLogWarningToolStripMenuItem";
            this.testLogWarningToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D3)));
            this.testLogWarningToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.testLogWarningToolStripMenuItem.Text = "Test Log Warning";
            this.testLogWarningToolStripMenuItem.Click += new System.EventHandler(this.testLogWarningToolStripMenuItem_Click);
            // 
            // testLogErrorToolStripMenuItem
            // 
            this.testLogErrorToolStripMenuItem.Name = "testLogErrorToolStripMenuItem";
            this.testLogErrorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D4)));
            this.testLogErrorToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.testLogErrorToolStripMenuItem.Text = "Test Log Error";
            this.testLogErrorToolStripMenuItem.Click += new System.EventHandler(this.testLogErrorToolStripMenuItem_Click);
            // 
            // testLogFatalToolStripMenuItem
            // 
            this.testLogFatalToolStripMenuItem.Name = "testLogFatalToolStripMenuItem";
            this.testLogFatalToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D5)));
            this.testLogFatalToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.testLogFatalToolStripMenuItem.Text = "Test Log Fatal";
            this.testLogFatalToolStripMenuItem.Click += new System.EventHandler(this.testLogFatalToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(230, 6);
            // 
            // testMultiLineMessageToolStripMenuItem
            // 
            this.testMultiLineMessageToolStripMenuItem.Name = "testMultiLineMessageToolStripMenuItem";
            this.testMultiLineMessageToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.testMultiLineMessageToolStripMenuItem.Text = "Test MultiLine Message";
            this.testMultiLineMessageToolStripMenuItem.Click += new System.EventHandler(this.testMultiLineMessageToolStripMenuItem_Click);
            // 
            // testLogToolStripMenuItem
            // 
            this.testLogToolStripMenuItem.Name = "testLogToolStripMenuItem";
            this.testLogToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.testLogToolStripMenuItem.Text = "Test Log ...";
            this.testLogToolStripMenuItem.Click += new System.EventHandler(this.testLogToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterCriteriaToolStripMenuItem,
            this.columnsToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // filterCriteriaToolStripMenuItem
            // 
            this.filterCriteriaToolStripMenuItem.Name = "filterCriteriaToolStripMenuItem";
            this.filterCriteriaToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.filterCriteriaToolStripMenuItem.Text = "Filter Criteria";
            this.filterCriteriaToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonHideShowFilter_Click);
            // 
            // columnsToolStripMenuItem
            // 
            this.columnsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sessionToolStripMenuItem,
            this.timestampToolStripMenuItem,
            this.applicationNameToolStripMenuItem,
            this.fileNameToolStripMenuItem,
            this.functionNameToolStripMenuItem,
            this.lineToolStripMenuItem,
            this.messageToolStripMenuItem});
            this.columnsToolStripMenuItem.Name = "columnsToolStripMenuItem";
            this.columnsToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.columnsToolStripMenuItem.Text = "Columns";
            // 
            // sessionToolStripMenuItem
            // 
            this.sessionToolStripMenuItem.Name = "sessionToolStripMenuItem";
            this.sessionToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.sessionToolStripMenuItem.Text = "Session";
            this.sessionToolStripMenuItem.Click += new System.EventHandler(this.sessionToolStripMenuItem_Click);
            // 
            // timestampToolStripMenuItem
            // 
            this.timestampToolStripMenuItem.Name = "timestampToolStripMenuItem";
            this.timestampToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.timestampToolStripMenuItem.Text = "Timestamp";
            this.timestampToolStripMenuItem.Click += new System.EventHandler(this.timestampToolStripMenuItem_Click);
            // 
            // applicationNameToolStripMenuItem
            // 
            this.applicationNameToolStripMenuItem.Name = "applicationNameToolStripMenuItem";
            this.applicationNameToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.applicationNameToolStripMenuItem.Text = "Application Name";
            this.applicationNameToolStripMenuItem.Click += new System.EventHandler(this.applicationNameToolStripMenuItem_Click);
            // 
            // fileNameToolStripMenuItem
            // 
            this.fileNameToolStripMenuItem.Name = "fileNameToolStripMenuItem";
            this.fileNameToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.fileNameToolStripMenuItem.Text = "File Name";
            this.fileNameToolStripMenuItem.Click += new System.EventHandler(this.fileNameToolStripMenuItem_Click);
            // 
            // functionNameToolStripMenuItem
            // 
            this.functionNameToolStripMenuItem.Name = "functionNameToolStripMenuItem";
            this.functionNameToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.functionNameToolStripMenuItem.Text = "Function Name";
            this.functionNameToolStripMenuItem.Click += new System.EventHandler(this.functionNameToolStripMenuItem_Click);
            // 
            // lineToolStripMenuItem
            // 
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            this.lineToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.lineToolStripMenuItem.Text = "Line#";
            this.lineToolStripMenuItem.Click += new System.EventHandler(this.lineToolStripMenuItem_Click);
            // 
            // messageToolStripMenuItem
            // 
            this.messageToolStripMenuItem.Name = "messageToolStripMenuItem";
            this.messageToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.messageToolStripMenuItem.Text = "Message";
            this.messageToolStripMenuItem.Click += new System.EventHandler(this.messageToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startLoggingServiceToolStripMenuItem,
            this.stopLoggingServiceToolStripMenuItem,
            this.restartLoggingServiceToolStripMenuItem,
            this.toolStripSeparator9,
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // startLoggingServiceToolStripMenuItem
            // 
            this.startLoggingServiceToolStripMenuItem.Name = "startLoggingServiceToolStripMenuItem";
            this.startLoggingServiceToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.startLoggingServiceToolStripMenuItem.Text = "Start Logging Service";
            this.startLoggingServiceToolStripMenuItem.Click += new System.EventHandler(this.startLoggingServiceToolStripMenuItem_Click);
            // 
            // stopLoggingServiceToolStripMenuItem
            // 
            this.stopLoggingServiceToolStripMenuItem.Name = "stopLoggingServiceToolStripMenuItem";
            this.stopLoggingServiceToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.stopLoggingServiceToolStripMenuItem.Text = "Stop Logging Service";
            this.stopLoggingServiceToolStripMenuItem.Click += new System.EventHandler(this.stopLoggingServiceToolStripMenuItem_Click);
            // 
            // restartLoggingServiceToolStripMenuItem
            // 
            this.restartLoggingServiceToolStripMenuItem.Name = "restartLoggingServiceToolStripMenuItem";
            this.restartLoggingServiceToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.restartLoggingServiceToolStripMenuItem.Text = "Restart Logging Service";
            this.restartLoggingServiceToolStripMenuItem.Click += new System.EventHandler(this.restartLoggingServiceToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(194, 6);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.optionsToolStripMenuItem.Text = "Options ...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemInformationToolStripMenuItem,
            this.softwareUpdateToolStripMenuItem,
            this.toolStripSeparator2,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // systemInformationToolStripMenuItem
            // 
            this.systemInformationToolStripMenuItem.Name = "systemInformationToolStripMenuItem";
            this.systemInformationToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.systemInformationToolStripMenuItem.Text = "System Information ...";
            this.systemInformationToolStripMenuItem.Click += new System.EventHandler(this.systemInformationToolStripMenuItem_Click);
            // 
            // softwareUpdateToolStripMenuItem
            // 
            this.softwareUpdateToolStripMenuItem.Name = "softwareUpdateToolStripMenuItem";
            this.softwareUpdateToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.softwareUpdateToolStripMenuItem.Text = "Software Update";
            this.softwareUpdateToolStripMenuItem.Click += new System.EventHandler(this.softwareUpdateToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonHideShowFilter,
            this.toggleNspMessagesToolStripButton,
            this.toolStripSeparator7,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.queriesToolStripComboBox,
            this.toolStripSeparator5,
            this.toolStripButtonNewFilter,
            this.toolStripButtonRenameFilter,
            this.toolStripSeparator4,
            this.toolStripButtonDeleteFilter});
            this.toolStrip.Location = new System.Drawing.Point(3, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(417, 25);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip";
            // 
            // toolStripButtonHideShowFilter
            // 
            this.toolStripButtonHideShowFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHideShowFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonHideShowFilter.Image")));
            this.toolStripButtonHideShowFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHideShowFilter.Name = "toolStripButtonHideShowFilter";
            this.toolStripButtonHideShowFilter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonHideShowFilter.Text = "Search Criteria";
            this.toolStripButtonHideShowFilter.Click += new System.EventHandler(this.toolStripButtonHideShowFilter_Click);
            // 
            // toggleNspMessagesToolStripButton
            // 
            this.toggleNspMessagesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toggleNspMessagesToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("toggleNspMessagesToolStripButton.Image")));
            this.toggleNspMessagesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toggleNspMessagesToolStripButton.Name = "toggleNspMessagesToolStripButton";
            this.toggleNspMessagesToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.toggleNspMessagesToolStripButton.Text = "Toggle Message Updates";
            this.toggleNspMessagesToolStripButton.ToolTipText = "Pause Message Updates";
            this.toggleNspMessagesToolStripButton.Click += new System.EventHandler(this.pauseLoggingToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRefresh.Image")));
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // queriesToolStripComboBox
            // 
            this.queriesToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.queriesToolStripComboBox.Name = "queriesToolStripComboBox";
            this.queriesToolStripComboBox.Size = new System.Drawing.Size(250, 25);
            this.queriesToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.queriesToolStripComboBox_SelectedIndexChanged);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonNewFilter
            // 
            this.toolStripButtonNewFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewFilter.Image")));
            this.toolStripButtonNewFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewFilter.Name = "toolStripButtonNewFilter";
            this.toolStripButtonNewFilter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNewFilter.Text = "New Filter";
            this.toolStripButtonNewFilter.Click += new System.EventHandler(this.toolStripButtonNewFilter_Click);
            // 
            // toolStripButtonRenameFilter
            // 
            this.toolStripButtonRenameFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRenameFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRenameFilter.Image")));
            this.toolStripButtonRenameFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRenameFilter.Name = "toolStripButtonRenameFilter";
            this.toolStripButtonRenameFilter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRenameFilter.Text = "Rename Filter";
            this.toolStripButtonRenameFilter.Click += new System.EventHandler(this.toolStripButtonRenameFilter_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDeleteFilter
            // 
            this.toolStripButtonDeleteFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeleteFilter.Image")));
            this.toolStripButtonDeleteFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFilter.Name = "toolStripButtonDeleteFilter";
            this.toolStripButtonDeleteFilter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteFilter.Text = "Delete Filter";
            this.toolStripButtonDeleteFilter.Click += new System.EventHandler(this.toolStripButtonDeleteFilter_Click);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // serviceController
            // 
            // 
            // LogViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(814, 636);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(820, 600);
            this.Name = "LogViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "LORRITOR Log Viewer";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LogViewerForm_FormClosed);
            this.Load += new System.EventHandler(this.LogViewerForm_Load);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            this.splitContainer3.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testLogToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.ListView listViewLogEntry;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label startDateLabel;
        private System.Windows.Forms.Label entryTypeLabel;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.Label EndDateLabel;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.Label applicationNameLabel;
        private System.Windows.Forms.Label applicationFunctionLabel;
        private System.Windows.Forms.Label applicationFilenameLabel;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem columnsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timestampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem applicationNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem functionNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem messageToolStripMenuItem;
        private System.Windows.Forms.ComboBox sessionComboBox;
        private System.Windows.Forms.ComboBox filterTypeComboBox;
        private System.Windows.Forms.Label filterTypeLabel;
        private System.Windows.Forms.ToolStripButton toolStripButtonHideShowFilter;
        private System.Windows.Forms.ListBox applicationFunctionListBox;
        private System.Windows.Forms.ListBox applicationFileListBox;
        private System.Windows.Forms.ListBox applicationNameListBox;
        private System.Windows.Forms.ListBox entryListBox;
        private System.Windows.Forms.ToolStripMenuItem sessionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemInformationToolStripMenuItem;
        private System.Windows.Forms.TextBox numOfDaysTextBox;
        private System.Windows.Forms.ToolStripMenuItem exportToTextFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterCriteriaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseLoggingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem selectLogFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadActiveLogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox queriesToolStripComboBox;
        private System.Windows.Forms.ToolStripButton toolStripButtonNewFilter;
        private System.Windows.Forms.ToolStripButton toolStripButtonRenameFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem createANewLoggingSessionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripStatusLabel toolStripFilterLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripActiveLogLabel;
        private System.Windows.Forms.ToolStripMenuItem testLogDebugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testLogInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testLogWarningToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testLogErrorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testLogFatalToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Label messageTextLabel;
        private System.Windows.Forms.TextBox messageTextBox;
        private System.Windows.Forms.ToolStripMenuItem testMultiLineMessageToolStripMenuItem;
        private System.ServiceProcess.ServiceController serviceController;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startLoggingServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopLoggingServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restartLoggingServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem softwareUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toggleNspMessagesToolStripButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button prevButton;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.Label messageFindLabel;
        private System.Windows.Forms.ImageList imageList;
    }
}
