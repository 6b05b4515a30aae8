/*
 * Edits one message-notification setting: its delivery option, its call and pager numbers, and
 * whether only urgent messages trigger it. Startup subscribes to the station programming event and
 * calls MessageNotification.Refresh. The view stays disabled until an event of the
 * message-notification type delivers the object, which is then copied into the controls by LoadUI.
 * Every control change runs UpdateUI, which enables the number boxes for the chosen option and
 * uses IsDirty to compare the controls with the held object for the Apply and Revert buttons.
 * Apply writes the controls back and commits; Shutdown must pair with Startup to detach the
 * handler.
 */
using System;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using ComponentFactory.Krypton.Toolkit;

namespace Lorritor.VIP7.PribeLor
{
    public partial class ReachMeView : StationProgrammingBaseView
    {
        /// <summary>
        /// Stays null until the first message-notification event. Apply, LoadUI and IsDirty read it
        /// without a null check, and the view is kept disabled until then.
        /// </summary>
        private MessageNotification messageNotification = null;

        public ReachMeView()
        {
            InitializeComponent();

            //
            // Just until we get data from the server.
            //
            this.Enabled = false;

            // Setup the combo box.
            deliveryOptionsComboBox.Items.Add( LorritorMessageDelieveryOption.None );
            // The items are the enum values themselves, not strings.
            // deliveryOptionsComboBox_Format supplies their text, and Apply, IsDirty and UpdateUI
            // cast SelectedItem back to the enum.
            deliveryOptionsComboBox.Items.Add(LorritorMessageDelieveryOption.CallOnly );
            deliveryOptionsComboBox.Items.Add(LorritorMessageDelieveryOption.PageOnly);
            deliveryOptionsComboBox.Items.Add(LorritorMessageDelieveryOption.CallAndPage);
            deliveryOptionsComboBox.Items.Add(LorritorMessageDelieveryOption.CallThenPage);
        }

        public override void InitializeDialogMode( ref int width, ref int height )
        {
            // Hands the caller a 325 by 395 size through the ref parameters, then relabels the
            // buttons as OK and Cancel and clears the group box text.
            width = 325;
            height = 395;
            applyButton.Text = "OK";
            revertButton.Text = "Cancel";
            titleGroupBox.Text = "";
        }

        public override void Startup()
        {
            // The handler is attached before Refresh is called, so an event raised as a result of
            // the refresh is not missed.
            ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler( ElroZoTapi_StationProgrammingEvent );
            MessageNotification.Refresh();
        }

        public override void Shutdown()
        {
            // A new delegate for the same method on the same instance compares equal, so this
            // removes the handler added in Startup. Without it the event source keeps a reference
            // to this view.
            ElroZoTapi.StationProgrammingEvent -= new StationProgrammingEventHandler( ElroZoTapi_StationProgrammingEvent );
        }

        private void ElroZoTapi_StationProgrammingEvent( StationProgrammingEventArgs stationProgrammingEventEventArg )
        {
            // Events for other notification types are ignored. Each matching event replaces the
            // held object and reloads the controls, so it overwrites any unapplied edits. LoadUI
            // runs before UpdateUI because UpdateUI reads the selection and compares the controls
            // with the new object.
            if ( stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.MessageNotification )
            {
                // Load the object with the new values.
                messageNotification = ( MessageNotification )stationProgrammingEventEventArg.StationProgrammingBase;

                // Update our user interface with the values.
                LoadUI();

                // Update the user interface controls.
                UpdateUI();

                // Enable the control.
                this.Enabled = true;
            }
        }

        private void deliveryOptionsComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            // These handlers also fire while LoadUI sets each control, so UpdateUI can run with
            // only some controls reloaded. The final UpdateUI call after LoadUI settles the button
            // state.
            UpdateUI();
        }

        private void callTextBox_TextChanged( object sender, EventArgs e )
        {
            UpdateUI();
        }

        private void pagerTextBox_TextChanged( object sender, EventArgs e )
        {
            UpdateUI();
        }

