/*
 * Shows a fixed-size dialog that loads the current extension settings from ElroZoTapi, lets the
 * user edit them and writes them back. The constructor fills the text boxes and radio buttons from
 * one ExtensionSettings object, which stays in a field as the baseline for change detection.
 * KeyPress handlers limit which characters can be typed, and the Local/Remote buttons enable or
 * disable the public IP and VIP port boxes. The OK handler parses the numeric boxes, copies every
 * value into that object, validates it and passes it to ElroZoTapi.UpdateExtensionSettings.
 * Setting DialogResult ends the dialog when it is shown modally.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorritor.CoreServices.ElroZo.Tapi.GUI
{
    public class ExtensionSettingsDlg : Form
    {
        private Label extLabel;
        private TextBox extensionTextBox;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Label nspPrivateIPLabel;
        private TextBox nspPrivateIPTextBox;
        private Label nspPublicIPLabel;
        private TextBox nspPublicIPTextBox;
        private Label portNumberPrefixLabel;
        private TextBox portNumberPrefixTextBox;
        private Label vipPortLabel;
        private TextBox vipPortTextBox;
        private GroupBox operatingModeGroupBox;
        private RadioButton remoteRadioButton;
        private RadioButton localRadioButton;
        private Button oKButton;
        private Button cancelButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.operatingModeGroupBox = new System.Windows.Forms.GroupBox();
            this.remoteRadioButton = new System.Windows.Forms.RadioButton();
            this.localRadioButton = new System.Windows.Forms.RadioButton();
            this.oKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.operatingModeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // extLabel
            // 
            this.extLabel.AutoSize = true;
            this.extLabel.Location = new System.Drawing.Point(38, 28);
            this.extLabel.Name = "extLabel";
            this.extLabel.Size = new System.Drawing.Size(96, 13);
            this.extLabel.TabIndex = 0;
            this.extLabel.Text = "Extension Number:";
            // 
            // extensionTextBox
            // 
            this.extensionTextBox.Location = new System.Drawing.Point(167, 25);
            this.extensionTextBox.MaxLength = 4;
            this.extensionTextBox.Name = "extensionTextBox";
            this.extensionTextBox.Size = new System.Drawing.Size(75, 20);
            this.extensionTextBox.TabIndex = 1;
            this.extensionTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.extensionText_KeyPress);
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(38, 63);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(108, 13);
            this.passwordLabel.TabIndex = 2;
            this.passwordLabel.Text = "Voice Mail Password:";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(167, 60);
            this.passwordTextBox.MaxLength = 8;
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(107, 20);
            this.passwordTextBox.TabIndex = 3;
            this.passwordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passwordText_KeyPress);
            // 
            // nspPrivateIPLabel
            // 
            this.nspPrivateIPLabel.AutoSize = true;
            this.nspPrivateIPLabel.Location = new System.Drawing.Point(38, 100);
            this.nspPrivateIPLabel.Name = "nspPrivateIPLabel";
            this.nspPrivateIPLabel.Size = new System.Drawing.Size(122, 13);
            this.nspPrivateIPLabel.TabIndex = 4;
            this.nspPrivateIPLabel.Text = "NSP Private IP Address:";
            // 
            // nspPrivateIPTextBox
            // 
            this.nspPrivateIPTextBox.Location = new System.Drawing.Point(167, 97);
            this.nspPrivateIPTextBox.MaxLength = 15;
            this.nspPrivateIPTextBox.Name = "nspPrivateIPTextBox";
            this.nspPrivateIPTextBox.Size = new System.Drawing.Size(108, 20);
            this.nspPrivateIPTextBox.TabIndex = 5;
            this.nspPrivateIPTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nspPrivateIPTextBox_KeyPress);
            // 
            // nspPublicIPLabel
            // 
            this.nspPublicIPLabel.AutoSize = true;
            this.nspPublicIPLabel.Location = new System.Drawing.Point(41, 136);
            this.nspPublicIPLabel.Name = "nspPublicIPLabel";
            this.nspPublicIPLabel.Size = new System.Drawing.Size(118, 13);
            this.nspPublicIPLabel.TabIndex = 6;
            this.nspPublicIPLabel.Text = "NSP Public IP Address:";
            // 
            // nspPublicIPTextBox
            // 
            this.nspPublicIPTextBox.Location = new System.Drawing.Point(167, 136);
            this.nspPublicIPTextBox.MaxLength = 15;
            this.nspPublicIPTextBox.Name = "nspPublicIPTextBox";
            this.nspPublicIPTextBox.Size = new System.Drawing.Size(107, 20);
            this.nspPublicIPTextBox.TabIndex = 7;
            this.nspPublicIPTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nspPublicIPTextBox_KeyPress);
            // 
            // portNumberPrefixLabel
            // 
            this.portNumberPrefixLabel.AutoSize = true;
            this.portNumberPrefixLabel.Location = new System.Drawing.Point(41, 172);
            this.portNumberPrefixLabel.Name = "portNumberPrefixLabel";
            this.portNumberPrefixLabel.Size = new System.Drawing.Size(98, 13);
            this.portNumberPrefixLabel.TabIndex = 8;
            this.portNumberPrefixLabel.Text = "Port Number Prefix:";
            // 
            // portNumberPrefixTextBox
            // 
            this.portNumberPrefixTextBox.Location = new System.Drawing.Point(167, 169);
            this.portNumberPrefixTextBox.MaxLength = 2;
            this.portNumberPrefixTextBox.Name = "portNumberPrefixTextBox";
            this.portNumberPrefixTextBox.Size = new System.Drawing.Size(75, 20);
            this.portNumberPrefixTextBox.TabIndex = 9;
            this.portNumberPrefixTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.portNumberPrefixTextBox_KeyPress);
            // 
            // vipPortLabel
            // 
            this.vipPortLabel.AutoSize = true;
            this.vipPortLabel.Location = new System.Drawing.Point(41, 206);
            this.vipPortLabel.Name = "vipPortLabel";
            this.vipPortLabel.Size = new System.Drawing.Size(49, 13);
            this.vipPortLabel.TabIndex = 10;
            this.vipPortLabel.Text = "VIP Port:";
            // 
            // vipPortTextBox
            // 
            this.vipPortTextBox.Location = new System.Drawing.Point(167, 206);
            this.vipPortTextBox.MaxLength = 5;
            this.vipPortTextBox.Name = "vipPortTextBox";
            this.vipPortTextBox.Size = new System.Drawing.Size(107, 20);
            this.vipPortTextBox.TabIndex = 11;
            this.vipPortTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.vipPortTextBox_KeyPress);
            // 
            // operatingModeGroupBox
            // 
            this.operatingModeGroupBox.Controls.Add(this.remoteRadioButton);
            this.operatingModeGroupBox.Controls.Add(this.localRadioButton);
            this.operatingModeGroupBox.Location = new System.Drawing.Point(27, 235);
            this.operatingModeGroupBox.Name = "operatingModeGroupBox";
            this.operatingModeGroupBox.Size = new System.Drawing.Size(257, 58);
            this.operatingModeGroupBox.TabIndex = 12;
            this.operatingModeGroupBox.TabStop = false;
            this.operatingModeGroupBox.Text = "Operating Mode";
            // 
            // remoteRadioButton
            // 
            this.remoteRadioButton.AutoSize = true;
            this.remoteRadioButton.Location = new System.Drawing.Point(146, 24);
            this.remoteRadioButton.Name = "remoteRadioButton";
            this.remoteRadioButton.Size = new System.Drawing.Size(62, 17);
            this.remoteRadioButton.TabIndex = 1;
            this.remoteRadioButton.TabStop = true;
            this.remoteRadioButton.Text = "Remote";
            this.remoteRadioButton.UseVisualStyleBackColor = true;
            this.remoteRadioButton.Click += new System.EventHandler(this.remoteRadioButton_Click);
            // 
            // localRadioButton
            // 
            this.localRadioButton.AutoSize = true;
            this.localRadioButton.Location = new System.Drawing.Point(49, 24);
            this.localRadioButton.Name = "localRadioButton";
            this.localRadioButton.Size = new System.Drawing.Size(51, 17);
            this.localRadioButton.TabIndex = 0;
            this.localRadioButton.TabStop = true;
            this.localRadioButton.Text = "Local";
            this.localRadioButton.UseVisualStyleBackColor = true;
            this.localRadioButton.Click += new System.EventHandler(this.localRadioButton_Click);
            // 
            // oKButton
            // 
            this.oKButton.Location = new System.Drawing.Point(59, 308);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new System.Drawing.Size(75, 23);
            this.oKButton.TabIndex = 13;
            this.oKButton.Text = "OK";
            this.oKButton.UseVisualStyleBackColor = true;
            this.oKButton.Click += new System.EventHandler(this.oKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(173, 308);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 14;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ExtensionSettingsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 355);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.oKButton);
            this.Controls.Add(this.operatingModeGroupBox);
            this.Controls.Add(this.vipPortTextBox);
            this.Controls.Add(this.vipPortLabel);
            this.Controls.Add(this.portNumberPrefixTextBox);
            this.Controls.Add(this.portNumberPrefixLabel);
            this.Controls.Add(this.nspPublicIPTextBox);
            this.Controls.Add(this.nspPublicIPLabel);
            this.Controls.Add(this.nspPrivateIPTextBox);
            this.Controls.Add(this.nspPrivateIPLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.extensionTextBox);
            this.Controls.Add(this.extLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExtensionSettingsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LORRITOR Extension Settings";
            this.operatingModeGroupBox.ResumeLayout(false);
            this.operatingModeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null; // required by Windows Form Designer

        /// <summary>
        /// Loaded once in the constructor and edited in place by the OK handler, so it is both the
        /// baseline IsDirty compares against and the object sent for update.
        /// </summary>
        ExtensionSettings extensionSettings = null;

        /// <summary>
        /// When true, pressing OK with nothing changed closes the dialog with OK instead of showing
        /// the "no change" message.
        /// </summary>
        bool allowSavewithoutChange = false;

        bool displaySuccessfulMessage = true;

        /// <summary>
        /// Set after a failed validation or update; the OK handler then treats the form as changed
        /// even if IsDirty reports no difference.
        /// </summary>
        bool lastSaveFailed = false;



        public ExtensionSettingsDlg()
        {
            InitializeComponent();

            extensionSettings = ElroZoTapi.GetExtensionSettings();

            this.extensionTextBox.Text = extensionSettings.Extension;
            this.extensionTextBox.Text.Trim();
            this.passwordTextBox.Text = extensionSettings.Password;
            this.passwordTextBox.Text.Trim();
            this.nspPrivateIPTextBox.Text = extensionSettings.NspPrivateIPAddress;
            this.nspPrivateIPTextBox.Text.Trim();
            this.nspPublicIPTextBox.Text = extensionSettings.NspPublicIPAddress;
            this.nspPublicIPTextBox.Text.Trim();
            this.portNumberPrefixTextBox.Text = extensionSettings.PortNumberPrefix.ToString();
            this.portNumberPrefixTextBox.Text.Trim();
            this.vipPortTextBox.Text = extensionSettings.VipPort.ToString();
            this.vipPortTextBox.Text.Trim();

            if (extensionSettings.LocalOperatingMode == true)
            {
                this.localRadioButton.Checked = true;
            }
            else
            {
                this.remoteRadioButton.Checked = true;
            }

            checkValidExtensionPassword();
            // Runs once here so the public IP and VIP port boxes start enabled or disabled to
            // match the loaded mode, since the radio Click handlers only fire on user clicks.
            UpdateLocalRemoteSelection();
        }

        public bool AllowSavewithoutChange
        {
            get { return allowSavewithoutChange; }
            set { allowSavewithoutChange = value; }
        }

        public bool DisplaySuccessfulMessage
        {
            get { return displaySuccessfulMessage; }
            set { displaySuccessfulMessage = value; }
        }

        private void oKButton_Click(object sender, EventArgs e)
        {
            // The failed-save flag is needed because a failed attempt has already copied the typed
            // values into extensionSettings, so IsDirty alone would then see no change and block a
            // retry.
            bool isdirty = IsDirty() || lastSaveFailed;

            if (isdirty == true || allowSavewithoutChange == true)
            {
                // Nothing to save but closing is allowed: the update call is skipped entirely.
                if (isdirty == false && allowSavewithoutChange == true)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.oKButton.Enabled = false;
                    // Disabling OK and pumping pending messages lets the greyed button show before
                    // the update call runs.
                    Application.DoEvents();

                    int vipPort, portNumberPrefix;
                    // Both boxes accept only digits when typed, but an empty box still fails to
                    // parse; for example a blank VIP port gives this message and the settings
                    // object is left untouched.
                    if (!int.TryParse(this.vipPortTextBox.Text, out vipPort) || !int.TryParse(this.portNumberPrefixTextBox.Text, out portNumberPrefix))
                    {
                        MessageBox.Show("Extension Settings Error:\r\rPort Number Prefix and VIP Port must be numbers.");
                        this.oKButton.Enabled = true;
                        return;
                    }

                    // Values are copied into the shared settings object before validation, so
                    // after a failure it holds the rejected input; a later Cancel does not undo
                    // this in the object.
                    extensionSettings.NspPrivateIPAddress = this.nspPrivateIPTextBox.Text;
                    extensionSettings.Extension = this.extensionTextBox.Text;
                    extensionSettings.Password = this.passwordTextBox.Text;
                    extensionSettings.NspPublicIPAddress = this.nspPublicIPTextBox.Text;
                    extensionSettings.VipPort = vipPort;
                    extensionSettings.PortNumberPrefix = portNumberPrefix;
                    extensionSettings.LocalOperatingMode = this.localRadioButton.Checked;

                    // first validate the extension setting
                    string errorString = "";
                    // ValidateExtensionSettings fills errorString with the reason on failure, and
                    // the same string is then passed by ref to the update call.
                    if (!extensionSettings.ValidateExtensionSettings(out errorString))
                    {
                        MessageBox.Show("Extension Settings Error:\r\r" + errorString);
                        lastSaveFailed = true;
                        this.oKButton.Enabled = true;
                        Application.DoEvents();

                        return;
                    }

                    bool success = ElroZoTapi.UpdateExtensionSettings(extensionSettings, ref errorString);

                    if (success)
                    {
                        if (displaySuccessfulMessage)
                        {
                            MessageBox.Show("Extension update successful");
                        }
                        // On success the dialog closes with OK when modal; on failure it stays
                        // open with OK re-enabled so the user can correct and retry.
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show("Extension update failed - " + errorString);
                        lastSaveFailed = true;
                    }

                    this.oKButton.Enabled = true;
                    Application.DoEvents();
                }
            }
            else
            {
                MessageBox.Show("No change to the extension settings.");
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The first character of an empty box must be '1' through '6'; later characters may be any
        /// digit. DEL (127) and control characters up to 13, such as backspace, always pass.
        /// Setting Handled drops the key.
        /// </summary>
        private void extensionText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (extensionTextBox.Text.Length > 0)
            {
                if (((e.KeyChar < 0x30) || (e.KeyChar > 0x39)) && (e.KeyChar != 127) && (e.KeyChar > (char)13))
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (((e.KeyChar < 0x31) || (e.KeyChar > 0x36)) && (e.KeyChar != 127) && (e.KeyChar > (char)13))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Only digits, DEL and control characters up to 13 reach the password box.
        /// </summary>
        private void passwordText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (((e.KeyChar < 0x30) || (e.KeyChar > 0x39)) && (e.KeyChar != 127) && (e.KeyChar > (char)13))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Like the digit filters, but '.' is also allowed so a dotted address can be typed; the
        /// pattern of dots and digits is not checked here.
        /// </summary>
        private void nspPrivateIPTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (((e.KeyChar < 0x30) || (e.KeyChar > 0x39)) && (e.KeyChar != 127) && (e.KeyChar > (char)13) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        private void nspPublicIPTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (((e.KeyChar < 0x30) || (e.KeyChar > 0x39)) && (e.KeyChar != 127) && (e.KeyChar > (char)13) && e.KeyChar != '.')
            {
                e.Handled = true;
            }

        }

        private void portNumberPrefixTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

            if (((e.KeyChar < 0x30) || (e.KeyChar > 0x39)) && (e.KeyChar != 127) && (e.KeyChar > (char)13))
            {
                e.Handled = true;
            }
        }



        private void vipPortTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (((e.KeyChar < 0x30) || (e.KeyChar > 0x39)) && (e.KeyChar != 127) && (e.KeyChar > (char)13))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns true when any box differs from the loaded settings. A numeric box that fails to
        /// parse also counts as a change, because the short-circuited || stops at the failed
        /// TryParse; with no loaded settings it returns false.
        /// </summary>
        private bool IsDirty()
        {
            bool isdirty = false;
            int i;

            if (extensionSettings != null)
            {
                if ((extensionTextBox.Text != extensionSettings.Extension)
                    || (passwordTextBox.Text != extensionSettings.Password)
                    || (nspPrivateIPTextBox.Text != extensionSettings.NspPrivateIPAddress)
                    || (nspPublicIPTextBox.Text != extensionSettings.NspPublicIPAddress)
                    || !int.TryParse(portNumberPrefixTextBox.Text, out i) || (i != extensionSettings.PortNumberPrefix)
                    || !int.TryParse(vipPortTextBox.Text, out i) || (i != extensionSettings.VipPort)
                    || (localRadioButton.Checked != extensionSettings.LocalOperatingMode))
                {
                    isdirty = true;
                }
            }
            return isdirty;
        }
        /// <summary>
        /// Local mode disables the public IP and VIP port boxes, yet their current text is still
        /// copied and saved by the OK handler.
        /// </summary>
        private void UpdateLocalRemoteSelection()
        {
            if (localRadioButton.Checked)
            {
                this.nspPublicIPTextBox.Enabled = false;
                this.vipPortTextBox.Enabled = false;
            }
            else
            {
                this.nspPublicIPTextBox.Enabled = true;
                this.vipPortTextBox.Enabled = true;
            }
        }

        /// <summary>
        /// True when the extension has at least 3 characters, the password at least 2, and the
        /// extension starts with '0' to '6'; for example "512" with "12" passes, "712" does not.
        /// </summary>
        private bool checkValidExtensionPassword()
        {
            bool valid = false;
            if (extensionTextBox.Text.Length >= 3 && passwordTextBox.Text.Length >= 2)
            {
                if ((extensionTextBox.Text[0] >= '0') && (extensionTextBox.Text[0] <= '6'))
                {
                    valid = true; ;
                }
            }
            return valid;
        }

        private void localRadioButton_Click(object sender, EventArgs e)
        {
            UpdateLocalRemoteSelection();
        }

        private void remoteRadioButton_Click(object sender, EventArgs e)
        {
            UpdateLocalRemoteSelection();            
        }
    }
}
