using System;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.VIP7.PribeLor
{
    /// <summary>
    /// This class is an example for doing StationOptions related StationProgramming tasks
    /// </summary>
    public partial class StationOptionsView : StationProgrammingBaseView
    {
        /// <summary>
        /// These stay null until the first matching StationProgrammingEvent arrives. Until then the
        /// control handlers ignore user changes.
        /// </summary>
        private GeneralStationSettings generalStationSettings = null;
        private MessageNotification messageNotification = null;
        /// <summary>
        /// These are the values as last received from the station, used for change detection and
        /// for revert.
        /// </summary>
        private bool originalCallWaiting = false;
        private bool originalBackAnnounce = false;
        private bool originalOutsideDTPref = false;
        private bool originalHandsFree = false;
        private bool originalMessageMon = false;
        private bool originalTwinningEnabled = false;
        private bool originalTwinningExtension = false;
        private string originalTwinningNumber = "";

        /// <summary>
        /// View constructor
        /// </summary>
        public StationOptionsView()
        {
            InitializeComponent();
            Enabled = false;
            // With both settings objects still null, this disables every option control until the
            // station data arrives.
            RefreshUI();
        }

        /// <summary>
        /// This is called when the view is opened in a window.  It happens after the constructor.
        /// The implementation should change the width and height parameters and adjust its UI if necessary.
        /// If InitializeDialogMode is not implemented, the default window size will be used.
        /// Example:
        ///         width = 410;
        ///         height = 280;
        /// </summary>
        /// <param name="width"> dialog width</param>
        /// <param name="height"> dialog height</param>
        public override void InitializeDialogMode(ref int width, ref int height)
        {
            width = 415;
            height = 335;

            // In a dialog, Apply and Revert act as OK and Cancel, and the group heading is
            // cleared.
            applyButton.Text = "OK";
            revertButton.Text = "Cancel";
            titleGroupBox.Text = "";
        }

        /// <summary>
        /// This method is called after the constructor but before the view is shown on the user's screen.
        /// Subscribe to the following events:
        ///         ElroZoTapi.StationProgrammingEvent
        /// </summary>
        public override void Startup()
        {
            ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);

            // Subscribe before requesting so that a reply raised during Refresh is not missed.
            // Both replies come back through StationProgrammingEvent.
            GeneralStationSettings.Refresh();
            MessageNotification.Refresh();
        }

        /// <summary>
        /// This method is called right before the view is closed when the user leaves the view.  
        /// Use this to release any outstanding resources.
        /// </summary>
        public override void Shutdown()
        {
            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            ElroZoTapi.StationProgrammingEvent -= new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
        }

        /// <summary>
        /// It handles the return of loading general station settings.
        /// It handles the return of loading the message notification settings. 
        /// </summary>
        /// <param name="stationProgrammingEventEventArg"></param>
        private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
        {
            if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.GeneralStation)
            {
                // The originals must be captured before LoadUI, because LoadUI reads them. The
                // CheckedChanged handlers it triggers copy those same values back into the
                // settings, so no pending change is flagged.
                generalStationSettings = (GeneralStationSettings)stationProgrammingEventEventArg.StationProgrammingBase;

                originalCallWaiting = generalStationSettings.CallWaiting;
                originalBackAnnounce = generalStationSettings.BackAnnounce;
                originalHandsFree = generalStationSettings.HandsFree;
                originalMessageMon = generalStationSettings.MessageMon;
                originalOutsideDTPref = generalStationSettings.OutsideDTPref;

                LoadUI();
                RefreshUI();
            }

            if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.MessageNotification)
            {
                messageNotification = (MessageNotification)stationProgrammingEventEventArg.StationProgrammingBase;

                originalTwinningEnabled = messageNotification.TwinningEnabled;
                originalTwinningExtension = messageNotification.TwinningExtension;
                originalTwinningNumber = messageNotification.TwinningNumber;

                LoadUI();
                RefreshUI();

                // The view becomes usable only once message notification data has arrived; general
                // settings alone leave it disabled.
                Enabled = true;
            }
            
        } // end ElroZoTapi_StationProgrammingEvent

        /// <summary>
        /// Response to the call waiting checkbox changing checked state.
        /// </summary>
        private void callWaitingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The change is stored locally only; nothing reaches the station until Apply commits
            // it.
            if (generalStationSettings != null)
            {
                generalStationSettings.CallWaiting = callWaitingCheckBox.Checked;
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to the background announce checkbox changing checked state.
        /// </summary>
        private void backgroundAnnounceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (generalStationSettings != null)
            {
                generalStationSettings.BackAnnounce = backgroundAnnounceCheckBox.Checked;
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to the hands free answer checkbox changing checked state.
        /// </summary>
        private void handsFreeAnswerCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (generalStationSettings != null)
            {
                generalStationSettings.HandsFree = handsFreeAnswerCheckBox.Checked;
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to the message monitor checkbox changing checked state.
        /// </summary>
        private void messageMonitorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (generalStationSettings != null)
            {
                generalStationSettings.MessageMon = messageMonitorCheckBox.Checked;
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to the inside / intercom radio button becoming checked / unchecked.
        /// </summary>
        private void insideIntercomRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (generalStationSettings != null)
            {
                // Both radio handlers fire when the selection moves. Only the one becoming checked
                // writes, so the unchecked one cannot overwrite the new value.
                if (insideIntercomRadioButton.Checked)
                {
                    generalStationSettings.OutsideDTPref = false;
                }
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to the outside radio button becoming checked / unchecked.
        /// </summary>
        private void outsideRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (generalStationSettings != null)
            {
                if (outsideRadioButton.Checked)
                {
                    generalStationSettings.OutsideDTPref = true;
                }
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to checked state changes in the checkbox
        /// for twinningEnabledKryptonCheckBox 
        /// </summary>
        private void twinningEnabledKryptonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (messageNotification != null)
            {
                messageNotification.TwinningEnabled = twinningEnabledKryptonCheckBox.Checked;
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to checked state changes in the radio button
        /// for twinningExtensionKryptonRadioButton
        /// </summary>
        private void twinningExtensionKryptonRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (messageNotification != null)
            {
                // this might end up clearing the number, make sure it was set
                // to what it needs to be beforehand
                if (twinningExtensionKryptonRadioButton.Checked)
                {
                    messageNotification.TwinningExtension = true;
                }
                // This runs on both check and uncheck, so switching between Extension and Outdial
                // always empties the destination. Clearing the text raises TextChanged, which
                // stores an empty TwinningNumber.
                twinningExtensionKryptonTextBox.Text = "";
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to checked state changes in the radio button
        /// for twinningOutdialKryptonRadioButton 
        /// </summary>
        private void twinningOutdialKryptonRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (messageNotification != null)
            {
                // this might end up clearing the extension, make sure it was set
                // to what it needs to be beforehand
                if (twinningOutdialKryptonRadioButton.Checked)
                {
                    messageNotification.TwinningExtension = false;
                }
                twinningExtensionKryptonTextBox.Text = "";
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to text changing in 
        /// twinningExtensionKryptonTextBox
        /// </summary>
        private void twinningExtensionKryptonTextBox_TextChanged(object sender, EventArgs e)        
        {
            if (messageNotification != null)
            {
                // Every edit updates TwinningNumber immediately, and RefreshUI compares it with
                // the original to decide whether Apply is enabled.
                messageNotification.TwinningNumber = twinningExtensionKryptonTextBox.Text;
                RefreshUI();
            }
        }

        /// <summary>
        /// Response to the apply button being clicked.
        /// Commit the generalStationSettings
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            // Validation reads the text box, not messageNotification.
            string twinNumber = twinningExtensionKryptonTextBox.Text;
            bool isValid = true;
            string errorStr = "";

            // When twinning is unchecked the destination is not validated at all.
            if (twinningEnabledKryptonCheckBox.Checked)
            {
                if (twinningEnabledKryptonCheckBox.Checked && twinNumber.Length < 1)
                {
                    errorStr = "Invalid Phone Number Length";
                    isValid = false;
                }
                else
                {
                    // Numbers of four characters or fewer are treated as extensions and not
                    // prefix-checked. Longer ones must start with 9, 8 or 71 to 76. For example,
                    // "1234" passes, "95551234" passes and "5551234" is rejected. The
                    // Extension/Outdial choice does not affect this check.
                    if (twinNumber.Length > 4)
                    {
                        // if it's an external #, then it should start with a line group
                        if (   (!twinNumber.StartsWith("9")) 
                            && (!twinNumber.StartsWith("8"))
                            && (!twinNumber.StartsWith("71"))
                            && (!twinNumber.StartsWith("72"))
                            && (!twinNumber.StartsWith("73"))
                            && (!twinNumber.StartsWith("74"))
                            && (!twinNumber.StartsWith("75"))
                            && (!twinNumber.StartsWith("76")))
                        {
                            errorStr = "Please include a line group at the beginning of the phone number.";
                            isValid = false;
                        }
                    }
                }
            }

            if (isValid)
            {
                // Loaded objects are committed only after validation passes; on failure nothing is
                // sent and the error is shown instead.
                if (generalStationSettings != null)
                {
                    generalStationSettings.Commit();
                }
                messageNotification.Commit();
                if (IsDialogMode)
                {
                    // In dialog mode the OK result is handed to the hosting dialog after a
                    // successful commit.
                    ParentDialog.DialogResult = DialogResult.OK;
                }
            }
            else
            {
                MessageBox.Show(errorStr);
            }
        } // end apply button

        /// <summary>
        /// Response to the revert button being clicked.
        /// Reset the user interface and station settings.
        /// </summary>
        private void revertButton_Click(object sender, EventArgs e)
        {
            if (IsDialogMode)
            {
                // In dialog mode the revert button acts as Cancel and hands that result to the
                // hosting dialog.
                ParentDialog.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // Outside dialog mode, revert reloads the original values. The handlers fired by
                // LoadUI write them back into the settings objects, which undoes pending edits.
                LoadUI();
                RefreshUI();                
            }            
        }

        /// <summary>
        /// Mask digits in the twinning extension textbox.
        /// Example: enter '*' '#' 'P' 'F' any number 0-9 and delete
        /// </summary>
        private void twinningExtensionKryptonTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // block letters
            if (((e.KeyChar < '0') || (e.KeyChar > '9')) &&
                  (e.KeyChar != 'F') &&
                  (e.KeyChar != 'P') &&
                  (e.KeyChar != '*') &&
                  (e.KeyChar != '#') &&
                  (e.KeyChar != 127) && e.KeyChar > 13)
            {
                // Set event status handled
                e.Handled = true;
            }
        }

        /// <summary>
        /// Load the user interface based on the contents of the station settings objects.
        /// </summary>
        private void LoadUI()
        {
            // Controls are loaded from the original values, not from the settings objects' current
            // values.
            callWaitingCheckBox.Checked = originalCallWaiting;
            backgroundAnnounceCheckBox.Checked = originalBackAnnounce;
            handsFreeAnswerCheckBox.Checked = originalHandsFree;
            messageMonitorCheckBox.Checked = originalMessageMon;

            // Checking one radio button of the pair unchecks the other, so only one assignment is
            // needed.
            if (originalOutsideDTPref)
            {
                outsideRadioButton.Checked = true;
            }
            else
            {
                insideIntercomRadioButton.Checked = true;
            }

            twinningEnabledKryptonCheckBox.Checked = originalTwinningEnabled;

            if (originalTwinningExtension)
            {
                twinningExtensionKryptonRadioButton.Checked = true;
            }
            else
            {
                twinningOutdialKryptonRadioButton.Checked = true;
            }

            // This must come after the radio buttons are set, because their CheckedChanged
            // handlers clear the text box and with it TwinningNumber.
            twinningExtensionKryptonTextBox.Text = originalTwinningNumber;

        }

        /// <summary>
        /// Update the state of user interface elements.
        /// </summary>
        private void RefreshUI()
        {
            // This becomes true if any current setting differs from the value originally loaded
            // from the station.
            bool refreshState = false;

            // nullify states if we have default behavoir
            if (generalStationSettings == null)
            {
                callWaitingCheckBox.Enabled = false;
                backgroundAnnounceCheckBox.Enabled = false;
                handsFreeAnswerCheckBox.Enabled = false;
                messageMonitorCheckBox.Enabled = false;
                insideIntercomRadioButton.Enabled = false;
                outsideRadioButton.Enabled = false;   
            }
            else
            {
                callWaitingCheckBox.Enabled = true;
                backgroundAnnounceCheckBox.Enabled = true;
                handsFreeAnswerCheckBox.Enabled = true;
                messageMonitorCheckBox.Enabled = true;
                insideIntercomRadioButton.Enabled = true;
                outsideRadioButton.Enabled = true;   

                // check if any differences between orig values and station settings current values
                if (originalCallWaiting != generalStationSettings.CallWaiting) 
                { 
                    refreshState = true; 
                }

                if (originalBackAnnounce != generalStationSettings.BackAnnounce) 
                { 
                    refreshState = true; 
                }

                if (originalHandsFree != generalStationSettings.HandsFree) 
                { 
                    refreshState = true; 
                }

                if (originalMessageMon != generalStationSettings.MessageMon) 
                { 
                    refreshState = true; 
                }

                if (originalOutsideDTPref != generalStationSettings.OutsideDTPref) 
                { 
                    refreshState = true; 
                }
            }

            // nullify states if defaults are in place
            // call notifications is only applicable to a phone set 
            bool canUseCallNotify = false;
            if (messageNotification == null)
            {
                twinningEnabledKryptonCheckBox.Enabled = false;
                canUseCallNotify = false;
            }
            else
            {
                twinningEnabledKryptonCheckBox.Enabled = true;
                canUseCallNotify = true;

                if (originalTwinningEnabled != messageNotification.TwinningEnabled)
                {
                    refreshState = true;
                }
                if (originalTwinningExtension != messageNotification.TwinningExtension)
                {
                    refreshState = true;
                }
                if (originalTwinningNumber != messageNotification.TwinningNumber)
                {
                    refreshState = true;
                }

            }

            // The twinning destination controls are usable only when notification data is loaded
            // and twinning is checked.
            if (canUseCallNotify && twinningEnabledKryptonCheckBox.Checked)
            {
                twinningExtensionKryptonRadioButton.Enabled = true;
                twinningOutdialKryptonRadioButton.Enabled = true;
                twinningExtensionKryptonTextBox.Enabled = true;                
            }
            else
            {
                twinningExtensionKryptonRadioButton.Enabled = false;
                twinningOutdialKryptonRadioButton.Enabled = false;
                twinningExtensionKryptonTextBox.Enabled = false;
            }

            // In dialog mode the Cancel button stays enabled even with no changes, while OK needs
            // a pending change. Embedded, both buttons are disabled until something changes.
            if (refreshState || IsDialogMode)
            {
                if (refreshState)
                {
                    applyButton.Enabled = true;
                }
                else
                {
                    applyButton.Enabled = false;
                }
                revertButton.Enabled = true;
            }
            else
            {
                applyButton.Enabled = false;
                revertButton.Enabled = false;
            }
        } // end RefreshUI

    }
}
