/*
 * A Windows Forms view for editing a voice mail password and one of three security levels. It
 * stays disabled until Startup subscribes to station-programming events and calls
 * PasswordSecurity.Refresh. When a PasswordSecurity notification arrives, the handler stores the
 * object, fills the controls through LoadUI and enables the view. Edits go through UpdateButtons,
 * which asks IsDirty to compare the controls with the stored object, while the updatingUI flag
 * keeps those handlers quiet as LoadUI writes the controls. Apply validates and commits the
 * values, and Revert reloads them, or both close the host dialog in dialog mode.
 */
namespace Lorritor.VIP7.PribeLor
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Lorritor.CoreServices.ElroZo.Tapi;
    using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
    using Lorritor.Shared.Code;

    
	/// <summary>
	/// Summary description for VoiceMailSecurityView.
	/// </summary>
	public class VoiceMailSecurityView : StationProgrammingBaseView
	{
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox titleGroupBox;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox securityLevelGroupBox;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton alwaysPasswordRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton remotePasswordRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton noPasswordRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton revertButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton applyButton;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox passwordTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel passwordLabel;
        /// <summary>
        /// Object taken from the latest PasswordSecurity notification; while it is null, LoadUI
        /// disables every input and IsDirty reports false.
        /// </summary>
        private PasswordSecurity passwordSecurity = null;
        /// <summary>
        /// Set while LoadUI writes the controls, so the change handlers it triggers skip
        /// UpdateButtons and LoadUI cannot reenter itself.
        /// </summary>
        private bool updatingUI = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components = null;

        public VoiceMailSecurityView()
        {
            InitializeComponent();
            // Only the PasswordSecurity notification handler turns the view back on.
            this.Enabled = false;
        }

        private void VoiceMailSecurityView_Load(object sender, System.EventArgs e)
        {
            // If no notification has arrived yet, LoadUI takes its null branch and leaves the
            // inputs disabled and empty.
            LoadUI();
        }

        private void passwordTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Because && binds tighter than ||, a key passes if it is a digit, DEL (127) or any
            // code up to 13, such as backspace (8) and Enter (13); every other key is swallowed.
            // Text that reaches the box by other means is checked again on Apply.
            if((e.KeyChar >= '0') && (e.KeyChar <= '9') || (e.KeyChar == (char)127) || (e.KeyChar <= 13))
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void passwordTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // The three radio handlers below follow the same guard, so only user edits refresh the
            // buttons.
            if(!updatingUI)
            {
                UpdateButtons();
            }
        }

        private void noPasswordRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if(!updatingUI)
            {
                UpdateButtons();
            }
        }

        private void remotePasswordRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if(!updatingUI)
            {
                UpdateButtons();
            }
        }

        private void alwaysPasswordRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if(!updatingUI)
            {
                UpdateButtons();
            }
        }

        /// <summary>
        /// Dialog mode fixes the host size at 365 by 310 and relabels Apply and Revert as OK and
        /// Cancel, whose click handlers then set the dialog result.
        /// </summary>
        public override void InitializeDialogMode(ref int width, ref int height)
        {
            width = 365;
            height = 310;
            this.applyButton.Text = "OK";
            this.revertButton.Text = "Cancel";
            this.titleGroupBox.Text = "";
        }

        #region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(null != components)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.titleGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.revertButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.applyButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.securityLevelGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.alwaysPasswordRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.remotePasswordRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.noPasswordRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.passwordTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.passwordLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).BeginInit();
            this.titleGroupBox.Panel.SuspendLayout();
            this.titleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securityLevelGroupBox)).BeginInit();
            this.securityLevelGroupBox.Panel.SuspendLayout();
            this.securityLevelGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.titleGroupBox);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(361, 285);
            this.kryptonPanel.TabIndex = 1;
            // 
            // titleGroupBox
            // 
            this.titleGroupBox.Location = new System.Drawing.Point(0, 0);
            this.titleGroupBox.Name = "titleGroupBox";
            this.titleGroupBox.Panel.Controls.Add(this.revertButton);
            this.titleGroupBox.Panel.Controls.Add(this.applyButton);
            this.titleGroupBox.Panel.Controls.Add(this.securityLevelGroupBox);
            this.titleGroupBox.Panel.Controls.Add(this.passwordTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.passwordLabel);
            this.titleGroupBox.Size = new System.Drawing.Size(355, 279);
            this.titleGroupBox.TabIndex = 0;
            this.titleGroupBox.Values.Heading = "Voice Mail Security";
            // 
            // revertButton
            // 
            this.revertButton.Location = new System.Drawing.Point(264, 224);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size(75, 25);
            this.revertButton.TabIndex = 4;
            this.revertButton.Values.Text = "Revert";
            this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(183, 224);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 25);
            this.applyButton.TabIndex = 3;
            this.applyButton.Values.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // securityLevelGroupBox
            // 
            this.securityLevelGroupBox.Location = new System.Drawing.Point(21, 60);
            this.securityLevelGroupBox.Name = "securityLevelGroupBox";
            // 
            // securityLevelGroupBox.Panel
            // 
            this.securityLevelGroupBox.Panel.Controls.Add(this.alwaysPasswordRadioButton);
            this.securityLevelGroupBox.Panel.Controls.Add(this.remotePasswordRadioButton);
            this.securityLevelGroupBox.Panel.Controls.Add(this.noPasswordRadioButton);
            this.securityLevelGroupBox.Size = new System.Drawing.Size(318, 158);
            this.securityLevelGroupBox.TabIndex = 2;
            this.securityLevelGroupBox.Values.Heading = "Voice Mail Security Level";
            // 
            // alwaysPasswordRadioButton
            // 
            this.alwaysPasswordRadioButton.Location = new System.Drawing.Point(19, 90);
            this.alwaysPasswordRadioButton.Name = "alwaysPasswordRadioButton";
            this.alwaysPasswordRadioButton.Size = new System.Drawing.Size(260, 20);
            this.alwaysPasswordRadioButton.TabIndex = 2;
            this.alwaysPasswordRadioButton.Values.Text = "Require a password for all voice mail access";
            this.alwaysPasswordRadioButton.CheckedChanged += new System.EventHandler(this.alwaysPasswordRadioButton_CheckedChanged);
            // 
            // remotePasswordRadioButton
            // 
            this.remotePasswordRadioButton.Location = new System.Drawing.Point(19, 52);
            this.remotePasswordRadioButton.Name = "remotePasswordRadioButton";
            this.remotePasswordRadioButton.Size = new System.Drawing.Size(287, 20);
            this.remotePasswordRadioButton.TabIndex = 1;
            this.remotePasswordRadioButton.Values.Text = "Require a password for remote voice mail access";
            this.remotePasswordRadioButton.CheckedChanged += new System.EventHandler(this.remotePasswordRadioButton_CheckedChanged);
            // 
            // noPasswordRadioButton
            // 
            this.noPasswordRadioButton.Location = new System.Drawing.Point(19, 16);
            this.noPasswordRadioButton.Name = "noPasswordRadioButton";
            this.noPasswordRadioButton.Size = new System.Drawing.Size(144, 20);
            this.noPasswordRadioButton.TabIndex = 0;
            this.noPasswordRadioButton.Values.Text = "No password required";
            this.noPasswordRadioButton.CheckedChanged += new System.EventHandler(this.noPasswordRadioButton_CheckedChanged);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(92, 22);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(100, 20);
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
            this.passwordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passwordTextBox_KeyPress);
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(21, 22);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(65, 20);
            this.passwordLabel.TabIndex = 0;
            this.passwordLabel.Values.Text = "Password:";
            // 
            // VoiceMailSecurityView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "VoiceMailSecurityView";
            this.Size = new System.Drawing.Size(361, 285);
            this.Load += new System.EventHandler(this.VoiceMailSecurityView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.titleGroupBox.Panel.ResumeLayout(false);
            this.titleGroupBox.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).EndInit();
            this.titleGroupBox.ResumeLayout(false);
            this.securityLevelGroupBox.Panel.ResumeLayout(false);
            this.securityLevelGroupBox.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securityLevelGroupBox)).EndInit();
            this.securityLevelGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region StationProgrammingBaseView overrides

        public override void Startup()
        {
            // Subscribing before Refresh means a notification raised because of Refresh, even
            // synchronously, still reaches the handler.
            ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);

            PasswordSecurity.Refresh();
        }

        public override void Shutdown()
        {
            // A new delegate removes the earlier one because delegates compare equal by target and
            // method.
            ElroZoTapi.StationProgrammingEvent -= new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
        }
		#endregion
		#region Reaction and utility routines

        private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
        {
            // Other notification types are ignored; for this type the payload is cast to
            // PasswordSecurity, and any other object would throw InvalidCastException.
            if(stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.PasswordSecurity)
            {
                this.passwordSecurity = (PasswordSecurity)stationProgrammingEventEventArg.StationProgrammingBase;
                LoadUI();
                this.Enabled = true;
            }
        }

        private void applyButton_Click(object sender, System.EventArgs e)
        {
            if(this.passwordSecurity != null)
            {
                string pwdText = this.passwordTextBox.Text;

                bool validPwdFlag = true;
                string error = "";

                // Rules are checked in order and the first failure wins: "5" or "" fails on
                // length, "12a4" fails as not numeric, and "0123" (length 4, numeric) fails on its
                // leading zero.
                if(pwdText.Length < 2 || pwdText.Length > 8)
                {
                    error = "Invalid Password Length, Password must be Two to Eight Digits without leading zeros"; 
                    validPwdFlag = false;
                }
                else if(!LorritorHelper.IsNumeric(pwdText))
                {
                    error = "Password not numeric";
                    validPwdFlag = false;
                } 
                else if(pwdText[0] == '0')
                {
                    error = "Invalid Password - " + pwdText + ". Password must be Two to Eight Digits without leading zeros"; 
                    validPwdFlag = false;
                } 


                if(validPwdFlag == true)
                {
                    // The password is stored whatever level is chosen, so even No password needs a
                    // valid password before Apply succeeds.
                    this.passwordSecurity.Password = this.passwordTextBox.Text;
                    // Each checked button overwrites the level in turn; if none is checked, the
                    // stored level stays as it was.
                    if(this.noPasswordRadioButton.Checked)
                    {
                        this.passwordSecurity.LorritorPasswordSecurityLevel = LorritorPasswordSecurityLevel.NoPassword;
                    }
                    if(this.remotePasswordRadioButton.Checked)
                    {
                        this.passwordSecurity.LorritorPasswordSecurityLevel = LorritorPasswordSecurityLevel.RemoteAccessPassword;
                    }
                    if(this.alwaysPasswordRadioButton.Checked)
                    {
                        this.passwordSecurity.LorritorPasswordSecurityLevel = LorritorPasswordSecurityLevel.AllAccessPassword;
                    }
                    // Commit runs only after the password and level are both set on the object.
                    this.passwordSecurity.Commit();
                    if(IsDialogMode)
                    {
                        ParentDialog.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // After a successful Apply the controls match the object, so IsDirty is
                        // false and both buttons turn off outside dialog mode.
                        UpdateButtons();
                    }
                }
                else
                {
                    // Nothing is written to the object when validation fails, so the user can
                    // correct the text and press Apply again.
                    MessageBox.Show(error);
                    return;
                }
            }
        }

        /// <summary>
        /// Outside dialog mode, reverting reloads the controls from the stored object and drops
        /// unsaved edits.
        /// </summary>
        private void revertButton_Click(object sender, System.EventArgs e)
        {
            if(IsDialogMode)
            {
                ParentDialog.DialogResult = DialogResult.Cancel;
            }
            else
            {
                LoadUI();
            }
        }

        private void LoadUI()
        {
            if(!updatingUI)
            {
                updatingUI = true;

                // With no object, the controls are cleared, No password is checked and everything,
                // including both buttons, is disabled.
                if(this.passwordSecurity == null)
                {
                    this.passwordTextBox.Text = "";
                    this.passwordTextBox.Enabled = false;
                    this.noPasswordRadioButton.Checked = true;
                    this.noPasswordRadioButton.Enabled = false;
                    this.remotePasswordRadioButton.Checked = false;
                    this.remotePasswordRadioButton.Enabled = false;
                    this.alwaysPasswordRadioButton.Checked = false;
                    this.alwaysPasswordRadioButton.Enabled = false;
                    this.applyButton.Enabled = false;
                    this.revertButton.Enabled = false;
                }
                else
                {
                    this.passwordTextBox.Text = this.passwordSecurity.Password;
                    this.passwordTextBox.Enabled = true;
                    // Only the radio matching the stored level is set here; a level matching none
                    // of the three leaves the previous check state as it was.
                    if(this.passwordSecurity.LorritorPasswordSecurityLevel == LorritorPasswordSecurityLevel.NoPassword)
                    {
                        this.noPasswordRadioButton.Checked = true;
                    }
                    this.noPasswordRadioButton.Enabled = true;
                    if(this.passwordSecurity.LorritorPasswordSecurityLevel == LorritorPasswordSecurityLevel.RemoteAccessPassword)
                    {
                        this.remotePasswordRadioButton.Checked = true;
                    }
                    this.remotePasswordRadioButton.Enabled = true;
                    if(this.passwordSecurity.LorritorPasswordSecurityLevel == LorritorPasswordSecurityLevel.AllAccessPassword)
                    {
                        this.alwaysPasswordRadioButton.Checked = true;
                    }
                    this.alwaysPasswordRadioButton.Enabled = true;
                } 

                updatingUI = false;
            }

            // Runs even when the guard skipped the body, so the buttons always reflect the current
            // controls.
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Dirty enables both buttons; clean in dialog mode leaves Cancel on and OK off; clean
            // otherwise turns both off.
            if(IsDirty() || IsDialogMode)
            {
                if(IsDirty())
                {
                    this.applyButton.Enabled=true;
                }
                else
                    this.applyButton.Enabled = false;
                this.revertButton.Enabled = true;
            }
            else
            {
                this.applyButton.Enabled=false;
                this.revertButton.Enabled=false;
            }
        }

        private bool IsDirty()
        {
            bool retVal = false;
            // CompareTo against a null Password returns a positive value, so a null stored
            // password counts as a change.
            if(this.passwordSecurity != null)
            {
                if(this.passwordTextBox.Text.CompareTo(this.passwordSecurity.Password) != 0)
                {
                    retVal = true;
                }
                // A checked button whose level differs from the stored one marks the view dirty;
                // for example, stored RemoteAccessPassword with No password checked returns true.
                if((this.passwordSecurity.LorritorPasswordSecurityLevel != LorritorPasswordSecurityLevel.NoPassword) &&
                    this.noPasswordRadioButton.Checked == true)
                {
                    retVal = true;
                }
                // Each call turns the No password button on again, even though this method is
                // otherwise only a query.
                this.noPasswordRadioButton.Enabled = true;
                if((this.passwordSecurity.LorritorPasswordSecurityLevel != LorritorPasswordSecurityLevel.RemoteAccessPassword) &&
                    this.remotePasswordRadioButton.Checked == true)
                {
                    retVal = true;
                }
                if((this.passwordSecurity.LorritorPasswordSecurityLevel != LorritorPasswordSecurityLevel.AllAccessPassword) &&
                    this.alwaysPasswordRadioButton.Checked == true)
                {
                    retVal = true;
                }
            }
            return retVal;
        }
		#endregion
    }
}
