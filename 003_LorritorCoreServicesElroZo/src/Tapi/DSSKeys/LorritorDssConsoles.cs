/*
 * Holds a station's DSS key assignments as five ArrayLists of LorritorDSSKey: one for the phone
 * set and four for consoles. Refresh asks the server for the programming data through ElroZoTapi
 * passthrough messages. Clone builds an independent copy that IsDirty can later compare with the
 * edited object to tell whether anything changed. The clearing methods walk the lists in a fixed
 * order (phone, then consoles 1 to 4) and call ClearKey on keys in place. Console flags act on
 * pairs of lists: the first covers consoles 1 and 2, the second consoles 3 and 4.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.CoreServices.ElroZo;

namespace Lorritor.CoreServices.ElroZo.Tapi.DSSKeys
{
	/// <summary>
	/// Class to hold all the DSS info for a station.  This
	/// is derived from the base class
	/// StationProgrammingBase
	/// </summary>
	[Serializable]
	public class LorritorDSSConsoles : StationProgrammingBase
	{
        /// <summary>
        /// Only sends UserProgrammingRequest passthrough messages to the server; nothing is read
        /// back or changed on any object by this call.
        /// </summary>
        public static void Refresh(bool dssConsole1, bool dssConsole2)
        {
            // The FUNC 2 request is sent on every call, before any console request, even when both
            // flags are false.
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest,
                new string[] { "FUNC", "2" }
            );

            // The first flag requests DSS1 and DSS2 together, so one flag covers two console
            // lists, the same pairing ClearConsole uses.
            if (dssConsole1 == true)
            {
                ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "DSS1" });
                ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "DSS2" });
            }
            // DSS3 and DSS4 are requested only when both flags are true, so dssConsole2 on its own
            // adds nothing beyond FUNC 2. Example: (false, true) sends one message, (true, false)
            // sends three, (true, true) sends five.
            if (dssConsole1 == true && dssConsole2 == true)
            {
                ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "DSS3" });
                ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "DSS4" });
            }

        }

		#region ICloneable implmentation
		/// <summary>
		/// Builds a copy with new key objects, so editing the copy's keys leaves this object's keys
		/// untouched; IsDirty needs such a copy as its baseline. Every element of the five lists
		/// must be a LorritorDSSKey, or the cast throws InvalidCastException.
		/// </summary>
		public override object Clone()
		{
			// The new object gets its own empty lists from the field initializers, so the loops
			// below append to separate lists instead of sharing these ones.
			LorritorDSSConsoles lorritorDSSConsoles = new LorritorDSSConsoles();

			// Of this class's own state, only PhoneType and the contents of the five lists are
			// carried into the copy.
			lorritorDSSConsoles.PhoneType = PhoneType;

			LorritorDSSKey lorritorDSSKeyOriginal, lorritorDSSKeyNew;

			// Each key is cloned and then given the original's Active value explicitly, so the
			// copy's Active matches whatever the key's Clone sets. List order is kept, which
			// matters because IsDirty compares keys by position.
			foreach (object obj in phoneButtons)
			{
				lorritorDSSKeyOriginal = (LorritorDSSKey)obj;
				lorritorDSSKeyNew = (LorritorDSSKey)lorritorDSSKeyOriginal.Clone();
				lorritorDSSKeyNew.Active = lorritorDSSKeyOriginal.Active;
				lorritorDSSConsoles.phoneButtons.Add(lorritorDSSKeyNew);
			}

			// Consoles 1 to 4 get the same per-key copy, each into the matching list of the new
			// object.
			foreach (object obj in console1Buttons)
			{
				lorritorDSSKeyOriginal = (LorritorDSSKey)obj;
				lorritorDSSKeyNew = (LorritorDSSKey)lorritorDSSKeyOriginal.Clone();
				lorritorDSSKeyNew.Active = lorritorDSSKeyOriginal.Active;
				lorritorDSSConsoles.console1Buttons.Add(lorritorDSSKeyNew);
			}

			foreach (object obj in console2Buttons)
			{
				lorritorDSSKeyOriginal = (LorritorDSSKey)obj;
				lorritorDSSKeyNew = (LorritorDSSKey)lorritorDSSKeyOriginal.Clone();
				lorritorDSSKeyNew.Active = lorritorDSSKeyOriginal.Active;
				lorritorDSSConsoles.console2Buttons.Add(lorritorDSSKeyNew);
			}

			foreach (object obj in console3Buttons)
			{
				lorritorDSSKeyOriginal = (LorritorDSSKey)obj;
				lorritorDSSKeyNew = (LorritorDSSKey)lorritorDSSKeyOriginal.Clone();
				lorritorDSSKeyNew.Active = lorritorDSSKeyOriginal.Active;
				lorritorDSSConsoles.console3Buttons.Add(lorritorDSSKeyNew);
			}

			foreach (object obj in console4Buttons)
			{
				lorritorDSSKeyOriginal = (LorritorDSSKey)obj;
				lorritorDSSKeyNew = (LorritorDSSKey)lorritorDSSKeyOriginal.Clone();
				lorritorDSSKeyNew.Active = lorritorDSSKeyOriginal.Active;
				lorritorDSSConsoles.console4Buttons.Add(lorritorDSSKeyNew);
			}

			return lorritorDSSConsoles;
		}
		#endregion

		#region Comparison Method
		/// <summary>
		/// Method that can be used to determine if this
		/// LorritorDSSConsoles object is equal to another DSS consoles object
		/// </summary>
		/// <param name="compareLorritorDSSConsoles">The DSS consoles object 
		/// to be compared to</param>
		/// <returns>boolean, (true) the objects are dirty or
		/// (false) they are the same</returns>
		public bool IsDirty(LorritorDSSConsoles compareLorritorDSSConsoles)
		{
			// Stays false until one key pair compares unequal or two lists differ in count. Once it
			// is set, the later lists are skipped.
			bool isDirty = false;

			// compareLorritorDSSConsoles and all its lists must be non-null; the first Count
			// access would otherwise throw NullReferenceException.
			int index = 0;

			LorritorDSSKey currentDSSKey, comparableDSSKey;

			// Phone buttons
			isDirty = isDirty || (phoneButtons.Count != compareLorritorDSSConsoles.phoneButtons.Count);
			// Keys are compared position by position, so the same keys in a different order count
			// as changed. Example: two phone lists of three keys whose second pair fails Compare
			// set isDirty and break at index 1. Counts of 3 against 4 mark it dirty without
			// entering the loop.
			if (phoneButtons.Count == compareLorritorDSSConsoles.phoneButtons.Count)
			{
				for (index = 0; index < phoneButtons.Count; index++)
				{
					currentDSSKey = (LorritorDSSKey)phoneButtons[index];
					comparableDSSKey = (LorritorDSSKey)compareLorritorDSSConsoles.phoneButtons[index];

					if (!currentDSSKey.Compare(comparableDSSKey))
					{
						isDirty = true;
						break;
					}
				}
			}

			// Console 1 buttons
			index = 0;
			isDirty = isDirty || (console1Buttons.Count != compareLorritorDSSConsoles.console1Buttons.Count);
			// The !isDirty test skips this loop once an earlier list has found a difference. The
			// phone block needs no such guard because isDirty is still false when it runs.
			if ((!isDirty) && (console1Buttons.Count == compareLorritorDSSConsoles.console1Buttons.Count))
			{
				for (index = 0; index < console1Buttons.Count; index++)
				{
					currentDSSKey = (LorritorDSSKey)console1Buttons[index];
					comparableDSSKey = (LorritorDSSKey)compareLorritorDSSConsoles.console1Buttons[index];

					if (!currentDSSKey.Compare(comparableDSSKey))
					{
						isDirty = true;
						break;
					}
				}
			}

			// Console 2 buttons
			index = 0;
			isDirty = isDirty || (console2Buttons.Count != compareLorritorDSSConsoles.console2Buttons.Count);
			if ((!isDirty) && (console2Buttons.Count == compareLorritorDSSConsoles.console2Buttons.Count))
			{
				for (index = 0; index < console2Buttons.Count; index++)
				{
					currentDSSKey = (LorritorDSSKey)console2Buttons[index];
					comparableDSSKey = (LorritorDSSKey)compareLorritorDSSConsoles.console2Buttons[index];

					if (!currentDSSKey.Compare(comparableDSSKey))
					{
						isDirty = true;
						break;
					}
				}
			}

			// Console 3 buttons
			index = 0;
			isDirty = isDirty || (console3Buttons.Count != compareLorritorDSSConsoles.console3Buttons.Count);
			if ((!isDirty) && (console3Buttons.Count == compareLorritorDSSConsoles.console3Buttons.Count))
			{
				for (index = 0; index < console3Buttons.Count; index++)
				{
					currentDSSKey = (LorritorDSSKey)console3Buttons[index];
					comparableDSSKey = (LorritorDSSKey)compareLorritorDSSConsoles.console3Buttons[index];

					if (!currentDSSKey.Compare(comparableDSSKey))
					{
						isDirty = true;
						break;
					}
				}
			}

			// Console 4 buttons
			index = 0;
			isDirty = isDirty || (console4Buttons.Count != compareLorritorDSSConsoles.console4Buttons.Count);
			if ((!isDirty) && (console4Buttons.Count == compareLorritorDSSConsoles.console4Buttons.Count))
			{
				for (index = 0; index < console4Buttons.Count; index++)
				{
					currentDSSKey = (LorritorDSSKey)console4Buttons[index];
					comparableDSSKey = (LorritorDSSKey)compareLorritorDSSConsoles.console4Buttons[index];

					if (!currentDSSKey.Compare(comparableDSSKey))
					{
						isDirty = true;
						break;
					}
				}
			}

			// True when any of the five lists differs in length or in a key at the same position;
			// false only when every pair passes LorritorDSSKey.Compare.
			return isDirty;
		}
		#endregion

		#region Methods to clear key entries
        /// <summary>
        /// Keeps the first five keys that match clearKey and clears every later match. The lists
        /// are searched in order: phone, then consoles 1, 2, 3 and 4.
        /// </summary>
        public void ClearLoopKeyButton(LorritorDSSKey clearKey)
        {
            // count is shared across all five lists, so the limit of five applies to the station
            // as a whole. Example: four matches on the phone and three on console 1 keep the first
            // console 1 match and clear the next two, which are matches six and seven.
            int count = 0;
            LorritorDSSKey lorritorDSSKey;
            foreach (object obj in phoneButtons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                // Keys match when key type, feature type and CodeValue, joined with '|', give the
                // same string. A null CodeValue concatenates as an empty string, so it matches an
                // empty CodeValue.
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                    count++;
                    // Matches one to five pass untouched; only the sixth and later reach ClearKey.
                    if (count > 5)
                    {
                        lorritorDSSKey.ClearKey();
                    }
                }
            }

            foreach (object obj in console1Buttons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                    count++;
                    if (count > 5)
                    {
                        lorritorDSSKey.ClearKey();
                    }
                }
            }
            foreach (object obj in console2Buttons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                    count++;
                    if (count > 5)
                    {
                        lorritorDSSKey.ClearKey();
                    }
                }
            }

            foreach (object obj in console3Buttons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                    count++;
                    if (count > 5)
                    {
                        lorritorDSSKey.ClearKey();
                    }
                }
            }
            foreach (object obj in console4Buttons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                    count++;
                    if (count > 5)
                    {
                        lorritorDSSKey.ClearKey();
                    }
                }
            }

        }

		/// <summary>
		/// Method to clear all the duplicate Key Buttons
		/// </summary>
		/// <param name="clearKey">The key to be cleared</param>
		public void ClearButton(LorritorDSSKey clearKey)
		{
            // Unlike ClearLoopKeyButton there is no count: every key in the five lists whose type,
            // feature type and CodeValue string equals clearKey's is cleared, including the first
            // one found.
            LorritorDSSKey lorritorDSSKey;
            foreach (object obj in phoneButtons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                        lorritorDSSKey.ClearKey();
                }
            }

            foreach (object obj in console1Buttons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                        lorritorDSSKey.ClearKey();
                }
            }
            foreach (object obj in console2Buttons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                        lorritorDSSKey.ClearKey();
                }
            }

            foreach (object obj in console3Buttons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                        lorritorDSSKey.ClearKey();
                }
            }
            foreach (object obj in console4Buttons)
            {
                lorritorDSSKey = (LorritorDSSKey)obj;
                if ((lorritorDSSKey.LorritorDssKeyType.ToString() + "|" + lorritorDSSKey.LorritorFeatureKeyType.ToString() + "|" + lorritorDSSKey.CodeValue) == (clearKey.LorritorDssKeyType.ToString() + "|" + clearKey.LorritorFeatureKeyType.ToString() + "|" + clearKey.CodeValue))
                {
                        lorritorDSSKey.ClearKey();
                }
            }
		}

		/// <summary>
		/// Method that clears all the keys in all
		/// the consoles
		/// </summary>
        public void ClearAllConsoles()
		{
            // With all three flags true, every list is cleared: phone, consoles 1 and 2, and
            // consoles 3 and 4.
            ClearConsole(true, true, true);
        }

        /// <summary>
        /// Method to clear specific consoles
        /// </summary>
        /// <param name="phone">boolean (true) clear the phone buttons</param>
        /// <param name="console1">boolean (true) clear console 1 and 2</param>
        /// <param name="console2">boolean (true) clear console 3 and 4</param>
        public void ClearConsole(bool phone, bool console1, bool console2)
        {
            // Keys are cleared in place through ClearKey, and this method removes nothing from the
            // lists. List counts therefore stay the same, and after a clear IsDirty compares key
            // contents, not lengths.
            LorritorDSSKey lorritorDSSKey;

            if (phone)
            {
                foreach (object obj in phoneButtons)
                {
                    lorritorDSSKey = (LorritorDSSKey)obj;
                    lorritorDSSKey.ClearKey();
                }
            }
            
            // The console1 flag covers both console1Buttons and console2Buttons, the same pairing
            // as DSS1 and DSS2 in Refresh.
            if (console1)
            {
                foreach (object obj in console1Buttons)
                {
                    lorritorDSSKey = (LorritorDSSKey)obj;
                    lorritorDSSKey.ClearKey();
                }

                foreach (object obj in console2Buttons)
                {
                    lorritorDSSKey = (LorritorDSSKey)obj;
                    lorritorDSSKey.ClearKey();
                }
            }
                
            // The console2 flag covers console3Buttons and console4Buttons, the lists Refresh
            // fills with DSS3 and DSS4.
            if (console2)
            {
                foreach (object obj in console3Buttons)
                {
                    lorritorDSSKey = (LorritorDSSKey)obj;
                    lorritorDSSKey.ClearKey();
                }
                foreach (object obj in console4Buttons)
                {
                    lorritorDSSKey = (LorritorDSSKey)obj;
                    lorritorDSSKey.ClearKey();
                }
            }
        }
		#endregion

		#region Members
		/// <summary>
		/// Phone type
		/// </summary>
		LorritorPhoneType phoneType = LorritorPhoneType.Unknown;

		/// <summary>
		/// Holds the DSS Phone Button keys assigned to 
		/// a specific phone set
		/// </summary>
		ArrayList phoneButtons = new ArrayList();

		/// <summary>
		/// Holds the DSS Console 1 Button keys assigned to 
		/// a specific phone set
		/// </summary>
		ArrayList console1Buttons = new ArrayList();

		/// <summary>
		/// Holds the DSS Console 2 Button keys assigned to 
		/// a specific phone set
		/// </summary>
		ArrayList console2Buttons = new ArrayList();

		/// <summary>
		/// Holds the DSS Console 3 Button keys assigned to 
		/// a specific phone set
		/// </summary>
		ArrayList console3Buttons = new ArrayList();

		/// <summary>
		/// Holds the DSS Console 4 Button keys assigned to 
		/// a specific phone set
		/// </summary>
		ArrayList console4Buttons = new ArrayList();
		#endregion

		#region Properties
		/// <summary>
		/// Phone type
		/// </summary>
		public LorritorPhoneType PhoneType
		{
			get{ return phoneType;}
			set{ phoneType = value;}
		}

		/// <summary>
		/// A ArrayList containing the phone buttons assignments
		/// </summary>
		public ArrayList PhoneButtons
		{
			get{ return phoneButtons;}
			// The setter replaces the list reference outright and accepts null. Clone, IsDirty and
			// the clearing methods iterate the lists directly, so they need non-null lists holding
			// only LorritorDSSKey.
			set{phoneButtons = value;}
		}

		/// <summary>
		/// A ArrayList containing the console 1 buttons assignments
		/// </summary>
		public ArrayList Console1Buttons
		{
			get{ return console1Buttons;}
			// The console setters follow the same rule as PhoneButtons: the assigned list is used
			// by every method from then on, with no copy or check.
			set{console1Buttons = value;}
		}

		/// <summary>
		/// A ArrayList containing the console 2 buttons assignments
		/// </summary>
		public ArrayList Console2Buttons
		{
			get{ return console2Buttons;}
			set{console2Buttons = value;}
		}

		/// <summary>
		/// A ArrayList containing the console 3 buttons assignments
		/// </summary>
		public ArrayList Console3Buttons
		{
			get{ return console3Buttons;}
			set{console3Buttons = value;}
		}

		/// <summary>
		/// A ArrayList containing the console 4 buttons assignments
		/// </summary>
		public ArrayList Console4Buttons
		{
			get{ return console4Buttons;}
			set{console4Buttons = value;}
		}
		#endregion // End of Properties

	}
}
