/*
 * Builds a phone system's dialing plan, meaning its number ranges and single feature codes, from a
 * passthrough VspStartResponse message. The constructor calls ParseMessage, which picks a parser
 * by system type. ParseComServerClass runs ParseLiteClass first and then derives extra codes from
 * the values it filled in; other message or system types leave every value at 0. The raw values
 * come from GetMessageValue and are turned into ints by GetValueInt, which gives 0 for anything
 * missing or unparseable. The result is logged once and then exposed read-only, except for the CO
 * line range.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// Serializable, so these fields are what travel when a plan is serialized.
    /// </summary>
    [Serializable()]
    public class NumberingPlan
    {
        /// <summary>
        /// The page range is fixed at 0 to 9 and is not read from the message.
        /// </summary>
        private const int beginPage = 0;
        private const int endPage = 9;
        /// <summary>
        /// Prefix digit joined in front of department numbers to form the ACD log-in/out range.
        /// </summary>
        private const int logOnAcdPrefix = 5;
        private int planStartCode = 0;
        private int overhead = 0;
        private int extStart = 0, extEnd = 0;
        private int deptStart = 0, deptEnd = 0;
        private int guestInfo1Start = 0, guestInfo1End = 0;
        private int guestInfo2Start = 0, guestInfo2End = 0;
        private int qaStart = 0, qaEnd = 0;
        private int broadcast = 0;
        private int groupStart = 0, groupEnd = 0;
        private int cascadeStart = 0, cascadeEnd = 0;
        private int featStart = 0, featEnd = 0;
        private int sysSpeedStart = 0, sysSpeedEnd = 0;
        private int remoteCabinetStart = 0, remoteCabinetEnd = 0;
        private int pageStart = 0, pageEnd = 0;
        private int acdLogInOutStart = 0, acdLogInOutEnd = 0;
        private int acdAdminStart = 0, acdAdminEnd = 0;
        private int lorritorLinkStart = 0, lorritorLinkEnd = 0;

        private int manualDayNight = 0;
        private int serviceObserve = 0;
        private int acdAgentWrap = 0;
        private int acdAdmin = 0;
        private int headset = 0;
        private int callForward = 0;
        private int redial = 0;
        private int monitor = 0;
        private int backgroundAnnounce = 0;
        private int conference = 0;
        private int personalGtg1 = 0;
        private int personalGtg2 = 0;
        private int personalGtg3 = 0;
        private int missedCall = 0;
        private int callerId = 0;
        private int virtualAnswer1 = 0;
        private int virtualAnswer2 = 0;
        private int quickPage = 0;
        private int muteDnd = 0;
        private int voicemail = 0;
        private int overrideRing = 0;
        private int callForwardNoAnswer = 0;
        private int doorUnlock = 0;
        private int quickSwitch = 0;
        private int acctCode = 0;
        private int videoAdaptor = 0;
        private int loopKey = 0;

        /// <summary>
        /// Not set by any parser here; these change only through the CoLineStart and CoLineEnd
        /// setters.
        /// </summary>
        int coLineStart = 0;
        int coLineEnd = 0;

        public NumberingPlan(VspMessage vspMessage, LorritorSystemType systemType)
        {
            // Parsing must come first so that the log shows the final values.
            ParseMessage(vspMessage, systemType);
            OutputSettingToLog();
        }

        /// <summary>
        /// Writes only the ranges plus broadcast, overhead and plan start; the single feature codes
        /// are not logged.
        /// </summary>
        private void OutputSettingToLog()
        {
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug("Numbering Plan - " + this.PlanStartCode.ToString());
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Broadcast - {0}", this.Broadcast));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Overhead - {0}", this.Overhead));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Station Start - {0} End - {1}", this.ExtStart, this.ExtEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Department Start - {0} End - {1}", this.DeptStart, this.DeptEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Guest Info MB 1 Start - {0} End - {1}", this.GuestInfo1Start, this.GuestInfo1End));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Guest Info MB 2 Start - {0} End - {1}", this.GuestInfo2Start, this.GuestInfo2End));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("QA MB Start - {0} End - {1}", this.QaStart, this.QaEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Group MB Start - {0} End - {1}", this.GroupStart, this.GroupEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Cascade MB Start - {0} End - {1}", this.CascadeStart, this.CascadeEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Feature Start - {0} End - {1}", this.FeatStart, this.FeatEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Speed Dial Start - {0} End - {1}", this.SysSpeedStart, this.SysSpeedEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Remote Cabinet Start - {0} End - {1}", this.RemoteCabinetStart, this.RemoteCabinetEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("LORRITOR Link Start - {0} End - {1}", this.LorritorLinkStart, this.LorritorLinkEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("ACD Login Start - {0} End - {1}", this.AcdLogInOutStart, this.AcdLogInOutEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("ACD Admin Start - {0} End - {1}", this.AcdAdminStart, this.AcdAdminEnd));
            Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug(string.Format("Page Start - {0} End - {1}", this.PageStart, this.PageEnd));
        }

        public int PlanStartCode { get { return planStartCode; } }
        public int ExtStart { get { return extStart; } }
        public int ExtEnd { get { return extEnd; } }
        public int DeptStart { get { return deptStart; } }
        public int DeptEnd { get { return deptEnd; } }
        public int GuestInfo1Start { get { return guestInfo1Start; } }
        public int GuestInfo1End { get { return guestInfo1End; } }
        public int GuestInfo2Start { get { return guestInfo2Start; } }
        public int GuestInfo2End { get { return guestInfo2End; } }
        public int QaStart { get { return qaStart; } }
        public int QaEnd { get { return qaEnd; } }
        public int Broadcast { get { return broadcast; } }
        public int Overhead { get { return overhead; } }
        public int GroupStart { get { return groupStart; } }
        public int GroupEnd { get { return groupEnd; } }
        public int CascadeStart { get { return cascadeStart; } }
        public int CascadeEnd { get { return cascadeEnd; } }
        public int FeatStart { get { return featStart; } }
        public int FeatEnd { get { return featEnd; } }
        public int SysSpeedStart { get { return sysSpeedStart; } }
        public int SysSpeedEnd { get { return sysSpeedEnd; } }
        public int RemoteCabinetStart { get { return remoteCabinetStart; } }
        public int RemoteCabinetEnd { get { return remoteCabinetEnd; } }
        public int PageStart { get { return pageStart; } }
        public int PageEnd { get { return pageEnd; } }
        public int AcdLogInOutStart { get { return acdLogInOutStart; } }
        public int AcdLogInOutEnd { get { return acdLogInOutEnd; } }
        public int AcdAdminStart { get { return acdAdminStart; } }
        public int AcdAdminEnd { get { return acdAdminEnd; } }
        public int LorritorLinkStart { get { return lorritorLinkStart; } }
        public int LorritorLinkEnd { get { return lorritorLinkEnd; } }

        public int ManualDayNight { get { return manualDayNight; } }
        public int ServiceObserve { get { return serviceObserve; } }
        public int AcdAgentWrap { get { return acdAgentWrap; } }
        public int AcdAdmin { get { return acdAdmin; } }
        public int LogOnAcdPrefix { get { return logOnAcdPrefix; } }
        public int Headset { get { return headset; } }
        public int CallForward { get { return callForward; } }
        public int Redial { get { return redial; } }
        public int Monitor { get { return monitor; } }
        public int BackgroundAnnounce { get { return backgroundAnnounce; } }
        public int Conference { get { return conference; } }
        public int PersonalGtg1 { get { return personalGtg1; } }
        public int PersonalGtg2 { get { return personalGtg2; } }
        public int PersonalGtg3 { get { return personalGtg3; } }
        public int MissedCall { get { return missedCall; } }
        public int CallerId { get { return callerId; } }
        public int VirtualAnswer1 { get { return virtualAnswer1; } }
        public int VirtualAnswer2 { get { return virtualAnswer2; } }
        public int QuickPage { get { return quickPage; } }
        public int MuteDnd { get { return muteDnd; } }
        public int Voicemail { get { return voicemail; } }
        public int OverrideRing { get { return overrideRing; } }
        public int CallForwardNoAnswer { get { return callForwardNoAnswer; } }
        public int DoorUnlock { get { return doorUnlock; } }
        public int QuickSwitch { get { return quickSwitch; } }
        public int AcctCode { get { return acctCode; } }
        public int VideoAdaptor { get { return videoAdaptor; } }
        public int LoopKey { get { return loopKey; } }
        public int CoLineStart { get { return coLineStart; } set { coLineStart = value; } }
        public int CoLineEnd { get { return coLineEnd; } set { coLineEnd = value; } }
        
        
        private void ParseMessage(VspMessage vspMessage, LorritorSystemType systemType)
        {
            // Both the message type and the passthrough type must match; otherwise nothing is
            // parsed.
            if (vspMessage.VspMsgType == VspMsgType.Passthrough)
            {
                if (vspMessage.CompareMsgTypes(PassthroughMessageType.VspStartResponse))
                {
                    // These system types get the fuller parse. Lorritor50L gets the lite parse,
                    // and any other type leaves the plan all zeros.
                    if ((systemType == LorritorSystemType.Lorritor50) ||
                        (systemType == LorritorSystemType.Lorritor100) ||
                        (systemType == LorritorSystemType.Lorritor200) ||
                        (systemType == LorritorSystemType.Lorritor600) ||
                        (systemType == LorritorSystemType.Lorritor1000) ||
                        (systemType == LorritorSystemType.LorritorIPDemo) ||
                        (systemType == LorritorSystemType.LorritorIP900Server))
                    {
                        ParseComServerClass(vspMessage, true);
                    }
                    else if (systemType == LorritorSystemType.Lorritor50L)
                    {
                        ParseLiteClass(vspMessage, true);
                    }
                }
            }
        }

        /// <summary>
        /// Null, empty or non-numeric text yields 0. TryParse's default style allows surrounding
        /// whitespace, so " 199" parses as 199.
        /// </summary>
        private int GetValueInt(string keyValue)
        {
            int retVal = 0;
            if (!string.IsNullOrEmpty(keyValue))
            {
                int temp = 0;
                if (int.TryParse(keyValue, out temp))
                {
                    retVal = temp;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Combines the message lookup and the int conversion in one call.
        /// </summary>
        private int GetMessageValueInt(VspMessage vspMessage, string key)
        {
            int retVal = 0;
            string temp  = vspMessage.GetMessageValue(key);
            retVal = GetValueInt(temp);
            return retVal;
        }

        /// <summary>
        /// Writes straight into the field passed by out, so a missing key resets that field to 0.
        /// </summary>
        private void SetKey(VspMessage vspMessage, string key, out int keyValue)
        {
            string temp = vspMessage.GetMessageValue(key);
            keyValue = GetValueInt(temp);
        }

        /// <summary>
        /// Expects "start,end". For example "100,199" gives 100 and 199, and "100,abc" gives 100
        /// and 0. A single value such as "100", or three parts, leaves both at 0.
        /// </summary>
        private void SetKeyRanges(VspMessage vspMessage, string key, out int startValue, out int endValue)
        {
            startValue = 0;
            endValue = 0;
            string temp = vspMessage.GetMessageValue(key);
            if (!string.IsNullOrEmpty(temp))
            {
                string[] tempArray = temp.Split(',');
                if (tempArray.Length == 2)
                {
                    startValue = GetValueInt(tempArray[0]);
                    endValue = GetValueInt(tempArray[1]);
                }
            }
        }

        private void ParseLiteClass(VspMessage vspMessage, bool updatePlanFeatures)
        {
            // Every key read here overwrites its field, including with 0 when the key is absent.
            SetKey(vspMessage, "OH_FLX", out overhead);
            SetKeyRanges(vspMessage, "EXT_FLX", out extStart, out extEnd);
            SetKeyRanges(vspMessage, "DPT_FLX", out deptStart, out deptEnd);
            SetKeyRanges(vspMessage, "GIMB1_FLX", out guestInfo1Start, out guestInfo1End);
            SetKeyRanges(vspMessage, "GIMB2_FLX", out guestInfo2Start, out guestInfo2End);
            SetKeyRanges(vspMessage, "QA_FLX", out qaStart, out qaEnd);
            SetKey(vspMessage, "BDMB_FLX", out broadcast);
            SetKeyRanges(vspMessage, "GRP_FLX", out groupStart, out groupEnd);
            SetKeyRanges(vspMessage, "CAS_FLX", out cascadeStart, out cascadeEnd);
            SetKeyRanges(vspMessage, "FEAT_FLX", out featStart, out featEnd);

            // Feature codes are fixed offsets from the feature range start. With featStart 700,
            // manual day/night is 700, headset 704 and loop key 727. Offsets 2, 3 and 26 are set
            // only by ParseComServerClass, and 22 and 25 are not assigned here.
            manualDayNight = featStart;
            serviceObserve = featStart + 1;
            headset = featStart + 4;
            callForward = featStart + 5;
            redial = featStart + 6;
            callForwardNoAnswer = featStart + 7;
            monitor = featStart + 8;
            backgroundAnnounce = featStart + 9;
            conference = featStart + 10;
            personalGtg1 = featStart + 11;
            personalGtg2 = featStart + 12;
            personalGtg3 = featStart + 13;
            callerId = featStart + 14;
            virtualAnswer1 = featStart + 15;
            virtualAnswer2 = featStart + 16;
            quickPage = featStart + 17;
            muteDnd = featStart + 18;
            voicemail = featStart + 19;
            overrideRing = featStart + 20;
            doorUnlock = featStart + 21;
            quickSwitch = featStart + 23;
            acctCode = featStart + 24;
            loopKey = featStart + 27;
            SetKeyRanges(vspMessage, "SSD_FLX", out sysSpeedStart, out sysSpeedEnd);
            SetKeyRanges(vspMessage, "REM_FLX", out remoteCabinetStart, out remoteCabinetEnd);
            // The page range comes from the constants, not the message.
            pageStart = beginPage;
            pageEnd = endPage;

            // The plan start code is the first extension number.
            planStartCode = extStart;
        }

        /// <summary>
        /// Depends on ParseLiteClass having already filled remoteCabinet, dept and feat values. The
        /// derived ranges below are built from those values.
        /// </summary>
        private void ParseComServerClass(VspMessage vspMessage, bool updatePlanFeatures)
        {
            ParseLiteClass(vspMessage, false);

            // Builds the link range by joining digits as text. Remote cabinet start 9 gives
            // "9100", which is 9100, and end 9 gives "99999". If the joined text is too large for
            // an int, GetValueInt returns 0.
            lorritorLinkStart = GetValueInt(remoteCabinetStart.ToString() + "100");
            lorritorLinkEnd = GetValueInt(remoteCabinetEnd.ToString() + "9999");

            // ParseMessage always passes true. With false, acdAdmin stays 0, so the admin range
            // below would be the department numbers alone; "0" + "300" parses as 300.
            if (updatePlanFeatures)
            {
                acdAgentWrap = featStart + 2;
                acdAdmin = featStart + 3;
                videoAdaptor = featStart + 26;
            }

            // Prefix 5 joined with department start 300 gives 5300.
            acdLogInOutStart = GetValueInt(logOnAcdPrefix.ToString() + deptStart.ToString());
            acdLogInOutEnd = GetValueInt(logOnAcdPrefix.ToString() + deptEnd.ToString());
            // Must come after acdAdmin is set above. With featStart 700, acdAdmin is 703, and
            // department start 300 gives 703300.
            acdAdminStart = GetValueInt(acdAdmin.ToString() + deptStart.ToString());
            acdAdminEnd = GetValueInt(acdAdmin.ToString() + deptEnd.ToString());
        }
    }
}
