/*
 * Edits a weekly quiet-time schedule held as two parallel string arrays, StartQuiet and EndQuiet,
 * indexed 0 for Monday through 6 for Sunday. Startup subscribes to
 * ElroZoTapi.StationProgrammingEvent and calls Refresh on PresenceManagement. When a
 * presence-management event arrives, the handler stores the settings object, LoadUI copies its
 * strings into each day's combo and time pickers, and UpdateUI shows either the pickers or the
 * read-only text boxes and enables Apply and Revert from a dirty check. Apply writes every row
 * back and commits. The shared loading flag keeps picker ValueChanged events from re-running
 * UpdateUI while values are set in code.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using System.Globalization;

namespace Lorritor.VIP7.PribeLor
{
    public partial class QuietTimeScheduleView : StationProgrammingBaseView
    {
        /// <summary>
        /// Each choice maps to a stored form: None to "Normal", AllDay to "Quiet", and Schedule to
        /// two time strings such as "09:05 PM". The combos hold the boxed enum values, so
        /// SelectedItem is cast straight back to this type.
        /// </summary>
        private enum QuietTimeType
        {
            None,
            Schedule,
            AllDay,
        }

        public QuietTimeScheduleView()
        {
            // The designer wires the event handlers here, so later assignments to SelectedItem
            // already raise SelectedIndexChanged.
            InitializeComponent();

            // Disabled until the settings arrive in ElroZoTapi_StationProgrammingEvent.
            Enabled = false;

            // Each time picker is moved onto its text box's position, so each cell shows one of
            // the two in the same spot. For example, mondayStartDateTimePicker moves from (126,27)
            // to mondayStartTextBox's (115,21).
            AdjustDateControls(mondayStartDateTimePicker, mondayStartTextBox);
            AdjustDateControls(mondayEndDateTimePicker, mondayEndTextBox);
            AdjustDateControls(tuesdayStartDateTimePicker, tuesdayStartTextBox);
            AdjustDateControls(tuesdayEndDateTimePicker, tuesdayEndTextBox);
            AdjustDateControls(wednesdayStartDateTimePicker, wednesdayStartTextBox);
            AdjustDateControls(wednesdayEndDateTimePicker, wednesdayEndTextBox);
            AdjustDateControls(thursdayStartDateTimePicker, thursdayStartTextBox);
            AdjustDateControls(thursdayEndDateTimePicker, thursdayEndTextBox);
            AdjustDateControls(fridayStartDateTimePicker, fridayStartTextBox);
            AdjustDateControls(fridayEndDateTimePicker, fridayEndTextBox);
            AdjustDateControls(saturdayStartDateTimePicker, saturdayStartTextBox);
            AdjustDateControls(saturdayEndDateTimePicker, saturdayEndTextBox);
            AdjustDateControls(sundayStartDateTimePicker, sundayStartTextBox);
            AdjustDateControls(sundayEndDateTimePicker, sundayEndTextBox);

            // Selecting None here fires SelectedIndexChanged and so UpdateUI while
            // presenceManagement is still null. CheckDirty returns false in that case, so both
            // buttons start disabled outside dialog mode.
            PopulateQuietTimeCombo(mondayQuietComboBox);
            PopulateQuietTimeCombo(tuesdayQuietComboBox);
            PopulateQuietTimeCombo(wednesdayQuietComboBox);
            PopulateQuietTimeCombo(thursdayQuietComboBox);
            PopulateQuietTimeCombo(fridayQuietComboBox);
            PopulateQuietTimeCombo(saturdayQuietComboBox);
            PopulateQuietTimeCombo(sundayQuietComboBox);
        }

        /// <summary>
        /// Items go in as None, Schedule, AllDay at indexes 0 to 2. The combos use DropDownList
        /// style, so only these values can be chosen.
        /// </summary>
        private void PopulateQuietTimeCombo(KryptonComboBox quietComboBox)
        {
            quietComboBox.Items.Clear();
            quietComboBox.Items.Add(QuietTimeType.None);
            quietComboBox.Items.Add(QuietTimeType.Schedule);
            quietComboBox.Items.Add(QuietTimeType.AllDay);
            quietComboBox.SelectedItem = QuietTimeType.None;
        }

        /// <summary>
        /// The Apply and Revert handlers check IsDialogMode, so the relabelled OK and Cancel
        /// buttons close the parent dialog with the matching DialogResult.
        /// </summary>
        public override void InitializeDialogMode(ref int width, ref int height)
        {
            width = 488;
            height = 368;
            applyButton.Text = "OK";
            revertButton.Text = "Cancel";
        }

        public override void Startup()
        {
            // Subscribes before calling Refresh so that a settings event raised in response
            // reaches the handler.
            ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
            PresenceManagement.Refresh();
        }

        public override void Shutdown()
        {
            // A new delegate for the same instance method and target compares equal, so this
            // removes the handler added in Startup.
            ElroZoTapi.StationProgrammingEvent -= new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
        }

        private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
        {
            // Events for other notification types are ignored. The cast assumes that a
            // PresenceManagement notification carries a PresenceManagement object.
            if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.PresenceManagement)
            {
                presenceManagement = (PresenceManagement)stationProgrammingEventEventArg.StationProgrammingBase;

                // The controls are loaded and their visibility set before Enabled is turned on, so
                // the user never edits the defaults from the constructor.
                LoadUI();
                UpdateUI();
                Enabled = true;
            }
        }

        /// <summary>
        /// The result is always true because success is never changed. Both presenceManagement and
        /// the combo's selection must be non-null, since the unboxing cast of a null SelectedItem
        /// throws.
        /// </summary>
        private bool ApplyValues(int entry, KryptonComboBox quietTimeCombo, KryptonDateTimePicker startDate, KryptonDateTimePicker endDate)
        {
            bool success = true;
            if ((QuietTimeType)quietTimeCombo.SelectedItem == QuietTimeType.AllDay)
            {
                presenceManagement.StartQuiet[entry] = "Quiet";
                presenceManagement.EndQuiet[entry] = "Quiet";
            }

            else if ((QuietTimeType)quietTimeCombo.SelectedItem == QuietTimeType.Schedule)
            {
                // Only the time of day is kept. "hh" gives two-digit hours, so 9:05 PM becomes
                // "09:05 PM", the same form CheckDirty compares against.
                presenceManagement.StartQuiet[entry] = startDate.Value.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                presenceManagement.EndQuiet[entry] = endDate.Value.ToString("hh:mm tt", CultureInfo.InvariantCulture);
            }

            else
            {
                presenceManagement.StartQuiet[entry] = "Normal";
                presenceManagement.EndQuiet[entry] = "Normal";
            }

            return success;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {

            bool success = true;

            // Each day runs only if every earlier day returned true. With the current ApplyValues,
            // all seven rows are written before the single Commit.
            success = ApplyValues(0, mondayQuietComboBox, mondayStartDateTimePicker, mondayEndDateTimePicker);
            if (success)
                success = ApplyValues(1, tuesdayQuietComboBox, tuesdayStartDateTimePicker, tuesdayEndDateTimePicker);
            if (success)
                success = ApplyValues(2, wednesdayQuietComboBox, wednesdayStartDateTimePicker, wednesdayEndDateTimePicker);
            if (success)
                success = ApplyValues(3, thursdayQuietComboBox, thursdayStartDateTimePicker, thursdayEndDateTimePicker);
            if (success)
                success = ApplyValues(4, fridayQuietComboBox, fridayStartDateTimePicker, fridayEndDateTimePicker);
            if (success)
                success = ApplyValues(5, saturdayQuietComboBox, saturdayStartDateTimePicker, saturdayEndDateTimePicker);
            if (success)
                success = ApplyValues(6, sundayQuietComboBox, sundayStartDateTimePicker, sundayEndDateTimePicker);

            if (!success)
            {
                return;
            }

            // Once committed, the stored strings equal the UI, so the UpdateUI below finds nothing
            // dirty and disables Apply.
            presenceManagement.Commit();

            if (IsDialogMode)
            {
                ParentDialog.DialogResult = DialogResult.OK;
            }

            UpdateUI();
        }

        /// <summary>
        /// In dialog mode this only sets the Cancel result. Otherwise it reloads every row from
        /// presenceManagement, dropping unapplied edits.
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

        /// <summary>
        /// The combo handlers ignore loading, so each assignment still runs UpdateUI. Only the
        /// combos change; picker times stay, and nothing is stored until Apply.
        /// </summary>
        private void clearAllButton_Click(object sender, EventArgs e)
        {
            loading = true;
            mondayQuietComboBox.SelectedItem = QuietTimeType.None;
            tuesdayQuietComboBox.SelectedItem = QuietTimeType.None;
            wednesdayQuietComboBox.SelectedItem = QuietTimeType.None;
            thursdayQuietComboBox.SelectedItem = QuietTimeType.None;
            fridayQuietComboBox.SelectedItem = QuietTimeType.None;
            saturdayQuietComboBox.SelectedItem = QuietTimeType.None;
            sundayQuietComboBox.SelectedItem = QuietTimeType.None;
            loading = false;
            UpdateUI();
        }

        /// <summary>
        /// Swallows every key so the status text cannot be typed over. The boxes are also read-only
        /// and disabled.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// In the designer this handler is wired only to mondayQuietComboBox's Format event. The
        /// other combos show the enum names as they are.
        /// </summary>
        private void QuietTimeType_Format(object sender, ListControlConvertEventArgs e)
        {
            if ((QuietTimeType)e.ListItem == QuietTimeType.None)
            {
                e.Value = "None";
            }
            else if ((QuietTimeType)e.ListItem == QuietTimeType.Schedule)
            {
                e.Value = "Schedule";
            }
            else if ((QuietTimeType)e.ListItem == QuietTimeType.AllDay)
            {
                e.Value = "All Day";
            }
        }

        /// <summary>
        /// Each day's combo handler refreshes all seven rows and the buttons, even while loading is
        /// set.
        /// </summary>
        private void mondayQuietComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void tuesdayQuietComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void wednesdayQuietComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void thursdayQuietComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void fridayQuietComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void saturdayQuietComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void sundayQuietComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void startDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // The guard skips UpdateUI while LoadUI sets picker values. Setting the flag during
            // the call stops a nested ValueChanged from running UpdateUI again.
            if (!loading)
            {
                loading = true;
                UpdateUI();
                loading = false;
            }
        }

        private void endDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                loading = true;
                UpdateUI();
                loading = false;
            }
        }

        /// <summary>
        /// Sets loading to suppress the picker handlers. The combo handlers still call UpdateUI as
        /// each row's selection is set.
        /// </summary>
        private void LoadUI()
        {
            loading = true;
            LoadControls(0, mondayQuietComboBox, mondayStartDateTimePicker, mondayEndDateTimePicker);
            LoadControls(1, tuesdayQuietComboBox, tuesdayStartDateTimePicker, tuesdayEndDateTimePicker);
            LoadControls(2, wednesdayQuietComboBox, wednesdayStartDateTimePicker, wednesdayEndDateTimePicker);
            LoadControls(3, thursdayQuietComboBox, thursdayStartDateTimePicker, thursdayEndDateTimePicker);
            LoadControls(4, fridayQuietComboBox, fridayStartDateTimePicker, fridayEndDateTimePicker);
            LoadControls(5, saturdayQuietComboBox, saturdayStartDateTimePicker, saturdayEndDateTimePicker);
            LoadControls(6, sundayQuietComboBox, sundayStartDateTimePicker, sundayEndDateTimePicker);
            loading = false;
        }

        private void LoadControls(int entryNumber, KryptonComboBox quietTimeCombo, KryptonDateTimePicker startDate, KryptonDateTimePicker endDate)
        {
            // Parsing uses a fixed US culture, so month/day order and the AM/PM designator do not
            // depend on the machine's locale.
            CultureInfo culture = CultureInfo.CreateSpecificCulture("en-US");
            culture.DateTimeFormat.ShortDatePattern = "MM/dd/yy";

            // Only StartQuiet decides the mode. A "Normal" or "Quiet" start is trusted to have a
            // matching end.
            if (presenceManagement.StartQuiet[entryNumber] == "Normal" || presenceManagement.StartQuiet[entryNumber] == "Quiet")
            {
                if (presenceManagement.StartQuiet[entryNumber] == "Normal")
                {
                    quietTimeCombo.SelectedItem = QuietTimeType.None;
                }
                else
                {
                    quietTimeCombo.SelectedItem = QuietTimeType.AllDay;
                }

                // The pickers are reset to midnight on a fixed date, so a later switch to Schedule
                // starts from 12:00 AM.
                startDate.Value = System.DateTime.Parse("1/1/1980 12:00 am", culture);
                endDate.Value = System.DateTime.Parse("1/1/1980 12:00 am", culture);


            }

            else
            {
                // A stored "09:05 PM" parses as 1/1/1980 9:05 PM. Only the time is used later, and
                // a string that is neither keyword nor a valid time makes DateTime.Parse throw.
                startDate.Value = System.DateTime.Parse("1/1/1980 " + presenceManagement.StartQuiet[entryNumber], culture);
                endDate.Value = System.DateTime.Parse("1/1/1980 " + presenceManagement.EndQuiet[entryNumber], culture);
                // The combo is set after the pickers, so the UpdateUI it triggers already sees
                // this row's loaded times.
                quietTimeCombo.SelectedItem = QuietTimeType.Schedule;
            }
        }

        /// <summary>
        /// Makes a pair of checkboxes mutually exclusive: checking one clears the other. The
        /// loading guard stops the second box's change event from coming back through here.
        /// </summary>
        private void AdjustCheckboxes(CheckBox changedCheckBox, CheckBox adjustCheckBox)
        {
            if (!loading)
            {
                loading = true;
                if (changedCheckBox.Checked)
                {
                    adjustCheckBox.Checked = false;
                }
                UpdateUI();
                loading = false;
            }
        }

        private void AdjustDateControls(KryptonDateTimePicker dateTimePicker, KryptonTextBox textBox)
        {
            dateTimePicker.Location = new System.Drawing.Point(textBox.Location.X, textBox.Location.Y);
        }

        /// <summary>
        /// Compares the on-screen choice for one day with the stored strings. It returns false when
        /// nothing is selected or the settings have not yet arrived.
        /// </summary>
        private bool CheckDirty(int entryNumber, KryptonComboBox quietTimeCombo, KryptonDateTimePicker startDate, KryptonDateTimePicker endDate)
        {
            bool isDirty = false;
            if (quietTimeCombo.SelectedItem != null && presenceManagement != null)
            {
                // Example: stored "10:00 PM" with None selected fails the first test and matches
                // the second, so the row is dirty. AllDay with a stored "Quiet" passes all three
                // tests and stays clean.
                if ((QuietTimeType)quietTimeCombo.SelectedItem == QuietTimeType.AllDay && presenceManagement.StartQuiet[entryNumber] != "Quiet")
                {
                    isDirty = true;
                }

                else if ((QuietTimeType)quietTimeCombo.SelectedItem != QuietTimeType.Schedule && presenceManagement.StartQuiet[entryNumber] != "Normal" && presenceManagement.StartQuiet[entryNumber] != "Quiet")
                {
                    isDirty = true;
                }

                else if ((QuietTimeType)quietTimeCombo.SelectedItem == QuietTimeType.None && presenceManagement.StartQuiet[entryNumber] != "Normal")
                {
                    isDirty = true;
                }

                // selected = sched, entry = normal or quiet
                if ((QuietTimeType)quietTimeCombo.SelectedItem == QuietTimeType.Schedule)
                {
                    // Switching from a stored keyword to Schedule always counts as a change,
                    // whatever the picker times are.
                    if (presenceManagement.StartQuiet[entryNumber] == "Quiet" || presenceManagement.StartQuiet[entryNumber] == "Normal")
                    {
                        isDirty = true;
                    }
                    // The comparison is exact string equality against the "hh:mm tt" invariant
                    // form that ApplyValues writes. With stored "10:00 PM" and the picker at 10:00
                    // PM, the row is not dirty.
                    if (presenceManagement.StartQuiet[entryNumber] != startDate.Value.ToString("hh:mm tt", CultureInfo.InvariantCulture))
                    {
                        isDirty = true;
                    }
                    if (presenceManagement.EndQuiet[entryNumber] != endDate.Value.ToString("hh:mm tt", CultureInfo.InvariantCulture))
                    {
                        isDirty = true;
                    }
                }
            }

            return isDirty;
        }

        private bool IsDirty()
        {
            // Stops at the first dirty day, checked from Monday to Sunday.
            bool isDirty = false;
            isDirty = CheckDirty(0, mondayQuietComboBox, mondayStartDateTimePicker, mondayEndDateTimePicker);
            if (!isDirty)
                isDirty = CheckDirty(1, tuesdayQuietComboBox, tuesdayStartDateTimePicker, tuesdayEndDateTimePicker);
            if (!isDirty)
                isDirty = CheckDirty(2, wednesdayQuietComboBox, wednesdayStartDateTimePicker, wednesdayEndDateTimePicker);
            if (!isDirty)
                isDirty = CheckDirty(3, thursdayQuietComboBox, thursdayStartDateTimePicker, thursdayEndDateTimePicker);
            if (!isDirty)
                isDirty = CheckDirty(4, fridayQuietComboBox, fridayStartDateTimePicker, fridayEndDateTimePicker);
            if (!isDirty)
                isDirty = CheckDirty(5, saturdayQuietComboBox, saturdayStartDateTimePicker, saturdayEndDateTimePicker);
            if (!isDirty)
                isDirty = CheckDirty(6, sundayQuietComboBox, sundayStartDateTimePicker, sundayEndDateTimePicker);

            return isDirty;
        }

        /// <summary>
        /// Does nothing when the combo has no selection. Otherwise exactly one of the pair, the
        /// text boxes or the pickers, is visible in the shared position.
        /// </summary>
        private void UpdateControls(KryptonComboBox quietTimeCombo, KryptonTextBox startTextBox, KryptonTextBox endTextBox, KryptonDateTimePicker startDate, KryptonDateTimePicker endDate)
        {
            if (quietTimeCombo.SelectedItem != null)
            {
                if ((QuietTimeType)quietTimeCombo.SelectedItem == QuietTimeType.AllDay)
                {
                    startTextBox.Text = "Quiet";
                    endTextBox.Text = "Quiet";
                    startTextBox.Visible = true;
                    endTextBox.Visible = true;
                    startDate.Visible = false;
                    endDate.Visible = false;
                }
                else if ((QuietTimeType)quietTimeCombo.SelectedItem == QuietTimeType.Schedule)
                {
                    startTextBox.Text = "";
                    endTextBox.Text = "";
                    startTextBox.Visible = false;
                    endTextBox.Visible = false;
                    startDate.Visible = true;
                    endDate.Visible = true;
                }
                else
                {
                    //QuietTimeType.None
                    startTextBox.Text = "Normal Routing";
                    endTextBox.Text = "Normal Routing";
                    startTextBox.Visible = true;
                    endTextBox.Visible = true;
                    startDate.Visible = false;
                    endDate.Visible = false;
                }
            }
        }

        private void UpdateUI()
        {
            UpdateControls(mondayQuietComboBox, mondayStartTextBox, mondayEndTextBox, mondayStartDateTimePicker, mondayEndDateTimePicker);
            UpdateControls(tuesdayQuietComboBox, tuesdayStartTextBox, tuesdayEndTextBox, tuesdayStartDateTimePicker, tuesdayEndDateTimePicker);
            UpdateControls(wednesdayQuietComboBox, wednesdayStartTextBox, wednesdayEndTextBox, wednesdayStartDateTimePicker, wednesdayEndDateTimePicker);
            UpdateControls(thursdayQuietComboBox, thursdayStartTextBox, thursdayEndTextBox, thursdayStartDateTimePicker, thursdayEndDateTimePicker);
            UpdateControls(fridayQuietComboBox, fridayStartTextBox, fridayEndTextBox, fridayStartDateTimePicker, fridayEndDateTimePicker);
            UpdateControls(saturdayQuietComboBox, saturdayStartTextBox, saturdayEndTextBox, saturdayStartDateTimePicker, saturdayEndDateTimePicker);
            UpdateControls(sundayQuietComboBox, sundayStartTextBox, sundayEndTextBox, sundayStartDateTimePicker, sundayEndDateTimePicker);

            // If dirty, both buttons are enabled. If clean in dialog mode, OK is disabled but
            // Cancel stays enabled. If clean outside dialog mode, both are disabled. IsDirty is
            // evaluated again inside the branch.
            if (IsDirty() || IsDialogMode)
            {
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
                applyButton.Enabled = false;
                revertButton.Enabled = false;
            }
        }
    }
}
