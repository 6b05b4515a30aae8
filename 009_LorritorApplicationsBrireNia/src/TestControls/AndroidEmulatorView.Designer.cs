namespace Lorritor.Applications.BrireNia.TestControls
{
  partial class AndroidEmulatorView
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.splitContainerEmulator = new System.Windows.Forms.SplitContainer();
      this.labelMessages = new System.Windows.Forms.Label();
      this.listBoxMessages = new System.Windows.Forms.ListBox();
      this.checkBoxRouteToSwitch = new System.Windows.Forms.CheckBox();
      this.buttonStartStop = new System.Windows.Forms.Button();
      this.textBoxIncomingPort = new System.Windows.Forms.TextBox();
      this.labelIncomingPort = new System.Windows.Forms.Label();
      this.listBoxOutgoingMessages = new System.Windows.Forms.ListBox();
      this.labelOutgoingMessages = new System.Windows.Forms.Label();
      this.checkBoxRouteFromSwitch = new System.Windows.Forms.CheckBox();
      this.buttonConnectSend = new System.Windows.Forms.Button();
      this.textBoxMessage = new System.Windows.Forms.TextBox();
      this.labelMessage = new System.Windows.Forms.Label();
      this.textBoxOutgoingPort = new System.Windows.Forms.TextBox();
      this.labelOutgoingPort = new System.Windows.Forms.Label();
      this.textBoxOutgoingIPAddress = new System.Windows.Forms.TextBox();
      this.labelOutgoingIPAddress = new System.Windows.Forms.Label();
      this.splitContainerEmulator.Panel1.SuspendLayout();
      this.splitContainerEmulator.Panel2.SuspendLayout();
      this.splitContainerEmulator.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainerEmulator
      // 
      this.splitContainerEmulator.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerEmulator.IsSplitterFixed = true;
      this.splitContainerEmulator.Location = new System.Drawing.Point(0, 0);
      this.splitContainerEmulator.Name = "splitContainerEmulator";
      // 
      // splitContainerEmulator.Panel1
      // 
      this.splitContainerEmulator.Panel1.Controls.Add(this.labelMessages);
      this.splitContainerEmulator.Panel1.Controls.Add(this.listBoxMessages);
      this.splitContainerEmulator.Panel1.Controls.Add(this.checkBoxRouteToSwitch);
      this.splitContainerEmulator.Panel1.Controls.Add(this.buttonStartStop);
      this.splitContainerEmulator.Panel1.Controls.Add(this.textBoxIncomingPort);
      this.splitContainerEmulator.Panel1.Controls.Add(this.labelIncomingPort);
      this.splitContainerEmulator.Panel1MinSize = 10;
      // 
      // splitContainerEmulator.Panel2
      // 
      this.splitContainerEmulator.Panel2.Controls.Add(this.listBoxOutgoingMessages);
      this.splitContainerEmulator.Panel2.Controls.Add(this.labelOutgoingMessages);
      this.splitContainerEmulator.Panel2.Controls.Add(this.checkBoxRouteFromSwitch);
      this.splitContainerEmulator.Panel2.Controls.Add(this.buttonConnectSend);
      this.splitContainerEmulator.Panel2.Controls.Add(this.textBoxMessage);
      this.splitContainerEmulator.Panel2.Controls.Add(this.labelMessage);
      this.splitContainerEmulator.Panel2.Controls.Add(this.textBoxOutgoingPort);
      this.splitContainerEmulator.Panel2.Controls.Add(this.labelOutgoingPort);
      this.splitContainerEmulator.Panel2.Controls.Add(this.textBoxOutgoingIPAddress);
      this.splitContainerEmulator.Panel2.Controls.Add(this.labelOutgoingIPAddress);
      this.splitContainerEmulator.Panel2MinSize = 10;
      this.splitContainerEmulator.Size = new System.Drawing.Size(923, 292);
      this.splitContainerEmulator.SplitterDistance = 449;
      this.splitContainerEmulator.TabIndex = 0;
      // 
      // labelMessages
      // 
      this.labelMessages.AutoSize = true;
      this.labelMessages.Location = new System.Drawing.Point(3, 74);
      this.labelMessages.Name = "labelMessages";
      this.labelMessages.Size = new System.Drawing.Size(104, 13);
      this.labelMessages.TabIndex = 5;
      this.labelMessages.Text = "Incoming Messages:";
      // 
      // listBoxMessages
      // 
      this.listBoxMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listBoxMessages.FormattingEnabled = true;
      this.listBoxMessages.HorizontalScrollbar = true;
      this.listBoxMessages.Location = new System.Drawing.Point(3, 90);
      this.listBoxMessages.Name = "listBoxMessages";
      this.listBoxMessages.Size = new System.Drawing.Size(443, 199);
      this.listBoxMessages.TabIndex = 4;
      // 
      // checkBoxRouteToSwitch
      // 
      this.checkBoxRouteToSwitch.AutoSize = true;
      this.checkBoxRouteToSwitch.Location = new System.Drawing.Point(168, 16);
      this.checkBoxRouteToSwitch.Name = "checkBoxRouteToSwitch";
      this.checkBoxRouteToSwitch.Size = new System.Drawing.Size(148, 17);
      this.checkBoxRouteToSwitch.TabIndex = 3;
      this.checkBoxRouteToSwitch.Text = "Route Incoming to Switch";
      this.checkBoxRouteToSwitch.UseVisualStyleBackColor = true;
      // 
      // buttonStartStop
      // 
      this.buttonStartStop.Location = new System.Drawing.Point(324, 14);
      this.buttonStartStop.Name = "buttonStartStop";
      this.buttonStartStop.Size = new System.Drawing.Size(75, 23);
      this.buttonStartStop.TabIndex = 2;
      this.buttonStartStop.Text = "Start / Stop";
      this.buttonStartStop.UseVisualStyleBackColor = true;
      this.buttonStartStop.Click += new System.EventHandler(this.buttonStartStop_Click);
      // 
      // textBoxIncomingPort
      // 
      this.textBoxIncomingPort.Location = new System.Drawing.Point(95, 14);
      this.textBoxIncomingPort.Name = "textBoxIncomingPort";
      this.textBoxIncomingPort.Size = new System.Drawing.Size(67, 20);
      this.textBoxIncomingPort.TabIndex = 1;
      // 
      // labelIncomingPort
      // 
      this.labelIncomingPort.AutoSize = true;
      this.labelIncomingPort.Location = new System.Drawing.Point(14, 17);
      this.labelIncomingPort.Name = "labelIncomingPort";
      this.labelIncomingPort.Size = new System.Drawing.Size(75, 13);
      this.labelIncomingPort.TabIndex = 0;
      this.labelIncomingPort.Text = "Incoming Port:";
      // 
      // listBoxOutgoingMessages
      // 
      this.listBoxOutgoingMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listBoxOutgoingMessages.FormattingEnabled = true;
      this.listBoxOutgoingMessages.HorizontalScrollbar = true;
      this.listBoxOutgoingMessages.Location = new System.Drawing.Point(3, 90);
      this.listBoxOutgoingMessages.Name = "listBoxOutgoingMessages";
      this.listBoxOutgoingMessages.Size = new System.Drawing.Size(464, 199);
      this.listBoxOutgoingMessages.TabIndex = 9;
      // 
      // labelOutgoingMessages
      // 
      this.labelOutgoingMessages.AutoSize = true;
      this.labelOutgoingMessages.Location = new System.Drawing.Point(3, 74);
      this.labelOutgoingMessages.Name = "labelOutgoingMessages";
      this.labelOutgoingMessages.Size = new System.Drawing.Size(104, 13);
      this.labelOutgoingMessages.TabIndex = 8;
      this.labelOutgoingMessages.Text = "Outgoing Messages:";
      // 
      // checkBoxRouteFromSwitch
      // 
      this.checkBoxRouteFromSwitch.AutoSize = true;
      this.checkBoxRouteFromSwitch.Location = new System.Drawing.Point(277, 17);
      this.checkBoxRouteFromSwitch.Name = "checkBoxRouteFromSwitch";
      this.checkBoxRouteFromSwitch.Size = new System.Drawing.Size(116, 17);
      this.checkBoxRouteFromSwitch.TabIndex = 7;
      this.checkBoxRouteFromSwitch.Text = "Route From Switch";
      this.checkBoxRouteFromSwitch.UseVisualStyleBackColor = true;
      this.checkBoxRouteFromSwitch.CheckedChanged += new System.EventHandler(this.checkBoxRouteFromSwitch_CheckedChanged);
      // 
      // buttonConnectSend
      // 
      this.buttonConnectSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonConnectSend.Location = new System.Drawing.Point(363, 42);
      this.buttonConnectSend.Name = "buttonConnectSend";
      this.buttonConnectSend.Size = new System.Drawing.Size(75, 23);
      this.buttonConnectSend.TabIndex = 6;
      this.buttonConnectSend.Text = "Connect / Send";
      this.buttonConnectSend.UseVisualStyleBackColor = true;
      this.buttonConnectSend.Click += new System.EventHandler(this.buttonConnectSend_Click);
      // 
      // textBoxMessage
      // 
      this.textBoxMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxMessage.Location = new System.Drawing.Point(83, 45);
      this.textBoxMessage.Name = "textBoxMessage";
      this.textBoxMessage.Size = new System.Drawing.Size(273, 20);
      this.textBoxMessage.TabIndex = 5;
      // 
      // labelMessage
      // 
      this.labelMessage.AutoSize = true;
      this.labelMessage.Location = new System.Drawing.Point(21, 50);
      this.labelMessage.Name = "labelMessage";
      this.labelMessage.Size = new System.Drawing.Size(53, 13);
      this.labelMessage.TabIndex = 4;
      this.labelMessage.Text = "Message:";
      // 
      // textBoxOutgoingPort
      // 
      this.textBoxOutgoingPort.Location = new System.Drawing.Point(236, 15);
      this.textBoxOutgoingPort.Name = "textBoxOutgoingPort";
      this.textBoxOutgoingPort.Size = new System.Drawing.Size(35, 20);
      this.textBoxOutgoingPort.TabIndex = 3;
      // 
      // labelOutgoingPort
      // 
      this.labelOutgoingPort.AutoSize = true;
      this.labelOutgoingPort.Location = new System.Drawing.Point(201, 19);
      this.labelOutgoingPort.Name = "labelOutgoingPort";
      this.labelOutgoingPort.Size = new System.Drawing.Size(29, 13);
      this.labelOutgoingPort.TabIndex = 2;
      this.labelOutgoingPort.Text = "Port:";
      // 
      // textBoxOutgoingIPAddress
      // 
      this.textBoxOutgoingIPAddress.Location = new System.Drawing.Point(131, 14);
      this.textBoxOutgoingIPAddress.Name = "textBoxOutgoingIPAddress";
      this.textBoxOutgoingIPAddress.Size = new System.Drawing.Size(64, 20);
      this.textBoxOutgoingIPAddress.TabIndex = 1;
      // 
      // labelOutgoingIPAddress
      // 
      this.labelOutgoingIPAddress.AutoSize = true;
      this.labelOutgoingIPAddress.Location = new System.Drawing.Point(21, 18);
      this.labelOutgoingIPAddress.Name = "labelOutgoingIPAddress";
      this.labelOutgoingIPAddress.Size = new System.Drawing.Size(104, 13);
      this.labelOutgoingIPAddress.TabIndex = 0;
      this.labelOutgoingIPAddress.Text = "Outgoing IP Address";
      // 
      // AndroidEmulatorView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitContainerEmulator);
      this.Name = "AndroidEmulatorView";
      this.Size = new System.Drawing.Size(923, 292);
      this.splitContainerEmulator.Panel1.ResumeLayout(false);
      this.splitContainerEmulator.Panel1.PerformLayout();
      this.splitContainerEmulator.Panel2.ResumeLayout(false);
      this.splitContainerEmulator.Panel2.PerformLayout();
      this.splitContainerEmulator.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private System.Windows.Forms.SplitContainer splitContainerEmulator;
    private System.Windows.Forms.Label labelIncomingPort;
    private System.Windows.Forms.Label labelOutgoingIPAddress;
    private System.Windows.Forms.Label labelMessages;
    private System.Windows.Forms.ListBox listBoxMessages;
    private System.Windows.Forms.CheckBox checkBoxRouteToSwitch;
    private System.Windows.Forms.Button buttonStartStop;
    private System.Windows.Forms.TextBox textBoxIncomingPort;
    private System.Windows.Forms.TextBox textBoxOutgoingPort;
    private System.Windows.Forms.Label labelOutgoingPort;
    private System.Windows.Forms.TextBox textBoxOutgoingIPAddress;
    private System.Windows.Forms.ListBox listBoxOutgoingMessages;
    private System.Windows.Forms.Label labelOutgoingMessages;
    private System.Windows.Forms.CheckBox checkBoxRouteFromSwitch;
    private System.Windows.Forms.Button buttonConnectSend;
    private System.Windows.Forms.TextBox textBoxMessage;
    private System.Windows.Forms.Label labelMessage;
  }
}
