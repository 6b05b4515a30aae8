/*
 * Decodes the MODE string of a VspMessage character by character: '1' means on for the boolean
 * settings, and position 4 selects the day/night mode. InitializeMessage returns true only when
 * the string has at least six characters.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
	/// <summary>
	/// Summary description for CurrentModeEventArgs.
	/// </summary>
    [Serializable]
	public class CurrentModeEventArgs : LorritorEventArgs
	{
		private bool mute = false;
		private bool dnd = false;
		private bool dayNightModeAuthorized = false;
		private LorritorDayNightMode lorritorDayNightMode = LorritorDayNightMode.Unknown;
		private bool voiceMailMonitorMode = false;
		private bool quickSwitchReady = false;
        private bool personalGreetingReminder = false;

		public bool Mute
		{
			get{return mute;}
			set{mute = value;}
		}

		public bool Dnd
		{
			get{return dnd;}
			set{dnd = value;}
		}

		public bool DayNightModeAuthorized
		{
			get{return dayNightModeAuthorized;}
			set{dayNightModeAuthorized = value;}
		}

		public LorritorDayNightMode LorritorDayNightMode
		{
			get{return lorritorDayNightMode;}
			set{lorritorDayNightMode = value;}
		}

		public bool VoiceMailMonitorMode
		{
			get{return voiceMailMonitorMode;}
			set{voiceMailMonitorMode = value;}
		}

		public bool QuickSwitchReady
		{
			get{return quickSwitchReady;}
			set{quickSwitchReady = value;}
		}

        public bool PersonalGreetingReminder
        {
            get { return personalGreetingReminder; }
            set { personalGreetingReminder = value; }
        }

		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool returnValue = false;
			string modeList = vspMessage.GetMessageValue("MODE");
			// Position 0 is not read. Example: "010130" gives mute true, dnd false, day/night
			// authorized true, mode Night and voicemail monitor off.
			if(modeList.Length >= 6)
			{
				mute = (modeList[1] == '1');
				dnd = (modeList[2] == '1');
				dayNightModeAuthorized = (modeList[3] == '1');
				// A digit outside 1 to 6 leaves the mode at its previous value, which is Unknown
				// on a fresh instance.
				if(modeList[4] == '1'){lorritorDayNightMode = LorritorDayNightMode.Auto;}
				else if(modeList[4] == '2'){lorritorDayNightMode = LorritorDayNightMode.Day;}
				else if(modeList[4] == '3'){lorritorDayNightMode = LorritorDayNightMode.Night;}
				else if(modeList[4] == '4'){lorritorDayNightMode = LorritorDayNightMode.Day2;}
				else if(modeList[4] == '5'){lorritorDayNightMode = LorritorDayNightMode.Night2;}
                else if(modeList[4] == '6'){lorritorDayNightMode = LorritorDayNightMode.Holiday;}
				voiceMailMonitorMode = (modeList[5] == '1');
				returnValue = true;
			}
            //Quickswitch Ready and Personal Greeting Reminder added in 5.7
            if (modeList.Length >= 8)
            {
                // These two flags are only ever set to true here, never cleared. A string shorter
                // than eight characters leaves them as they were, and the return value does not
                // depend on this block.
                if (modeList[6] == '1') { quickSwitchReady = true; }
                if (modeList[7] == '1') { personalGreetingReminder = true; }
            }
			return returnValue;
		}
	}
}
