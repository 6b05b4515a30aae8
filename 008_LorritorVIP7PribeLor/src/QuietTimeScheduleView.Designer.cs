using ComponentFactory.Krypton.Toolkit;

namespace Lorritor.VIP7.PribeLor
{
    partial class QuietTimeScheduleView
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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.revertButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.applyButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.clearAllButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.titleGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.sundayEndDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.sundayQuietComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.sundayStartDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.sundayEndTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.saturdayEndDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.sundayStartTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.saturdayStartDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.fridayEndDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.saturdayQuietComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.fridayStartDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.saturdayEndTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.thursdayEndDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.saturdayStartTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.thursdayStartDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.wednesdayEndDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.fridayQuietComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.wednesdayStartDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.fridayEndTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.tuesdayEndDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.fridayStartTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.tuesdayStartDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.mondayEndDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.mondayStartDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.thursdayQuietComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.thursdayEndTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.thursdayStartTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.wednesdayQuietComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.wednesdayEndTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.wednesdayStartTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.tuesdayQuietComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.tuesdayEndTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.tuesdayStartTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.mondayQuietComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.mondayEndTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.mondayStartTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).BeginInit();
            this.titleGroupBox.Panel.SuspendLayout();
            this.titleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sundayQuietComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saturdayQuietComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fridayQuietComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thursdayQuietComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wednesdayQuietComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tuesdayQuietComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mondayQuietComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.kryptonLabel10);
            this.kryptonPanel.Controls.Add(this.revertButton);
            this.kryptonPanel.Controls.Add(this.applyButton);
            this.kryptonPanel.Controls.Add(this.clearAllButton);
            this.kryptonPanel.Controls.Add(this.titleGroupBox);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(612, 290);
            this.kryptonPanel.TabIndex = 45;
            // 
            // revertButton
            // 
            this.revertButton.Location = new System.Drawing.Point(374, 257);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size(75, 25);
            this.revertButton.TabIndex = 3;
            this.revertButton.Values.Text = "Revert";
            this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(293, 258);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 25);
            this.applyButton.TabIndex = 2;
            this.applyButton.Values.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // clearAllButton
            // 
            this.clearAllButton.Location = new System.Drawing.Point(16, 258);
            this.clearAllButton.Name = "clearAllButton";
            this.clearAllButton.Size = new System.Drawing.Size(90, 25);
            this.clearAllButton.TabIndex = 1;
            this.clearAllButton.Values.Text = "Clear All";
            this.clearAllButton.Click += new System.EventHandler(this.clearAllButton_Click);
            // 
            // titleGroupBox
            // 
            this.titleGroupBox.Location = new System.Drawing.Point(0, 3);
            this.titleGroupBox.Name = "titleGroupBox";
            // 
            // titleGroupBox.Panel
            // 
            this.titleGroupBox.Panel.Controls.Add(this.sundayEndDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.sundayQuietComboBox);
            this.titleGroupBox.Panel.Controls.Add(this.sundayStartDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.sundayEndTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.saturdayEndDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.sundayStartTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.saturdayStartDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel9);
            this.titleGroupBox.Panel.Controls.Add(this.fridayEndDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.saturdayQuietComboBox);
            this.titleGroupBox.Panel.Controls.Add(this.fridayStartDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.saturdayEndTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.thursdayEndDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.saturdayStartTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.thursdayStartDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel8);
            this.titleGroupBox.Panel.Controls.Add(this.wednesdayEndDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.fridayQuietComboBox);
            this.titleGroupBox.Panel.Controls.Add(this.wednesdayStartDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.fridayEndTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.tuesdayEndDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.fridayStartTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.tuesdayStartDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel7);
            this.titleGroupBox.Panel.Controls.Add(this.mondayEndDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.mondayStartDateTimePicker);
            this.titleGroupBox.Panel.Controls.Add(this.thursdayQuietComboBox);
            this.titleGroupBox.Panel.Controls.Add(this.thursdayEndTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.thursdayStartTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel6);
            this.titleGroupBox.Panel.Controls.Add(this.wednesdayQuietComboBox);
            this.titleGroupBox.Panel.Controls.Add(this.wednesdayEndTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.wednesdayStartTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel5);
            this.titleGroupBox.Panel.Controls.Add(this.tuesdayQuietComboBox);
            this.titleGroupBox.Panel.Controls.Add(this.tuesdayEndTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.tuesdayStartTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel4);
            this.titleGroupBox.Panel.Controls.Add(this.mondayQuietComboBox);
            this.titleGroupBox.Panel.Controls.Add(this.mondayEndTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.mondayStartTextBox);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel3);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel2);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel1);
            this.titleGroupBox.Size = new System.Drawing.Size(475, 247);
            this.titleGroupBox.TabIndex = 0;
            this.titleGroupBox.Values.Heading = "Schedule";
            // 
            // sundayEndDateTimePicker
            // 
            this.sundayEndDateTimePicker.CustomFormat = "h:mm tt";
            this.sundayEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.sundayEndDateTimePicker.Location = new System.Drawing.Point(254, 191);
            this.sundayEndDateTimePicker.Name = "sundayEndDateTimePicker";
            this.sundayEndDateTimePicker.ShowUpDown = true;
            this.sundayEndDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.sundayEndDateTimePicker.TabIndex = 17;
            this.sundayEndDateTimePicker.ValueChanged += new System.EventHandler(this.endDateTimePicker_ValueChanged);
            // 
            // sundayQuietComboBox
            // 
            this.sundayQuietComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sundayQuietComboBox.DropDownWidth = 121;
            this.sundayQuietComboBox.Location = new System.Drawing.Point(338, 188);
            this.sundayQuietComboBox.Name = "sundayQuietComboBox";
            this.sundayQuietComboBox.Size = new System.Drawing.Size(121, 21);
            this.sundayQuietComboBox.TabIndex = 29;
            this.sundayQuietComboBox.SelectedIndexChanged += new System.EventHandler(this.sundayQuietComboBox_SelectedIndexChanged);
            // 
            // sundayStartDateTimePicker
            // 
            this.sundayStartDateTimePicker.CustomFormat = "h:mm tt";
            this.sundayStartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.sundayStartDateTimePicker.Location = new System.Drawing.Point(126, 191);
            this.sundayStartDateTimePicker.Name = "sundayStartDateTimePicker";
            this.sundayStartDateTimePicker.ShowUpDown = true;
            this.sundayStartDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.sundayStartDateTimePicker.TabIndex = 16;
            this.sundayStartDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // sundayEndTextBox
            // 
            this.sundayEndTextBox.Enabled = false;
            this.sundayEndTextBox.Location = new System.Drawing.Point(231, 189);
            this.sundayEndTextBox.Name = "sundayEndTextBox";
            this.sundayEndTextBox.ReadOnly = true;
            this.sundayEndTextBox.Size = new System.Drawing.Size(100, 20);
            this.sundayEndTextBox.TabIndex = 28;
            this.sundayEndTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sundayEndTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // saturdayEndDateTimePicker
            // 
            this.saturdayEndDateTimePicker.CustomFormat = "h:mm tt";
            this.saturdayEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.saturdayEndDateTimePicker.Location = new System.Drawing.Point(254, 162);
            this.saturdayEndDateTimePicker.Name = "saturdayEndDateTimePicker";
            this.saturdayEndDateTimePicker.ShowUpDown = true;
            this.saturdayEndDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.saturdayEndDateTimePicker.TabIndex = 15;
            this.saturdayEndDateTimePicker.ValueChanged += new System.EventHandler(this.endDateTimePicker_ValueChanged);
            // 
            // sundayStartTextBox
            // 
            this.sundayStartTextBox.Enabled = false;
            this.sundayStartTextBox.Location = new System.Drawing.Point(116, 189);
            this.sundayStartTextBox.Name = "sundayStartTextBox";
            this.sundayStartTextBox.ReadOnly = true;
            this.sundayStartTextBox.Size = new System.Drawing.Size(100, 20);
            this.sundayStartTextBox.TabIndex = 27;
            this.sundayStartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sundayStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // saturdayStartDateTimePicker
            // 
            this.saturdayStartDateTimePicker.CustomFormat = "h:mm tt";
            this.saturdayStartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.saturdayStartDateTimePicker.Location = new System.Drawing.Point(126, 162);
            this.saturdayStartDateTimePicker.Name = "saturdayStartDateTimePicker";
            this.saturdayStartDateTimePicker.ShowUpDown = true;
            this.saturdayStartDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.saturdayStartDateTimePicker.TabIndex = 14;
            this.saturdayStartDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // kryptonLabel9
            // 
            this.kryptonLabel9.Location = new System.Drawing.Point(21, 189);
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Size = new System.Drawing.Size(51, 20);
            this.kryptonLabel9.TabIndex = 26;
            this.kryptonLabel9.Values.Text = "Sunday";
            // 
            // fridayEndDateTimePicker
            // 
            this.fridayEndDateTimePicker.CustomFormat = "h:mm tt";
            this.fridayEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.fridayEndDateTimePicker.Location = new System.Drawing.Point(254, 139);
            this.fridayEndDateTimePicker.Name = "fridayEndDateTimePicker";
            this.fridayEndDateTimePicker.ShowUpDown = true;
            this.fridayEndDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.fridayEndDateTimePicker.TabIndex = 13;
            this.fridayEndDateTimePicker.ValueChanged += new System.EventHandler(this.endDateTimePicker_ValueChanged);
            // 
            // saturdayQuietComboBox
            // 
            this.saturdayQuietComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.saturdayQuietComboBox.DropDownWidth = 121;
            this.saturdayQuietComboBox.Location = new System.Drawing.Point(338, 160);
            this.saturdayQuietComboBox.Name = "saturdayQuietComboBox";
            this.saturdayQuietComboBox.Size = new System.Drawing.Size(121, 21);
            this.saturdayQuietComboBox.TabIndex = 25;
            this.saturdayQuietComboBox.SelectedIndexChanged += new System.EventHandler(this.saturdayQuietComboBox_SelectedIndexChanged);
            // 
            // fridayStartDateTimePicker
            // 
            this.fridayStartDateTimePicker.CustomFormat = "h:mm tt";
            this.fridayStartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.fridayStartDateTimePicker.Location = new System.Drawing.Point(126, 139);
            this.fridayStartDateTimePicker.Name = "fridayStartDateTimePicker";
            this.fridayStartDateTimePicker.ShowUpDown = true;
            this.fridayStartDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.fridayStartDateTimePicker.TabIndex = 12;
            this.fridayStartDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // saturdayEndTextBox
            // 
            this.saturdayEndTextBox.Enabled = false;
            this.saturdayEndTextBox.Location = new System.Drawing.Point(231, 161);
            this.saturdayEndTextBox.Name = "saturdayEndTextBox";
            this.saturdayEndTextBox.ReadOnly = true;
            this.saturdayEndTextBox.Size = new System.Drawing.Size(100, 20);
            this.saturdayEndTextBox.TabIndex = 24;
            this.saturdayEndTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.saturdayEndTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // thursdayEndDateTimePicker
            // 
            this.thursdayEndDateTimePicker.CustomFormat = "h:mm tt";
            this.thursdayEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.thursdayEndDateTimePicker.Location = new System.Drawing.Point(254, 110);
            this.thursdayEndDateTimePicker.Name = "thursdayEndDateTimePicker";
            this.thursdayEndDateTimePicker.ShowUpDown = true;
            this.thursdayEndDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.thursdayEndDateTimePicker.TabIndex = 11;
            this.thursdayEndDateTimePicker.ValueChanged += new System.EventHandler(this.endDateTimePicker_ValueChanged);
            // 
            // saturdayStartTextBox
            // 
            this.saturdayStartTextBox.Enabled = false;
            this.saturdayStartTextBox.Location = new System.Drawing.Point(115, 161);
            this.saturdayStartTextBox.Name = "saturdayStartTextBox";
            this.saturdayStartTextBox.ReadOnly = true;
            this.saturdayStartTextBox.Size = new System.Drawing.Size(100, 20);
            this.saturdayStartTextBox.TabIndex = 23;
            this.saturdayStartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.saturdayStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // thursdayStartDateTimePicker
            // 
            this.thursdayStartDateTimePicker.CustomFormat = "h:mm tt";
            this.thursdayStartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.thursdayStartDateTimePicker.Location = new System.Drawing.Point(126, 110);
            this.thursdayStartDateTimePicker.Name = "thursdayStartDateTimePicker";
            this.thursdayStartDateTimePicker.ShowUpDown = true;
            this.thursdayStartDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.thursdayStartDateTimePicker.TabIndex = 10;
            this.thursdayStartDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // kryptonLabel8
            // 
            this.kryptonLabel8.Location = new System.Drawing.Point(21, 161);
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Size = new System.Drawing.Size(58, 20);
            this.kryptonLabel8.TabIndex = 22;
            this.kryptonLabel8.Values.Text = "Saturday";
            // 
            // wednesdayEndDateTimePicker
            // 
            this.wednesdayEndDateTimePicker.CustomFormat = "h:mm tt";
            this.wednesdayEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.wednesdayEndDateTimePicker.Location = new System.Drawing.Point(254, 81);
            this.wednesdayEndDateTimePicker.Name = "wednesdayEndDateTimePicker";
            this.wednesdayEndDateTimePicker.ShowUpDown = true;
            this.wednesdayEndDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.wednesdayEndDateTimePicker.TabIndex = 9;
            this.wednesdayEndDateTimePicker.ValueChanged += new System.EventHandler(this.endDateTimePicker_ValueChanged);
            // 
            // fridayQuietComboBox
            // 
            this.fridayQuietComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fridayQuietComboBox.DropDownWidth = 121;
            this.fridayQuietComboBox.Location = new System.Drawing.Point(338, 132);
            this.fridayQuietComboBox.Name = "fridayQuietComboBox";
            this.fridayQuietComboBox.Size = new System.Drawing.Size(121, 21);
            this.fridayQuietComboBox.TabIndex = 21;
            this.fridayQuietComboBox.SelectedIndexChanged += new System.EventHandler(this.fridayQuietComboBox_SelectedIndexChanged);
            // 
            // wednesdayStartDateTimePicker
            // 
            this.wednesdayStartDateTimePicker.CustomFormat = "h:mm tt";
            this.wednesdayStartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.wednesdayStartDateTimePicker.Location = new System.Drawing.Point(126, 81);
            this.wednesdayStartDateTimePicker.Name = "wednesdayStartDateTimePicker";
            this.wednesdayStartDateTimePicker.ShowUpDown = true;
            this.wednesdayStartDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.wednesdayStartDateTimePicker.TabIndex = 8;
            this.wednesdayStartDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // fridayEndTextBox
            // 
            this.fridayEndTextBox.Enabled = false;
            this.fridayEndTextBox.Location = new System.Drawing.Point(231, 133);
            this.fridayEndTextBox.Name = "fridayEndTextBox";
            this.fridayEndTextBox.ReadOnly = true;
            this.fridayEndTextBox.Size = new System.Drawing.Size(100, 20);
            this.fridayEndTextBox.TabIndex = 20;
            this.fridayEndTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.fridayEndTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // tuesdayEndDateTimePicker
            // 
            this.tuesdayEndDateTimePicker.CustomFormat = "h:mm tt";
            this.tuesdayEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tuesdayEndDateTimePicker.Location = new System.Drawing.Point(254, 53);
            this.tuesdayEndDateTimePicker.Name = "tuesdayEndDateTimePicker";
            this.tuesdayEndDateTimePicker.ShowUpDown = true;
            this.tuesdayEndDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.tuesdayEndDateTimePicker.TabIndex = 7;
            this.tuesdayEndDateTimePicker.ValueChanged += new System.EventHandler(this.endDateTimePicker_ValueChanged);
            // 
            // fridayStartTextBox
            // 
            this.fridayStartTextBox.Enabled = false;
            this.fridayStartTextBox.Location = new System.Drawing.Point(115, 133);
            this.fridayStartTextBox.Name = "fridayStartTextBox";
            this.fridayStartTextBox.ReadOnly = true;
            this.fridayStartTextBox.Size = new System.Drawing.Size(100, 20);
            this.fridayStartTextBox.TabIndex = 19;
            this.fridayStartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.fridayStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // tuesdayStartDateTimePicker
            // 
            this.tuesdayStartDateTimePicker.CustomFormat = "h:mm tt";
            this.tuesdayStartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tuesdayStartDateTimePicker.Location = new System.Drawing.Point(126, 53);
            this.tuesdayStartDateTimePicker.Name = "tuesdayStartDateTimePicker";
            this.tuesdayStartDateTimePicker.ShowUpDown = true;
            this.tuesdayStartDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.tuesdayStartDateTimePicker.TabIndex = 6;
            this.tuesdayStartDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // kryptonLabel7
            // 
            this.kryptonLabel7.Location = new System.Drawing.Point(21, 133);
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Size = new System.Drawing.Size(43, 20);
            this.kryptonLabel7.TabIndex = 18;
            this.kryptonLabel7.Values.Text = "Friday";
            // 
            // mondayEndDateTimePicker
            // 
            this.mondayEndDateTimePicker.CustomFormat = "h:mm tt";
            this.mondayEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.mondayEndDateTimePicker.Location = new System.Drawing.Point(254, 27);
            this.mondayEndDateTimePicker.Name = "mondayEndDateTimePicker";
            this.mondayEndDateTimePicker.ShowUpDown = true;
            this.mondayEndDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.mondayEndDateTimePicker.TabIndex = 5;
            this.mondayEndDateTimePicker.ValueChanged += new System.EventHandler(this.endDateTimePicker_ValueChanged);
            // 
            // mondayStartDateTimePicker
            // 
            this.mondayStartDateTimePicker.CustomFormat = "h:mm tt";
            this.mondayStartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.mondayStartDateTimePicker.Location = new System.Drawing.Point(126, 27);
            this.mondayStartDateTimePicker.Name = "mondayStartDateTimePicker";
            this.mondayStartDateTimePicker.ShowUpDown = true;
            this.mondayStartDateTimePicker.Size = new System.Drawing.Size(100, 21);
            this.mondayStartDateTimePicker.TabIndex = 4;
            this.mondayStartDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
            // 
            // thursdayQuietComboBox
            // 
            this.thursdayQuietComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.thursdayQuietComboBox.DropDownWidth = 121;
            this.thursdayQuietComboBox.Location = new System.Drawing.Point(338, 104);
            this.thursdayQuietComboBox.Name = "thursdayQuietComboBox";
            this.thursdayQuietComboBox.Size = new System.Drawing.Size(121, 21);
            this.thursdayQuietComboBox.TabIndex = 17;
            this.thursdayQuietComboBox.SelectedIndexChanged += new System.EventHandler(this.thursdayQuietComboBox_SelectedIndexChanged);
            // 
            // thursdayEndTextBox
            // 
            this.thursdayEndTextBox.Enabled = false;
            this.thursdayEndTextBox.Location = new System.Drawing.Point(231, 105);
            this.thursdayEndTextBox.Name = "thursdayEndTextBox";
            this.thursdayEndTextBox.ReadOnly = true;
            this.thursdayEndTextBox.Size = new System.Drawing.Size(100, 20);
            this.thursdayEndTextBox.TabIndex = 16;
            this.thursdayEndTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.thursdayEndTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // thursdayStartTextBox
            // 
            this.thursdayStartTextBox.Enabled = false;
            this.thursdayStartTextBox.Location = new System.Drawing.Point(115, 105);
            this.thursdayStartTextBox.Name = "thursdayStartTextBox";
            this.thursdayStartTextBox.ReadOnly = true;
            this.thursdayStartTextBox.Size = new System.Drawing.Size(100, 20);
            this.thursdayStartTextBox.TabIndex = 15;
            this.thursdayStartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.thursdayStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // kryptonLabel6
            // 
            this.kryptonLabel6.Location = new System.Drawing.Point(21, 105);
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Size = new System.Drawing.Size(60, 20);
            this.kryptonLabel6.TabIndex = 14;
            this.kryptonLabel6.Values.Text = "Thursday";
            // 
            // wednesdayQuietComboBox
            // 
            this.wednesdayQuietComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wednesdayQuietComboBox.DropDownWidth = 121;
            this.wednesdayQuietComboBox.Location = new System.Drawing.Point(338, 76);
            this.wednesdayQuietComboBox.Name = "wednesdayQuietComboBox";
            this.wednesdayQuietComboBox.Size = new System.Drawing.Size(121, 21);
            this.wednesdayQuietComboBox.TabIndex = 13;
            this.wednesdayQuietComboBox.SelectedIndexChanged += new System.EventHandler(this.wednesdayQuietComboBox_SelectedIndexChanged);
            // 
            // wednesdayEndTextBox
            // 
            this.wednesdayEndTextBox.Enabled = false;
            this.wednesdayEndTextBox.Location = new System.Drawing.Point(231, 77);
            this.wednesdayEndTextBox.Name = "wednesdayEndTextBox";
            this.wednesdayEndTextBox.ReadOnly = true;
            this.wednesdayEndTextBox.Size = new System.Drawing.Size(100, 20);
            this.wednesdayEndTextBox.TabIndex = 12;
            this.wednesdayEndTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.wednesdayEndTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // wednesdayStartTextBox
            // 
            this.wednesdayStartTextBox.Enabled = false;
            this.wednesdayStartTextBox.Location = new System.Drawing.Point(115, 77);
            this.wednesdayStartTextBox.Name = "wednesdayStartTextBox";
            this.wednesdayStartTextBox.ReadOnly = true;
            this.wednesdayStartTextBox.Size = new System.Drawing.Size(100, 20);
            this.wednesdayStartTextBox.TabIndex = 11;
            this.wednesdayStartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.wednesdayStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.Location = new System.Drawing.Point(21, 77);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(74, 20);
            this.kryptonLabel5.TabIndex = 10;
            this.kryptonLabel5.Values.Text = "Wednesday";
            // 
            // tuesdayQuietComboBox
            // 
            this.tuesdayQuietComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tuesdayQuietComboBox.DropDownWidth = 121;
            this.tuesdayQuietComboBox.Location = new System.Drawing.Point(338, 48);
            this.tuesdayQuietComboBox.Name = "tuesdayQuietComboBox";
            this.tuesdayQuietComboBox.Size = new System.Drawing.Size(121, 21);
            this.tuesdayQuietComboBox.TabIndex = 9;
            this.tuesdayQuietComboBox.SelectedIndexChanged += new System.EventHandler(this.tuesdayQuietComboBox_SelectedIndexChanged);
            // 
            // tuesdayEndTextBox
            // 
            this.tuesdayEndTextBox.Enabled = false;
            this.tuesdayEndTextBox.Location = new System.Drawing.Point(231, 49);
            this.tuesdayEndTextBox.Name = "tuesdayEndTextBox";
            this.tuesdayEndTextBox.ReadOnly = true;
            this.tuesdayEndTextBox.Size = new System.Drawing.Size(100, 20);
            this.tuesdayEndTextBox.TabIndex = 8;
            this.tuesdayEndTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tuesdayEndTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // tuesdayStartTextBox
            // 
            this.tuesdayStartTextBox.Enabled = false;
            this.tuesdayStartTextBox.Location = new System.Drawing.Point(115, 49);
            this.tuesdayStartTextBox.Name = "tuesdayStartTextBox";
            this.tuesdayStartTextBox.ReadOnly = true;
            this.tuesdayStartTextBox.Size = new System.Drawing.Size(100, 20);
            this.tuesdayStartTextBox.TabIndex = 7;
            this.tuesdayStartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tuesdayStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point(21, 49);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(55, 20);
            this.kryptonLabel4.TabIndex = 6;
            this.kryptonLabel4.Values.Text = "Tuesday";
            // 
            // mondayQuietComboBox
            // 
            this.mondayQuietComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mondayQuietComboBox.DropDownWidth = 121;
            this.mondayQuietComboBox.Location = new System.Drawing.Point(337, 20);
            this.mondayQuietComboBox.Name = "mondayQuietComboBox";
            this.mondayQuietComboBox.Size = new System.Drawing.Size(121, 21);
            this.mondayQuietComboBox.TabIndex = 5;
            this.mondayQuietComboBox.SelectedIndexChanged += new System.EventHandler(this.mondayQuietComboBox_SelectedIndexChanged);
            this.mondayQuietComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.QuietTimeType_Format);
            // 
            // mondayEndTextBox
            // 
            this.mondayEndTextBox.Enabled = false;
            this.mondayEndTextBox.Location = new System.Drawing.Point(231, 21);
            this.mondayEndTextBox.Name = "mondayEndTextBox";
            this.mondayEndTextBox.ReadOnly = true;
            this.mondayEndTextBox.Size = new System.Drawing.Size(100, 20);
            this.mondayEndTextBox.TabIndex = 4;
            this.mondayEndTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mondayEndTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // mondayStartTextBox
            // 
            this.mondayStartTextBox.Enabled = false;
            this.mondayStartTextBox.Location = new System.Drawing.Point(115, 21);
            this.mondayStartTextBox.Name = "mondayStartTextBox";
            this.mondayStartTextBox.ReadOnly = true;
            this.mondayStartTextBox.Size = new System.Drawing.Size(100, 20);
            this.mondayStartTextBox.TabIndex = 3;
            this.mondayStartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mondayStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(21, 21);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(55, 20);
            this.kryptonLabel3.TabIndex = 2;
            this.kryptonLabel3.Values.Text = "Monday";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(268, 3);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(31, 20);
            this.kryptonLabel2.TabIndex = 1;
            this.kryptonLabel2.Values.Text = "End";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(157, 3);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(36, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Start";
            // 
            // kryptonLabel10
            // 
            this.kryptonLabel10.Location = new System.Drawing.Point(481, 46);
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Size = new System.Drawing.Size(138, 84);
            this.kryptonLabel10.TabIndex = 4;
            this.kryptonLabel10.Values.Text = "Programming of the \r\nQuiet Time Schedule \r\naffects LORRITOR Presence\r\nEntry/Exit, Find" +
                " Me, \r\nand Reach Me Settings.";
            // 
            // QuietTimeScheduleView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "QuietTimeScheduleView";
            this.Size = new System.Drawing.Size(612, 290);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonPanel.PerformLayout();
            this.titleGroupBox.Panel.ResumeLayout(false);
            this.titleGroupBox.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).EndInit();
            this.titleGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sundayQuietComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saturdayQuietComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fridayQuietComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thursdayQuietComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wednesdayQuietComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tuesdayQuietComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mondayQuietComboBox)).EndInit();
            this.ResumeLayout(false);

        }		
		#endregion Designer generated code

        private KryptonGroupBox titleGroupBox;
        private KryptonPanel kryptonPanel;
        private KryptonButton revertButton;
        private KryptonButton applyButton;
        private KryptonButton clearAllButton;
        private KryptonComboBox sundayQuietComboBox;
        private KryptonTextBox sundayEndTextBox;
        private KryptonTextBox sundayStartTextBox;
        private KryptonLabel kryptonLabel9;
        private KryptonComboBox saturdayQuietComboBox;
        private KryptonTextBox saturdayEndTextBox;
        private KryptonTextBox saturdayStartTextBox;
        private KryptonLabel kryptonLabel8;
        private KryptonComboBox fridayQuietComboBox;
        private KryptonTextBox fridayEndTextBox;
        private KryptonTextBox fridayStartTextBox;
        private KryptonLabel kryptonLabel7;
        private KryptonComboBox thursdayQuietComboBox;
        private KryptonTextBox thursdayEndTextBox;
        private KryptonTextBox thursdayStartTextBox;
        private KryptonLabel kryptonLabel6;
        private KryptonComboBox wednesdayQuietComboBox;
        private KryptonTextBox wednesdayEndTextBox;
        private KryptonTextBox wednesdayStartTextBox;
        private KryptonLabel kryptonLabel5;
        private KryptonComboBox tuesdayQuietComboBox;
        private KryptonTextBox tuesdayEndTextBox;
        private KryptonTextBox tuesdayStartTextBox;
        private KryptonLabel kryptonLabel4;
        private KryptonComboBox mondayQuietComboBox;
        private KryptonTextBox mondayEndTextBox;
        private KryptonTextBox mondayStartTextBox;
        private KryptonLabel kryptonLabel3;
        private KryptonLabel kryptonLabel2;
        private KryptonLabel kryptonLabel1;
        private CoreServices.ElroZo.Tapi.StationProgramming.PresenceManagement presenceManagement = null;
        private KryptonDateTimePicker sundayEndDateTimePicker;
        private KryptonDateTimePicker sundayStartDateTimePicker;
        private KryptonDateTimePicker saturdayEndDateTimePicker;
        private KryptonDateTimePicker saturdayStartDateTimePicker;
        private KryptonDateTimePicker fridayEndDateTimePicker;
        private KryptonDateTimePicker fridayStartDateTimePicker;
        private KryptonDateTimePicker thursdayEndDateTimePicker;
        private KryptonDateTimePicker thursdayStartDateTimePicker;
        private KryptonDateTimePicker wednesdayEndDateTimePicker;
        private KryptonDateTimePicker wednesdayStartDateTimePicker;
        private KryptonDateTimePicker tuesdayEndDateTimePicker;
        private KryptonDateTimePicker tuesdayStartDateTimePicker;
        private KryptonDateTimePicker mondayEndDateTimePicker;
        private KryptonDateTimePicker mondayStartDateTimePicker;
        private KryptonLabel kryptonLabel10;
        private bool loading = false;
    }
}
