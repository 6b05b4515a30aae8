/*
 * Lays out twelve buttons in a three-column, four-row grid for the digits one to nine, then "*",
 * "0" and "#", inside one panel. InitializeComponent attaches each button's Click event to its own
 * handler, and each handler makes one static call on LorritorKeysDialPad.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Keys;

	/// <summary>
	/// A twelve-button keypad. Each click handler forwards to one LorritorKeysDialPad call, and the
	/// control keeps no state of its own.
	/// </summary>
	public class DialPadView : System.Windows.Forms.UserControl
	{
		#region GUI Controls
		/// <summary>
		/// These fields are null until the constructor runs InitializeComponent, which creates them
		/// and attaches their Click events.
		/// </summary>
		private System.Windows.Forms.Button dialPad3;
		private System.Windows.Forms.Button dialPad1;
		private System.Windows.Forms.Button dialPad2;
		private System.Windows.Forms.Button dialPad4;
		private System.Windows.Forms.Button dialPad5;
		private System.Windows.Forms.Button dialPad6;
		private System.Windows.Forms.Button dialPad7;
		private System.Windows.Forms.Button dialPad8;
		private System.Windows.Forms.Button dialPad9;
		private System.Windows.Forms.Button dialPadSplat;
		private System.Windows.Forms.Button dialPad0;
		private System.Windows.Forms.Button dialPadPound;
		/// <summary>
		/// Docked to Fill and holding all twelve buttons, so the panel takes on whatever size the
		/// control is given.
		/// </summary>
		private System.Windows.Forms.Panel dialPadPanel;
		#endregion

		/// <summary>
		/// Nothing here assigns components, so it stays null and the check skips it; the buttons
		/// and panel are disposed by the base class through the Controls collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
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
			this.dialPad3 = new System.Windows.Forms.Button();
			this.dialPad1 = new System.Windows.Forms.Button();
			this.dialPad2 = new System.Windows.Forms.Button();
			this.dialPad4 = new System.Windows.Forms.Button();
			this.dialPad5 = new System.Windows.Forms.Button();
			this.dialPad6 = new System.Windows.Forms.Button();
			this.dialPad7 = new System.Windows.Forms.Button();
			this.dialPad8 = new System.Windows.Forms.Button();
			this.dialPad9 = new System.Windows.Forms.Button();
			this.dialPadSplat = new System.Windows.Forms.Button();
			this.dialPad0 = new System.Windows.Forms.Button();
			this.dialPadPound = new System.Windows.Forms.Button();
			this.dialPadPanel = new System.Windows.Forms.Panel();
			this.dialPadPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// dialPad3
			// 
			this.dialPad3.Location = new System.Drawing.Point(93, 12);
			this.dialPad3.Name = "dialPad3";
			this.dialPad3.Size = new System.Drawing.Size(34, 29);
			this.dialPad3.TabIndex = 2;
			this.dialPad3.Text = "3";
			this.dialPad3.Click += new System.EventHandler(this.dialPad3_Click);
			// 
			// dialPad1
			// 
			this.dialPad1.Location = new System.Drawing.Point(13, 12);
			this.dialPad1.Name = "dialPad1";
			this.dialPad1.Size = new System.Drawing.Size(33, 31);
			this.dialPad1.TabIndex = 0;
			this.dialPad1.Text = "1";
			this.dialPad1.Click += new System.EventHandler(this.dialPad1_Click);
			// 
			// dialPad2
			// 
			this.dialPad2.Location = new System.Drawing.Point(53, 12);
			this.dialPad2.Name = "dialPad2";
			this.dialPad2.Size = new System.Drawing.Size(34, 29);
			this.dialPad2.TabIndex = 1;
			this.dialPad2.Text = "2";
			this.dialPad2.Click += new System.EventHandler(this.dialPad2_Click);
			// 
			// dialPad4
			// 
			this.dialPad4.Location = new System.Drawing.Point(12, 47);
			this.dialPad4.Name = "dialPad4";
			this.dialPad4.Size = new System.Drawing.Size(34, 29);
			this.dialPad4.TabIndex = 3;
			this.dialPad4.Text = "4";
			this.dialPad4.Click += new System.EventHandler(this.dialPad4_Click);
			// 
			// dialPad5
			// 
			this.dialPad5.Location = new System.Drawing.Point(53, 47);
			this.dialPad5.Name = "dialPad5";
			this.dialPad5.Size = new System.Drawing.Size(34, 29);
			this.dialPad5.TabIndex = 4;
			this.dialPad5.Text = "5";
			this.dialPad5.Click += new System.EventHandler(this.dialPad5_Click);
			// 
			// dialPad6
			// 
			this.dialPad6.Location = new System.Drawing.Point(93, 47);
			this.dialPad6.Name = "dialPad6";
			this.dialPad6.Size = new System.Drawing.Size(34, 29);
			this.dialPad6.TabIndex = 5;
			this.dialPad6.Text = "6";
			this.dialPad6.Click += new System.EventHandler(this.dialPad6_Click);
			// 
			// dialPad7
			// 
			this.dialPad7.Location = new System.Drawing.Point(12, 82);
			this.dialPad7.Name = "dialPad7";
			this.dialPad7.Size = new System.Drawing.Size(34, 29);
			this.dialPad7.TabIndex = 6;
			this.dialPad7.Text = "7";
			this.dialPad7.Click += new System.EventHandler(this.dialPad7_Click);
			// 
			// dialPad8
			// 
			this.dialPad8.Location = new System.Drawing.Point(53, 82);
			this.dialPad8.Name = "dialPad8";
			this.dialPad8.Size = new System.Drawing.Size(34, 29);
			this.dialPad8.TabIndex = 7;
			this.dialPad8.Text = "8";
			this.dialPad8.Click += new System.EventHandler(this.dialPad8_Click);
			// 
			// dialPad9
			// 
			this.dialPad9.Location = new System.Drawing.Point(93, 82);
			this.dialPad9.Name = "dialPad9";
			this.dialPad9.Size = new System.Drawing.Size(34, 29);
			this.dialPad9.TabIndex = 8;
			this.dialPad9.Text = "9";
			this.dialPad9.Click += new System.EventHandler(this.dialPad9_Click);
			// 
			// dialPadSplat
			// 
			this.dialPadSplat.Location = new System.Drawing.Point(13, 117);
			this.dialPadSplat.Name = "dialPadSplat";
			this.dialPadSplat.Size = new System.Drawing.Size(34, 29);
			this.dialPadSplat.TabIndex = 9;
			this.dialPadSplat.Text = "*";
			this.dialPadSplat.Click += new System.EventHandler(this.dialPadSplat_Click);
			// 
			// dialPad0
			// 
			this.dialPad0.Location = new System.Drawing.Point(53, 117);
			this.dialPad0.Name = "dialPad0";
			this.dialPad0.Size = new System.Drawing.Size(34, 29);
			this.dialPad0.TabIndex = 10;
			this.dialPad0.Text = "0";
			this.dialPad0.Click += new System.EventHandler(this.dialPad0_Click);
			// 
			// dialPadPound
			// 
			this.dialPadPound.Location = new System.Drawing.Point(93, 117);
			this.dialPadPound.Name = "dialPadPound";
			this.dialPadPound.Size = new System.Drawing.Size(34, 29);
			this.dialPadPound.TabIndex = 11;
			this.dialPadPound.Text = "#";
			this.dialPadPound.Click += new System.EventHandler(this.dialPadPound_Click);
			// 
			// dialPadPanel
			// 
			this.dialPadPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.dialPadPound,
																					   this.dialPad3,
																					   this.dialPad7,
																					   this.dialPad6,
																					   this.dialPad1,
																					   this.dialPad8,
																					   this.dialPad0,
																					   this.dialPad5,
																					   this.dialPad2,
																					   this.dialPad9,
																					   this.dialPadSplat,
																					   this.dialPad4});
			this.dialPadPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dialPadPanel.Location = new System.Drawing.Point(0, 0);
			this.dialPadPanel.Name = "dialPadPanel";
			this.dialPadPanel.Size = new System.Drawing.Size(137, 157);
			this.dialPadPanel.TabIndex = 0;
			// 
			// DialPadView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dialPadPanel);
			this.Name = "DialPadView";
			this.Size = new System.Drawing.Size(137, 157);
			this.dialPadPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		#region Constructors & Destructors
		//---------------------------------------------------------------------
		public DialPadView()
		{
			// Without this call, every button field stays null and no click reaches
			// LorritorKeysDialPad.
			InitializeComponent();
		}
		#endregion

		#region Methods

		/// <summary>
		/// The handlers ignore sender and e, so the key sent depends only on which handler
		/// InitializeComponent attached to each button.
		/// </summary>
		private void dialPad1_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.One();
		}

		private void dialPad2_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Two();
		}

		private void dialPad3_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Three();
		}

		private void dialPad4_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Four();
		}

		private void dialPad5_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Five();
		}

		private void dialPad6_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Six();
		}

		private void dialPad7_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Seven();
		}

		private void dialPad8_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Eight();
		}

		private void dialPad9_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Nine();
		}

		private void dialPad0_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Zero();
		}

		/// <summary>
		/// This handler serves the "*" button, and dialPadPound_Click serves the "#" button.
		/// </summary>
		private void dialPadSplat_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Splat();
		}

		private void dialPadPound_Click(object sender, System.EventArgs e)
		{
			LorritorKeysDialPad.Pound();
		}
		#endregion
	}
}
