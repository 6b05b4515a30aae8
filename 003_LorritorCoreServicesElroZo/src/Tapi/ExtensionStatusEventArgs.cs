/*
 * Decodes an extension-status VspMessage into flags and values: a positional STATE string of
 * digits, a '~'-separated VOL triple, offhook time, connected and dialed numbers, and hold and
 * conference data. InitializeMessage first resets the flags, hook mode, offhook time and volumes,
 * so a reused instance does not keep values from an earlier message, and then fills them from the
 * message. It returns false with nothing changed for a null message; any exception is logged and
 * returns false, leaving the fields already set in place.
 */
using System;

using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable]
	public class ExtensionStatusEventArgs : LorritorEventArgs
	{
		/// <summary>
		/// Set directly from CALL_ID on every parse, so it needs no separate reset step.
		/// </summary>
		private string currentCallID = "";
		private bool hookStatus = false;
		private bool dialing = false;
		private bool connected = false;
		private bool ringing = false;
		private bool vmButtonPressed = false;
		private bool vmPlayPressed = false;
		private bool serviceObserve = false;
		private bool recordingMemo = false;
		private bool recordingConversation = false;
		private bool recordingMonitorMode = false;
		private bool callLogPrivacyAllowed = false;
		private OffHookMode extHookMode = OffHookMode.OnHook;
		private bool backgroundAnnounceReady = false;
		private bool backgroundAnnounceActive = false;
		private bool extensionHold = false;
		private bool conference = false;
		private int volumeSpeaker = 0;
		private int volumeHandset = 0;
		private int volumeHeadset = 0;
		private string connectedTo = "";
        private string connectedNum = "";
        private string dialingNum = "";
		private string extensionHoldNum = "";
		private int conferenceCount = 0;
		private string conferenceHost = "";
        private long offHookTime = 0;

		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool returnValue = false;
			try
			{
				if(vspMessage != null)
				{
					currentCallID = vspMessage.GetMessageValue("CALL_ID");
					string extStatus  = vspMessage.GetMessageValue("STATE");

                    string offHT = vspMessage.GetMessageValue("OFFH_TIME");

					// Hook Status
					hookStatus = false;
					// Dialing Status
					dialing = false;
					// VM or CO Status
					connected = false;

					ringing = false;

					vmButtonPressed = false;

					vmPlayPressed = false;

					serviceObserve = false;

					recordingMemo = false;

					recordingConversation = false;

					recordingMonitorMode = false;

					callLogPrivacyAllowed = false;

					conference = false;

					backgroundAnnounceReady = false;

					backgroundAnnounceActive = false;

					extensionHold = false;

                    // OffHook Time
                    offHookTime = 0;
                    // A missing or non-numeric OFFH_TIME leaves offHookTime at the 0 set just
                    // above.
                    if (!string.IsNullOrEmpty(offHT))
                    {
                        long tmpOffHTime = 0;
                        if (long.TryParse(offHT, out tmpOffHTime))
                        {
                            offHookTime = tmpOffHTime;
                        }
                    }
                    
					// OnHook is the default whenever STATE is too short or position 7 holds none
					// of the four known digits.
					extHookMode = OffHookMode.OnHook;

					// With fewer than eight characters every flag stays false. Example: "10100002"
					// sets hookStatus and connected and selects OffHookHandSet.
					if(extStatus.Length >= 8)
					{
						// Hook Status
						if(extStatus[0] == '1'){hookStatus = true;}

						// Dialing Status
						if(extStatus[1] == '1'){dialing = true;}

						// VM or CO Status
						if(extStatus[2] == '1'){connected = true;}

						// Conference
						if(extStatus[3] == '1'){conference = true;}

						// Extension Ringing
						if(extStatus[4] == '1'){ringing = true;}

						// Voicemail button pressed
						if(extStatus[5] == '1'){vmButtonPressed = true;}

						// Voicemail play pressed
						if(extStatus[6] == '1'){vmPlayPressed = true;}

						// Position 7 maps '0' to speaker, '1' to on hook, '2' to handset and '3'
						// to headset.
						if(extStatus[7] == '0'){extHookMode = OffHookMode.OffHookSpeaker;}
						else if(extStatus[7] == '1'){extHookMode = OffHookMode.OnHook;}
						else if(extStatus[7] == '2'){extHookMode = OffHookMode.OffHookHandSet;}
						else if(extStatus[7] == '3'){extHookMode = OffHookMode.OffHookHeadSet;}

						// Ext state values starting at 8 were added at 5.6
						if(extStatus.Length >= 13)
						{
							if(extStatus[8] == '1') {serviceObserve = true;}
							if(extStatus[9] == '1') {recordingMemo = true;}
							if(extStatus[10] == '1') {recordingConversation = true;}
							if(extStatus[11] == '1') {recordingMonitorMode = true;}
							if(extStatus[12] == '1') {callLogPrivacyAllowed = true;}

							// Extension State Indication for Background Announcements
							if(extStatus.Length >= 16)
							{
								// Positions 13 to 15 likewise need all 16 characters. Example: a
								// 16-character string ending in "101" sets backgroundAnnounceReady
								// and extensionHold but not backgroundAnnounceActive.
								if(extStatus[13] == '1') {backgroundAnnounceReady = true;}
								if(extStatus[14] == '1') {backgroundAnnounceActive = true;}
								if(extStatus[15] == '1') {extensionHold = true;}
							}
						}
					}
					// Reset before parsing, so a short or missing VOL field cannot leave volumes
					// from an earlier message.
					volumeSpeaker = 0;
					volumeHandset = 0;
					volumeHeadset = 0;
					string valueString = vspMessage.GetMessageValue("VOL");
					string[] volList = valueString.Split('~');
					int volValue = 0;
					// All three parts must exist; with fewer, every volume stays 0. Each part
					// parses on its own, so "5~x~7" gives speaker 5, handset 0 and headset 7, and
					// parts after the third are ignored.
					if(volList.Length >= 3)
					{
						volValue = 0;
						if(int.TryParse(volList[0], out volValue)){volumeSpeaker = volValue;}
						if(int.TryParse(volList[1], out volValue)){volumeHandset = volValue;}
						if(int.TryParse(volList[2], out volValue)){volumeHeadset = volValue;}
					}

                    // CONN_TO is kept as received, unlike the trimmed numbers that follow.
                    connectedTo = vspMessage.GetMessageValue("CONN_TO");
                    // Trimmed text is stored, so padding in the message does not reach
                    // ConnectedNum, DialingNum, ConferenceHost or ExtensionHoldNum.
                    connectedNum = vspMessage.GetMessageValue("CONN_TO_NUM").Trim(); //Will be blank if dialing was done with the TUI
                    dialingNum = vspMessage.GetMessageValue("DIALED_EXT").Trim(); //Will be blank unless more than one TUI is connected

                    conferenceHost = vspMessage.GetMessageValue("CONF_HOST_EXT").Trim();
					extensionHoldNum = vspMessage.GetMessageValue("EXT_HOLD_NUM").Trim();
					string _conferenceCount = vspMessage.GetMessageValue("CONF_MEM_CNT");
					int cnt = 0;
					conferenceCount = 0;
					// A missing or non-numeric member count leaves the count at 0.
					if(int.TryParse(_conferenceCount, out cnt))
					{
						conferenceCount = cnt;
					}
					// Reached only after every field above is set, so true means the parse ran to
					// completion.
					returnValue = true;
				}
			}
			catch(Exception ex)
			{
				Log.OutputError("ExtensionStatusEventArg error - " + ex.Message + " - " + ex.StackTrace);
			}
			return returnValue;
		}

		/// <summary>
		/// The properties from here through ConnectedTo have no setter, so only InitializeMessage
		/// changes those values.
		/// </summary>
		public string CurrentCallID
		{
			get{return currentCallID;}
		}

		public bool HookStatus
		{
			get{return hookStatus;}
		}

		public bool Dialing
		{
			get{return dialing;}
		}

		public bool Connected
		{
			get{return connected;}
		}

		public bool Ringing
		{
			get{return ringing;}
		}

		public bool VmButtonPressed
		{
			get{return vmButtonPressed;}
		}

		public bool VmPlayPressed
		{
			get{return vmPlayPressed;}
		}

		public OffHookMode ExtHookMode
		{
			get{return extHookMode;}
		}

		public int VolumeSpeaker
		{
			get{return volumeSpeaker;}
		}

		public int VolumeHandset
		{
			get{return volumeHandset;}
		}

		public int VolumeHeadset
		{
			get{return volumeHeadset;}
		}

		public string ConnectedTo
		{
			get{return connectedTo;}
		}

		public bool ServiceObserve
		{
			get{return serviceObserve;}
			set{serviceObserve = value;}
		}

		public bool RecordingMemo
		{
			get{return recordingMemo;}
			set{recordingMemo = value;}
		}

		public bool RecordingConversation
		{
			get{return recordingConversation;}
			set{recordingConversation = value;}
		}

		public bool RecordingMonitorMode
		{
			get{return recordingMonitorMode;}
			set{recordingMonitorMode = value;}
		}

		public bool CallLogPrivacyAllowed
		{
			get{return callLogPrivacyAllowed;}
			set{callLogPrivacyAllowed = value;}
		}

		public bool BackgroundAnnounceReady
		{
			get{return backgroundAnnounceReady;}
			set{backgroundAnnounceReady = value;}
		}

		public bool BackgroundAnnounceActive
		{
			get{return backgroundAnnounceActive;}
			set{backgroundAnnounceActive = value;}
		}

		public bool ExtensionHold
		{
			get{return extensionHold;}
			set{extensionHold = value;}
		}

		public bool Conference
		{
			get{return conference;}
			set{conference = value;}
		}

        /// <summary>
        /// Stored as a long, unlike the int OffHookTime in the caller-ID message.
        /// </summary>
        public long OffHookTime
        {
            get { return offHookTime; }
            set { offHookTime = value; }
        }

        public string ConnectedNum
        {
            get { return connectedNum; }
            set { connectedNum = value; }
        }

        public string DialingNum
        {
            get { return dialingNum; }
            set { dialingNum = value; }
        }

		public string ExtensionHoldNum
		{
			get{return extensionHoldNum;}
			set{extensionHoldNum = value;}
		}

		public int ConferenceCount
		{
			get{return conferenceCount;}
			set{conferenceCount = value;}
		}

		public string ConferenceHost
		{
			get{return conferenceHost;}
			set{conferenceHost = value;}
		}
	}
}
