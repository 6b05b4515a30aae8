namespace Lorritor.VIP7.PribeLor
{
	partial class RingToneView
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
			this.titleGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
			this.fastHighRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.fastLowRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.lowToneRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.highToneRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.slowRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.normalRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.testButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.okButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.cancelButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
			((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).BeginInit();
			this.titleGroupBox.Panel.SuspendLayout();
			this.titleGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
			this.kryptonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleGroupBox
			// 
			this.titleGroupBox.CaptionOverlap = 0D;
			this.titleGroupBox.Location = new System.Drawing.Point(3, 3);
			this.titleGroupBox.Name = "titleGroupBox";
			// 
			// titleGroupBox.Panel
			// 
			this.titleGroupBox.Panel.Controls.Add(this.fastHighRadioButton);
			this.titleGroupBox.Panel.Controls.Add(this.fastLowRadioButton);
			this.titleGroupBox.Panel.Controls.Add(this.lowToneRadioButton);
			this.titleGroupBox.Panel.Controls.Add(this.highToneRadioButton);
			this.titleGroupBox.Panel.Controls.Add(this.slowRadioButton);
			this.titleGroupBox.Panel.Controls.Add(this.normalRadioButton);
			this.titleGroupBox.Size = new System.Drawing.Size(125, 201);
			this.titleGroupBox.TabIndex = 4;
			this.titleGroupBox.Values.Heading = "Ring Tone";
			// 
			// fastHighRadioButton
			// 
			this.fastHighRadioButton.Location = new System.Drawing.Point(9, 142);
			this.fastHighRadioButton.Name = "fastHighRadioButton";
			this.fastHighRadioButton.Size = new System.Drawing.Size(72, 20);
			this.fastHighRadioButton.TabIndex = 5;
			this.fastHighRadioButton.Values.Text = "Fast high";
			this.fastHighRadioButton.CheckedChanged += new System.EventHandler(this.fastHighRadioButton_CheckedChanged);
			// 
			// fastLowRadioButton
			// 
			this.fastLowRadioButton.Location = new System.Drawing.Point(9, 116);
			this.fastLowRadioButton.Name = "fastLowRadioButton";
			this.fastLowRadioButton.Size = new System.Drawing.Size(67, 20);
			this.fastLowRadioButton.TabIndex = 4;
			this.fastLowRadioButton.Values.Text = "Fast low";
			this.fastLowRadioButton.CheckedChanged += new System.EventHandler(this.fastLowRadioButton_CheckedChanged);
			// 
			// lowToneRadioButton
			// 
			this.lowToneRadioButton.Location = new System.Drawing.Point(9, 90);
			this.lowToneRadioButton.Name = "lowToneRadioButton";
			this.lowToneRadioButton.Size = new System.Drawing.Size(73, 20);
			this.lowToneRadioButton.TabIndex = 3;
			this.lowToneRadioButton.Values.Text = "Low tone";
			this.lowToneRadioButton.CheckedChanged += new System.EventHandler(this.lowToneRadioButton_CheckedChanged);
			// 
			// highToneRadioButton
			// 
			this.highToneRadioButton.Location = new System.Drawing.Point(9, 64);
			this.highToneRadioButton.Name = "highToneRadioButton";
			this.highToneRadioButton.Size = new System.Drawing.Size(77, 20);
			this.highToneRadioButton.TabIndex = 2;
			this.highToneRadioButton.Values.Text = "High tone";
			this.highToneRadioButton.CheckedChanged += new System.EventHandler(this.highToneRadioButton_CheckedChanged);
			// 
			// slowRadioButton
			// 
			this.slowRadioButton.Location = new System.Drawing.Point(9, 38);
			this.slowRadioButton.Name = "slowRadioButton";
			this.slowRadioButton.Size = new System.Drawing.Size(48, 20);
			this.slowRadioButton.TabIndex = 1;
			this.slowRadioButton.Values.Text = "Slow";
			this.slowRadioButton.CheckedChanged += new System.EventHandler(this.slowRadioButton_CheckedChanged);
			// 
			// normalRadioButton
			// 
			this.normalRadioButton.Location = new System.Drawing.Point(9, 12);
			this.normalRadioButton.Name = "normalRadioButton";
			this.normalRadioButton.Size = new System.Drawing.Size(63, 20);
			this.normalRadioButton.TabIndex = 0;
			this.normalRadioButton.Values.Text = "Normal";
			this.normalRadioButton.CheckedChanged += new System.EventHandler(this.normalRadioButton_CheckedChanged);
			// 
			// testButton
			// 
			this.testButton.Location = new System.Drawing.Point(144, 3);
			this.testButton.Name = "testButton";
			this.testButton.Size = new System.Drawing.Size(75, 25);
			this.testButton.TabIndex = 5;
			this.testButton.Values.Text = "Test";
			this.testButton.Click += new System.EventHandler(this.testButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(144, 148);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 25);
			this.okButton.TabIndex = 6;
			this.okButton.Values.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(144, 179);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 25);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Values.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// kryptonPanel
			// 
			this.kryptonPanel.Controls.Add(this.titleGroupBox);
			this.kryptonPanel.Controls.Add(this.cancelButton);
			this.kryptonPanel.Controls.Add(this.testButton);
			this.kryptonPanel.Controls.Add(this.okButton);
			this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
			this.kryptonPanel.Name = "kryptonPanel";
			this.kryptonPanel.Size = new System.Drawing.Size(232, 217);
			this.kryptonPanel.TabIndex = 8;
			// 
			// RingToneView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.kryptonPanel);
			this.Name = "RingToneView";
			this.Size = new System.Drawing.Size(232, 217);
			this.titleGroupBox.Panel.ResumeLayout(false);
			this.titleGroupBox.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).EndInit();
			this.titleGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
			this.kryptonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private ComponentFactory.Krypton.Toolkit.KryptonGroupBox titleGroupBox;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton fastHighRadioButton;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton fastLowRadioButton;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton lowToneRadioButton;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton highToneRadioButton;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton slowRadioButton;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton normalRadioButton;
		private ComponentFactory.Krypton.Toolkit.KryptonButton testButton;
		private ComponentFactory.Krypton.Toolkit.KryptonButton okButton;
		private ComponentFactory.Krypton.Toolkit.KryptonButton cancelButton;
		private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
	}
}
