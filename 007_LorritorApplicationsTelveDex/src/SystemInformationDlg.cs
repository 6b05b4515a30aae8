/*
 * Builds one tab-separated text report of the machine, user, operating system, runtime, process
 * memory, primary screen and program paths, and shows it in a read-only text box. The report is
 * built once, in the constructor, so it shows the values as they were when the dialog was created.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Lorritor.Applications.TelveDex
{
    /// <summary>
    /// Help > System Information: the machine, operating system and runtime the viewer runs on.
    /// </summary>
    public class SystemInformationDlg : Form
    {
        private TextBox infoTextBox;
        private Button okButton;

        private System.ComponentModel.IContainer components = null;

        public SystemInformationDlg()
        {
            InitializeComponent();

            StringBuilder info = new StringBuilder();
            info.AppendLine("Machine Name:\t" + Environment.MachineName);
            info.AppendLine("User Name:\t" + Environment.UserName);
            info.AppendLine("Operating System:\t" + Environment.OSVersion.ToString());
            info.AppendLine("64-bit System:\t" + Environment.Is64BitOperatingSystem.ToString());
            info.AppendLine("Processors:\t" + Environment.ProcessorCount.ToString());
            info.AppendLine("Runtime Version:\t" + Environment.Version.ToString());
            // WorkingSet64 is in bytes and the division is by whole numbers, so any remainder is
            // dropped: 52,429,000 bytes shows as 51200 KB.
            info.AppendLine("Working Set:\t" + (System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / 1024).ToString() + " KB");
            info.AppendLine("Screen:\t\t" + Screen.PrimaryScreen.Bounds.Width.ToString() + " x " + Screen.PrimaryScreen.Bounds.Height.ToString());
            info.AppendLine("Program:\t\t" + Application.ProductName + " " + typeof(SystemInformationDlg).Assembly.GetName().Version.ToString());
            info.AppendLine("Program Path:\t" + Application.ExecutablePath);
            info.AppendLine("Application Data:\t" + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            infoTextBox.Text = info.ToString();
            // Leaves the caret at the start with no text selected, so the box opens scrolled to
            // the top.
            infoTextBox.Select(0, 0);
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
        /// <summary>
        /// OK is both the accept and the cancel button, and its DialogResult closes the modal
        /// dialog, so Enter, Escape and a click all close it with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.infoTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // infoTextBox
            // 
            this.infoTextBox.Location = new System.Drawing.Point(12, 12);
            this.infoTextBox.Multiline = true;
            this.infoTextBox.Name = "infoTextBox";
            this.infoTextBox.ReadOnly = true;
            this.infoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.infoTextBox.Size = new System.Drawing.Size(460, 220);
            this.infoTextBox.TabIndex = 1;
            this.infoTextBox.WordWrap = false;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(397, 244);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // SystemInformationDlg
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(484, 279);
            this.Controls.Add(this.infoTextBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemInformationDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "System Information";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
