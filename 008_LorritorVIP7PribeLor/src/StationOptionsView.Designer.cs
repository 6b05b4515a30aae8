using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorritor.VIP7.PribeLor
{
    public partial class StationOptionsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.titleGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.revertButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.applyButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonGroupBox4 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.twinningExtensionKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.twinningOutdialKryptonRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.twinningExtensionKryptonRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.twinningEnabledKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonGroupBox3 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.outsideRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.insideIntercomRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonGroupBox2 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.messageMonitorCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.handsFreeAnswerCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.backgroundAnnounceCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.callWaitingCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).BeginInit();
            this.titleGroupBox.Panel.SuspendLayout();
            this.titleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox4)).BeginInit();
            this.kryptonGroupBox4.Panel.SuspendLayout();
            this.kryptonGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3)).BeginInit();
            this.kryptonGroupBox3.Panel.SuspendLayout();
            this.kryptonGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.titleGroupBox);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(412, 309);
            this.kryptonPanel.TabIndex = 1;
            // 
            // titleGroupBox
            // 
            this.titleGroupBox.Location = new System.Drawing.Point(3, 3);
            this.titleGroupBox.Name = "titleGroupBox";
            // 
            // titleGroupBox.Panel
            // 
            this.titleGroupBox.Panel.Controls.Add(this.revertButton);
            this.titleGroupBox.Panel.Controls.Add(this.applyButton);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonGroupBox4);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonGroupBox3);
            this.titleGroupBox.Panel.Controls.Add(this.kryptonGroupBox2);
            this.titleGroupBox.Size = new System.Drawing.Size(401, 300);
            this.titleGroupBox.TabIndex = 0;
            this.titleGroupBox.Values.Heading = "Station Options";
            // 
            // revertButton
            // 
            this.revertButton.Location = new System.Drawing.Point(316, 238);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size(75, 25);
            this.revertButton.TabIndex = 4;
            this.revertButton.Values.Text = "Revert";
            this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(235, 238);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 25);
            this.applyButton.TabIndex = 3;
            this.applyButton.Values.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // kryptonGroupBox4
            // 
            this.kryptonGroupBox4.Location = new System.Drawing.Point(187, 3);
            this.kryptonGroupBox4.Name = "kryptonGroupBox4";
            // 
            // kryptonGroupBox4.Panel
            // 
            this.kryptonGroupBox4.Panel.Controls.Add(this.twinningExtensionKryptonTextBox);
            this.kryptonGroupBox4.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonGroupBox4.Panel.Controls.Add(this.twinningOutdialKryptonRadioButton);
            this.kryptonGroupBox4.Panel.Controls.Add(this.twinningExtensionKryptonRadioButton);
            this.kryptonGroupBox4.Panel.Controls.Add(this.twinningEnabledKryptonCheckBox);
            this.kryptonGroupBox4.Size = new System.Drawing.Size(204, 191);
            this.kryptonGroupBox4.TabIndex = 2;
            this.kryptonGroupBox4.Values.Heading = "Twinning";
            // 
            // twinningExtensionKryptonTextBox
            // 
            this.twinningExtensionKryptonTextBox.Location = new System.Drawing.Point(21, 134);
            this.twinningExtensionKryptonTextBox.MaxLength = 24;
            this.twinningExtensionKryptonTextBox.Name = "twinningExtensionKryptonTextBox";
            this.twinningExtensionKryptonTextBox.Size = new System.Drawing.Size(139, 20);
            this.twinningExtensionKryptonTextBox.TabIndex = 4;
            this.twinningExtensionKryptonTextBox.TextChanged += new System.EventHandler(this.twinningExtensionKryptonTextBox_TextChanged);
            this.twinningExtensionKryptonTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.twinningExtensionKryptonTextBox_KeyPress);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(21, 108);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(100, 20);
            this.kryptonLabel1.TabIndex = 3;
            this.kryptonLabel1.Values.Text = "Twin destination";
            // 
            // twinningOutdialKryptonRadioButton
            // 
            this.twinningOutdialKryptonRadioButton.Location = new System.Drawing.Point(21, 78);
            this.twinningOutdialKryptonRadioButton.Name = "twinningOutdialKryptonRadioButton";
            this.twinningOutdialKryptonRadioButton.Size = new System.Drawing.Size(63, 20);
            this.twinningOutdialKryptonRadioButton.TabIndex = 2;
            this.twinningOutdialKryptonRadioButton.Values.Text = "Outdial";
            this.twinningOutdialKryptonRadioButton.CheckedChanged += new System.EventHandler(this.twinningOutdialKryptonRadioButton_CheckedChanged);
            // 
            // twinningExtensionKryptonRadioButton
            // 
            this.twinningExtensionKryptonRadioButton.Location = new System.Drawing.Point(21, 48);
            this.twinningExtensionKryptonRadioButton.Name = "twinningExtensionKryptonRadioButton";
            this.twinningExtensionKryptonRadioButton.Size = new System.Drawing.Size(75, 20);
            this.twinningExtensionKryptonRadioButton.TabIndex = 1;
            this.twinningExtensionKryptonRadioButton.Values.Text = "Extension";
            this.twinningExtensionKryptonRadioButton.CheckedChanged += new System.EventHandler(this.twinningExtensionKryptonRadioButton_CheckedChanged);
            // 
            // twinningEnabledKryptonCheckBox
            // 
            this.twinningEnabledKryptonCheckBox.Location = new System.Drawing.Point(21, 12);
            this.twinningEnabledKryptonCheckBox.Name = "twinningEnabledKryptonCheckBox";
            this.twinningEnabledKryptonCheckBox.Size = new System.Drawing.Size(111, 20);
            this.twinningEnabledKryptonCheckBox.TabIndex = 0;
            this.twinningEnabledKryptonCheckBox.Values.Text = "Enable / Disable";
            this.twinningEnabledKryptonCheckBox.CheckedChanged += new System.EventHandler(this.twinningEnabledKryptonCheckBox_CheckedChanged);
            // 
            // kryptonGroupBox3
            // 
            this.kryptonGroupBox3.Location = new System.Drawing.Point(15, 174);
            this.kryptonGroupBox3.Name = "kryptonGroupBox3";
            // 
            // kryptonGroupBox3.Panel
            // 
            this.kryptonGroupBox3.Panel.Controls.Add(this.outsideRadioButton);
            this.kryptonGroupBox3.Panel.Controls.Add(this.insideIntercomRadioButton);
            this.kryptonGroupBox3.Size = new System.Drawing.Size(162, 99);
            this.kryptonGroupBox3.TabIndex = 1;
            this.kryptonGroupBox3.Values.Heading = "Dial Tone Preference";
            // 
            // outsideRadioButton
            // 
            this.outsideRadioButton.Location = new System.Drawing.Point(12, 42);
            this.outsideRadioButton.Name = "outsideRadioButton";
            this.outsideRadioButton.Size = new System.Drawing.Size(65, 20);
            this.outsideRadioButton.TabIndex = 1;
            this.outsideRadioButton.Values.Text = "Outside";
            this.outsideRadioButton.CheckedChanged += new System.EventHandler(this.outsideRadioButton_CheckedChanged);
            // 
            // insideIntercomRadioButton
            // 
            this.insideIntercomRadioButton.Location = new System.Drawing.Point(12, 14);
            this.insideIntercomRadioButton.Name = "insideIntercomRadioButton";
            this.insideIntercomRadioButton.Size = new System.Drawing.Size(115, 20);
            this.insideIntercomRadioButton.TabIndex = 0;
            this.insideIntercomRadioButton.Values.Text = "Inside / Intercom";
            this.insideIntercomRadioButton.CheckedChanged += new System.EventHandler(this.insideIntercomRadioButton_CheckedChanged);
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.Location = new System.Drawing.Point(11, 3);
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            // 
            // kryptonGroupBox2.Panel
            // 
            this.kryptonGroupBox2.Panel.Controls.Add(this.messageMonitorCheckBox);
            this.kryptonGroupBox2.Panel.Controls.Add(this.handsFreeAnswerCheckBox);
            this.kryptonGroupBox2.Panel.Controls.Add(this.backgroundAnnounceCheckBox);
            this.kryptonGroupBox2.Panel.Controls.Add(this.callWaitingCheckBox);
            this.kryptonGroupBox2.Size = new System.Drawing.Size(170, 172);
            this.kryptonGroupBox2.TabIndex = 0;
            this.kryptonGroupBox2.Values.Heading = "Options";
            // 
            // messageMonitorCheckBox
            // 
            this.messageMonitorCheckBox.Location = new System.Drawing.Point(16, 108);
            this.messageMonitorCheckBox.Name = "messageMonitorCheckBox";
            this.messageMonitorCheckBox.Size = new System.Drawing.Size(119, 20);
            this.messageMonitorCheckBox.TabIndex = 3;
            this.messageMonitorCheckBox.Values.Text = "Message Monitor";
            this.messageMonitorCheckBox.CheckedChanged += new System.EventHandler(this.messageMonitorCheckBox_CheckedChanged);
            // 
            // handsFreeAnswerCheckBox
            // 
            this.handsFreeAnswerCheckBox.Location = new System.Drawing.Point(16, 78);
            this.handsFreeAnswerCheckBox.Name = "handsFreeAnswerCheckBox";
            this.handsFreeAnswerCheckBox.Size = new System.Drawing.Size(130, 20);
            this.handsFreeAnswerCheckBox.TabIndex = 2;
            this.handsFreeAnswerCheckBox.Values.Text = "Hands-Free Answer";
            this.handsFreeAnswerCheckBox.CheckedChanged += new System.EventHandler(this.handsFreeAnswerCheckBox_CheckedChanged);
            // 
            // backgroundAnnounceCheckBox
            // 
            this.backgroundAnnounceCheckBox.Location = new System.Drawing.Point(16, 48);
            this.backgroundAnnounceCheckBox.Name = "backgroundAnnounceCheckBox";
            this.backgroundAnnounceCheckBox.Size = new System.Drawing.Size(148, 20);
            this.backgroundAnnounceCheckBox.TabIndex = 1;
            this.backgroundAnnounceCheckBox.Values.Text = "Background Announce";
            this.backgroundAnnounceCheckBox.CheckedChanged += new System.EventHandler(this.backgroundAnnounceCheckBox_CheckedChanged);
            // 
            // callWaitingCheckBox
            // 
            this.callWaitingCheckBox.Location = new System.Drawing.Point(16, 18);
            this.callWaitingCheckBox.Name = "callWaitingCheckBox";
            this.callWaitingCheckBox.Size = new System.Drawing.Size(89, 20);
            this.callWaitingCheckBox.TabIndex = 0;
            this.callWaitingCheckBox.Values.Text = "Call Waiting";
            this.callWaitingCheckBox.CheckedChanged += new System.EventHandler(this.callWaitingCheckBox_CheckedChanged);
            // 
            // StationOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "StationOptionsView";
            this.Size = new System.Drawing.Size(412, 309);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.titleGroupBox.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).EndInit();
            this.titleGroupBox.ResumeLayout(false);
            this.kryptonGroupBox4.Panel.ResumeLayout(false);
            this.kryptonGroupBox4.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox4)).EndInit();
            this.kryptonGroupBox4.ResumeLayout(false);
            this.kryptonGroupBox3.Panel.ResumeLayout(false);
            this.kryptonGroupBox3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3)).EndInit();
            this.kryptonGroupBox3.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
            this.kryptonGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox titleGroupBox;
        private ComponentFactory.Krypton.Toolkit.KryptonButton revertButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton applyButton;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox4;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox twinningExtensionKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton twinningOutdialKryptonRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton twinningExtensionKryptonRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox twinningEnabledKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox3;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton outsideRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton insideIntercomRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox2;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox messageMonitorCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox handsFreeAnswerCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox backgroundAnnounceCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox callWaitingCheckBox;
    }
}
