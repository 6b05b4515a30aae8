using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorritor.CoreServices.ElroZo
{
    /// <summary>
    /// Modal prompt for one line of text. TextValue is filled only when OK is pressed.
    /// </summary>
    public class TextEntryDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblEntryLablel;
        private System.Windows.Forms.TextBox txtEntryText;
        private System.Windows.Forms.Button oKButton;
        private System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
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
            this.lblEntryLablel = new System.Windows.Forms.Label();
            this.txtEntryText = new System.Windows.Forms.TextBox();
            this.oKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblEntryLablel
            // 
            this.lblEntryLablel.Location = new System.Drawing.Point(13, 25);
            this.lblEntryLablel.Name = "lblEntryLablel";
            this.lblEntryLablel.Size = new System.Drawing.Size(111, 23);
            this.lblEntryLablel.TabIndex = 0;
            this.lblEntryLablel.Text = "Entry Lablel";
            this.lblEntryLablel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtEntryText
            // 
            this.txtEntryText.Location = new System.Drawing.Point(130, 27);
            this.txtEntryText.Name = "txtEntryText";
            this.txtEntryText.Size = new System.Drawing.Size(303, 20);
            this.txtEntryText.TabIndex = 1;
            this.txtEntryText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEntryText_KeyPress);
            // 
            // oKButton
            // 
            this.oKButton.Location = new System.Drawing.Point(262, 72);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new System.Drawing.Size(75, 23);
            this.oKButton.TabIndex = 15;
            this.oKButton.Text = "OK";
            this.oKButton.Click += new System.EventHandler(this.oKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(357, 72);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 16;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // TextEntryDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 107);
            this.Controls.Add(this.oKButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.txtEntryText);
            this.Controls.Add(this.lblEntryLablel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextEntryDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EnterTextDlg";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private string textValue = "";
        private bool numbersOnly = false;

        public TextEntryDlg(string caption, string label, string text, int ntextLimit)
        {
            // InitializeComponent must run first so the controls exist before the caption, label,
            // text and limit overwrite the designer defaults.
            InitializeComponent();
            this.Text = caption;
            this.lblEntryLablel.Text = label;
            this.txtEntryText.Text = text;
            // A limit of 0 lets the box take its maximum length, and a negative one throws.
            // MaxLength limits typing only, so a longer initial text is kept.
            this.txtEntryText.MaxLength = ntextLimit;

        }

        /// <summary>
        /// As above; hidePassword shows the typed text as password characters.
        /// </summary>
        public TextEntryDlg(string caption, string label, string text, int ntextLimit, bool hidePassword)
            : this(caption, label, text, ntextLimit)
        {
            this.txtEntryText.UseSystemPasswordChar = hidePassword;
        }

        /// <summary>
        /// Gets the text value.
        /// </summary>
        /// <value>The text value.</value>
        public string TextValue
        {
            // Only the OK button copies the box into textValue, so after Cancel this returns an
            // empty string. Surrounding spaces are trimmed.
            get { return textValue.Trim(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [numbers only].
        /// </summary>
        /// <value><c>true</c> if [numbers only]; otherwise, <c>false</c>.</value>
        public bool NumbersOnly
        {
            get { return numbersOnly; }
            set { numbersOnly = value; }
        }

        /// <summary>
        /// Handles the Click event of the oKButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void oKButton_Click(object sender, System.EventArgs e)
        {
            textValue = txtEntryText.Text;
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event of the cancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Handles the KeyPress event of the txtEntryText control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void txtEntryText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Checked per keystroke only, so the initial text is not filtered. Codes 0 to 13 and
            // 127 always pass, so backspace (8) and Enter (13) work, while '-' (45) or '.' (46)
            // are swallowed.
            if (numbersOnly == true)
            {
                //ignore anything that isn't a number (except for backspace and enter)
                if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 127 && e.KeyChar > 13)
                {
                    //we don't want it handled
                    e.Handled = true;
                }
            }
        }
    }
}
