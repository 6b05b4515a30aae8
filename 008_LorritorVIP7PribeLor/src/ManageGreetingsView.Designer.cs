namespace Lorritor.VIP7.PribeLor
{
    partial class ManageGreetingsView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.doneButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.titleGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.defaultButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.deleteButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.playButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.recordButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.manageGreetingKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.greetingColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.nameColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.defaultColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).BeginInit();
            this.titleGroupBox.Panel.SuspendLayout();
            this.titleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.manageGreetingKryptonDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.doneButton);
            this.kryptonPanel.Controls.Add(this.titleGroupBox);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(546, 215);
            this.kryptonPanel.TabIndex = 3;
            // 
            // doneButton
            // 
            this.doneButton.Location = new System.Drawing.Point(453, 185);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(90, 25);
            this.doneButton.TabIndex = 1;
            this.doneButton.Values.Text = "Done";
            this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
            // 
            // titleGroupBox
            // 
            this.titleGroupBox.Location = new System.Drawing.Point(4, 3);
            this.titleGroupBox.Name = "titleGroupBox";
            // 
            // titleGroupBox.Panel
            // 
            this.titleGroupBox.Panel.Controls.Add(this.defaultButton);
            this.titleGroupBox.Panel.Controls.Add(this.deleteButton);
            this.titleGroupBox.Panel.Controls.Add(this.playButton);
            this.titleGroupBox.Panel.Controls.Add(this.recordButton);
            this.titleGroupBox.Panel.Controls.Add(this.manageGreetingKryptonDataGridView);
            this.titleGroupBox.Size = new System.Drawing.Size(539, 176);
            this.titleGroupBox.TabIndex = 0;
            this.titleGroupBox.Values.Heading = "Manage Greetings";
            // 
            // defaultButton
            // 
            this.defaultButton.Location = new System.Drawing.Point(367, 118);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(90, 25);
            this.defaultButton.TabIndex = 6;
            this.defaultButton.Values.Text = "Default";
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Location = new System.Drawing.Point(270, 119);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(90, 25);
            this.deleteButton.TabIndex = 5;
            this.deleteButton.Values.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // playButton
            // 
            this.playButton.Location = new System.Drawing.Point(174, 119);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(90, 25);
            this.playButton.TabIndex = 4;
            this.playButton.Values.Text = "Play";
            this.playButton.Click += new System.EventHandler(this.playButton_Click);
            // 
            // recordButton
            // 
            this.recordButton.Location = new System.Drawing.Point(78, 119);
            this.recordButton.Name = "recordButton";
            this.recordButton.Size = new System.Drawing.Size(90, 25);
            this.recordButton.TabIndex = 3;
            this.recordButton.Values.Text = "Record";
            this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
            // 
            // manageGreetingKryptonDataGridView
            // 
            this.manageGreetingKryptonDataGridView.AllowUserToAddRows = false;
            this.manageGreetingKryptonDataGridView.AllowUserToDeleteRows = false;
            this.manageGreetingKryptonDataGridView.AllowUserToResizeColumns = false;
            this.manageGreetingKryptonDataGridView.AllowUserToResizeRows = false;
            this.manageGreetingKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.greetingColumn,
            this.nameColumn,
            this.statusColumn,
            this.defaultColumn});
            this.manageGreetingKryptonDataGridView.Location = new System.Drawing.Point(10, 14);
            this.manageGreetingKryptonDataGridView.MultiSelect = false;
            this.manageGreetingKryptonDataGridView.Name = "manageGreetingKryptonDataGridView";
            this.manageGreetingKryptonDataGridView.RowHeadersVisible = false;
            this.manageGreetingKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.manageGreetingKryptonDataGridView.Size = new System.Drawing.Size(522, 99);
            this.manageGreetingKryptonDataGridView.TabIndex = 2;
            this.manageGreetingKryptonDataGridView.ColumnHeadersHeightChanged += new System.EventHandler(this.manageGreetingKryptonDataGridView_ColumnHeadersHeightChanged);
            this.manageGreetingKryptonDataGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.manageGreetingKryptonDataGridView_CellBeginEdit);
            this.manageGreetingKryptonDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.manageGreetingKryptonDataGridView_CellEndEdit);
            this.manageGreetingKryptonDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.manageGreetingKryptonDataGridView_CellValueChanged);
            this.manageGreetingKryptonDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.manageGreetingKryptonDataGridView_CurrentCellDirtyStateChanged);
            this.manageGreetingKryptonDataGridView.SelectionChanged += new System.EventHandler(this.manageGreetingKryptonDataGridView_SelectionChanged);
            // 
            // greetingColumn
            // 
            this.greetingColumn.HeaderText = "Greeting";
            this.greetingColumn.Name = "greetingColumn";
            this.greetingColumn.ReadOnly = true;
            this.greetingColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.greetingColumn.Width = 60;
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = "Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.nameColumn.Width = 260;
            // 
            // statusColumn
            // 
            this.statusColumn.HeaderText = "Status";
            this.statusColumn.Name = "statusColumn";
            this.statusColumn.ReadOnly = true;
            this.statusColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.statusColumn.Width = 125;
            // 
            // defaultColumn
            // 
            this.defaultColumn.HeaderText = "Default";
            this.defaultColumn.Name = "defaultColumn";
            this.defaultColumn.ReadOnly = true;
            this.defaultColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.defaultColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.defaultColumn.Width = 75;
            // 
            // ManageGreetingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "ManageGreetingsView";
            this.Size = new System.Drawing.Size(546, 215);
            this.Load += new System.EventHandler(this.ManageGreetingsView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.titleGroupBox.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).EndInit();
            this.titleGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.manageGreetingKryptonDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView manageGreetingKryptonDataGridView;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton doneButton;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox titleGroupBox;
        private ComponentFactory.Krypton.Toolkit.KryptonButton deleteButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton playButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton recordButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton defaultButton;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn greetingColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn defaultColumn;
    }
}
