namespace Lorritor.VIP7.PribeLor
{
  partial class SetRemindersView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.titleKryptonGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
      this.activateHoursKryptonNumericUpDown = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
      this.activateHoursKryptonRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
      this.timePickerKryptonDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
      this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
      this.datePickerKryptonDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
      this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
      this.activateOnDateKryptonRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
      this.disableReminderKryptonRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
      this.revertKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.applyKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
      this.kryptonPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.titleKryptonGroupBox)).BeginInit();
      this.titleKryptonGroupBox.Panel.SuspendLayout();
      this.titleKryptonGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // kryptonPanel
      // 
      this.kryptonPanel.Controls.Add(this.titleKryptonGroupBox);
      this.kryptonPanel.Controls.Add(this.revertKryptonButton);
      this.kryptonPanel.Controls.Add(this.applyKryptonButton);
      this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
      this.kryptonPanel.Name = "kryptonPanel";
      this.kryptonPanel.Size = new System.Drawing.Size(287, 276);
      this.kryptonPanel.TabIndex = 3;
      // 
      // titleKryptonGroupBox
      // 
      this.titleKryptonGroupBox.CaptionOverlap = 0D;
      this.titleKryptonGroupBox.Location = new System.Drawing.Point(6, 3);
      this.titleKryptonGroupBox.Name = "titleKryptonGroupBox";
      // 
      // titleKryptonGroupBox.Panel
      // 
      this.titleKryptonGroupBox.Panel.Controls.Add(this.activateHoursKryptonNumericUpDown);
      this.titleKryptonGroupBox.Panel.Controls.Add(this.activateHoursKryptonRadioButton);
      this.titleKryptonGroupBox.Panel.Controls.Add(this.timePickerKryptonDateTimePicker);
      this.titleKryptonGroupBox.Panel.Controls.Add(this.kryptonLabel2);
      this.titleKryptonGroupBox.Panel.Controls.Add(this.datePickerKryptonDateTimePicker);
      this.titleKryptonGroupBox.Panel.Controls.Add(this.kryptonLabel1);
      this.titleKryptonGroupBox.Panel.Controls.Add(this.activateOnDateKryptonRadioButton);
      this.titleKryptonGroupBox.Panel.Controls.Add(this.disableReminderKryptonRadioButton);
      this.titleKryptonGroupBox.Size = new System.Drawing.Size(270, 227);
      this.titleKryptonGroupBox.TabIndex = 0;
      this.titleKryptonGroupBox.Values.Heading = "Set Greeting Reminders";
      // 
      // activateHoursKryptonNumericUpDown
      // 
      this.activateHoursKryptonNumericUpDown.Location = new System.Drawing.Point(113, 162);
      this.activateHoursKryptonNumericUpDown.Maximum = new decimal(new int[] {
      500,
      0,
      0,
      0});
      this.activateHoursKryptonNumericUpDown.Name = "activateHoursKryptonNumericUpDown";
      this.activateHoursKryptonNumericUpDown.Size = new System.Drawing.Size(101, 22);
      this.activateHoursKryptonNumericUpDown.TabIndex = 7;
      this.activateHoursKryptonNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.activateHoursKryptonNumericUpDown.ValueChanged += new System.EventHandler(this.activateHoursKryptonNumericUpDown_ValueChanged);
      this.activateHoursKryptonNumericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.activateHoursKryptonNumericUpDown_KeyUp);
      // 
      // activateHoursKryptonRadioButton
      // 
      this.activateHoursKryptonRadioButton.Location = new System.Drawing.Point(22, 136);
      this.activateHoursKryptonRadioButton.Name = "activateHoursKryptonRadioButton";
      this.activateHoursKryptonRadioButton.Size = new System.Drawing.Size(159, 20);
      this.activateHoursKryptonRadioButton.TabIndex = 6;
      this.activateHoursKryptonRadioButton.Values.Text = "Activate hours from now:";
      this.activateHoursKryptonRadioButton.CheckedChanged += new System.EventHandler(this.activateHoursKryptonRadioButton_CheckedChanged);
      // 
      // timePickerKryptonDateTimePicker
      // 
      this.timePickerKryptonDateTimePicker.CustomFormat = "hh tt";
      this.timePickerKryptonDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.timePickerKryptonDateTimePicker.Location = new System.Drawing.Point(113, 100);
      this.timePickerKryptonDateTimePicker.Name = "timePickerKryptonDateTimePicker";
      this.timePickerKryptonDateTimePicker.ShowUpDown = true;
      this.timePickerKryptonDateTimePicker.Size = new System.Drawing.Size(101, 21);
      this.timePickerKryptonDateTimePicker.TabIndex = 5;
      this.timePickerKryptonDateTimePicker.ValueChanged += new System.EventHandler(this.timePickerKryptonDateTimePicker_ValueChanged);
      // 
      // kryptonLabel2
      // 
      this.kryptonLabel2.Location = new System.Drawing.Point(65, 99);
      this.kryptonLabel2.Name = "kryptonLabel2";
      this.kryptonLabel2.Size = new System.Drawing.Size(40, 20);
      this.kryptonLabel2.TabIndex = 4;
      this.kryptonLabel2.Values.Text = "Time:";
      // 
      // datePickerKryptonDateTimePicker
      // 
      this.datePickerKryptonDateTimePicker.CustomFormat = "MM/dd/yyyy";
      this.datePickerKryptonDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.datePickerKryptonDateTimePicker.Location = new System.Drawing.Point(113, 73);
      this.datePickerKryptonDateTimePicker.Name = "datePickerKryptonDateTimePicker";
      this.datePickerKryptonDateTimePicker.Size = new System.Drawing.Size(101, 21);
      this.datePickerKryptonDateTimePicker.TabIndex = 3;
      this.datePickerKryptonDateTimePicker.ValueChanged += new System.EventHandler(this.datePickerKryptonDateTimePicker_ValueChanged);
      // 
      // kryptonLabel1
      // 
      this.kryptonLabel1.Location = new System.Drawing.Point(66, 73);
      this.kryptonLabel1.Name = "kryptonLabel1";
      this.kryptonLabel1.Size = new System.Drawing.Size(39, 20);
      this.kryptonLabel1.TabIndex = 2;
      this.kryptonLabel1.Values.Text = "Date:";
      // 
      // activateOnDateKryptonRadioButton
      // 
      this.activateOnDateKryptonRadioButton.Location = new System.Drawing.Point(22, 47);
      this.activateOnDateKryptonRadioButton.Name = "activateOnDateKryptonRadioButton";
      this.activateOnDateKryptonRadioButton.Size = new System.Drawing.Size(111, 20);
      this.activateOnDateKryptonRadioButton.TabIndex = 1;
      this.activateOnDateKryptonRadioButton.Values.Text = "Activate on date";
      // 
      // disableReminderKryptonRadioButton
      // 
      this.disableReminderKryptonRadioButton.Location = new System.Drawing.Point(22, 16);
      this.disableReminderKryptonRadioButton.Name = "disableReminderKryptonRadioButton";
      this.disableReminderKryptonRadioButton.Size = new System.Drawing.Size(62, 20);
      this.disableReminderKryptonRadioButton.TabIndex = 0;
      this.disableReminderKryptonRadioButton.Values.Text = "Disable";
      this.disableReminderKryptonRadioButton.CheckedChanged += new System.EventHandler(this.disableReminderKryptonRadioButton_CheckedChanged);
      // 
      // revertKryptonButton
      // 
      this.revertKryptonButton.Location = new System.Drawing.Point(201, 240);
      this.revertKryptonButton.Name = "revertKryptonButton";
      this.revertKryptonButton.Size = new System.Drawing.Size(75, 25);
      this.revertKryptonButton.TabIndex = 1;
      this.revertKryptonButton.Values.Text = "Revert";
      this.revertKryptonButton.Click += new System.EventHandler(this.revertKryptonButton_Click);
      // 
      // applyKryptonButton
      // 
      this.applyKryptonButton.Location = new System.Drawing.Point(120, 240);
      this.applyKryptonButton.Name = "applyKryptonButton";
      this.applyKryptonButton.Size = new System.Drawing.Size(75, 25);
      this.applyKryptonButton.TabIndex = 0;
      this.applyKryptonButton.Values.Text = "Apply";
      this.applyKryptonButton.Click += new System.EventHandler(this.applyKryptonButton_Click);
      // 
      // SetRemindersView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.kryptonPanel);
      this.Name = "SetRemindersView";
      this.Size = new System.Drawing.Size(287, 276);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
      this.kryptonPanel.ResumeLayout(false);
      this.titleKryptonGroupBox.Panel.ResumeLayout(false);
      this.titleKryptonGroupBox.Panel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.titleKryptonGroupBox)).EndInit();
      this.titleKryptonGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
    private ComponentFactory.Krypton.Toolkit.KryptonButton revertKryptonButton;
    private ComponentFactory.Krypton.Toolkit.KryptonButton applyKryptonButton;
    private ComponentFactory.Krypton.Toolkit.KryptonGroupBox titleKryptonGroupBox;
    private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown activateHoursKryptonNumericUpDown;
    private ComponentFactory.Krypton.Toolkit.KryptonRadioButton activateHoursKryptonRadioButton;
    private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker timePickerKryptonDateTimePicker;
    private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
    private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker datePickerKryptonDateTimePicker;
    private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
    private ComponentFactory.Krypton.Toolkit.KryptonRadioButton activateOnDateKryptonRadioButton;
    private ComponentFactory.Krypton.Toolkit.KryptonRadioButton disableReminderKryptonRadioButton;
  }
}
