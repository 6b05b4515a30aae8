/*
 * Lets the user pick how the greeting reminder fires: disabled, at a chosen date and hour, or a
 * number of hours from now. The date picker, hour picker and hours box are kept in step:
 * CalcDateTime turns an hour count into a date and hour, CalcHours turns a date and hour back into
 * a count, and the _calculating flag stops the ValueChanged events these updates raise from
 * recursing. Startup subscribes to station programming events, and the first GeneralStation
 * notification loads the settings, records the baseline values and enables the view. Apply writes
 * the mode and hour count and commits; Revert restores the baseline, and UpdateUI sets control and
 * button states from the mode and IsDirty.
 */
using System;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.VIP7.PribeLor
{
  /// <summary>
  /// This is PribeLor's Reminders view.
  /// </summary>
  public partial class SetRemindersView : StationProgrammingBaseView
  {
    #region Fields

    /// <summary>
    /// Null until the first GeneralStation notification arrives; IsDirty treats null as nothing
    /// changed.
    /// </summary>
    private GeneralStationSettings generalStationSettings;

    /// <summary>
    /// Bounds of the selectable window, fixed once in the constructor and used to clamp every
    /// computed date.
    /// </summary>
    private DateTime _setMinTimeStamp;
    private DateTime _setMaxTimeStamp;


    /// <summary>
    /// Baseline values that IsDirty compares against and Revert restores; Apply and the settings
    /// notification reset them.
    /// </summary>
    DateTime _originalDate;
    DateTime _originalTime;
    int _originalHours;

    /// <summary>
    /// Calculating flag.
    /// </summary>
    bool _calculating = false;

    #endregion Fields


    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public SetRemindersView()
    {
      InitializeComponent();
      // Stays disabled until settings have been loaded in the station programming handler.
      Enabled = false;

      // Default the Set Reminder constraints to the future and the current time should be the minimum
      DateTime now = DateTime.Now;
      int year = now.Year;
      int month = now.Month;
      int day = now.Day;
      int hour = now.Hour;
      // Truncated to the whole hour. At 14:37 the minimum is today 14:00 and the maximum, 500
      // hours on, is 21 days later at 10:00.
      _setMinTimeStamp = new DateTime(year, month, day, hour, 0, 0);
      _setMaxTimeStamp = _setMinTimeStamp + new TimeSpan(500, 0, 0); // 500 hours from now

      datePickerKryptonDateTimePicker.MinDate = _setMinTimeStamp;
      datePickerKryptonDateTimePicker.MaxDate = _setMaxTimeStamp;

      // The hour picker gets full date bounds too, because DateTimePicker bounds are compared as
      // whole DateTime values.
      timePickerKryptonDateTimePicker.MinDate = _setMinTimeStamp;
      timePickerKryptonDateTimePicker.MaxDate = _setMaxTimeStamp;

      // Provisional baseline; the settings notification overwrites it with values derived from the
      // stored hour count.
      _originalDate = datePickerKryptonDateTimePicker.Value;
      _originalTime = timePickerKryptonDateTimePicker.Value;

      _originalHours = (int)activateHoursKryptonNumericUpDown.Value;

      // Checking this raises its CheckedChanged handler, which moves the pickers to the current
      // hour.
      disableReminderKryptonRadioButton.Checked = true;
    }

    #endregion // Constructor


    #region Initialization and Shutdown overrides

    /// <summary>
    /// Used to tell this view to initialize for use in dialog mode
    /// </summary>
    /// <param name="width">Return dialog width here</param>
    /// <param name="height">Return dialog height here</param>
    public override void InitializeDialogMode(ref int width, ref int height)
    {
      // Size the hosting dialog should use for this view.
      width = 290;
      height = 302;

      // Replace traditional apply button with OK button
      applyKryptonButton.Text = "OK";
      // In dialog mode the two buttons close the dialog, as applyKryptonButton_Click and
      // revertKryptonButton_Click show.
      revertKryptonButton.Text = "Cancel";

      // Hide (empty) the title
      titleKryptonGroupBox.Text = "";
    }

    /// <summary>
    /// Startup this view.
    /// </summary>
    public override void Startup()
    {
      // The handler is attached before Refresh is requested, so a GeneralStation notification that
      // follows the request reaches this view.
      ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
      GeneralStationSettings.Refresh();
    }

    /// <summary>
    /// Shutdown this view.
    /// </summary>
    public override void Shutdown()
    {
      // Detaches the handler added in Startup so the view stops reacting to notifications.
      ElroZoTapi.StationProgrammingEvent -= ElroZoTapi_StationProgrammingEvent;
    }

    #endregion // Initialization and Shutdown overrides


    #region Form Events

    /// <summary>
    /// Handle click event.
    /// </summary>
    private void disableReminderKryptonRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      // Skipped while another method is already updating controls, such as Revert or the settings
      // load.
      if (!_calculating)
      {
        _calculating = true;
        // Resets the date and hour pickers to the current whole hour. The hours box then gets the
        // difference from now, which is zero or just below it, clamped to the box's minimum.
        CalcDateTime(DateTime.Now, 0);
        CalcHours(DateTime.Now);
        _calculating = false;
      }

      UpdateUI();
    }

    /// <summary>
    /// Handle click event.
    /// </summary>
    private void activateOnDateKryptonRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      UpdateUI();
    }

    /// <summary>
    /// Handle click event.
    /// </summary>
    private void activateHoursKryptonRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      UpdateUI();
    }

    /// <summary>
    /// Handle value changed event.
    /// </summary>
    private void datePickerKryptonDateTimePicker_ValueChanged(object sender, EventArgs e)
    {
      // The guard keeps the picker assignments inside CalcDateTime from re-entering this handler.
      if (!_calculating)
      {
        _calculating = true;
        CalcDateTime();
        _calculating = false;
      }

      UpdateUI();
    }

    /// <summary>
    /// Handle value changed event.
    /// </summary>
    private void timePickerKryptonDateTimePicker_ValueChanged(object sender, EventArgs e)
    {
      if (!_calculating)
      {
        _calculating = true;
        try
        {
          int hour = timePickerKryptonDateTimePicker.Value.Hour;
          int year = datePickerKryptonDateTimePicker.Value.Year;
          int month = datePickerKryptonDateTimePicker.Value.Month;
          int day = datePickerKryptonDateTimePicker.Value.Day;
          // Combines the date from one picker with the hour from the other; minutes and seconds
          // are dropped.
          DateTime calcDateTime = new DateTime(year, month, day, hour, 0, 0);

          // Clamps to the window. With the maximum at 10:00 on its last day, choosing 23:00 on
          // that day yields 10:00.
          if (calcDateTime > _setMaxTimeStamp)
            calcDateTime = _setMaxTimeStamp;
          if (calcDateTime < _setMinTimeStamp)
            calcDateTime = _setMinTimeStamp;

          datePickerKryptonDateTimePicker.Value = calcDateTime;
          // Both pickers end up holding the same full DateTime, not only matching parts.
          timePickerKryptonDateTimePicker.Value = datePickerKryptonDateTimePicker.Value;

          CalcHours(datePickerKryptonDateTimePicker.Value);
        }
        catch
        {
        }
        _calculating = false;
      }

      UpdateUI();
    }

    /// <summary>
    /// Handle value changed event.
    /// </summary>
    private void activateHoursKryptonNumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (!_calculating)
      {
        _calculating = true;
        // Example: at 14:37, 5 hours gives today 19:00 in both pickers.
        int hours = (int)activateHoursKryptonNumericUpDown.Value;

        CalcDateTime(DateTime.Now, hours);
        _calculating = false;
      }

      UpdateUI();
    }

    /// <summary>
    /// Handle key event.
    /// </summary>
    private void activateHoursKryptonNumericUpDown_KeyUp(object sender, KeyEventArgs e)
    {
      int hours = (int)activateHoursKryptonNumericUpDown.Value;
      hours = 0;
    }

    /// <summary>
    /// Handle click event.
    /// </summary>
    private void applyKryptonButton_Click(object sender, EventArgs e)
    {
      // The applied values become the new baseline, so IsDirty reports false until the user edits
      // again.
      _originalDate = datePickerKryptonDateTimePicker.Value;
      _originalTime = timePickerKryptonDateTimePicker.Value;
      _originalHours = (int)activateHoursKryptonNumericUpDown.Value;

      if (disableReminderKryptonRadioButton.Checked)
        generalStationSettings.ReminderType = LorritorPersonalGreetingReminderType.Disabled;
      else if (activateOnDateKryptonRadioButton.Checked)
        generalStationSettings.ReminderType = LorritorPersonalGreetingReminderType.DateTime;
      else if (activateHoursKryptonRadioButton.Checked)
        generalStationSettings.ReminderType = LorritorPersonalGreetingReminderType.Hours;

      // The hour count is stored in every mode; in date mode it is the count CalcHours derived
      // from the pickers.
      generalStationSettings.GreetingReminder = (int)activateHoursKryptonNumericUpDown.Value;

      generalStationSettings.Commit();

      // In dialog mode the result goes to the hosting dialog instead of refreshing the buttons.
      if (IsDialogMode)
        ParentDialog.DialogResult = DialogResult.OK;
      else
        UpdateUI();
    }

    /// <summary>
    /// Handle click event.
    /// </summary>
    private void revertKryptonButton_Click(object sender, EventArgs e)
    {
      if (IsDialogMode)
        ParentDialog.DialogResult = DialogResult.Cancel;
      else
      {
        // Set before restoring values so the ValueChanged and CheckedChanged handlers do not
        // recalculate over them.
        _calculating = true;
        datePickerKryptonDateTimePicker.Value = _originalDate;
        timePickerKryptonDateTimePicker.Value = _originalTime;
        activateHoursKryptonNumericUpDown.Value = _originalHours;

        // The mode comes from the settings object, not from a field of this view.
        if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.Disabled)
          disableReminderKryptonRadioButton.Checked = true;
        else if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.DateTime)
          activateOnDateKryptonRadioButton.Checked = true;
        else if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.Hours)
          activateHoursKryptonRadioButton.Checked = true;

        _calculating = false;

        UpdateUI();
      }
    }

    #endregion // Form Events


    #region Functions

    /// <summary>
    /// ElroZoTapi_StationProgrammingEvent
    /// </summary>
    /// <param name="stationProgrammingEventEventArg">StationProgrammingEventArgs</param>
    private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
    {
      // Other notification types are ignored.
      if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.GeneralStation)
      {
        _calculating = true;
        // Kept for later reads and for Apply, which changes and commits this object.
        generalStationSettings = (GeneralStationSettings)stationProgrammingEventEventArg.StationProgrammingBase;

        if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.Disabled)
          disableReminderKryptonRadioButton.Checked = true;
        else if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.DateTime)
          activateOnDateKryptonRadioButton.Checked = true;
        else if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.Hours)
          activateHoursKryptonRadioButton.Checked = true;

        activateHoursKryptonNumericUpDown.Value = generalStationSettings.GreetingReminder;

        _originalHours = generalStationSettings.GreetingReminder;

        // Normalises the loaded state: zero hours forces Disabled, and a positive count saved as
        // Disabled becomes Hours. The type is changed in memory without Commit, so IsDirty
        // compares the radio buttons against the normalised type.
        if (_originalHours == 0)
        {
          disableReminderKryptonRadioButton.Checked = true;
          generalStationSettings.ReminderType = LorritorPersonalGreetingReminderType.Disabled;
        }
        else if (_originalHours > 0 && generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.Disabled)
        {
          activateHoursKryptonRadioButton.Checked = true;
          generalStationSettings.ReminderType = LorritorPersonalGreetingReminderType.Hours;
        }

        // The baseline date and hour come from now plus the stored count, not from a stored date.
        DateTime calcDateTime = CalcDateTime(DateTime.Now, generalStationSettings.GreetingReminder);
        _originalDate = calcDateTime;
        _originalTime = calcDateTime;
        _calculating = false;

        UpdateUI();
        // The view becomes usable only once settings have loaded.
        Enabled = true;
      }
    }

    /// <summary>
    /// This function calculates the date to use when to set the next greeting.
    /// </summary>
    private DateTime CalcDateTime(DateTime dateCalc, int calcHours)
    {
      int year = dateCalc.Year;
      int month = dateCalc.Month;
      int day = dateCalc.Day;
      int hour = dateCalc.Hour;
      // Truncated to the whole hour before the count is added.
      DateTime calcDateTime = new DateTime(year, month, day, hour, 0, 0);
      calcDateTime = calcDateTime + new TimeSpan(calcHours, 0, 0);
      // Only the upper bound is applied here; callers pass the current time, which is already at
      // or past the minimum.
      if (calcDateTime > _setMaxTimeStamp)
        calcDateTime = _setMaxTimeStamp;
      // These assignments raise ValueChanged; callers set _calculating first so the handlers skip
      // recalculation.
      datePickerKryptonDateTimePicker.Value = calcDateTime;
      timePickerKryptonDateTimePicker.Value = calcDateTime;
      return calcDateTime;
    }

    /// <summary>
    /// This function calculates the date to use when to set the next greeting.
    /// </summary>
    private void CalcDateTime()
    {
      try
      {
        int hour = timePickerKryptonDateTimePicker.Value.Hour;
        int year = datePickerKryptonDateTimePicker.Value.Year;
        int month = datePickerKryptonDateTimePicker.Value.Month;
        int day = datePickerKryptonDateTimePicker.Value.Day;
        // Date from one picker and hour from the other, as in
        // timePickerKryptonDateTimePicker_ValueChanged.
        DateTime calcDateTime = new DateTime(year, month, day, hour, 0, 0);

        if (calcDateTime > _setMaxTimeStamp)
          calcDateTime = _setMaxTimeStamp;
        if (calcDateTime < _setMinTimeStamp)
          calcDateTime = _setMinTimeStamp;

        datePickerKryptonDateTimePicker.Value = calcDateTime;
        timePickerKryptonDateTimePicker.Value = datePickerKryptonDateTimePicker.Value;

        // Updates the hours box to match the newly chosen date and hour.
        CalcHours(datePickerKryptonDateTimePicker.Value);
      }
      catch
      {
      }
    }

    /// <summary>
    /// This function calculates the hours to use when to set the next greeting.
    /// </summary>
    private int CalcHours(DateTime dateTime)
    {
      TimeSpan span = dateTime - DateTime.Now;
      // Casting truncates, and any leftover minutes round up. With a target of 17:00 at 14:37 the
      // span is 2h23m, so 2 becomes 3.
      int hours = (int)span.TotalHours;
      if (span.Minutes > 0)
        hours++;
      // Clamped to the hours box's own range, whose maximum is 500, so the Value assignment stays
      // in range.
      hours = Math.Max((int)activateHoursKryptonNumericUpDown.Minimum, Math.Min(hours, (int)activateHoursKryptonNumericUpDown.Maximum));
      activateHoursKryptonNumericUpDown.Value = hours;
      return hours;
    }

    /// <summary>
    /// This function refreshes the User Interface based on data.
    /// </summary>
    private void UpdateUI()
    {
      // Only the inputs for the selected mode are enabled.
      if (disableReminderKryptonRadioButton.Checked)
      {
        datePickerKryptonDateTimePicker.Enabled = false;
        timePickerKryptonDateTimePicker.Enabled = false;
        activateHoursKryptonNumericUpDown.Enabled = false;
      }
      else if (activateOnDateKryptonRadioButton.Checked)
      {
        datePickerKryptonDateTimePicker.Enabled = true;
        timePickerKryptonDateTimePicker.Enabled = true;
        activateHoursKryptonNumericUpDown.Enabled = false;
      }
      else if (activateHoursKryptonRadioButton.Checked)
      {
        datePickerKryptonDateTimePicker.Enabled = false;
        timePickerKryptonDateTimePicker.Enabled = false;
        activateHoursKryptonNumericUpDown.Enabled = true;
      }

      // In dialog mode Cancel stays enabled and OK follows IsDirty; otherwise both buttons follow
      // IsDirty.
      if (IsDirty() || IsDialogMode)
      {
        if (IsDirty())
          applyKryptonButton.Enabled = true;
        else
          applyKryptonButton.Enabled = false;
        revertKryptonButton.Enabled = true;
      }
      else
      {
        applyKryptonButton.Enabled = false;
        revertKryptonButton.Enabled = false;
      }
    }

    /// <summary>
    /// This function determines if anything on screen is dirty.
    /// </summary>
    private bool IsDirty()
    {
      bool dirty = false;
      if (generalStationSettings != null)
      {
        DateTime datePickerValue = datePickerKryptonDateTimePicker.Value;
        DateTime timePickerValue = timePickerKryptonDateTimePicker.Value;
        // Only the calendar date and the hour are compared; minutes and seconds never count as a
        // change.
        if (_originalDate.Date.CompareTo(datePickerValue.Date) != 0)
          dirty = true;
        if (_originalTime.Hour != timePickerValue.Hour)
          dirty = true;
        if (_originalHours != (int)activateHoursKryptonNumericUpDown.Value)
          dirty = true;
        // A mode change counts as a change when the radio for the stored type is no longer
        // checked.
        if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.Disabled && !disableReminderKryptonRadioButton.Checked)
          dirty = true;
        if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.DateTime && !activateOnDateKryptonRadioButton.Checked)
          dirty = true;
        if (generalStationSettings.ReminderType == LorritorPersonalGreetingReminderType.Hours && !activateHoursKryptonRadioButton.Checked)
          dirty = true;
      }
      return dirty;
    }

    #endregion // Functions
  }
}
