/*
 * Lets the user pick one of six station ring tones and keeps both the current choice and the value
 * last loaded, so callers can tell if it changed. Setting StationAudibleType loads both values and
 * checks the matching radio button. Each button's handler updates the current value and raises
 * SelectionChanged. Test, OK and Cancel stay hidden until InitializeDialogMode shows them; OK and
 * Cancel then set the parent dialog's result, and Test plays the current tone at RingVolume.
 */
using System;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.Shared.Code;

namespace Lorritor.VIP7.PribeLor
{
	public partial class RingToneView : StationProgrammingBaseView
	{
		private LorritorStationAudibleType _stationAudibleType = LorritorStationAudibleType.Normal;
		/// <summary>
		/// Baseline for IsDirty. Only the StationAudibleType setter writes it, so radio clicks
		/// never move it.
		/// </summary>
		private LorritorStationAudibleType _stationAudibleTypeOriginal = LorritorStationAudibleType.Normal;
		private int _ringVolume = 1;

		public delegate void SelectionChangedEventHandler(EventArgs arg);

		public RingToneView()
		{
			InitializeComponent();

			testButton.Visible = false;
			okButton.Visible = false;
			cancelButton.Visible = false;
		}

		/// <summary>
		/// Returns the dialog size through the ref parameters and shows the buttons that embedded
		/// use keeps hidden.
		/// </summary>
		public override void InitializeDialogMode(ref int width, ref int height)
		{
			width = 250;
			height = 240;
		
			testButton.Visible = true;
			okButton.Visible = true;
			cancelButton.Visible = true;
			titleGroupBox.Text = "";

		}

		/// <summary>
		/// Example: after StationAudibleType is set to Slow, clicking High tone makes this true,
		/// and clicking Slow again makes it false.
		/// </summary>
		public bool IsDirty()
		{
			var result = false;
			if (_stationAudibleType != _stationAudibleTypeOriginal)
			{
				result = true;
			}
			
			return result;
		}

		public event SelectionChangedEventHandler SelectionChanged;

		public LorritorStationAudibleType StationAudibleType
		{
			get { return _stationAudibleType; }
			set
			{
				_stationAudibleType = value;
				// The baseline is reset before LoadUi, so the handlers that LoadUi fires leave
				// IsDirty false. They still raise SelectionChanged if the matching button was not
				// already checked.
				_stationAudibleTypeOriginal = _stationAudibleType;
				LoadUi();
			}
		}

		public int RingVolume
		{
			get { return _ringVolume; }
			set { _ringVolume = value; }
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			ParentDialog.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			ParentDialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void normalRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking the old button also fires CheckedChanged. This guard makes only the newly
			// checked button update the value and notify.
			if (!normalRadioButton.Checked) return;
			_stationAudibleType = LorritorStationAudibleType.Normal;
			SendNotification();
		}

		private void slowRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!slowRadioButton.Checked) return;
			_stationAudibleType = LorritorStationAudibleType.Slow;
			SendNotification();
		}

		private void highToneRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!highToneRadioButton.Checked) return;
			_stationAudibleType = LorritorStationAudibleType.HighTone;
			SendNotification();
		}

		private void lowToneRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!lowToneRadioButton.Checked) return;
			_stationAudibleType = LorritorStationAudibleType.LowTone;
			SendNotification();
		}

		private void fastLowRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!fastLowRadioButton.Checked) return;
			_stationAudibleType = LorritorStationAudibleType.FastLow;
			SendNotification();
		}

		private void fastHighRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!fastHighRadioButton.Checked) return;
			_stationAudibleType = LorritorStationAudibleType.FastHigh;
			SendNotification();
		}

		

		private void testButton_Click(object sender, EventArgs e)
		{
			// Plays the current selection, even if unsaved, not the baseline.
			StationAudibles.TestTone(RingVolume, _stationAudibleType);
		}

		/// <summary>
		/// A value outside these six types leaves every button unchanged.
		/// </summary>
		private void LoadUi()
		{
			if (_stationAudibleType == LorritorStationAudibleType.Normal)
			{
				normalRadioButton.Checked = true;
			}
			else if (_stationAudibleType == LorritorStationAudibleType.Slow)
			{
				slowRadioButton.Checked = true;
			}
			else if (_stationAudibleType == LorritorStationAudibleType.HighTone)
			{
				highToneRadioButton.Checked = true;
			}
			else if (_stationAudibleType == LorritorStationAudibleType.LowTone)
			{
				lowToneRadioButton.Checked = true;
			}
			else if (_stationAudibleType == LorritorStationAudibleType.FastLow)
			{
				fastLowRadioButton.Checked = true;
			}
			else if (_stationAudibleType == LorritorStationAudibleType.FastHigh)
			{
				fastHighRadioButton.Checked = true;
			}
		}

		private void SendNotification()
		{
			if (SelectionChanged != null)
			{
				// Target is the instance behind the most recently added handler, or null for a
				// static one. Only a Control target has its call routed through
				// LorritorHelper.UIThread.
				if (SelectionChanged.Target != null && SelectionChanged.Target.GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
				{
					LorritorHelper.UIThread((System.Windows.Forms.Control)SelectionChanged.Target, () => SelectionChanged(new EventArgs()));
				}
				else
				{
					SelectionChanged(new EventArgs());
				}
			}
		}
	}
}
