/*
 * Maps named phone keys to the key codes sent to the phone system, and sends key presses either by
 * name or by raw code. The static constructor fills one dictionary keyed by lowercased names, so
 * lookups through GetKeyPressCode(string, out string) ignore case. DoKeyPress handles Privacy
 * itself, and on a softphone also MuteDND and Speaker. Any other known name is sent as a KeyPress
 * passthrough message with the arguments "KEY_COD" and its code. DoKeyPressCode sends a given code
 * the same way, without a lookup.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.Keys
{
    using Lorritor.CoreServices.ElroZo.Logging;
    using Lorritor.CoreServices.ElroZo.Tapi;
    using System;
    using System.Collections.Generic;

    public static class LorritorKeys
    {
        private static Dictionary<string, LorritorKey> lorritorKeyDictionary;

        /// <summary>
        /// Every code ends with "~", and command keys may hold several codes in a row, such as
        /// "5~9~9~". Names must still differ once lowercased, because Dictionary.Add throws on a
        /// repeat, and a throw here leaves the whole class unusable.
        /// </summary>
        static LorritorKeys()
        {
            lorritorKeyDictionary = new Dictionary<string, LorritorKey>();
            AddKey("One", "1~", LorritorKeyType.DialPadKey);
            AddKey("Two", "2~", LorritorKeyType.DialPadKey);
            AddKey("Three", "3~", LorritorKeyType.DialPadKey);
            AddKey("Four", "4~", LorritorKeyType.DialPadKey);
            AddKey("Five", "5~", LorritorKeyType.DialPadKey);
            AddKey("Six", "6~", LorritorKeyType.DialPadKey);
            AddKey("Seven", "7~", LorritorKeyType.DialPadKey);
            AddKey("Eight", "8~", LorritorKeyType.DialPadKey);
            AddKey("Nine", "9~", LorritorKeyType.DialPadKey);
            AddKey("Zero", "10~", LorritorKeyType.DialPadKey);
            AddKey("Pound", "12~", LorritorKeyType.DialPadKey);
            AddKey("Splat", "11~", LorritorKeyType.DialPadKey);
            AddKey("VoiceMail", "16~", LorritorKeyType.FeatureKey);
            AddKey("Record", "17~", LorritorKeyType.FeatureKey);
            AddKey("Park", "18~", LorritorKeyType.FeatureKey);
            AddKey("ExclusiveHold", "19~", LorritorKeyType.FeatureKey);
            AddKey("MuteDND", "20~", LorritorKeyType.FeatureKey);
            // Answer and Speaker share one code, as do Release and End, and QuickSwitchKey and
            // QuickSwitch.
            AddKey("Answer", "21~", LorritorKeyType.FeatureKey);
            AddKey("Speaker", "21~", LorritorKeyType.FeatureKey);
            AddKey("VolumeDown", "22~", LorritorKeyType.FeatureKey);
            AddKey("VolumeUp", "23~", LorritorKeyType.FeatureKey);
            AddKey("LORRITORDex", "24~", LorritorKeyType.FeatureKey);
            AddKey("ProgramHelp", "25~", LorritorKeyType.FeatureKey);
            AddKey("Redial", "26~", LorritorKeyType.FeatureKey);
            AddKey("Conference", "27~", LorritorKeyType.FeatureKey);
            AddKey("Release", "28~", LorritorKeyType.FeatureKey);
            AddKey("End", "28~", LorritorKeyType.FeatureKey);
            AddKey("Flash", "29~", LorritorKeyType.FeatureKey);
            AddKey("Transfer", "30~", LorritorKeyType.FeatureKey);
            AddKey("Forward", "31~", LorritorKeyType.FeatureKey);
            AddKey("Program", "32~", LorritorKeyType.FeatureKey);
            AddKey("Help", "33~", LorritorKeyType.FeatureKey);
            AddKey("Softkey1", "34~", LorritorKeyType.FeatureKey);
            AddKey("Hold", "35~", LorritorKeyType.FeatureKey);
            AddKey("FlashRedial", "36~", LorritorKeyType.FeatureKey);
            AddKey("OverheadPageX", "5~9~9~", LorritorKeyType.CommandKey);
            AddKey("OverheadPageY", "1432~", LorritorKeyType.CommandKey);
            AddKey("OverheadPage", "5~9~9~", LorritorKeyType.CommandKey);
            AddKey("DayNight", "1376~", LorritorKeyType.CommandKey);
            AddKey("ServiceObserve", "1377~", LorritorKeyType.CommandKey);
            AddKey("AgentLogonOff", "1433~", LorritorKeyType.CommandKey);
            AddKey("AcdWrap", "1378~", LorritorKeyType.CommandKey);
            AddKey("AcdAdmin", "1379~", LorritorKeyType.CommandKey);
            AddKey("Headset", "1380~", LorritorKeyType.CommandKey);
            AddKey("CallFwdXXX", "1381~", LorritorKeyType.CommandKey);
            AddKey("CallFwdNA", "5~6~7~", LorritorKeyType.CommandKey);
            AddKey("CallFwd", "5~6~5~", LorritorKeyType.CommandKey);
            AddKey("MessageMon", "1384~", LorritorKeyType.CommandKey);
            AddKey("BackAnnounce", "1385~", LorritorKeyType.CommandKey);
            AddKey("PersonalGreeting1", "1393~", LorritorKeyType.CommandKey);
            AddKey("PersonalGreeting2", "1394~", LorritorKeyType.CommandKey);
            AddKey("PersonalGreeting3", "1395~", LorritorKeyType.CommandKey);
            AddKey("CallerID", "1396~", LorritorKeyType.CommandKey);
            AddKey("VirtualAnswer1", "1397~", LorritorKeyType.CommandKey);
            AddKey("VirtualAnswer2", "1398~", LorritorKeyType.CommandKey);
            AddKey("QuickPage", "1399~", LorritorKeyType.CommandKey);
            AddKey("OverrideRing", "1408~", LorritorKeyType.CommandKey);
            AddKey("DoorUnlock", "1409~", LorritorKeyType.CommandKey);
            AddKey("QuickSwitchKey", "1411~", LorritorKeyType.CommandKey);
            AddKey("QuickSwitch", "1411~", LorritorKeyType.CommandKey);
        }

        /// <summary>
        /// Lowercases the name before the lookup, so "Zero", "zero" and "ZERO" all give "10~". An
        /// unknown name returns false with an empty code. A null name throws at ToLower.
        /// </summary>
        public static bool GetKeyPressCode(string keypress, out string code)
        {
            bool isValid = false;
            
            code = GetKeyPressCode(keypress.ToLower());
            if (!string.IsNullOrEmpty(code))
            {
                isValid = true;
            }
            
            return isValid;
        }

        /// <summary>
        /// Looks up the name exactly as given, so it must already be lowercase: "Zero" misses,
        /// while "zero" gives "10~". Any failed lookup, including one with a null name, is
        /// swallowed and returns the empty string.
        /// </summary>
        public static string GetKeyPressCode(string keypress)
        {
            string code = "";

            try
            {
                LorritorKey lorritorKey = lorritorKeyDictionary[keypress];
                code = lorritorKey.KeyPressCode;
            }
            catch
            { }

            return code;
        }

        /// <summary>
        /// The checks for Privacy, MuteDND and Speaker are case-sensitive, while the fallback
        /// lookup is not. So on a softphone "mutednd" skips the softphone queue and is sent as code
        /// "20~". An unknown name sends nothing and logs nothing.
        /// </summary>
        public static void DoKeyPress(string keyPress)
        {
            string code = "";

            if (keyPress == "Privacy")
            {
                // Privacy has no entry in the dictionary, so it is sent as its own passthrough
                // type with no arguments.
                ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.Privacy, null);
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputInfo("Privacy Keypress - 1");
            }
            else if (ElroZoTapi.IsSoftphone && keyPress == "MuteDND")
            {
                // On a softphone these two keys go to SoftphoneQueue as a key-down followed by a
                // key-up, instead of as a passthrough message.
                SoftphoneQueue.SendMuteKeyDown();
                SoftphoneQueue.SendMuteKeyUp();
            }
            else if (ElroZoTapi.IsSoftphone && keyPress == "Speaker")
            {
                SoftphoneQueue.SendSpkrKeyDown();
                SoftphoneQueue.SendSpkrKeyUp();
            }

            else if (GetKeyPressCode(keyPress, out code))
            {
                // For example, "Transfer" becomes the arguments {"KEY_COD", "30~"}. A failed send
                // is logged and not rethrown.
                string[] args = new string[2];
                args[0] = "KEY_COD";
                args[1] = code; 
                try
                {
                    ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.KeyPress,args);
                }
                catch (Exception ex)
                {
                    Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("SendPassthroughMessage Failed " + ex.Message + " - " + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Sends the code as given, without checking it against the dictionary. Failures are logged
        /// the same way as in DoKeyPress.
        /// </summary>
        public static void DoKeyPressCode(string keyCode)
        {
            string[] args = new string[2];
            args[0] = "KEY_COD";
            args[1] = keyCode; 
            try
            {
                ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.KeyPress, args);
            }
            catch (Exception ex)
            {
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("SendPassthroughMessage Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the live dictionary that the lookups use, keyed by lowercased names, so any
        /// change made through it changes what every lookup finds.
        /// </summary>
        public static Dictionary<string, LorritorKey> LorritorKeyDictionary
        {
            get { return lorritorKeyDictionary; }
        }

        /// <summary>
        /// The name keeps its given casing inside LorritorKey; only the dictionary key is
        /// lowercased.
        /// </summary>
        private static void AddKey(string keyName, string keyCommand, LorritorKeyType keyType)
        {
            lorritorKeyDictionary.Add(keyName.ToLower(), new LorritorKey(keyName, keyCommand, keyType));
        }
    }
}
