/*
 * A test panel that fills two drop-down lists with LorritorKeys names, split by key type into
 * feature keys and command keys. It sends a key press for the chosen name whenever the selection
 * changes or Execute is clicked. It also dials a typed number with a caller name, shows the dial
 * string and LAC that ElroZoTapi.GetDialNumber derives, and hangs up. The initialized flag is set
 * only at the end of the constructor. Together with a visibility check, it stops the selections
 * made while the lists are filled from sending key presses.
 */
namespace Lorritor.Applications.BrireNia.TestControls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Lorritor.CoreServices.ElroZo.Tapi;
	using Lorritor.CoreServices.ElroZo.Tapi.Keys;
	using Lorritor.CoreServices.ElroZo.Tapi.GUI;

	public class CommandsView : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox featureKeyCommandsComboBox;
		private System.Windows.Forms.Label featureKeysLabel;
		private System.Windows.Forms.Button executeFeatureKeyButton;
		private System.Windows.Forms.Label commandKeysLabel;
		private System.Windows.Forms.ComboBox commandKeyComboBox;
		private System.Windows.Forms.Button executeCommandKeyButton;

		private bool initialized = false;
		private Lorritor.CoreServices.ElroZo.Tapi.GUI.DialPadView dialPadView1;
		private System.Windows.Forms.Label dialNumberLabel;
		private System.Windows.Forms.TextBox callNumberTextBox;
		private System.Windows.Forms.Button dialButton;
		private System.Windows.Forms.Label callerNameLabel;
		private System.Windows.Forms.TextBox callNameTextBox;
		private System.Windows.Forms.Button hangUpButton;
		private System.Windows.Forms.Label labelDialString;
		private System.Windows.Forms.Label labelLAC;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CommandsView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The dictionary is walked once for each key type. A key of any other type goes into
			// neither list.
			foreach(string key in LorritorKeys.LorritorKeyDictionary.Keys)
			{
				LorritorKey computerKey = LorritorKeys.LorritorKeyDictionary[key];
				if (computerKey.KeyType == LorritorKeyType.FeatureKey)
					featureKeyCommandsComboBox.Items.Add(key);
			}
			// Setting the index raises SelectedIndexChanged, but ExecuteFeatureKeyCommand ignores
			// it because initialized is still false. An empty list makes this assignment throw
			// ArgumentOutOfRangeException.
			featureKeyCommandsComboBox.SelectedIndex = 0;

			foreach (string key in LorritorKeys.LorritorKeyDictionary.Keys)
			{
				LorritorKey computerKey = LorritorKeys.LorritorKeyDictionary[key];
				if (computerKey.KeyType == LorritorKeyType.CommandKey)
					commandKeyComboBox.Items.Add(key);
			}
			commandKeyComboBox.SelectedIndex = 0;

			ElroZoTapi.RefreshAreaCodeList();

			initialized = true;
		}

		private void featureKeyCommandsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ExecuteFeatureKeyCommand();
		}

		private void executeFeatureKeyButton_Click(object sender, System.EventArgs e)
		{
			ExecuteFeatureKeyCommand();
		}

		private void commandKeyComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ExecuteCommandKeyCommand();
		}

		private void executeCommandKeyButton_Click(object sender, System.EventArgs e)
		{
			ExecuteCommandKeyCommand();
		}

		private void dialButton_Click(object sender, System.EventArgs e)
		{
			string newDialString = "";
			string lac = "0";

			// The labels are reset first, so when GetDialNumber returns false they don't keep the
			// previous number's values.
			labelLAC.Text = "LAC:";
			labelDialString.Text = "Dial String:";

			if(ElroZoTapi.GetDialNumber(callNumberTextBox.Text, ref newDialString, ref lac))
			{
				// Only on success are the LAC and dial string filled in by reference and shown.
				labelLAC.Text = "LAC: " + lac;
				labelDialString.Text = "Dial String: " + newDialString;
			}

			// Dialing runs whether the lookup succeeded or not. It uses the raw text box contents,
			// not newDialString.
			ElroZoTapi.DialNumber(callNumberTextBox.Text, callNameTextBox.Text);
		}

		private void hangUpButton_Click(object sender, System.EventArgs e)
		{
			ElroZoTapi.HangUp();
		}

		private void ExecuteFeatureKeyCommand()
		{
			// Both conditions must hold, so key presses are sent only once construction has
			// finished and the panel is on screen.
			if (this.Visible && initialized)
			{

				// The cast holds because only string keys were added to this list.
				string computerKeyString = (string) featureKeyCommandsComboBox.SelectedItem;
				LorritorKeys.DoKeyPress(computerKeyString);
			}
		}

		private void ExecuteCommandKeyCommand()
		{
			if (this.Visible && initialized)
			{
				string commandKeyString = (string) commandKeyComboBox.SelectedItem;

				LorritorKeys.DoKeyPress(commandKeyString);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.featureKeyCommandsComboBox = new System.Windows.Forms.ComboBox();
			this.featureKeysLabel = new System.Windows.Forms.Label();
			this.executeFeatureKeyButton = new System.Windows.Forms.Button();
			this.commandKeysLabel = new System.Windows.Forms.Label();
			this.commandKeyComboBox = new System.Windows.Forms.ComboBox();
			this.executeCommandKeyButton = new System.Windows.Forms.Button();
			this.dialNumberLabel = new System.Windows.Forms.Label();
			this.callNumberTextBox = new System.Windows.Forms.TextBox();
			this.dialButton = new System.Windows.Forms.Button();
			this.callerNameLabel = new System.Windows.Forms.Label();
			this.callNameTextBox = new System.Windows.Forms.TextBox();
			this.hangUpButton = new System.Windows.Forms.Button();
			this.dialPadView1 = new Lorritor.CoreServices.ElroZo.Tapi.GUI.DialPadView();
			this.labelDialString = new System.Windows.Forms.Label();
			this.labelLAC = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// featureKeyCommandsComboBox
			// 
			this.featureKeyCommandsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.featureKeyCommandsComboBox.FormattingEnabled = true;
			this.featureKeyCommandsComboBox.Location = new System.Drawing.Point(252, 103);
			this.featureKeyCommandsComboBox.Name = "featureKeyCommandsComboBox";
			this.featureKeyCommandsComboBox.Size = new System.Drawing.Size(189, 21);
			this.featureKeyCommandsComboBox.TabIndex = 4;
			this.featureKeyCommandsComboBox.SelectedIndexChanged += new System.EventHandler(this.featureKeyCommandsComboBox_SelectedIndexChanged);
			// 
			// featureKeysLabel
			// 
			this.featureKeysLabel.AutoSize = true;
			this.featureKeysLabel.Location = new System.Drawing.Point(150, 106);
			this.featureKeysLabel.Name = "featureKeysLabel";
			this.featureKeysLabel.Size = new System.Drawing.Size(72, 13);
			this.featureKeysLabel.TabIndex = 3;
			this.featureKeysLabel.Text = "Feature Keys:";
			// 
			// executeFeatureKeyButton
			// 
			this.executeFeatureKeyButton.Location = new System.Drawing.Point(447, 103);
			this.executeFeatureKeyButton.Name = "executeFeatureKeyButton";
			this.executeFeatureKeyButton.Size = new System.Drawing.Size(75, 23);
			this.executeFeatureKeyButton.TabIndex = 6;
			this.executeFeatureKeyButton.Text = "Execute";
			this.executeFeatureKeyButton.Click += new System.EventHandler(this.executeFeatureKeyButton_Click);
			// 
			// commandKeysLabel
			// 
			this.commandKeysLabel.AutoSize = true;
			this.commandKeysLabel.Location = new System.Drawing.Point(153, 141);
			this.commandKeysLabel.Name = "commandKeysLabel";
			this.commandKeysLabel.Size = new System.Drawing.Size(83, 13);
			this.commandKeysLabel.TabIndex = 7;
			this.commandKeysLabel.Text = "Command Keys:";
			// 
			// commandKeyComboBox
			// 
			this.commandKeyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.commandKeyComboBox.FormattingEnabled = true;
			this.commandKeyComboBox.Location = new System.Drawing.Point(252, 138);
			this.commandKeyComboBox.Name = "commandKeyComboBox";
			this.commandKeyComboBox.Size = new System.Drawing.Size(189, 21);
			this.commandKeyComboBox.TabIndex = 8;
			this.commandKeyComboBox.SelectedIndexChanged += new System.EventHandler(this.commandKeyComboBox_SelectedIndexChanged);
			// 
			// executeCommandKeyButton
			// 
			this.executeCommandKeyButton.Location = new System.Drawing.Point(447, 136);
			this.executeCommandKeyButton.Name = "executeCommandKeyButton";
			this.executeCommandKeyButton.Size = new System.Drawing.Size(75, 23);
			this.executeCommandKeyButton.TabIndex = 9;
			this.executeCommandKeyButton.Text = "Execute";
			this.executeCommandKeyButton.Click += new System.EventHandler(this.executeCommandKeyButton_Click);
			// 
			// dialNumberLabel
			// 
			this.dialNumberLabel.AutoSize = true;
			this.dialNumberLabel.Location = new System.Drawing.Point(9, 13);
			this.dialNumberLabel.Name = "dialNumberLabel";
			this.dialNumberLabel.Size = new System.Drawing.Size(68, 13);
			this.dialNumberLabel.TabIndex = 11;
			this.dialNumberLabel.Text = "Dial Number:";
			// 
			// callNumberTextBox
			// 
			this.callNumberTextBox.Location = new System.Drawing.Point(84, 8);
			this.callNumberTextBox.Name = "callNumberTextBox";
			this.callNumberTextBox.Size = new System.Drawing.Size(120, 20);
			this.callNumberTextBox.TabIndex = 12;
			// 
			// dialButton
			// 
			this.dialButton.Location = new System.Drawing.Point(447, 7);
			this.dialButton.Name = "dialButton";
			this.dialButton.Size = new System.Drawing.Size(75, 23);
			this.dialButton.TabIndex = 13;
			this.dialButton.Text = "Dial";
			this.dialButton.Click += new System.EventHandler(this.dialButton_Click);
			// 
			// callerNameLabel
			// 
			this.callerNameLabel.AutoSize = true;
			this.callerNameLabel.Location = new System.Drawing.Point(227, 13);
			this.callerNameLabel.Name = "callerNameLabel";
			this.callerNameLabel.Size = new System.Drawing.Size(67, 13);
			this.callerNameLabel.TabIndex = 14;
			this.callerNameLabel.Text = "Caller Name:";
			// 
			// callNameTextBox
			// 
			this.callNameTextBox.Location = new System.Drawing.Point(300, 10);
			this.callNameTextBox.Name = "callNameTextBox";
			this.callNameTextBox.Size = new System.Drawing.Size(141, 20);
			this.callNameTextBox.TabIndex = 15;
			// 
			// hangUpButton
			// 
			this.hangUpButton.Location = new System.Drawing.Point(528, 7);
			this.hangUpButton.Name = "hangUpButton";
			this.hangUpButton.Size = new System.Drawing.Size(75, 23);
			this.hangUpButton.TabIndex = 16;
			this.hangUpButton.Text = "Hang Up";
			this.hangUpButton.Click += new System.EventHandler(this.hangUpButton_Click);
			// 
			// dialPadView1
			// 
			this.dialPadView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dialPadView1.Location = new System.Drawing.Point(4, 61);
			this.dialPadView1.Name = "dialPadView1";
			this.dialPadView1.Size = new System.Drawing.Size(138, 163);
			this.dialPadView1.TabIndex = 10;
			// 
			// labelDialString
			// 
			this.labelDialString.Location = new System.Drawing.Point(249, 61);
			this.labelDialString.Name = "labelDialString";
			this.labelDialString.Size = new System.Drawing.Size(141, 23);
			this.labelDialString.TabIndex = 17;
			this.labelDialString.Text = "Dial String:";
			this.labelDialString.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelLAC
			// 
			this.labelLAC.Location = new System.Drawing.Point(156, 61);
			this.labelLAC.Name = "labelLAC";
			this.labelLAC.Size = new System.Drawing.Size(96, 23);
			this.labelLAC.TabIndex = 18;
			this.labelLAC.Text = "LAC:";
			this.labelLAC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CommandsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelLAC);
			this.Controls.Add(this.labelDialString);
			this.Controls.Add(this.hangUpButton);
			this.Controls.Add(this.callNameTextBox);
			this.Controls.Add(this.callerNameLabel);
			this.Controls.Add(this.dialButton);
			this.Controls.Add(this.callNumberTextBox);
			this.Controls.Add(this.dialNumberLabel);
			this.Controls.Add(this.dialPadView1);
			this.Controls.Add(this.executeCommandKeyButton);
			this.Controls.Add(this.commandKeyComboBox);
			this.Controls.Add(this.commandKeysLabel);
			this.Controls.Add(this.executeFeatureKeyButton);
			this.Controls.Add(this.featureKeyCommandsComboBox);
			this.Controls.Add(this.featureKeysLabel);
			this.Name = "CommandsView";
			this.Size = new System.Drawing.Size(632, 265);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
