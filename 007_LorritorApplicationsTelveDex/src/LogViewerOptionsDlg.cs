/*
 * Edits a LogViewerSettings object in a modal dialog. The constructor copies the object's values
 * into the controls, and only the OK handler writes them back into that same object the caller
 * passed in, so Cancel leaves it untouched. After the dialog closes, the caller reads the object
 * through the LogViewerSettings property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorritor.Applications.TelveDex
{
    /// <summary>
    /// Edits the Log Viewer's options. The settings passed in are changed only when OK is pressed;
    /// LogViewerSettings then returns them.
    /// </summary>
    public class LogViewerOptionsDlg : Form
    {
        private GroupBox groupBox;
        private Label labelMaxLogToLoad;
        private NumericUpDown maxLogToLoadUpDown;
        private CheckBox showSessionAlternatingColorCheckBox;
        private CheckBox displayGridCheckBox;
        private CheckBox loggingViewModeCheckBox;
        private Label labelUpgradeLocation;
        private TextBox upgradeLocationTextBox;
        private Button okButton;
        private Button cancelButton;

        private LogViewerSettings logViewerSettings = null;

        private System.ComponentModel.IContainer components = null;

        public LogViewerOptionsDlg(LogViewerSettings logViewerSettings)
        {
            InitializeComponent();

            this.logViewerSettings = logViewerSettings;

            // The stored count is clamped into the up-down's range of 0 to 10000 before it is
            // assigned, because setting Value outside Minimum and Maximum throws. For example,
            // 25000 shows as 10000 and -3 shows as 0.
            maxLogToLoadUpDown.Value = Math.Max(0, Math.Min(logViewerSettings.MaxLogToLoad, (int)maxLogToLoadUpDown.Maximum));
            showSessionAlternatingColorCheckBox.Checked = logViewerSettings.ShowSessionAlternatingColor;
            displayGridCheckBox.Checked = logViewerSettings.DisplayGrid;
            loggingViewModeCheckBox.Checked = logViewerSettings.LoggingViewMode;
            upgradeLocationTextBox.Text = logViewerSettings.UpgradeLocation;
        }

        public LogViewerSettings LogViewerSettings
        {
            get { return logViewerSettings; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            logViewerSettings.MaxLogToLoad = (int)maxLogToLoadUpDown.Value;
            logViewerSettings.ShowSessionAlternatingColor = showSessionAlternatingColorCheckBox.Checked;
            logViewerSettings.DisplayGrid = displayGridCheckBox.Checked;
            logViewerSettings.LoggingViewMode = loggingViewModeCheckBox.Checked;
            // Surrounding spaces are trimmed, so "  folder " is stored as "folder".
            logViewerSettings.UpgradeLocation = upgradeLocationTextBox.Text.Trim();

            // The OK button has no DialogResult of its own, so setting it here, after the values
            // are written, is what closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.labelMaxLogToLoad = new System.Windows.Forms.Label();
            this.maxLogToLoadUpDown = new System.Windows.Forms.NumericUpDown();
            this.showSessionAlternatingColorCheckBox = new System.Windows.Forms.CheckBox();
            this.displayGridCheckBox = new System.Windows.Forms.CheckBox();
            this.loggingViewModeCheckBox = new System.Windows.Forms.CheckBox();
            this.labelUpgradeLocation = new System.Windows.Forms.Label();
            this.upgradeLocationTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxLogToLoadUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.labelMaxLogToLoad);
            this.groupBox.Controls.Add(this.maxLogToLoadUpDown);
            this.groupBox.Controls.Add(this.showSessionAlternatingColorCheckBox);
            this.groupBox.Controls.Add(this.displayGridCheckBox);
            this.groupBox.Controls.Add(this.loggingViewModeCheckBox);
            this.groupBox.Controls.Add(this.labelUpgradeLocation);
            this.groupBox.Controls.Add(this.upgradeLocationTextBox);
            this.groupBox.Location = new System.Drawing.Point(13, 13);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(382, 170);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Options";
            // 
            // labelMaxLogToLoad
            // 
            this.labelMaxLogToLoad.AutoSize = true;
            this.labelMaxLogToLoad.Location = new System.Drawing.Point(6, 26);
            this.labelMaxLogToLoad.Name = "labelMaxLogToLoad";
            this.labelMaxLogToLoad.Size = new System.Drawing.Size(200, 13);
            this.labelMaxLogToLoad.TabIndex = 0;
            this.labelMaxLogToLoad.Text = "Log Files To Load (newest, 0 = all)";
            // 
            // maxLogToLoadUpDown
            // 
            this.maxLogToLoadUpDown.Location = new System.Drawing.Point(283, 24);
            this.maxLogToLoadUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.maxLogToLoadUpDown.Name = "maxLogToLoadUpDown";
            this.maxLogToLoadUpDown.Size = new System.Drawing.Size(82, 20);
            this.maxLogToLoadUpDown.TabIndex = 1;
            // 
            // showSessionAlternatingColorCheckBox
            // 
            this.showSessionAlternatingColorCheckBox.AutoSize = true;
            this.showSessionAlternatingColorCheckBox.Location = new System.Drawing.Point(9, 55);
            this.showSessionAlternatingColorCheckBox.Name = "showSessionAlternatingColorCheckBox";
            this.showSessionAlternatingColorCheckBox.Size = new System.Drawing.Size(220, 17);
            this.showSessionAlternatingColorCheckBox.TabIndex = 2;
            this.showSessionAlternatingColorCheckBox.Text = "Show Sessions in Alternating Colors";
            this.showSessionAlternatingColorCheckBox.UseVisualStyleBackColor = true;
            // 
            // displayGridCheckBox
            // 
            this.displayGridCheckBox.AutoSize = true;
            this.displayGridCheckBox.Location = new System.Drawing.Point(9, 78);
            this.displayGridCheckBox.Name = "displayGridCheckBox";
            this.displayGridCheckBox.Size = new System.Drawing.Size(120, 17);
            this.displayGridCheckBox.TabIndex = 3;
            this.displayGridCheckBox.Text = "Display Grid Lines";
            this.displayGridCheckBox.UseVisualStyleBackColor = true;
            // 
            // loggingViewModeCheckBox
            // 
            this.loggingViewModeCheckBox.AutoSize = true;
            this.loggingViewModeCheckBox.Location = new System.Drawing.Point(9, 101);
            this.loggingViewModeCheckBox.Name = "loggingViewModeCheckBox";
            this.loggingViewModeCheckBox.Size = new System.Drawing.Size(220, 17);
            this.loggingViewModeCheckBox.TabIndex = 4;
            this.loggingViewModeCheckBox.Text = "Refresh Button Runs the Filter Again";
            this.loggingViewModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // labelUpgradeLocation
            // 
            this.labelUpgradeLocation.AutoSize = true;
            this.labelUpgradeLocation.Location = new System.Drawing.Point(6, 135);
            this.labelUpgradeLocation.Name = "labelUpgradeLocation";
            this.labelUpgradeLocation.Size = new System.Drawing.Size(94, 13);
            this.labelUpgradeLocation.TabIndex = 5;
            this.labelUpgradeLocation.Text = "Upgrade Location";
            // 
            // upgradeLocationTextBox
            // 
            this.upgradeLocationTextBox.Location = new System.Drawing.Point(106, 132);
            this.upgradeLocationTextBox.Name = "upgradeLocationTextBox";
            this.upgradeLocationTextBox.Size = new System.Drawing.Size(259, 20);
            this.upgradeLocationTextBox.TabIndex = 6;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(239, 195);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(320, 195);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // LogViewerOptionsDlg
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(409, 230);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogViewerOptionsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxLogToLoadUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
