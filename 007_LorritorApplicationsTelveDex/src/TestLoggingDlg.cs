/*
 * Test dialog that sends a chosen number of log entries through the static Log class. The
 * radio-button handlers store the chosen level and messaging protocol in two fields. The Send
 * button reads those fields and the message and count boxes, clamps the count, sets
 * Log.LogMessagingProtocol, and then calls the matching wrapper once per entry.
 * Log.RethrowExceptions is switched on only while a send runs, and any exception raised during it
 * is shown in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.Applications.TelveDex
{
	public class TestLoggingDlg : Form
	{
        private GroupBox groupBox;
        private GroupBox groupBoxMessageMethod;
        private RadioButton radioButtonNamePipes;
        private RadioButton radioButtonRemoting;
        private GroupBox groupBoxMessageLevel;
        private RadioButton radioButtonFatal;
        private RadioButton radioButtonError;
        private RadioButton radioButtonWarning;
        private RadioButton radioButtonInfo;
        private RadioButton radioButtonDebug;
        private TextBox textBoxMessage;
        private Label label;
        private Button sendLogEventButton;
        private Button buttonDone;
        private TextBox countTextBox;
        private Label labelCount;

        /// <summary>
        /// These initial values match the radio buttons that InitializeComponent checks (Debug and
        /// Remoting). Their CheckedChanged handlers are attached only after Checked is set, so they
        /// do not fire for that starting state, and these defaults must be kept in step by hand.
        /// </summary>
        LogEntryType logMessageType = LogEntryType.Debug;
        Log.LoggingProtocol messageMethod = Log.LoggingProtocol.UseRemoting;

		private System.ComponentModel.IContainer components = null;

		public TestLoggingDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            textBoxMessage.Focus();
		}

        private void sendLogEventButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Turned on before any Log call and reset in the finally block, so it never stays
                // on after this handler, whether the send succeeds or throws.
                Log.RethrowExceptions = true;

                string messageText = textBoxMessage.Text;
                messageText = messageText.Trim();
                // Blank or whitespace-only input falls back to default text, so an entry is always
                // sent.
                if (messageText == "")
                    messageText = "Hello, World";

                int i = 1;
                int logCount = 1;
                string countText = countTextBox.Text;

                // When parsing fails, TryParse sets i to 0 but logCount keeps 1, so text like
                // "abc" sends one entry.
                if (int.TryParse(countText, out i))
                    logCount = i;

                // just send one or a few...we don't want to spray the log files
                // min and max are 1 and 10000
                if (logCount < 1 || logCount > 10000)
                    logCount = 1;

                // Example: a count of 25 with Fatal selected passes the 1–10000 range check, then
                // shows the warning and drops to 10. With any other level, 25 stays 25, while "0"
                // or a negative number has already become 1.
                if (logCount > 10 && logMessageType == LogEntryType.Fatal)
                {
                    MessageBox.Show("A maximum of 10 Fatal log entries can be sent at a time.\r\r" +
                        "These are forwarded to the Windows Event Viewer which will be overwhelmed.",
                        Application.ProductName);
                    logCount = 10;
                }

                // Writes the clamped count back, so the box shows how many entries were actually
                // sent.
                countTextBox.Text = logCount.ToString();

                // messaging method
                if (messageMethod == Log.LoggingProtocol.UseRemoting)
                {
                    // Sets the protocol on the static Log before the loop, and it stays set after
                    // this handler returns.
                    Log.LogMessagingProtocol = Log.LoggingProtocol.UseRemoting;
                }
                else
                {
                    Log.LogMessagingProtocol = Log.LoggingProtocol.UseNamedPipes;
                }

                // Reuses i as a 1-based counter that is appended to each message. For a count of
                // 3, the entries are "Hello, World - 1" through "Hello, World - 3".
                for (i = 1; i <= logCount; i++)
                {

                    if (logMessageType == LogEntryType.Debug)
                    {
                        LogOutputDebug(messageText + " - " + i.ToString());
                    }
                    else if (logMessageType == LogEntryType.Information)
                    {
                        LogOutputInfo(messageText + " - " + i.ToString());
                    }
                    else if (logMessageType == LogEntryType.Warning)
                    {
                        LogOutputWarning(messageText + " - " + i.ToString());
                    }
                    else if (logMessageType == LogEntryType.Error)
                    {
                        LogOutputError(messageText + " - " + i.ToString());
                    }
                    else if (logMessageType == LogEntryType.Fatal)
                    {
                        LogOutputFatal(messageText + " - " + i.ToString());
                    }
                }
            }
            catch (Exception x)
            {
                // Any exception from the steps above lands here, including one from a Log call.
                // Entries after the failing one are not sent.
                MessageBox.Show("Send Log Event Failed\r\r" + x.Message, Application.ProductName);
            }
            finally
            {
                Log.RethrowExceptions = false;
            }

            textBoxMessage.Focus();
        }

        private void radioButtonDebug_CheckedChanged(object sender, EventArgs e)
        {
            logMessageType = LogEntryType.Debug;
        }

        private void radioButtonInfo_CheckedChanged(object sender, EventArgs e)
        {
            logMessageType = LogEntryType.Information;
        }

        private void radioButtonWarning_CheckedChanged(object sender, EventArgs e)
        {
            logMessageType = LogEntryType.Warning;
        }

        private void radioButtonError_CheckedChanged(object sender, EventArgs e)
        {
            logMessageType = LogEntryType.Error;
        }

        private void radioButtonFatal_CheckedChanged(object sender, EventArgs e)
        {
            logMessageType = LogEntryType.Fatal;
        }

        private void radioButtonRemoting_CheckedChanged(object sender, EventArgs e)
        {
            messageMethod = Log.LoggingProtocol.UseRemoting;
        }

        private void radioButtonNamePipes_CheckedChanged(object sender, EventArgs e)
        {
            messageMethod = Log.LoggingProtocol.UseNamedPipes;
        }


        /// <summary>
        /// Each level has its own wrapper, and each wrapper passes the message straight to the
        /// matching static Log output call.
        /// </summary>
        private void LogOutputDebug(string message)
        {
            Log.OutputDebug(message);
        }

        private void LogOutputInfo(string message)
        {
            Log.OutputInfo(message);
        }

        private void LogOutputWarning(string message)
        {
            Log.OutputWarning(message);
        }

        private void LogOutputError(string message)
        {
            Log.OutputError(message);
        }

        private void LogOutputFatal(string message)
        {
            Log.OutputFatal(message);
        }



        private void radioButtonDebug_Click(object sender, EventArgs e)
        {
            logMessageType = LogEntryType.Debug;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.countTextBox = new System.Windows.Forms.TextBox();
            this.labelCount = new System.Windows.Forms.Label();
            this.groupBoxMessageMethod = new System.Windows.Forms.GroupBox();
            this.radioButtonNamePipes = new System.Windows.Forms.RadioButton();
            this.radioButtonRemoting = new System.Windows.Forms.RadioButton();
            this.groupBoxMessageLevel = new System.Windows.Forms.GroupBox();
            this.radioButtonFatal = new System.Windows.Forms.RadioButton();
            this.radioButtonError = new System.Windows.Forms.RadioButton();
            this.radioButtonWarning = new System.Windows.Forms.RadioButton();
            this.radioButtonInfo = new System.Windows.Forms.RadioButton();
            this.radioButtonDebug = new System.Windows.Forms.RadioButton();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.label = new System.Windows.Forms.Label();
            this.sendLogEventButton = new System.Windows.Forms.Button();
            this.buttonDone = new System.Windows.Forms.Button();
            this.groupBox.SuspendLayout();
            this.groupBoxMessageMethod.SuspendLayout();
            this.groupBoxMessageLevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.countTextBox);
            this.groupBox.Controls.Add(this.labelCount);
            this.groupBox.Controls.Add(this.groupBoxMessageMethod);
            this.groupBox.Controls.Add(this.groupBoxMessageLevel);
            this.groupBox.Controls.Add(this.textBoxMessage);
            this.groupBox.Controls.Add(this.label);
            this.groupBox.Controls.Add(this.sendLogEventButton);
            this.groupBox.Location = new System.Drawing.Point(13, 13);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(382, 201);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Test Criteria";
            // 
            // countTextBox
            // 
            this.countTextBox.Location = new System.Drawing.Point(283, 124);
            this.countTextBox.MaxLength = 4;
            this.countTextBox.Name = "countTextBox";
            this.countTextBox.Size = new System.Drawing.Size(82, 20);
            this.countTextBox.TabIndex = 6;
            this.countTextBox.Text = "1";
            this.countTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.Location = new System.Drawing.Point(242, 128);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(35, 13);
            this.labelCount.TabIndex = 5;
            this.labelCount.Text = "Count";
            // 
            // groupBoxMessageMethod
            // 
            this.groupBoxMessageMethod.Controls.Add(this.radioButtonNamePipes);
            this.groupBoxMessageMethod.Controls.Add(this.radioButtonRemoting);
            this.groupBoxMessageMethod.Location = new System.Drawing.Point(9, 105);
            this.groupBoxMessageMethod.Name = "groupBoxMessageMethod";
            this.groupBoxMessageMethod.Size = new System.Drawing.Size(208, 47);
            this.groupBoxMessageMethod.TabIndex = 3;
            this.groupBoxMessageMethod.TabStop = false;
            this.groupBoxMessageMethod.Text = "Messaging Method";
            // 
            // radioButtonNamePipes
            // 
            this.radioButtonNamePipes.AutoSize = true;
            this.radioButtonNamePipes.Location = new System.Drawing.Point(114, 20);
            this.radioButtonNamePipes.Name = "radioButtonNamePipes";
            this.radioButtonNamePipes.Size = new System.Drawing.Size(88, 17);
            this.radioButtonNamePipes.TabIndex = 1;
            this.radioButtonNamePipes.Text = "Named Pipes";
            this.radioButtonNamePipes.UseVisualStyleBackColor = true;
            this.radioButtonNamePipes.CheckedChanged += new System.EventHandler(this.radioButtonNamePipes_CheckedChanged);
            // 
            // radioButtonRemoting
            // 
            this.radioButtonRemoting.AutoSize = true;
            this.radioButtonRemoting.Checked = true;
            this.radioButtonRemoting.Location = new System.Drawing.Point(7, 20);
            this.radioButtonRemoting.Name = "radioButtonRemoting";
            this.radioButtonRemoting.Size = new System.Drawing.Size(70, 17);
            this.radioButtonRemoting.TabIndex = 0;
            this.radioButtonRemoting.TabStop = true;
            this.radioButtonRemoting.Text = "Remoting";
            this.radioButtonRemoting.UseVisualStyleBackColor = true;
            this.radioButtonRemoting.CheckedChanged += new System.EventHandler(this.radioButtonRemoting_CheckedChanged);
            // 
            // groupBoxMessageLevel
            // 
            this.groupBoxMessageLevel.Controls.Add(this.radioButtonFatal);
            this.groupBoxMessageLevel.Controls.Add(this.radioButtonError);
            this.groupBoxMessageLevel.Controls.Add(this.radioButtonWarning);
            this.groupBoxMessageLevel.Controls.Add(this.radioButtonInfo);
            this.groupBoxMessageLevel.Controls.Add(this.radioButtonDebug);
            this.groupBoxMessageLevel.Location = new System.Drawing.Point(9, 52);
            this.groupBoxMessageLevel.Name = "groupBoxMessageLevel";
            this.groupBoxMessageLevel.Size = new System.Drawing.Size(356, 48);
            this.groupBoxMessageLevel.TabIndex = 2;
            this.groupBoxMessageLevel.TabStop = false;
            this.groupBoxMessageLevel.Text = "Message Level";
            // 
            // radioButtonFatal
            // 
            this.radioButtonFatal.AutoSize = true;
            this.radioButtonFatal.Location = new System.Drawing.Point(293, 20);
            this.radioButtonFatal.Name = "radioButtonFatal";
            this.radioButtonFatal.Size = new System.Drawing.Size(48, 17);
            this.radioButtonFatal.TabIndex = 4;
            this.radioButtonFatal.TabStop = true;
            this.radioButtonFatal.Text = "Fatal";
            this.radioButtonFatal.UseVisualStyleBackColor = true;
            this.radioButtonFatal.CheckedChanged += new System.EventHandler(this.radioButtonFatal_CheckedChanged);
            // 
            // radioButtonError
            // 
            this.radioButtonError.AutoSize = true;
            this.radioButtonError.Location = new System.Drawing.Point(236, 20);
            this.radioButtonError.Name = "radioButtonError";
            this.radioButtonError.Size = new System.Drawing.Size(47, 17);
            this.radioButtonError.TabIndex = 3;
            this.radioButtonError.TabStop = true;
            this.radioButtonError.Text = "Error";
            this.radioButtonError.UseVisualStyleBackColor = true;
            this.radioButtonError.CheckedChanged += new System.EventHandler(this.radioButtonError_CheckedChanged);
            // 
            // radioButtonWarning
            // 
            this.radioButtonWarning.AutoSize = true;
            this.radioButtonWarning.Location = new System.Drawing.Point(160, 20);
            this.radioButtonWarning.Name = "radioButtonWarning";
            this.radioButtonWarning.Size = new System.Drawing.Size(65, 17);
            this.radioButtonWarning.TabIndex = 2;
            this.radioButtonWarning.TabStop = true;
            this.radioButtonWarning.Text = "Warning";
            this.radioButtonWarning.UseVisualStyleBackColor = true;
            this.radioButtonWarning.CheckedChanged += new System.EventHandler(this.radioButtonWarning_CheckedChanged);
            // 
            // radioButtonInfo
            // 
            this.radioButtonInfo.AutoSize = true;
            this.radioButtonInfo.Location = new System.Drawing.Point(75, 20);
            this.radioButtonInfo.Name = "radioButtonInfo";
            this.radioButtonInfo.Size = new System.Drawing.Size(77, 17);
            this.radioButtonInfo.TabIndex = 1;
            this.radioButtonInfo.TabStop = true;
            this.radioButtonInfo.Text = "Information";
            this.radioButtonInfo.UseVisualStyleBackColor = true;
            this.radioButtonInfo.CheckedChanged += new System.EventHandler(this.radioButtonInfo_CheckedChanged);
            // 
            // radioButtonDebug
            // 
            this.radioButtonDebug.AutoSize = true;
            this.radioButtonDebug.Checked = true;
            this.radioButtonDebug.Location = new System.Drawing.Point(7, 20);
            this.radioButtonDebug.Name = "radioButtonDebug";
            this.radioButtonDebug.Size = new System.Drawing.Size(57, 17);
            this.radioButtonDebug.TabIndex = 0;
            this.radioButtonDebug.TabStop = true;
            this.radioButtonDebug.Text = "Debug";
            this.radioButtonDebug.UseVisualStyleBackColor = true;
            this.radioButtonDebug.CheckedChanged += new System.EventHandler(this.radioButtonDebug_CheckedChanged);
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Location = new System.Drawing.Point(106, 26);
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Size = new System.Drawing.Size(259, 20);
            this.textBoxMessage.TabIndex = 1;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(6, 26);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(94, 13);
            this.label.TabIndex = 0;
            this.label.Text = "Message To Send";
            // 
            // sendLogEventButton
            // 
            this.sendLogEventButton.Location = new System.Drawing.Point(9, 162);
            this.sendLogEventButton.Name = "sendLogEventButton";
            this.sendLogEventButton.Size = new System.Drawing.Size(119, 23);
            this.sendLogEventButton.TabIndex = 4;
            this.sendLogEventButton.Text = "Send Log Event";
            this.sendLogEventButton.UseVisualStyleBackColor = true;
            this.sendLogEventButton.Click += new System.EventHandler(this.sendLogEventButton_Click);
            // 
            // buttonDone
            // 
            this.buttonDone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonDone.Location = new System.Drawing.Point(322, 255);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(75, 23);
            this.buttonDone.TabIndex = 1;
            this.buttonDone.Text = "Done";
            this.buttonDone.UseVisualStyleBackColor = true;
            // 
            // TestLoggingDlg
            // 
            this.AcceptButton = this.buttonDone;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonDone;
            this.ClientSize = new System.Drawing.Size(409, 290);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonDone);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestLoggingDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test Logging";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.groupBoxMessageMethod.ResumeLayout(false);
            this.groupBoxMessageMethod.PerformLayout();
            this.groupBoxMessageLevel.ResumeLayout(false);
            this.groupBoxMessageLevel.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

	} // class

} // namespace
