/*
 * Asks a yes/no question in a modal dialog: each button's handler records the answer in succeeded
 * and sets DialogResult, which closes the form, and callers read Succeeded afterwards.
 */
using System;
using System.Windows.Forms;

namespace Lorritor.VIP7.PribeLor
{
    /// <summary>
    /// Asks the user to confirm placing a Door Unlock key on a button; Succeeded is true only
    /// after Yes.
    /// </summary>
    public class DoorUnlockConfirmationDlg : Form
    {
        private bool succeeded = false;

        public DoorUnlockConfirmationDlg()
        {
            InitializeComponent();
        }

        public bool Succeeded
        {
            get { return succeeded; }
        }

        private void yesButton_Click(object sender, EventArgs e)
        {
            succeeded = true;
            this.DialogResult = DialogResult.Yes;
        }

        private void noButton_Click(object sender, EventArgs e)
        {
            succeeded = false;
            this.DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Enter and Escape both go to No, and closing from the title bar leaves succeeded false,
        /// so only Yes yields true.
        /// </summary>
        private void InitializeComponent()
        {
            Label messageLabel = new Label();
            Button yesButton = new Button();
            Button noButton = new Button();
            this.SuspendLayout();
            messageLabel.Location = new System.Drawing.Point(12, 12);
            messageLabel.Size = new System.Drawing.Size(300, 48);
            messageLabel.Text = "This button will unlock the door when it is pressed.\nDo you want to place the Door Unlock key on it?";
            yesButton.Location = new System.Drawing.Point(156, 70);
            yesButton.Size = new System.Drawing.Size(75, 25);
            yesButton.Text = "Yes";
            yesButton.Click += new EventHandler(this.yesButton_Click);
            noButton.Location = new System.Drawing.Point(237, 70);
            noButton.Size = new System.Drawing.Size(75, 25);
            noButton.Text = "No";
            noButton.Click += new EventHandler(this.noButton_Click);
            this.AcceptButton = noButton;
            this.CancelButton = noButton;
            this.ClientSize = new System.Drawing.Size(324, 107);
            this.Controls.Add(messageLabel);
            this.Controls.Add(yesButton);
            this.Controls.Add(noButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoorUnlockConfirmationDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Door Unlock";
            this.ResumeLayout(false);
        }
    }
}
