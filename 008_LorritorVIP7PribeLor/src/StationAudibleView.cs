/*
 * Edits a station's ring tone type, ring volume and message ring setting on a StationAudibles
 * object that arrives through a station programming event. Startup subscribes to that event and
 * calls StationAudibles.Refresh. The handler stores the object, fills the controls and snapshots
 * the original values, then enables the view. The control handlers write straight into the shared
 * object, and RefreshUI sets button state from IsDirty, which compares the object with the
 * snapshot. Apply commits; Revert restores the snapshot, or in dialog mode cancels the parent
 * dialog.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Lorritor.CoreServices.ElroZo;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.VIP7.PribeLor
{
	public class StationAudibleView : StationProgrammingBaseView
	{
		private RingToneView ringToneView;
		KryptonPanel kryptonPanel;
		KryptonGroupBox titleGroupBox;
		KryptonButton revertButton;
		KryptonButton applyButton;
		KryptonButton testButton;
		KryptonCheckBox enableMessageRingCheckBox;
		KryptonGroupBox groupBox3;
		KryptonTrackBar ringVolumeTrackBar;
		/// <summary>
		/// True while LoadUI sets the controls, so their change handlers don't write the same
		/// values back or rerun RefreshUI.
		/// </summary>
		bool loading = false;
		StationAudibles stationAudible = null;

		// these are used to keep track of the original settings so that if we cancel the dialog we can revert
		LorritorStationAudibleType originalLorritorStationAudibleType = LorritorStationAudibleType.Normal;
		int originalVolume = 0;
		bool originalMessageRing = false;

		#region Constructors

		public StationAudibleView()
		{
			InitializeComponent();
			// Stays disabled until the first StationAudibles event supplies an object; with no
			// object, RefreshUI disables the editors and zeroes the volume.
			this.Enabled = false;
			RefreshUI();
		}

		#endregion

		#region Overridden Methods.
		/// <summary>
		/// In dialog mode the host sizes the dialog from the ref values, and Apply and Revert act
		/// as OK and Cancel.
		/// </summary>
		public override void InitializeDialogMode(ref int width, ref int height)
		{
			width = 430;
			height = 275;
			applyButton.Text = "OK";
			revertButton.Text = "Cancel";
			titleGroupBox.Text = "";
		}

		public override void Startup()
		{
			ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
			StationAudibles.Refresh();
		}

		public override void Shutdown()
		{
			// Removing a new delegate works because delegates compare equal when their target and
			// method match.
			ElroZoTapi.StationProgrammingEvent -= new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
		}

		#endregion Overridden Methods.

		#region Private Methods.

		private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
		{
			// Notifications of any other type are ignored.
			if(stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.StationAudibles)
			{
				this.stationAudible = (StationAudibles) stationProgrammingEventEventArg.StationProgrammingBase;
				// Set before LoadUI so the control events it raises are skipped.
				this.loading = true;
				LoadUI();
				RefreshUI();
				loading = false;
				this.Enabled = true;
			}
		}

		private void testButton_Click(object sender, EventArgs e)
		{
			// Plays the object's current values, which may be uncommitted; the button is enabled
			// only once an object is present.
			StationAudibles.TestTone(this.stationAudible.RingVolume,this.stationAudible.LorritorStationAudibleType);
		}

		private void ringToneView_SelectionChanged(EventArgs arg)
		{
			// Edits go directly into the shared object, so IsDirty sees them at once.
			if(!loading)
			{
				if(this.stationAudible != null)
				{
					this.stationAudible.LorritorStationAudibleType = this.ringToneView.StationAudibleType;
				}
				RefreshUI();
			}
		}

		private void enableMessageRingCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if(!loading)
			{
				if(this.stationAudible != null)
				{
					this.stationAudible.MessageRing = this.enableMessageRingCheckBox.Checked;
				}
				RefreshUI();
			}
		}

		private void ringVolumeTrackBar_ValueChanged(object sender, EventArgs e)
		{
			if(!loading)
			{
				if(this.stationAudible != null)
				{
					this.stationAudible.RingVolume = this.ringVolumeTrackBar.Value;
				}
				RefreshUI();
			}
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			// Only LoadUI retakes the snapshot, so after a non-dialog Apply IsDirty still compares
			// against the values loaded before it.
			this.stationAudible.Commit();
			if(IsDialogMode)
			{
				ParentDialog.DialogResult = DialogResult.OK;
			}
		}

		private void revertButton_Click(object sender, EventArgs e)
		{
			if(IsDialogMode)
			{
				ParentDialog.DialogResult = DialogResult.Cancel;
			}
			else
			{
				// LoadUI then re-snapshots these same values, so IsDirty turns false and both
				// buttons disable.
				this.stationAudible.LorritorStationAudibleType = originalLorritorStationAudibleType;
				this.stationAudible.MessageRing = originalMessageRing;
				this.stationAudible.RingVolume = originalVolume;
				LoadUI();
				RefreshUI();
			}
		}

		private void LoadUI()
		{
			this.ringToneView.StationAudibleType = this.stationAudible.LorritorStationAudibleType;
			this.originalLorritorStationAudibleType = this.stationAudible.LorritorStationAudibleType;
			this.ringVolumeTrackBar.Value = this.stationAudible.RingVolume;
			this.originalVolume = this.stationAudible.RingVolume;
			this.enableMessageRingCheckBox.Checked = this.stationAudible.MessageRing;
			this.originalMessageRing = this.stationAudible.MessageRing;
		}

		private void RefreshUI()
		{
			if(this.stationAudible == null)
			{
				this.testButton.Enabled = false;
				this.ringToneView.Enabled = false;
				this.ringVolumeTrackBar.Enabled = false;
				// The track bar's Maximum is 5 and its Minimum is left at the default of 0.
				this.ringVolumeTrackBar.Value = 0;
				this.enableMessageRingCheckBox.Enabled = false;
				this.enableMessageRingCheckBox.Checked = false;
			}
			else
			{
				this.testButton.Enabled = true;
				this.ringToneView.Enabled = true;
				this.ringVolumeTrackBar.Enabled = true;
				this.enableMessageRingCheckBox.Enabled = true;
			}

			// In dialog mode Cancel is always enabled and OK only when dirty; otherwise both
			// buttons enable only when dirty.
			if(IsDirty() || IsDialogMode)
			{
				if(IsDirty())
				{
					this.applyButton.Enabled = true;
				}
				else
				{
					this.applyButton.Enabled = false;
				}
				this.revertButton.Enabled = true;
			}
			else
			{
				this.applyButton.Enabled = false;
				this.revertButton.Enabled = false;
			}
		}

		/// <summary>
		/// Returns false with no object. A tone branch fires only when the original is that listed
		/// value and the current differs. For example, original Slow and current FastHigh makes the
		/// Normal branch fail and the Slow branch succeed. An original value not listed never flags
		/// a tone change.
		/// </summary>
		private bool IsDirty()
		{
			bool retVal = false;

			if(this.stationAudible != null)
			{
				if(this.stationAudible.RingVolume != this.originalVolume)
				{
					retVal = true;
				}
				if(this.originalLorritorStationAudibleType == LorritorStationAudibleType.Normal &&
					this.stationAudible.LorritorStationAudibleType != LorritorStationAudibleType.Normal)
				{
					retVal = true;
				}
				else if(this.originalLorritorStationAudibleType == LorritorStationAudibleType.Slow &&
					this.stationAudible.LorritorStationAudibleType != LorritorStationAudibleType.Slow)
				{
					retVal = true;
				}
				else if(this.originalLorritorStationAudibleType == LorritorStationAudibleType.HighTone &&
					this.stationAudible.LorritorStationAudibleType != LorritorStationAudibleType.HighTone)
				{
					retVal = true;
				}
				else if(this.originalLorritorStationAudibleType == LorritorStationAudibleType.LowTone &&
					this.stationAudible.LorritorStationAudibleType != LorritorStationAudibleType.LowTone)
				{
					retVal = true;
				}
				else if(this.originalLorritorStationAudibleType == LorritorStationAudibleType.FastLow &&
					this.stationAudible.LorritorStationAudibleType != LorritorStationAudibleType.FastLow)
				{
					retVal = true;
				}
				else if(this.originalLorritorStationAudibleType == LorritorStationAudibleType.FastHigh &&
					this.stationAudible.LorritorStationAudibleType != LorritorStationAudibleType.FastHigh)
				{
					retVal = true;
				}

				if(this.originalMessageRing != this.stationAudible.MessageRing)
				{
					retVal = true;
				}
			}
			return retVal;
		}

		#endregion Private Methods.

		#region Component Designer generated code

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

		
		/// <summary>
		/// Disposed by Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#region Windows Form Designer generated code


		private void InitializeComponent()
		{
			this.ringToneView = new RingToneView();
			this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
			this.titleGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
			this.groupBox3 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
			this.ringVolumeTrackBar = new ComponentFactory.Krypton.Toolkit.KryptonTrackBar();
			this.enableMessageRingCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.testButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.applyButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.revertButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
			this.kryptonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).BeginInit();
			this.titleGroupBox.Panel.SuspendLayout();
			this.titleGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
			this.groupBox3.Panel.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// ringToneView
			this.ringToneView.IsDialogMode = false;
			this.ringToneView.Location = new System.Drawing.Point(3, 3);
			this.ringToneView.Name = "ringToneView";
			this.ringToneView.ParentDialog = null;
			this.ringToneView.RingVolume = 1;
			this.ringToneView.Size = new System.Drawing.Size(135, 206);
			this.ringToneView.StationAudibleType = Lorritor.CoreServices.ElroZo.Tapi.LorritorStationAudibleType.Normal;
			this.ringToneView.TabIndex = 0;
			this.ringToneView.SelectionChanged += new Lorritor.VIP7.PribeLor.RingToneView.SelectionChangedEventHandler(this.ringToneView_SelectionChanged);
			// kryptonPanel
			this.kryptonPanel.Controls.Add(this.titleGroupBox);
			this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
			this.kryptonPanel.Name = "kryptonPanel";
			this.kryptonPanel.Size = new System.Drawing.Size(426, 248);
			this.kryptonPanel.TabIndex = 1;
			// titleGroupBox
			this.titleGroupBox.Location = new System.Drawing.Point(3, 3);
			this.titleGroupBox.Name = "titleGroupBox";
			// titleGroupBox.Panel
			this.titleGroupBox.Panel.Controls.Add(this.revertButton);
			this.titleGroupBox.Panel.Controls.Add(this.applyButton);
			this.titleGroupBox.Panel.Controls.Add(this.testButton);
			this.titleGroupBox.Panel.Controls.Add(this.enableMessageRingCheckBox);
			this.titleGroupBox.Panel.Controls.Add(this.groupBox3);
			this.titleGroupBox.Panel.Controls.Add(this.ringToneView);
			this.titleGroupBox.Size = new System.Drawing.Size(415, 238);
			this.titleGroupBox.TabIndex = 0;
			this.titleGroupBox.Values.Heading = "Station Audibles";
			// groupBox3
			this.groupBox3.Location = new System.Drawing.Point(138, -3);
			this.groupBox3.Name = "groupBox3";
			// groupBox3.Panel
			this.groupBox3.Panel.Controls.Add(this.ringVolumeTrackBar);
			this.groupBox3.Size = new System.Drawing.Size(255, 75);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.Values.Heading = "Ring Volume";
			// ringVolumeTrackBar
			this.ringVolumeTrackBar.DrawBackground = true;
			this.ringVolumeTrackBar.LargeChange = 1;
			this.ringVolumeTrackBar.Location = new System.Drawing.Point(15, 17);
			this.ringVolumeTrackBar.Maximum = 5;
			this.ringVolumeTrackBar.Name = "ringVolumeTrackBar";
			this.ringVolumeTrackBar.Size = new System.Drawing.Size(220, 27);
			this.ringVolumeTrackBar.TabIndex = 0;
			this.ringVolumeTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.ringVolumeTrackBar.ValueChanged += new System.EventHandler(this.ringVolumeTrackBar_ValueChanged);
			// enableMessageRingCheckBox
			this.enableMessageRingCheckBox.Location = new System.Drawing.Point(139, 87);
			this.enableMessageRingCheckBox.Name = "enableMessageRingCheckBox";
			this.enableMessageRingCheckBox.Size = new System.Drawing.Size(139, 20);
			this.enableMessageRingCheckBox.TabIndex = 2;
			this.enableMessageRingCheckBox.Values.Text = "Enable Message Ring";
			this.enableMessageRingCheckBox.CheckedChanged += new System.EventHandler(this.enableMessageRingCheckBox_CheckedChanged);
			// testButton
			this.testButton.Location = new System.Drawing.Point(138, 177);
			this.testButton.Name = "testButton";
			this.testButton.Size = new System.Drawing.Size(76, 25);
			this.testButton.TabIndex = 3;
			this.testButton.Values.Text = "Test";
			this.testButton.Click += new System.EventHandler(this.testButton_Click);
			// applyButton
			this.applyButton.Location = new System.Drawing.Point(231, 177);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(75, 25);
			this.applyButton.TabIndex = 4;
			this.applyButton.Values.Text = "Apply";
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// revertButton
			this.revertButton.Location = new System.Drawing.Point(325, 177);
			this.revertButton.Name = "revertButton";
			this.revertButton.Size = new System.Drawing.Size(74, 25);
			this.revertButton.TabIndex = 5;
			this.revertButton.Values.Text = "Revert";
			this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
			// StationAudibleView
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.kryptonPanel);
			this.Name = "StationAudibleView";
			this.Size = new System.Drawing.Size(426, 248);
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
			this.kryptonPanel.ResumeLayout(false);
			this.titleGroupBox.Panel.ResumeLayout(false);
			this.titleGroupBox.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).EndInit();
			this.titleGroupBox.ResumeLayout(false);
			this.groupBox3.Panel.ResumeLayout(false);
			this.groupBox3.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion Component Designer generated code
	}
}
