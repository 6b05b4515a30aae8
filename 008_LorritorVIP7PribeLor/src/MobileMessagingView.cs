/*
 * A WinForms view for editing a message-notification record: which of two e-mail addresses is
 * active, the two addresses, and whether each one receives an attachment. Startup subscribes to
 * two ElroZoTapi events and requests fresh data. The system-config event sets the
 * mobileMessagingEnabled flag. The station-programming event stores the MessageNotification, fills
 * the controls from it and enables the view. Each edit reruns UpdateUI, which compares the
 * controls with the stored record to enable Apply and Revert; Apply copies the controls back and
 * commits, and in dialog mode the buttons act as OK and Cancel on the parent dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.VIP7.PribeLor
{
    public class MobileMessagingView : StationProgrammingBaseView
    {
        private KryptonPanel kryptonPanel;
        private KryptonGroupBox titleGroupBox;
        private KryptonCheckBox alternateEmailAttachmentCheckBox;
        private KryptonTextBox alternateEmailTextBox;
        private KryptonRadioButton alternateEmailRadioButton;
        private KryptonCheckBox mainEmailAttachmentCheckBox;
        private KryptonTextBox mainEmailTextBox;
        private KryptonRadioButton mainEmailRadioButton;
        private KryptonLabel kryptonLabel1;
        private KryptonButton applyButton;
        private KryptonButton revertButton;
        /// <summary>
        /// Stays null until the first MessageNotification event arrives; the view is disabled until
        /// then, so its buttons cannot be clicked before this is set.
        /// </summary>
        private MessageNotification messageNotification = null;
        /// <summary>
        /// Only read when LoadUI or IsDirty runs, so a config update that arrives after the
        /// notification changes nothing on screen until the next LoadUI.
        /// </summary>
        private bool mobileMessagingEnabled = false;
        private System.ComponentModel.IContainer components = null;

        public MobileMessagingView()
        {
            InitializeComponent();

            // Kept disabled until ElroZoTapi_StationProgrammingEvent has supplied a notification
            // to show.
            Enabled = false;
        }

        /// <summary>
        /// Reports the preferred dialog size through the ref parameters and relabels Apply and
        /// Revert as OK and Cancel, whose click handlers then set the parent dialog's result.
        /// </summary>
        public override void InitializeDialogMode(ref int width, ref int height)
        {
            // Setup our preferred dialog width and height
            width = 485;
            height = 230;

            // Rename our buttons for our dialog
            this.applyButton.Text = "OK";
            this.revertButton.Text = "Cancel";

            // Clear our title group box text
            this.titleGroupBox.Text = "";
        }

        public override void Startup()
        {
            // Both handlers must be attached before the refresh calls below, or the replies they
            // trigger could arrive with nothing listening.
            ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
            ElroZoTapi.SystemConfigUpdate += new SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);

            // Refresh our system config
            ElroZoTapi.RefreshSystemConfig();

            // Refresh our message notification
            MessageNotification.Refresh();
        }

        public override void Shutdown()
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method.
            ElroZoTapi.StationProgrammingEvent -= new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
            ElroZoTapi.SystemConfigUpdate -= new SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);
        }

        /// <summary>
        /// Only records the flag and does not reload or re-enable any controls.
        /// </summary>
        private void ElroZoTapi_SystemConfigUpdate(SystemConfigEventArg arg)
        {
            // Determine if we have unified messaging
            if (arg.SystemConfig.UnifiedMessaging == true)
            {
                mobileMessagingEnabled = true;
            }
            else
            {
                mobileMessagingEnabled = false;
            }
        }

        /// <summary>
        /// Only the MessageNotification type is handled; every other notification type falls
        /// through to the default case and is ignored.
        /// </summary>
        private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
        {
            // Determine what notification we are dealing with
            switch (stationProgrammingEventEventArg.PribeLorNotificationType)
            {
                // LoadUI must run before UpdateUI, because UpdateUI decides the button states by
                // comparing the control values with this stored notification.
                case PribeLorNotificationType.MessageNotification:
                    // Extract our notification
                    messageNotification = (MessageNotification)stationProgrammingEventEventArg.StationProgrammingBase;

                    // Update our UI from this notification
                    LoadUI();

                    // Update our UI state from what we are displaying
                    UpdateUI();

                    // We can now be enabled
                    this.Enabled = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// This handler and the five below all rerun UpdateUI, so the button states follow every
        /// edit.
        /// </summary>
        private void mainEmailRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void alternateEmailRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void mainEmailTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void alternateEmailTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void mainEmailAttachmentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void alternateEmailAttachmentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Writes every control back into the stored notification and commits it; the record itself
        /// is the new baseline, so IsDirty becomes false afterwards.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            if (mainEmailRadioButton.Checked == true)
            {
                messageNotification.UseMainEmail = true;
            }
            else
            {
                messageNotification.UseMainEmail = false;
            }

            // Both addresses and attachment flags are saved whichever radio button is chosen, so
            // the inactive address is kept too.
            messageNotification.MainEmailAddress = mainEmailTextBox.Text;
            messageNotification.MainEmailAttachment = mainEmailAttachmentCheckBox.Checked;
            messageNotification.AlternateEmailAddress = alternateEmailTextBox.Text;
            messageNotification.AlternateEmailAttachment = alternateEmailAttachmentCheckBox.Checked;

            // Commit out our changes to our server
            messageNotification.Commit();

            // Exit with dialog result mode if we are running in that mode
            if (IsDialogMode)
            {
                ParentDialog.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Outside dialog mode, reverting reloads the controls from the stored notification, which
        /// still holds the last committed values.
        /// </summary>
        private void revertButton_Click(object sender, EventArgs e)
        {
            if (IsDialogMode)
            {
                ParentDialog.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // Go back and load up from our original settings
                LoadUI();

                // Update our UI status based on what we are changing
                UpdateUI();
            }
        }

        /// <summary>
        /// Setting Checked and Text here fires the change handlers, so UpdateUI runs part-way
        /// through the load and may briefly see a partly loaded form; the UpdateUI call made after
        /// LoadUI sets the final button state.
        /// </summary>
        private void LoadUI()
        {
            // Determine if we have unified messaging
            if (mobileMessagingEnabled == true)
            {
                // Setup our UI
                if (messageNotification.UseMainEmail == true)
                {
                    mainEmailRadioButton.Checked = true;
                }
                else
                {
                    alternateEmailRadioButton.Checked = true;
                }

                mainEmailTextBox.Text = messageNotification.MainEmailAddress;
                mainEmailAttachmentCheckBox.Checked = messageNotification.MainEmailAttachment;
                alternateEmailTextBox.Text = messageNotification.AlternateEmailAddress;
                alternateEmailAttachmentCheckBox.Checked = messageNotification.AlternateEmailAttachment;

                // Enable our UI components
                mainEmailRadioButton.Enabled = true;
                alternateEmailRadioButton.Enabled = true;
                mainEmailTextBox.Enabled = true;
                mainEmailAttachmentCheckBox.Enabled = true;
                alternateEmailTextBox.Enabled = true;
                alternateEmailAttachmentCheckBox.Enabled = true;
            }
            else
            {
                // Disable our UI
                mainEmailRadioButton.Checked = false;
                mainEmailRadioButton.Enabled = false;

                alternateEmailRadioButton.Checked = false;
                alternateEmailRadioButton.Enabled = false;

                mainEmailTextBox.Text = "";
                mainEmailTextBox.Enabled = false;

                mainEmailAttachmentCheckBox.Checked = false;
                mainEmailAttachmentCheckBox.Enabled = false;

                alternateEmailTextBox.Text = "";
                alternateEmailTextBox.Enabled = false;

                alternateEmailAttachmentCheckBox.Checked = false;
                alternateEmailAttachmentCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// Returns true when any control differs from the stored notification; when mobile
        /// messaging is disabled it always returns false without reading the notification.
        /// </summary>
        private bool IsDirty()
        {
            bool isDirty = false;

            if (mobileMessagingEnabled == true)
            {
                // For example, with UseMainEmail true, choosing the alternate address unchecks the
                // main radio button, which makes the view dirty; the next check is the mirror
                // case.
                if ((messageNotification.UseMainEmail == true) && (mainEmailRadioButton.Checked == false))
                {
                    isDirty = true;
                }

                if ((messageNotification.UseMainEmail == false) && (alternateEmailRadioButton.Checked == false))
                {
                    isDirty = true;
                }

                if (mainEmailTextBox.Text != messageNotification.MainEmailAddress)
                {
                    isDirty = true;
                }

                if (mainEmailAttachmentCheckBox.Checked != messageNotification.MainEmailAttachment)
                {
                    isDirty = true;
                }

                if (alternateEmailTextBox.Text != messageNotification.AlternateEmailAddress)
                {
                    isDirty = true;
                }

                if (alternateEmailAttachmentCheckBox.Checked != messageNotification.AlternateEmailAttachment)
                {
                    isDirty = true;
                }
            }

            return isDirty;
        }

        /// <summary>
        /// Outside dialog mode, both buttons are enabled when the view is dirty and disabled when
        /// it is clean. In dialog mode, Cancel is always enabled and OK only when something has
        /// changed.
        /// </summary>
        private void UpdateUI()
        {
            // Determine if we are dirty or in dialog mode
            if (IsDirty() == true || IsDialogMode == true)
            {
                // Only allow applying when we are dirty
                if (IsDirty() == true)
                {
                    this.applyButton.Enabled = true;
                }
                else
                {
                    this.applyButton.Enabled = false;
                }

                // Our revert button can be used now
                this.revertButton.Enabled = true;
            }
            else
            {
                // Nothing to apply or revert to the original settings
                this.applyButton.Enabled = false;
                this.revertButton.Enabled = false;
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed when disposing is true; the base class
            // disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel, the group box and its six editing controls, and wires their events to
        /// the handlers above; tab order runs through the main address row (1 to 3), then the
        /// alternate row (4 to 6), then Apply and Revert.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.revertButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.titleGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.alternateEmailAttachmentCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.alternateEmailTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.alternateEmailRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.mainEmailAttachmentCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.mainEmailTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.mainEmailRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.applyButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).BeginInit();
            this.titleGroupBox.Panel.SuspendLayout();
            this.titleGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.revertButton);
            this.kryptonPanel.Controls.Add(this.titleGroupBox);
            this.kryptonPanel.Controls.Add(this.applyButton);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(486, 202);
            this.kryptonPanel.TabIndex = 3;
            // 
            // revertButton
            // 
            this.revertButton.Location = new System.Drawing.Point(400, 169);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size(75, 25);
            this.revertButton.TabIndex = 5;
            this.revertButton.Values.Text = "Revert";
            this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
            // 
            // titleGroupBox
            // 
            this.titleGroupBox.Location = new System.Drawing.Point(9, 3);
            this.titleGroupBox.Name = "titleGroupBox";
            // 
            // titleGroupBox.Panel
            // 
            this.titleGroupBox.Panel.Controls.Add(this.alternateEmailAttachmentCheckBox);
            this.titleGroupBox.Panel.Controls.Add(this.alternateEmailTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.alternateEmailRadioButton);
            this.titleGroupBox.Panel.Controls.Add(this.mainEmailAttachmentCheckBox);
            this.titleGroupBox.Panel.Controls.Add(this.mainEmailTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.mainEmailRadioButton);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel1);
            this.titleGroupBox.Size = new System.Drawing.Size(467, 161);
            this.titleGroupBox.TabIndex = 0;
            this.titleGroupBox.Values.Heading = "Mobile Messaging";
            // 
            // alternateEmailAttachmentCheckBox
            // 
            this.alternateEmailAttachmentCheckBox.Location = new System.Drawing.Point(342, 77);
            this.alternateEmailAttachmentCheckBox.Name = "alternateEmailAttachmentCheckBox";
            this.alternateEmailAttachmentCheckBox.Size = new System.Drawing.Size(87, 20);
            this.alternateEmailAttachmentCheckBox.TabIndex = 6;
            this.alternateEmailAttachmentCheckBox.Values.Text = "Attachment";
            this.alternateEmailAttachmentCheckBox.CheckedChanged += new System.EventHandler(this.alternateEmailAttachmentCheckBox_CheckedChanged);
            // 
            // alternateEmailTextBox
            // 
            this.alternateEmailTextBox.Location = new System.Drawing.Point(169, 77);
            this.alternateEmailTextBox.Name = "alternateEmailTextBox";
            this.alternateEmailTextBox.Size = new System.Drawing.Size(167, 20);
            this.alternateEmailTextBox.TabIndex = 5;
            this.alternateEmailTextBox.TextChanged += new System.EventHandler(this.alternateEmailTextBox_TextChanged);
            // 
            // alternateEmailRadioButton
            // 
            this.alternateEmailRadioButton.Location = new System.Drawing.Point(12, 77);
            this.alternateEmailRadioButton.Name = "alternateEmailRadioButton";
            this.alternateEmailRadioButton.Size = new System.Drawing.Size(156, 20);
            this.alternateEmailRadioButton.TabIndex = 4;
            this.alternateEmailRadioButton.Values.Text = "Alternate e-mail address";
            this.alternateEmailRadioButton.CheckedChanged += new System.EventHandler(this.alternateEmailRadioButton_CheckedChanged);
            // 
            // mainEmailAttachmentCheckBox
            // 
            this.mainEmailAttachmentCheckBox.Location = new System.Drawing.Point(342, 42);
            this.mainEmailAttachmentCheckBox.Name = "mainEmailAttachmentCheckBox";
            this.mainEmailAttachmentCheckBox.Size = new System.Drawing.Size(87, 20);
            this.mainEmailAttachmentCheckBox.TabIndex = 3;
            this.mainEmailAttachmentCheckBox.Values.Text = "Attachment";
            this.mainEmailAttachmentCheckBox.CheckedChanged += new System.EventHandler(this.mainEmailAttachmentCheckBox_CheckedChanged);
            // 
            // mainEmailTextBox
            // 
            this.mainEmailTextBox.Location = new System.Drawing.Point(169, 42);
            this.mainEmailTextBox.Name = "mainEmailTextBox";
            this.mainEmailTextBox.Size = new System.Drawing.Size(167, 20);
            this.mainEmailTextBox.TabIndex = 2;
            this.mainEmailTextBox.TextChanged += new System.EventHandler(this.mainEmailTextBox_TextChanged);
            // 
            // mainEmailRadioButton
            // 
            this.mainEmailRadioButton.Location = new System.Drawing.Point(12, 42);
            this.mainEmailRadioButton.Name = "mainEmailRadioButton";
            this.mainEmailRadioButton.Size = new System.Drawing.Size(133, 20);
            this.mainEmailRadioButton.TabIndex = 1;
            this.mainEmailRadioButton.Values.Text = "Main e-mail address";
            this.mainEmailRadioButton.CheckedChanged += new System.EventHandler(this.mainEmailRadioButton_CheckedChanged);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(12, 11);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(81, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Active e-mail";
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(319, 170);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 25);
            this.applyButton.TabIndex = 4;
            this.applyButton.Values.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // MobileMessagingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "MobileMessagingView";
            this.Size = new System.Drawing.Size(486, 202);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.titleGroupBox.Panel.ResumeLayout(false);
            this.titleGroupBox.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).EndInit();
            this.titleGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