        private void urgentOnlyRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            UpdateUI();
        }

        private void allNewMessagesadioButton_CheckedChanged( object sender, EventArgs e )
        {
            UpdateUI();
        }

        private void applyButton_Click( object sender, EventArgs e )
        {
            // Set the object with the new values.
            messageNotification.MessageDelieveryOption = ( LorritorMessageDelieveryOption )deliveryOptionsComboBox.SelectedItem;
            // The held object itself is changed before Commit. From then on, IsDirty compares the
            // controls against these committed values.
            messageNotification.NotificationPhone = this.callTextBox.Text;
            messageNotification.NotificationPager = this.pagerTextBox.Text;
            // A checked urgent button maps to true, and any other state maps to false.
            if ( this.urgentOnlyRadioButton.Checked )
            {
                messageNotification.UrgentMessagesOnly = true;
            }
            else
            {
                messageNotification.UrgentMessagesOnly = false;
            }

            // Commit the new values to the server.
            messageNotification.Commit();

            if ( this.IsDialogMode )
            {
                this.ParentDialog.DialogResult = DialogResult.OK;
            }
        }

        private void revertButton_Click( object sender, EventArgs e )
        {
            // In dialog mode only the dialog result is set and the controls keep their edits.
            // Otherwise the controls are reloaded from the held object, discarding the edits.
            if ( this.IsDialogMode )
            {
                this.ParentDialog.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // Update our user interface with the original values.
                LoadUI();

                // Update the user interface controls.
                UpdateUI();
            }
        }

        private void callTextBox_KeyPress( object sender, KeyPressEventArgs e )
        {
            // A key is dropped only when it is not a digit, not 127, above 13, and not one of P,
            // p, F, f, * or #. For example, 'A' (65) is dropped, '7' passes, and backspace (8)
            // passes because 8 is not above 13. The designer also limits the box to 24 characters.
            if ((( e.KeyChar < '0' ) || ( e.KeyChar > '9' )) && ( e.KeyChar != 127 ) && ( e.KeyChar > 13 ) && ( e.KeyChar != 'P' ) && ( e.KeyChar != 'p' ) && ( e.KeyChar != 'F' ) && ( e.KeyChar != 'f' ) && ( e.KeyChar != '*' ) && ( e.KeyChar != '#' ))
            {
                e.Handled = true;
            }
        }

        private void pagerTextBox_KeyPress( object sender, KeyPressEventArgs e )
        {
            // Uses the same key filter as the call box.
            if ((( e.KeyChar < '0' ) || ( e.KeyChar > '9' )) && ( e.KeyChar != 127 ) && ( e.KeyChar > 13 ) && ( e.KeyChar != 'P' ) && ( e.KeyChar != 'p' ) && ( e.KeyChar != 'F' ) && ( e.KeyChar != 'f' ) && ( e.KeyChar != '*' ) && ( e.KeyChar != '#' ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gives each enum item its display text. An item matching none of the branches keeps the
        /// default formatted value.
        /// </summary>
        private void deliveryOptionsComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            // NONE,
            if (( LorritorMessageDelieveryOption )e.ListItem == LorritorMessageDelieveryOption.None )
            {
                e.Value = "None";
            }
            // CALL_ONLY,
            else if (( LorritorMessageDelieveryOption )e.ListItem == LorritorMessageDelieveryOption.CallOnly )
            {
                e.Value = "Call Only";
            }
            // PAGE_ONLY,
            else if (( LorritorMessageDelieveryOption )e.ListItem == LorritorMessageDelieveryOption.PageOnly )
            {
                e.Value = "Page Only";
            }
            // CALL_AND_PAGE,
            else if (( LorritorMessageDelieveryOption )e.ListItem == LorritorMessageDelieveryOption.CallAndPage )
            {
                e.Value = "Call and Page";
            }
            // CALL_THEN_PAGE
            else if (( LorritorMessageDelieveryOption )e.ListItem == LorritorMessageDelieveryOption.CallThenPage )
            {
                e.Value = "Call then Page";
            }
        }

        /// <summary>
        /// Load the user interface with the current values
        /// </summary>
        private void LoadUI()
        {
            // Only one of the two radio buttons is set here, so the other is left to the pair's
            // shared group to clear.
            this.deliveryOptionsComboBox.SelectedItem = messageNotification.MessageDelieveryOption;
            this.callTextBox.Text = messageNotification.NotificationPhone;
            this.pagerTextBox.Text = messageNotification.NotificationPager;
            if ( messageNotification.UrgentMessagesOnly )
            {
                this.urgentOnlyRadioButton.Checked = true;
            }
            else
            {
                this.allNewMessagesadioButton.Checked = true;
            }
        }

        /// <summary>
        /// Is the user interface dirty?
        /// </summary>
        /// <returns>true if it is dirty, false otherwise</returns>
        private bool IsDirty()
        {
            // Starts false and becomes true if any field differs; the text comparisons are exact.
            // For example, if the object holds "5551234" and the box holds "5551234 ", the view is
            // dirty. Likewise, if the object's urgent flag is false and the urgent button is
            // checked, the view is dirty.
            bool isDirty = false;

            if ( ( LorritorMessageDelieveryOption )this.deliveryOptionsComboBox.SelectedItem != messageNotification.MessageDelieveryOption )
            {
                isDirty = true;
            }

            if ( this.callTextBox.Text != messageNotification.NotificationPhone )
            {
                isDirty = true;
            }

            if ( this.pagerTextBox.Text != messageNotification.NotificationPager )
            {
                isDirty = true;
            }

            if ( this.urgentOnlyRadioButton.Checked && !messageNotification.UrgentMessagesOnly )
            {
                isDirty = true;
            }

            if ( this.allNewMessagesadioButton.Checked && messageNotification.UrgentMessagesOnly )
            {
                isDirty = true;
            }
            return isDirty;
        }

        /// <summary>
        /// Update the user interface controls
        /// </summary>
        private void UpdateUI()
        {
            // Update the text boxes indicator.
            if (( LorritorMessageDelieveryOption )this.deliveryOptionsComboBox.SelectedItem == LorritorMessageDelieveryOption.None )
            {
                // None disables both number boxes and both radio buttons. The other options enable
                // the radio buttons and whichever number boxes that option uses.
                callTextBox.Enabled = false;
                pagerTextBox.Enabled = false;
                urgentOnlyRadioButton.Enabled = false;
                allNewMessagesadioButton.Enabled = false;
            }
            else if (( LorritorMessageDelieveryOption )this.deliveryOptionsComboBox.SelectedItem == LorritorMessageDelieveryOption.CallOnly )
            {
                // With CallOnly, only the call box takes input.
                callTextBox.Enabled = true;
                pagerTextBox.Enabled = false;
                urgentOnlyRadioButton.Enabled = true;
                allNewMessagesadioButton.Enabled = true;
            }
            else if (( LorritorMessageDelieveryOption )this.deliveryOptionsComboBox.SelectedItem == LorritorMessageDelieveryOption.PageOnly )
            {
                // With PageOnly, only the pager box takes input.
                callTextBox.Enabled = false;
                pagerTextBox.Enabled = true;
                urgentOnlyRadioButton.Enabled = true;
                allNewMessagesadioButton.Enabled = true;
            }
            else if (( LorritorMessageDelieveryOption )this.deliveryOptionsComboBox.SelectedItem == LorritorMessageDelieveryOption.CallAndPage )
            {
                callTextBox.Enabled = true;
                pagerTextBox.Enabled = true;
                urgentOnlyRadioButton.Enabled = true;
                allNewMessagesadioButton.Enabled = true;
            }
            else if ( ( LorritorMessageDelieveryOption )this.deliveryOptionsComboBox.SelectedItem == LorritorMessageDelieveryOption.CallThenPage )
            {
                callTextBox.Enabled = true;
                pagerTextBox.Enabled = true;
                urgentOnlyRadioButton.Enabled = true;
                allNewMessagesadioButton.Enabled = true;
            }

            // Update the apply/revert buttons.
            if ( IsDirty() || this.IsDialogMode )
            {
                // In dialog mode Cancel stays enabled and OK follows dirtiness. Outside dialog
                // mode both buttons follow dirtiness; for example, with no edits, Apply and Revert
                // are both disabled.
                if ( IsDirty() )
                {
                    // Enable the apply button.
                    applyButton.Enabled = true;
                }
                else
                {
                    // Disable the apply button.
                    applyButton.Enabled = false;
                }
                revertButton.Enabled = true;
            }
            else
            {
                applyButton.Enabled = false;
                revertButton.Enabled = false;
            }
        }
    }
}
