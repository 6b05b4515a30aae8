/*
 * Exposes each key name as a static method that passes a fixed string, spelled the same as the
 * method name, to LorritorKeys.DoKeyPress. Callers press a key by calling the matching method
 * instead of typing the string. The class holds no state.
 */
using System;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi.Keys
{
	/// <summary>
	/// Simulate Console Keypress event.
	/// </summary>
	public class LorritorKeysFeatures
	{


		/// <summary>
		/// Every member is static and no field exists, so no instance is needed to press a key;
		/// this empty constructor only lets one be created.
		/// </summary>
		public LorritorKeysFeatures()
		{
		}		
		/// <summary>
		/// The key sent is set only by the string literal, so renaming a method leaves its key
		/// unchanged, and a new key follows this same one-line pattern.
		/// </summary>
		public static void VoiceMail()
		{
			LorritorKeys.DoKeyPress("VoiceMail");
		}
		
		public static void Record()
		{
			LorritorKeys.DoKeyPress("Record");
		}

		public static void Park()
		{
			LorritorKeys.DoKeyPress("Park");
		}
	
		public static void ExclusiveHold()
		{
			LorritorKeys.DoKeyPress("ExclusiveHold");
		}

		public static void MuteDND()
		{
			LorritorKeys.DoKeyPress("MuteDND");
		}

		public static void Answer()
		{
			LorritorKeys.DoKeyPress("Answer");
		}

		public static void Speaker()
		{
			LorritorKeys.DoKeyPress("Speaker");
		}

		public static void VolumeDown()
		{
			LorritorKeys.DoKeyPress("VolumeDown");
		}

		public static void VolumeUp()
		{
			LorritorKeys.DoKeyPress("VolumeUp");
		}

		public static void LORRITORDex()
		{
			LorritorKeys.DoKeyPress("LORRITORDex");
		
		}
		public static void ProgramHelp()
		{
			LorritorKeys.DoKeyPress("ProgramHelp");
		}

		public static void Redial()
		{
			LorritorKeys.DoKeyPress("Redial");
		}

		public static void Conference()
		{
			LorritorKeys.DoKeyPress("Conference");
		}

		public static void End()
		{
			LorritorKeys.DoKeyPress("End");
		}

		public static void Release()
		{
			LorritorKeys.DoKeyPress("Release");
		}

		public static void Flash()
		{
			LorritorKeys.DoKeyPress("Flash");
		}

		public static void Transfer()
		{
			LorritorKeys.DoKeyPress("Transfer");
		}

		public static void Forward()
		{
			LorritorKeys.DoKeyPress("Forward");
		}

		public static void Program()
		{
			LorritorKeys.DoKeyPress("Program");
		}

		public static void Help()
		{
			LorritorKeys.DoKeyPress("Help");
		}
		
		public static void Softkey1()
		{
			LorritorKeys.DoKeyPress("Softkey1");
		}

		public static void Hold()
		{
			LorritorKeys.DoKeyPress("Hold");
		}

		public static void FlashRedial()
		{
			LorritorKeys.DoKeyPress("FlashRedial");
		}


	}
}
