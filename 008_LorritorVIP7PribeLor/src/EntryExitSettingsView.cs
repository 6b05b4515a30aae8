/*
 * Shows and edits entry and exit settings: a notification type, a personal greeting and a
 * call-forward number, backed by three station programming objects. Startup subscribes to the
 * station programming event and asks each object to refresh. The handler stores each object it
 * receives and rebuilds the matching combo items so their shown text picks up new names and
 * numbers; once the presence object has arrived, it loads the controls and enables the view. Every
 * selection or text change runs UpdateUI, which compares the controls with the presence object to
 * enable Apply and Revert. Apply writes the controls back and commits, and Shutdown must remove
 * the event subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

using Lorritor.CoreServices.ElroZo;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;


namespace Lorritor.VIP7.PribeLor
{
    /// <summary>
    /// Works in two modes. Embedded, Revert reloads the controls from the presence object. In
    /// dialog mode the two buttons become OK and Cancel and only set the parent dialog's result,
    /// except that OK also commits first.
    /// </summary>
    public class EntryExitSettingsView : StationProgrammingBaseView
    {
        /// <summary>
        /// Raised by the Modify button beside the call-forward box. The view does nothing more
        /// itself, so with no subscriber the button has no effect.
        /// </summary>
        public event DisplayExtensionSelectionHandler DisplayExtensionSelection = null;

        /// <summary>
        /// Each of these three stays null until the station programming event delivers it. The
        /// Format handlers fall back to generic text while the greetings or notification object is
        /// null. The presence object gates enabling the view, IsDirty and Apply.
        /// </summary>
        private ManageGreetings manageGreetings = null;
        private MessageNotification messageNotification = null;
        private PresenceManagement presenceManagement = null;

        /// <summary>
        /// Items are added here as well as in the event handler, so the combos have content before
        /// any data arrives. List position doubles as a value throughout the class. A notification
        /// item's index is cast to and from LorritorNotificationType, so the items must stay in the
        /// enum's numeric order. A greeting item's index is its greeting number minus one.
        /// </summary>
        public EntryExitSettingsView()
        {
            InitializeComponent();

            // Refresh Notifications.
            DynamicList.RefreshDynamicList(DynamicListType.Notifications, true);

            // Don't allow any edits or refreshes until we get our data loaded.
            Enabled = false;

            // To fix the stupid extra space, always create a new item...
            entryNotificationComboBox.Items.Add(LorritorNotificationType.None);
            // Phone and Pager follow None in the order that the index-to-enum casts in Apply and
            // LoadUI rely on.
            entryNotificationComboBox.Items.Add(LorritorNotificationType.Phone);
            entryNotificationComboBox.Items.Add(LorritorNotificationType.Pager);

            // To fix the stupid extra space, always create a new item...
            exitNotificationComboBox.Items.Add(LorritorNotificationType.None);
            // The exit list has a fourth item. Index 3 (CallForward) is treated specially
            // everywhere: it disables the notification Modify button, enables the call-forward
            // Modify button and is stored as a flag rather than a notification type.
            exitNotificationComboBox.Items.Add(LorritorNotificationType.Phone);
            exitNotificationComboBox.Items.Add(LorritorNotificationType.Pager);
            exitNotificationComboBox.Items.Add(LorritorNotificationType.CallForward);

            // To fix the stupid extra space, always create a new item...
            entryPersonalGreetingComboBox.Items.Add(1);
            entryPersonalGreetingComboBox.Items.Add(2);
            entryPersonalGreetingComboBox.Items.Add(3);

            // To fix the stupid extra space, always create a new item...
            exitPersonalGreetingComboBox.Items.Add(1);
            exitPersonalGreetingComboBox.Items.Add(2);
            exitPersonalGreetingComboBox.Items.Add(3);
        }

        /// <summary>
        /// Sets the host dialog's size through the ref parameters and relabels the buttons. The
        /// click handlers check IsDialogMode and set the parent dialog's DialogResult instead of
        /// reloading.
        /// </summary>
        public override void InitializeDialogMode(ref int width, ref int height)
        {
            width = 400;
            height = 345;

            applyButton.Text = "OK";
            revertButton.Text = "Cancel";
        }

        /// <summary>
        /// The subscription comes before the refreshes because the loaded objects reach this view
        /// only through the event handler.
        /// </summary>
        public override void Startup()
        {
            // The event is reached through the type name, so the subscription holds a reference to
            // this view until Shutdown removes it.
            ElroZoTapi.StationProgrammingEvent += ElroZoTapi_StationProgrammingEvent;

            // Load our current values.
            ManageGreetings.Refresh();
            MessageNotification.Refresh();
            PresenceManagement.Refresh();
        }

        public override void Shutdown()
        {
            ElroZoTapi.StationProgrammingEvent -= ElroZoTapi_StationProgrammingEvent;
        }

        /// <summary>
        /// Puts a prefix on the forward target according to its number type. GuestInfoMailBox gives
        /// "X ", Department gives "DEPT ", and the four mailbox-like types give "MB ". For Unknown,
        /// a link string gives "RMT ". Any other Unknown number is resolved to a dial number. A
        /// type not listed leaves the box as it was. Setting Text raises TextChanged, which reruns
        /// UpdateUI.
        /// </summary>
        public void UpdateCallForward(string number, LorritorPhoneNumberType phoneNumberType)
        {
            // First determine a phone type.
            if (phoneNumberType == LorritorPhoneNumberType.GuestInfoMailBox)
            {
                callForwardTextBox.Text = "X " + number;
            }
            else if (phoneNumberType == LorritorPhoneNumberType.Department)
            {
                callForwardTextBox.Text = "DEPT " + number;
            }
            else if (phoneNumberType == LorritorPhoneNumberType.Extension ||
                phoneNumberType == LorritorPhoneNumberType.AllInbox ||
                phoneNumberType == LorritorPhoneNumberType.LocalMailboxLocation ||
                phoneNumberType == LorritorPhoneNumberType.RemoteMailboxLocation)
            {
                callForwardTextBox.Text = "MB " + number;
            }
            else if (phoneNumberType == LorritorPhoneNumberType.Unknown)
            {
                // Format phone number.
                if (DialString.isLorritorLink(number))
                {
                    callForwardTextBox.Text = "RMT " + number;
                }
                else
                {
                    // Make sure this is a valid number.
                    String tempNumber = "";
                    String locationCode = "";
                    bool gotPhone = false;
                    // Resolves the entered number into a dial number and a location code through
                    // the two ref strings. When this returns false or gives an empty number, the
                    // box keeps its previous text.
                    gotPhone = ElroZoTapi.GetDialNumber(number, ref tempNumber, ref locationCode);
                    if (gotPhone && tempNumber.Length > 0)
                    {
                        // Properly format the number...
                        if (locationCode != "0")
                            tempNumber = locationCode + tempNumber;

                        callForwardTextBox.Text = tempNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Stores whichever object the event carries and refreshes the controls that show it. The
        /// casts assume the object type always matches the notification type.
        /// </summary>
        private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
        {
            if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.ManageGreeting)
            {
                // Clearing and re-adding the items makes the combo format each item again. The
                // Format handlers then read the greeting names from the object just stored.
                manageGreetings = (ManageGreetings)stationProgrammingEventEventArg.StationProgrammingBase;

                // Load up our controls...
                // Remember the current index.
                int index = entryPersonalGreetingComboBox.SelectedIndex;

                // To fix the stupid extra space, always create a new item...
                entryPersonalGreetingComboBox.Items.Clear();
                entryPersonalGreetingComboBox.Items.Add(1);
                entryPersonalGreetingComboBox.Items.Add(2);
                entryPersonalGreetingComboBox.Items.Add(3);

                // Restore our remembered index.
                entryPersonalGreetingComboBox.SelectedIndex = index;

                // Remember the current index.
                index = exitPersonalGreetingComboBox.SelectedIndex;

                // To fix the stupid extra space, always create a new item...
                exitPersonalGreetingComboBox.Items.Clear();
                exitPersonalGreetingComboBox.Items.Add(1);
                exitPersonalGreetingComboBox.Items.Add(2);
                exitPersonalGreetingComboBox.Items.Add(3);

                // Restore our remembered index.
                exitPersonalGreetingComboBox.SelectedIndex = index;
            }
            else if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.MessageNotification)
            {
                // Rebuilding the notification items lets their text show the stored phone and
                // pager numbers, for example "Phone - 5551234".
                messageNotification = (MessageNotification)stationProgrammingEventEventArg.StationProgrammingBase;

                // Load up our controls...
                // Remember the current index.
                int index = entryNotificationComboBox.SelectedIndex;

                // To fix the stupid extra space, always create a new item...
                entryNotificationComboBox.Items.Clear();
                entryNotificationComboBox.Items.Add(LorritorNotificationType.None);
                entryNotificationComboBox.Items.Add(LorritorNotificationType.Phone);
                entryNotificationComboBox.Items.Add(LorritorNotificationType.Pager);

                // Restore our remembered index.
                entryNotificationComboBox.SelectedIndex = index;

                // Remember the current index.
                index = exitNotificationComboBox.SelectedIndex;

                // To fix the stupid extra space, always create a new item...
                exitNotificationComboBox.Items.Clear();
                exitNotificationComboBox.Items.Add(LorritorNotificationType.None);
                exitNotificationComboBox.Items.Add(LorritorNotificationType.Phone);
                exitNotificationComboBox.Items.Add(LorritorNotificationType.Pager);
                exitNotificationComboBox.Items.Add(LorritorNotificationType.CallForward);

                // Restore our remembered index.
                exitNotificationComboBox.SelectedIndex = index;
            }
            else if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.PresenceManagement)
            {
                // LoadUI needs this object, so the controls are loaded only now. The greeting and
                // notification objects only change text, and their Format handlers have fallbacks.
                presenceManagement = (PresenceManagement)stationProgrammingEventEventArg.StationProgrammingBase;
                LoadUI();
                UpdateUI();
            }

            // We can only change values after we have loaded everything.
            if (presenceManagement != null)
                Enabled = true;
        }

        /// <summary>
        /// Supplies the text shown for each entry notification item. Without the notification
        /// object it shows only the bare type name. With it, the stored number is appended when one
        /// is set.
        /// </summary>
        private void entryNotificationComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            // Did they get deleted under our feet.
            if (messageNotification == null)
            {
                if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.None)
                {
                    e.Value = "None";
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.Phone)
                {
                    e.Value = "Phone";
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.Pager)
                {
                    e.Value = "Pager";
                }
            }
            else
            {
                if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.None)
                {
                    e.Value = "None";
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.Phone)
                {
                    if (String.IsNullOrEmpty(messageNotification.NotificationPhone))
                    {
                        e.Value = "Phone";
                    }
                    else
                    {
                        e.Value = "Phone - " + messageNotification.NotificationPhone;
                    }
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.Pager)
                {
                    if (String.IsNullOrEmpty(messageNotification.NotificationPager))
                    {
                        e.Value = "Pager";
                    }
                    else
                    {
                        e.Value = "Pager - " + messageNotification.NotificationPager;
                    }
                }
            }
        }

        /// <summary>
        /// Shows "Greeting N" until the greetings object arrives, then "N. " followed by that
        /// greeting's stored name.
        /// </summary>
        private void entryPersonalGreetingComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            if (manageGreetings == null)
            {
                if ((int)e.ListItem == 1)
                {
                    e.Value = "Greeting 1";
                }
                else if ((int)e.ListItem == 2)
                {
                    e.Value = "Greeting 2";
                }
                else if ((int)e.ListItem == 3)
                {
                    e.Value = "Greeting 3";
                }
            }
            else
            {
                if ((int)e.ListItem == 1)
                {
                    e.Value = "1. " + manageGreetings.Greeting1Name;
                }
                else if ((int)e.ListItem == 2)
                {
                    e.Value = "2. " + manageGreetings.Greeting2Name;
                }
                else if ((int)e.ListItem == 3)
                {
                    e.Value = "3. " + manageGreetings.Greeting3Name;
                }
            }
        }

        /// <summary>
        /// Same text as the entry notification list, plus "Call Forward" for the fourth item. That
        /// item is given text only once the notification object exists.
        /// </summary>
        private void exitNotificationComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            // Did they get deleted under our feet.
            if (messageNotification == null)
            {
                if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.None)
                {
                    e.Value = "None";
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.Phone)
                {
                    e.Value = "Phone";
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.Pager)
                {
                    e.Value = "Pager";
                }
            }
            else
            {
                if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.None)
                {
                    e.Value = "None";
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.Phone)
                {
                    if (String.IsNullOrEmpty(messageNotification.NotificationPhone))
                    {
                        e.Value = "Phone";
                    }
                    else
                    {
                        e.Value = "Phone - " + messageNotification.NotificationPhone;
                    }
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.Pager)
                {
                    if (String.IsNullOrEmpty(messageNotification.NotificationPager))
                    {
                        e.Value = "Pager";
                    }
                    else
                    {
                        e.Value = "Pager - " + messageNotification.NotificationPager;
                    }
                }
                else if ((LorritorNotificationType)e.ListItem == LorritorNotificationType.CallForward)
                {
                    e.Value = "Call Forward";
                }
            }
        }

        /// <summary>
        /// Builds the text for the greeting numbers 1 to 3 in the same way as the entry greeting
        /// list.
        /// </summary>
        private void exitPersonalGreetingComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            if (manageGreetings == null)
            {
                if ((int)e.ListItem == 1)
                {
                    e.Value = "Greeting 1";
                }
                else if ((int)e.ListItem == 2)
                {
                    e.Value = "Greeting 2";
                }
                else if ((int)e.ListItem == 3)
                {
                    e.Value = "Greeting 3";
                }
            }
            else
            {
                if ((int)e.ListItem == 1)
                {
                    e.Value = "1. " + manageGreetings.Greeting1Name;
                }
                else if ((int)e.ListItem == 2)
                {
                    e.Value = "2. " + manageGreetings.Greeting2Name;
                }
                else if ((int)e.ListItem == 3)
                {
                    e.Value = "3. " + manageGreetings.Greeting3Name;
                }
            }
        }

        /// <summary>
        /// Index 0 is None, which has no number to edit, so the Modify button is disabled for it.
        /// </summary>
        private void entryNotificationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (entryNotificationComboBox.SelectedIndex == 0)
            {
                entryModifyNotification.Enabled = false;
            }
            else
            {
                entryModifyNotification.Enabled = true;
            }

            UpdateUI();
        }

        private void entryPersonalGreetingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void exitNotificationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 (None) and index 3 (Call Forward) have no notification number to edit. The
            // call-forward number is edited through its own Modify button instead.
            if (exitNotificationComboBox.SelectedIndex == 0 || exitNotificationComboBox.SelectedIndex == 3)
            {
                exitModifyNotification.Enabled = false;
            }
            else
            {
                exitModifyNotification.Enabled = true;
            }

            UpdateUI();
        }

        /// <summary>
        /// Lets through digits, P, F (either case), * and #, along with DEL (127) and control
        /// characters up to carriage return (13), which include backspace. Every other key is
        /// marked handled and never reaches the box.
        /// </summary>
        private void callForwardTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') &&
                (e.KeyChar != (char)127 && e.KeyChar > '\r' &&
                 e.KeyChar != 'P' && e.KeyChar != 'p' &&
                 e.KeyChar != 'F' && e.KeyChar != 'f' &&
                 e.KeyChar != '*' && e.KeyChar != '#'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Text set from code, as in UpdateCallForward or LoadUI, also lands here, so Apply and
        /// Revert are re-evaluated after every change.
        /// </summary>
        private void callForwardTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void exitPersonalGreetingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // Apply current values.
            presenceManagement.TagInNotificationType = (LorritorNotificationType)entryNotificationComboBox.SelectedIndex;
            // Adding one turns the list index back into the greeting number, so index 2 is saved
            // as greeting 3.
            presenceManagement.TagInGreeting = entryPersonalGreetingComboBox.SelectedIndex + 1;
            presenceManagement.TagOutGreeting = exitPersonalGreetingComboBox.SelectedIndex + 1;

            // Choosing Call Forward saves the number with the flag set and the notification type
            // None. IsDirty matches this by comparing value 0 against the stored type.
            if (exitNotificationComboBox.SelectedIndex == 3)
            {
                presenceManagement.CallForwardPhone = callForwardTextBox.Text;
                presenceManagement.TagOutCallForward = true;
                presenceManagement.TagOutNotificationType = LorritorNotificationType.None;
            }
            else
            {
                // Any other choice clears the stored forward number and flag, and saves the index
                // as the notification type.
                presenceManagement.CallForwardPhone = "";
                presenceManagement.TagOutCallForward = false;
                presenceManagement.TagOutNotificationType = (LorritorNotificationType)exitNotificationComboBox.SelectedIndex;
            }

            // Send Update.
            presenceManagement.Commit();

            // If we are in dialog mode, close dialog.
            if (IsDialogMode)
            {
                ParentDialog.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// In dialog mode this only cancels the parent dialog. Embedded, it discards edits by
        /// reloading the controls from the presence object and refreshing the buttons.
        /// </summary>
        private void revertButton_Click(object sender, EventArgs e)
        {
            if (IsDialogMode)
            {
                ParentDialog.DialogResult = DialogResult.Cancel;
            }
            else
            {
                LoadUI();
                UpdateUI();
            }
        }

        private void entryRecordButton_Click(object sender, EventArgs e)
        {
            // Opens the greeting manager as a modal dialog and waits until it closes.
            StationProgrammingDlg dlg = new StationProgrammingDlg(new ProgrammingComponentType("Manage Greetings", typeof(ManageGreetingsView)));
            dlg.ShowDialog();
        }

        private void exitRecordButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg dlg = new StationProgrammingDlg(new ProgrammingComponentType("Manage Greetings", typeof(ManageGreetingsView)));
            dlg.ShowDialog();
        }

        private void callForwardModify_Click(object sender, EventArgs e)
        {
            if (DisplayExtensionSelection != null)
            {
                DisplayExtensionSelection();
            }
        }

        /// <summary>
        /// Prompts for a new phone or pager number for the notification object. Any other type
        /// shows no prompt. The entry box allows up to 32 characters and numbers only.
        /// </summary>
        private void updateNotification(LorritorNotificationType lorritorNotificationType)
        {
            bool show = false;
            String caption = "";
            String label = "";
            String value = "";

            if (lorritorNotificationType == LorritorNotificationType.Phone)
            {
                caption = "Update Notification Phone";
                label = "Phone";
                value = messageNotification.NotificationPhone;
                show = true;
            }
            else if (lorritorNotificationType == LorritorNotificationType.Pager)
            {
                caption = "Update Notification Pager";
                label = "Pager";
                value = messageNotification.NotificationPager;
                show = true;
            }

            if (show)
            {
                TextEntryDlg textEntryDlg = new TextEntryDlg(caption, label, value, 32);
                textEntryDlg.NumbersOnly = true;
                DialogResult result = textEntryDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Validate the phone number...
                    String phoneNumber = "";
                    String locationCode = "";
                    bool gotPhone = false;
                    // The typed text is resolved the same way as in UpdateCallForward. A non-"0"
                    // location code is prefixed before the number is stored.
                    gotPhone = ElroZoTapi.GetDialNumber(textEntryDlg.TextValue, ref phoneNumber, ref locationCode);
                    if (gotPhone && phoneNumber.Length > 0)
                    {
                        // Properly format the number...
                        if (locationCode != "0")
                            phoneNumber = locationCode + phoneNumber;

                        if (lorritorNotificationType == LorritorNotificationType.Phone)
                        {
                            messageNotification.NotificationPhone = phoneNumber;
                        }
                        else
                        {
                            messageNotification.NotificationPager = phoneNumber;
                        }
                    }

                    // Commit runs whenever the prompt returns OK, including when the number could
                    // not be resolved and neither field was changed.
                    messageNotification.Commit();
                }
            }
        }

        private void entryModifyNotification_Click(object sender, EventArgs e)
        {
            if (messageNotification != null)
            {
                // The index is cast straight to the notification type, so index 1 means Phone and
                // index 2 means Pager.
                LorritorNotificationType lorritorNotificationType = (LorritorNotificationType)entryNotificationComboBox.SelectedIndex;
                updateNotification(lorritorNotificationType);
            }
        }

        private void exitModifyNotification_Click(object sender, EventArgs e)
        {
            if (messageNotification != null)
            {
                // Index 3 would become CallForward, which updateNotification ignores, though this
                // button is disabled for that index anyway.
                LorritorNotificationType lorritorNotificationType = (LorritorNotificationType)exitNotificationComboBox.SelectedIndex;
                updateNotification(lorritorNotificationType);
            }
        }

        /// <summary>
        /// Copies the presence object into the controls using the index rules described above. Each
        /// SelectedIndex change fires its handler, so UpdateUI runs several times during a load.
        /// </summary>
        private void LoadUI()
        {
            entryPersonalGreetingComboBox.SelectedIndex = presenceManagement.TagInGreeting - 1;
            exitPersonalGreetingComboBox.SelectedIndex = presenceManagement.TagOutGreeting - 1;
            entryNotificationComboBox.SelectedIndex = (int)presenceManagement.TagInNotificationType;
            callForwardTextBox.Text = presenceManagement.CallForwardPhone;
            if (presenceManagement.TagOutCallForward)
            {
                // The forward flag takes precedence over the stored notification type, so the exit
                // list shows Call Forward whenever the flag is set.
                exitNotificationComboBox.SelectedIndex = 3;
            }
            else
            {
                exitNotificationComboBox.SelectedIndex = (int)presenceManagement.TagOutNotificationType;
            }
        }

        /// <summary>
        /// Returns true when any selected control differs from the presence object. Combos with no
        /// selection (-1) are skipped, and the result is false while the object is null.
        /// </summary>
        private bool IsDirty()
        {
            bool isDirty = false;

            if (presenceManagement != null)
            {
                if (entryNotificationComboBox.SelectedIndex >= 0)
                {
                    // SelectedItem holds the enum item added to the list, so casting it to int
                    // gives the enum's numeric value.
                    int newValue = (int)entryNotificationComboBox.SelectedItem;
                    if (newValue != (int)presenceManagement.TagInNotificationType)
                    {
                        isDirty = true;
                    }
                }

                if (entryPersonalGreetingComboBox.SelectedIndex >= 0)
                {
                    int newValue = (int)entryPersonalGreetingComboBox.SelectedItem;
                    if (newValue != presenceManagement.TagInGreeting)
                    {
                        isDirty = true;
                    }
                }

                if (exitNotificationComboBox.SelectedIndex >= 0)
                {
                    bool newTagOutCallForward = false;
                    int newValue;
                    if (exitNotificationComboBox.SelectedIndex == 3)
                    {
                        newTagOutCallForward = true;
                        // Call Forward is compared as value 0 with the flag set, matching what
                        // Apply stores. A changed forward number alone also marks the view dirty.
                        newValue = 0;
                        String newCallForwardPhone = callForwardTextBox.Text;
                        if (newCallForwardPhone != presenceManagement.CallForwardPhone) {
                            isDirty = true;
                        }
                    }
                    else
                    {
                        newTagOutCallForward = false;
                        newValue = (int)exitNotificationComboBox.SelectedItem;
                    }

                    if (newTagOutCallForward != presenceManagement.TagOutCallForward ||
                        newValue != (int)presenceManagement.TagOutNotificationType)
                    {
                        isDirty = true;
                    }
                }

                if (exitPersonalGreetingComboBox.SelectedIndex >= 0)
                {
                    int newValue = (int)exitPersonalGreetingComboBox.SelectedItem;
                    if (newValue != presenceManagement.TagOutGreeting)
                    {
                        isDirty = true;
                    }
                }
            }

            return isDirty;
        }

        /// <summary>
        /// Enables the call-forward Modify button only for the Call Forward choice, then sets Apply
        /// and Revert from IsDirty.
        /// </summary>
        private void UpdateUI()
        {
            // Check to see if call forward button should be enabled...
            if (exitNotificationComboBox.SelectedIndex == 3)
            {
                callForwardModify.Enabled = true;
            }
            else
            {
                callForwardModify.Enabled = false;
            }

            // See if the form is dirty.
            if (IsDirty() || IsDialogMode)
            {
                // If in Dialog Mode, enable.
                if (IsDirty())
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
                // If in Dialog Mode, disble.
                applyButton.Enabled = false;
                revertButton.Enabled = false;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// The fields below are the controls built in InitializeComponent. The code above uses the
        /// combos, the call-forward box and the buttons.
        /// </summary>
        private KryptonPanel kryptonPanel;
        private KryptonButton revertButton;
        private KryptonButton applyButton;
        private KryptonGroupBox kryptonGroupBox2;
        private KryptonButton exitRecordButton;
        private KryptonComboBox exitPersonalGreetingComboBox;
        private KryptonLabel kryptonLabel5;
        private KryptonTextBox callForwardTextBox;
        private KryptonLabel kryptonLabel4;
        private KryptonButton exitModifyNotification;
        private KryptonComboBox exitNotificationComboBox;
        private KryptonLabel kryptonLabel3;
        private KryptonGroupBox kryptonGroupBox1;
        private KryptonButton entryRecordButton;
        private KryptonComboBox entryPersonalGreetingComboBox;
        private KryptonLabel kryptonLabel2;
        private KryptonButton entryModifyNotification;
        private KryptonComboBox entryNotificationComboBox;
        private KryptonLabel kryptonLabel1;
        private KryptonButton callForwardModify;

        /// <summary>
        /// Container for designer-created components, and disposed with the view.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container when called from Dispose, then lets the base class
        /// release the control and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two group boxes and the Apply and Revert buttons, and wires each control's
        /// events to the handlers above. The combos use DropDownList, so only listed items can be
        /// chosen. FormattingEnabled is set so their Format events run. The call-forward box starts
        /// disabled, so its text is normally set from code.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonPanel = new KryptonPanel();
            this.revertButton = new KryptonButton();
            this.applyButton = new KryptonButton();
            this.kryptonGroupBox2 = new KryptonGroupBox();
            this.callForwardModify = new KryptonButton();
            this.exitRecordButton = new KryptonButton();
            this.exitPersonalGreetingComboBox = new KryptonComboBox();
            this.kryptonLabel5 = new KryptonLabel();
            this.callForwardTextBox = new KryptonTextBox();
            this.kryptonLabel4 = new KryptonLabel();
            this.exitModifyNotification = new KryptonButton();
            this.exitNotificationComboBox = new KryptonComboBox();
            this.kryptonLabel3 = new KryptonLabel();
            this.kryptonGroupBox1 = new KryptonGroupBox();
            this.entryRecordButton = new KryptonButton();
            this.entryPersonalGreetingComboBox = new KryptonComboBox();
            this.kryptonLabel2 = new KryptonLabel();
            this.entryModifyNotification = new KryptonButton();
            this.entryNotificationComboBox = new KryptonComboBox();
            this.kryptonLabel1 = new KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exitPersonalGreetingComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exitNotificationComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entryPersonalGreetingComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryNotificationComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.revertButton);
            this.kryptonPanel.Controls.Add(this.applyButton);
            this.kryptonPanel.Controls.Add(this.kryptonGroupBox2);
            this.kryptonPanel.Controls.Add(this.kryptonGroupBox1);
            this.kryptonPanel.Dock = DockStyle.Fill;
            this.kryptonPanel.Location = new Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new Size(396, 268);
            this.kryptonPanel.TabIndex = 4;
            // 
            // revertButton
            // 
            this.revertButton.Location = new Point(305, 235);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new Size(75, 25);
            this.revertButton.TabIndex = 3;
            this.revertButton.Values.Text = "Revert";
            this.revertButton.Click += new EventHandler(this.revertButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new Point(214, 236);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new Size(75, 25);
            this.applyButton.TabIndex = 2;
            this.applyButton.Values.Text = "Apply";
            this.applyButton.Click += new EventHandler(this.applyButton_Click);
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.Location = new Point(3, 105);
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            this.kryptonGroupBox2.Panel.Controls.Add(this.callForwardModify);
            this.kryptonGroupBox2.Panel.Controls.Add(this.exitRecordButton);
            this.kryptonGroupBox2.Panel.Controls.Add(this.exitPersonalGreetingComboBox);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonGroupBox2.Panel.Controls.Add(this.callForwardTextBox);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonGroupBox2.Panel.Controls.Add(this.exitModifyNotification);
            this.kryptonGroupBox2.Panel.Controls.Add(this.exitNotificationComboBox);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonGroupBox2.Size = new Size(387, 126);
            this.kryptonGroupBox2.TabIndex = 1;
            this.kryptonGroupBox2.Values.Heading = "Exit Settings";
            // 
            // callForwardModify
            // 
            this.callForwardModify.Location = new Point(296, 38);
            this.callForwardModify.Name = "callForwardModify";
            this.callForwardModify.Size = new Size(75, 25);
            this.callForwardModify.TabIndex = 5;
            this.callForwardModify.Values.Text = "Modify...";
            this.callForwardModify.Click += new EventHandler(this.callForwardModify_Click);
            // 
            // exitRecordButton
            // 
            this.exitRecordButton.Location = new Point(296, 69);
            this.exitRecordButton.Name = "exitRecordButton";
            this.exitRecordButton.Size = new Size(75, 25);
            this.exitRecordButton.TabIndex = 8;
            this.exitRecordButton.Values.Text = "Record...";
            this.exitRecordButton.Click += new EventHandler(this.exitRecordButton_Click);
            // 
            // exitPersonalGreetingComboBox
            // 
            this.exitPersonalGreetingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.exitPersonalGreetingComboBox.DropDownWidth = 168;
            this.exitPersonalGreetingComboBox.FormattingEnabled = true;
            this.exitPersonalGreetingComboBox.Location = new Point(123, 69);
            this.exitPersonalGreetingComboBox.Name = "exitPersonalGreetingComboBox";
            this.exitPersonalGreetingComboBox.Size = new Size(168, 21);
            this.exitPersonalGreetingComboBox.TabIndex = 7;
            this.exitPersonalGreetingComboBox.SelectedIndexChanged += new EventHandler(this.exitPersonalGreetingComboBox_SelectedIndexChanged);
            this.exitPersonalGreetingComboBox.Format += new ListControlConvertEventHandler(this.exitPersonalGreetingComboBox_Format);
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.Location = new Point(18, 69);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new Size(107, 20);
            this.kryptonLabel5.TabIndex = 6;
            this.kryptonLabel5.Values.Text = "Personal Greeting";
            // 
            // callForwardTextBox
            // 
            this.callForwardTextBox.Enabled = false;
            this.callForwardTextBox.Location = new Point(122, 39);
            this.callForwardTextBox.Name = "callForwardTextBox";
            this.callForwardTextBox.Size = new Size(167, 20);
            this.callForwardTextBox.TabIndex = 4;
            this.callForwardTextBox.TextChanged += new EventHandler(this.callForwardTextBox_TextChanged);
            this.callForwardTextBox.KeyPress += new KeyPressEventHandler(this.callForwardTextBox_KeyPress);
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new Point(16, 39);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new Size(78, 20);
            this.kryptonLabel4.TabIndex = 3;
            this.kryptonLabel4.Values.Text = "Call Forward";
            // 
            // exitModifyNotification
            // 
            this.exitModifyNotification.Location = new Point(296, 10);
            this.exitModifyNotification.Name = "exitModifyNotification";
            this.exitModifyNotification.Size = new Size(75, 25);
            this.exitModifyNotification.TabIndex = 2;
            this.exitModifyNotification.Values.Text = "Modify...";
            this.exitModifyNotification.Click += new EventHandler(this.exitModifyNotification_Click);
            // 
            // exitNotificationComboBox
            // 
            this.exitNotificationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.exitNotificationComboBox.DropDownWidth = 167;
            this.exitNotificationComboBox.FormattingEnabled = true;
            this.exitNotificationComboBox.Location = new Point(123, 10);
            this.exitNotificationComboBox.Name = "exitNotificationComboBox";
            this.exitNotificationComboBox.Size = new Size(167, 21);
            this.exitNotificationComboBox.TabIndex = 1;
            this.exitNotificationComboBox.SelectedIndexChanged += new EventHandler(this.exitNotificationComboBox_SelectedIndexChanged);
            this.exitNotificationComboBox.Format += new ListControlConvertEventHandler(this.exitNotificationComboBox_Format);
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new Point(18, 11);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new Size(74, 20);
            this.kryptonLabel3.TabIndex = 0;
            this.kryptonLabel3.Values.Text = "Notification";
            // 
            // kryptonGroupBox1
            // 
            this.kryptonGroupBox1.Location = new Point(3, 3);
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            this.kryptonGroupBox1.Panel.Controls.Add(this.entryRecordButton);
            this.kryptonGroupBox1.Panel.Controls.Add(this.entryPersonalGreetingComboBox);
            this.kryptonGroupBox1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonGroupBox1.Panel.Controls.Add(this.entryModifyNotification);
            this.kryptonGroupBox1.Panel.Controls.Add(this.entryNotificationComboBox);
            this.kryptonGroupBox1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonGroupBox1.Size = new Size(387, 98);
            this.kryptonGroupBox1.TabIndex = 0;
            this.kryptonGroupBox1.Values.Heading = "Entry Settings";
            // 
            // entryRecordButton
            // 
            this.entryRecordButton.Location = new Point(296, 43);
            this.entryRecordButton.Name = "entryRecordButton";
            this.entryRecordButton.Size = new Size(75, 25);
            this.entryRecordButton.TabIndex = 5;
            this.entryRecordButton.Values.Text = "Record...";
            this.entryRecordButton.Click += new EventHandler(this.entryRecordButton_Click);
            // 
            // entryPersonalGreetingComboBox
            // 
            this.entryPersonalGreetingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.entryPersonalGreetingComboBox.DropDownWidth = 168;
            this.entryPersonalGreetingComboBox.FormattingEnabled = true;
            this.entryPersonalGreetingComboBox.Location = new Point(122, 43);
            this.entryPersonalGreetingComboBox.Name = "entryPersonalGreetingComboBox";
            this.entryPersonalGreetingComboBox.Size = new Size(168, 21);
            this.entryPersonalGreetingComboBox.TabIndex = 4;
            this.entryPersonalGreetingComboBox.SelectedIndexChanged += new EventHandler(this.entryPersonalGreetingComboBox_SelectedIndexChanged);
            this.entryPersonalGreetingComboBox.Format += new ListControlConvertEventHandler(this.exitPersonalGreetingComboBox_Format);
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new Point(15, 43);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new Size(107, 20);
            this.kryptonLabel2.TabIndex = 3;
            this.kryptonLabel2.Values.Text = "Personal Greeting";
            // 
            // entryModifyNotification
            // 
            this.entryModifyNotification.Location = new Point(296, 8);
            this.entryModifyNotification.Name = "entryModifyNotification";
            this.entryModifyNotification.Size = new Size(75, 25);
            this.entryModifyNotification.TabIndex = 2;
            this.entryModifyNotification.Values.Text = "Modify...";
            this.entryModifyNotification.Click += new EventHandler(this.entryModifyNotification_Click);
            // 
            // entryNotificationComboBox
            // 
            this.entryNotificationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.entryNotificationComboBox.DropDownWidth = 167;
            this.entryNotificationComboBox.FormattingEnabled = true;
            this.entryNotificationComboBox.Location = new Point(123, 12);
            this.entryNotificationComboBox.Name = "entryNotificationComboBox";
            this.entryNotificationComboBox.Size = new Size(167, 21);
            this.entryNotificationComboBox.TabIndex = 1;
            this.entryNotificationComboBox.SelectedIndexChanged += new EventHandler(this.entryNotificationComboBox_SelectedIndexChanged);
            this.entryNotificationComboBox.Format += new ListControlConvertEventHandler(this.entryNotificationComboBox_Format);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new Point(15, 8);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new Size(74, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Notification";
            // 
            // EntryExitSettingsView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "EntryExitSettingsView";
            this.Size = new Size(396, 268);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
            this.kryptonGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.exitPersonalGreetingComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exitNotificationComboBox)).EndInit();
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            this.kryptonGroupBox1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.entryPersonalGreetingComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryNotificationComboBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
