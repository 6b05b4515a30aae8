using System;
using System.Runtime.InteropServices;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
	/// <summary>
	/// QUECMD64 API exported Functions
	///extern "C" DLLIMPORT INT32 SendEvent		 (LPEVENT_MSG pPressedKey);
	///extern "C" DLLIMPORT INT32 GetValue		(LONG lUpdateIndex);
	///extern "C" DLLIMPORT INT32 GuiUpdateCallback	(LPGUIUPDATECALLBACK pGuiCallback); 
	/// </summary>
	internal class SoftphoneQueue
	{
#region SoftphoneQueue Out commands - Structures and Defines

		// Commands
		public const byte NULL_CMD			= 0;
		public const byte UPDATE_CMD		= 1;
		public const byte VOICE_CMD			= 2;
		public const byte BUTTON_DN_CMD		= 3;
		public const byte BUTTON_UP_CMD		= 4;
		public const byte GUI_ACK_CMD		= 5;
		public const byte DEBUG_ON_CMD		= 6;
		public const byte DEBUG_OFF_CMD		= 7;
		public const byte PING_CMD			= 8;
		public const byte VIDEO_CMD			= 9;
		public const byte SHUTDOWN_CMD		= 10;
		public const byte AUDIO_ON_CMD		= 11;
		public const byte AUDIO_OFF_CMD		= 12;
		public const byte RING_MUTE_CMD		= 13;
		public const byte RING_OK_CMD		= 14;
		public const byte CALLERID_CMD		= 15;
		public const byte CONFIG_CMD		= 16;
		public const byte NAK_CMD			= 17;
		public const byte VOLUME_CHANGE_CMD = 18;

		// Keys
		public const byte DUMMY_KEY			= 0;
		public const byte NUM1_KEY			= 1;
		public const byte NUM2_KEY			= 2;
		public const byte NUM3_KEY			= 3;
		public const byte NUM4_KEY			= 4;
		public const byte NUM5_KEY			= 5;
		public const byte NUM6_KEY			= 6;
		public const byte NUM7_KEY			= 7;
		public const byte NUM8_KEY			= 8;
		public const byte NUM9_KEY			= 9;
		public const byte NUM0_KEY			= 10;
		public const byte STAR_KEY			= 11;
		public const byte POUND_KEY			= 12;
		/// <summary>
		/// Direct station keys run from 49 up to 64, one value per key, DSS1 being 49.
		/// </summary>
		public const byte DSS1_KEY			= 49;
		public const byte DSS2_KEY			= 50;
		public const byte DSS3_KEY			= 51;
		public const byte DSS4_KEY			= 52;
		public const byte DSS5_KEY			= 53;
		public const byte DSS6_KEY			= 54;
		public const byte DSS7_KEY			= 55;
		public const byte DSS8_KEY			= 56;
		public const byte DSS9_KEY			= 57;
		public const byte DSS10_KEY			= 58;
		public const byte DSS11_KEY			= 59;
		public const byte DSS12_KEY			= 60;
		public const byte DSS13_KEY			= 61;
		public const byte DSS14_KEY			= 62;
		public const byte DSS15_KEY			= 63;
		public const byte DSS16_KEY			= 64;

		public const byte VM_KEY			= 16;
		public const byte REC_KEY			= 17;
		public const byte PARK_KEY			= 31; 
		public const byte MUTE_KEY			= 20;
		public const byte SPKR_KEY			= 21;
		public const byte VOLDN_KEY			= 22;
		public const byte VOLUP_KEY			= 23;

		public const byte ESIDEX_KEY			= 24;	//This is the ESIDEX BUTTON on the Soft Phone
		public const byte PROG_KEY			= 32;	//This is the PROGGRAM BUTTON on the Soft PHONE
		public const byte HELP_KEY			= 33;	//This is the HELP COMMAND for the SOFT PHONE
		public const byte HOLD_KEY			= 35;	//This is the HOLD BUTTON on the Soft Phone

		public const byte RDIAL_KEY			= 26;
		public const byte CONF_KEY			= 27;
		public const byte RELS_KEY			= 28;
		public const byte FLASH_KEY			= 29;
		public const byte XFER_KEY			= 30;

		public const byte OOPS_KEY			= 255;


		// sends commands to the quecmd engine
		[ StructLayout(LayoutKind.Sequential, Size=16)]
		public struct EVENT_MSG 
		{
			public byte  bCommand;		//command byte
			public byte  bKey;			//key value
			public byte  bArg;			//argument value
			public byte  bSpkVolume;	//line in level setting		(not implemented)
			public byte  bRingCadVol;	//ring cadence volume		(not implemented)
			public byte  bRingTypSts;	//ring type / audio source	(not implemented)
			public short wFlags;		//message flags
			public int lSpkrVol;		//speaker volume
			public int lMicVol;			//microphone level
		}

		//This method sends an event message to the quecmd engine
		[DllImport("Quecmd.DLL", CharSet=CharSet.Auto, SetLastError=true)]
			internal static extern int SendEvent(ref EVENT_MSG event_msg);

#endregion SoftphoneQueue Out commands - Structures and Defines

#region SoftphoneQueue In commands - Structures and Defines

			//Returns the GUIUPDATE structure for the GuiUpdadeCallBackFn
		[DllImport("Quecmd.DLL", CharSet=CharSet.Auto, SetLastError=true)]
			internal static extern IntPtr GetValue(long lUpdateIndex);

			// INFORM APP OF INCOMING GUI COMMANDS (EVENT_MSG fields), return GUI_ACK_MSG after processing
			// commands: UPDATE_CMD, RING_CMD, VIDEO_CMD, AUDIO_ON, AUDIO_OFF, RING_OFF, VOLUME_CHANGE_CMD
			// update structure in bytes				00..|..07..|..15..|......31......|............................47..............................|............59......72........84...95
			[Serializable]
			[StructLayout(LayoutKind.Sequential,  CharSet=CharSet.Ansi, Size=136)]
			public struct GUPDATE
			{
				[MarshalAs(UnmanagedType.I1)] public byte  bCommand;    // command = ? 
				[MarshalAs(UnmanagedType.I1)] public byte  bFlags;      // high order bit tells us to return an ACK message
				[MarshalAs(UnmanagedType.I1)] public byte  bSpare1;
				[MarshalAs(UnmanagedType.I1)] public byte  bSpare2;
				[MarshalAs(UnmanagedType.I1)] public byte  bSpare3;
				[MarshalAs(UnmanagedType.I1)] public byte  bSpare4;
				/// <summary>
				/// Range 0 to 20, 0 being off and 20 full volume.
				/// </summary>
				[MarshalAs(UnmanagedType.I1)] public byte  bVolume;     // 00..20 OFF to MAX VOL 
				[MarshalAs(UnmanagedType.I1)] public byte  bRingCadVol;
				[MarshalAs(UnmanagedType.I1)] public byte  bRingTypSts;
				[MarshalAs(UnmanagedType.I1)] public byte  bArgument;

				/// <summary>
				/// The array sizes and the Size of 136 must stay in step with the native layout: 10
				/// single bytes, 86 LED bytes, 32 LCD bytes and two 4-byte ints add up to 136.
				/// </summary>
				[MarshalAs(UnmanagedType.ByValArray, SizeConst=86)] public byte[] abLEDData;  // LED DATA VISIBLE DISABLED
				[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte[] abLCDData;  // 2 lines X 16 chars [X200] 

				[MarshalAs(UnmanagedType.I4)] public int lSpkrVol;     // OVERRIDE INI FILE VALUE
				[MarshalAs(UnmanagedType.I4)] public int lMicVol;      // OVERRIDE INI FILE VALUE
			}

			//	This method sets the external call back function
			[DllImport ("Quecmd.DLL", CallingConvention = CallingConvention.Cdecl)]
			internal static extern void GuiUpdateCallback(MulticastDelegate callback);

			/// <summary>
			/// Cdecl must match the native export, otherwise the stack is unbalanced on every
			/// callback.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			internal delegate void GuiUpdateCallBackDelegate(long lUpdateIndex);

			//This is the Delegate for the setting of the SoftphoneQueue Callback
			public static GuiUpdateCallBackDelegate GuiUpdateCallBackLocal = 
				new GuiUpdateCallBackDelegate(GuiUpdateCallBackFn);

			//This is the call back function for the DllImport
			public static void GuiUpdateCallBackFn(long lUpdateIndex)
			{
				// translate to a structure
				IntPtr ptr = GetValue(lUpdateIndex);
				// The pointer from GetValue is read into a managed copy here and released with
				// FreeCoTaskMem at the end, so no field of the native buffer may be touched after
				// that call.
				GUPDATE Update = (GUPDATE)Marshal.PtrToStructure(ptr, typeof(GUPDATE));
				// Every command except shutdown and volume change is answered with a GUI
				// acknowledgement; the reply reuses the shared MsgOut, so its key, argument and
				// volume fields are whatever the last sender left there.
				switch (Update.bCommand)
				{
					case SHUTDOWN_CMD:
					case VOLUME_CHANGE_CMD:
						break;
					default:
						MsgOut.bCommand = GUI_ACK_CMD;
						int i = SendEvent(ref MsgOut);
						Log.OutputInfo ("SendEvent Return 2" + i.ToString());
						break;
				}
				// Reached only if the marshalling and the acknowledgement did not throw; an
				// exception above skips this release.
				Marshal.FreeCoTaskMem(ptr);
			}
#endregion SoftphoneQueue In commands - Structures and Defines
		
		/// <summary>
		/// One shared outgoing message for every sender; each method sets only the fields its
		/// command needs, so the others carry values from earlier calls.
		/// </summary>
		public static EVENT_MSG MsgOut = new EVENT_MSG(); //for common use

		public static void SendMuteKeyDown()
		{
			SendKeyDown (MUTE_KEY);
		}

		public static void SendMuteKeyUp()
		{
			SendKeyUp (MUTE_KEY);
		}

		public static void SendSpkrKeyDown()
		{
			SendKeyDown (SPKR_KEY);
		}

		public static void SendSpkrKeyUp()
		{
			SendKeyUp (SPKR_KEY);
		}

		/// <summary>
		/// Key presses are sent as a down and a separate up; a caller that sends only the down
		/// leaves the key held on the softphone side.
		/// </summary>
		public static void SendKeyDown(byte bKey)
		{
			MsgOut.bCommand = BUTTON_DN_CMD;
			MsgOut.bKey = bKey;
			int i = SendEvent(ref MsgOut);
			Log.OutputInfo ("SendEvent Return 3" + i.ToString());
		}

		public static void SendKeyUp(byte bKey)
		{
			MsgOut.bCommand = BUTTON_UP_CMD;
			MsgOut.bKey = bKey;
			int i = SendEvent(ref MsgOut);
			Log.OutputInfo ("SendEvent Return 4" + i.ToString());
		}

		/// <summary>
		/// Sends both levels in one message; the values are passed through unchecked, and a failure
		/// is logged rather than thrown to the caller.
		/// </summary>
		public static void VolumeChange(int lMicVol, int lSpkrVol)
		{
			try
			{
				MsgOut.bCommand = VOLUME_CHANGE_CMD;
				Log.OutputInfo ("VolumeChange Changed Volumes Spkr " + lSpkrVol + " Mic " + lMicVol);
				MsgOut.lSpkrVol	= lSpkrVol;
				MsgOut.lMicVol	= lMicVol;
				int i = SendEvent(ref MsgOut);
				Log.OutputInfo ("SendEvent Return 1 " + i.ToString());
			}
			catch (Exception e)
			{
				Log.OutputInfo ("Error changing volume " + e.Message + " - " + e.StackTrace);
			}
		}
	}
}
