/*
 * Holds the configuration of the connected phone system and the local station, filled from
 * passthrough VSP messages. The constructor acts only on a VspStartResponse passthrough message,
 * which it hands to ProcessStartupResponse. That method sets the system type, extension, password,
 * phone type, feature flags, database ownership, numbering plan and PC phone addressing. A null
 * message or any other message leaves every field at its default. Later DateTimeResponse messages
 * go through ProcessMessage to ProcessDatetime, which updates only the PBX timestamp.
 * IsCommServerClass and IsLiteClass classify the system from the type resolved at startup.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// Configuration for a system
    /// </summary> 
    [Serializable]
    public class SystemConfig
    {
        #region User Code

        #region User Variables

        private bool initialized = false;
        /// <summary>
        /// Stays Unknown when SYS_TYP matches none of the known strings, and IsCommServerClass
        /// counts Unknown as a communication server.
        /// </summary>
        private LorritorSystemType systemType = LorritorSystemType.Unknown;
        private LorritorPhoneType phoneType = LorritorPhoneType.Unknown;
        private string databaseOwner = "";
        private bool dss1 = false;
        private bool dss2 = false;
        private bool hasPresenceManagement = false;
        private bool trunkToTrunk = false;
        private bool assocCordlessPhone = false;
        private bool flexNum = false;
        /// <summary>
        /// Falls back to 0 when EXT is missing or is not an integer. The password below follows the
        /// same rule, but its text is decoded before it is parsed.
        /// </summary>
        private int extension = 0;
        private int password = 0;
        private string nspIpAddress = "";
        private VipTypes vipType = VipTypes.None;
        /// <summary>
        /// This flag and the seven address strings after it are filled together from the IPCONF
        /// field, and every startup parse resets them first.
        /// </summary>
        private bool pcPhone = false;
        private string pcMacAddress = "";
        private string localAddress = "";
        private string sourcePort = "";
        private string ksuAddress = "";
        private string ksuPublicAddress = "";
        private string destPort = "";
        private string pcPhoneExtension = "";

        private bool unifiedMessaging = false;
        private bool privacy = false;
        /// <summary>
        /// True only when the DB_OWNER text equals the raw EXT text. The comparison is between
        /// strings, not parsed numbers.
        /// </summary>
        private bool isDatabaseOwner = false;
        /// <summary>
        /// Null until a start response is parsed. It is then built from that message together with
        /// the resolved system type.
        /// </summary>
        private NumberingPlan numberingPlan = null;
        /// <summary>
        /// Starts as the local clock at construction and is replaced only when a DateTimeResponse
        /// parses successfully.
        /// </summary>
        private DateTime pbxTimeStamp = DateTime.Now;

        #endregion

        /// <summary>
        /// Initialize System Configuration
        /// </summary> 
        public SystemConfig(VspMessage vspMessage)
        {
            // A null message, a message that is not a passthrough, or any other passthrough type
            // leaves all fields at their defaults, including Unknown system and phone types and a
            // null numbering plan.
            if (vspMessage != null)
            {
                if (vspMessage.VspMsgType == VspMsgType.Passthrough)
                {
                    if (vspMessage.CompareMsgTypes(PassthroughMessageType.VspStartResponse))
                    {
                        ProcessStartupResponse(vspMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if LORRITOR system is a communication server of some type
        /// </summary> 
        public bool IsCommServerClass()
        {
            bool retVal = false;

            // Unknown is included, so a config built without a start response reports true. Of the
            // types this class assigns, only Lorritor50 and Lorritor50L report false.
            if (this.systemType == LorritorSystemType.Unknown
                || this.systemType == LorritorSystemType.Lorritor100
                || this.systemType == LorritorSystemType.Lorritor200
                || this.systemType == LorritorSystemType.Lorritor600
                || this.systemType == LorritorSystemType.Lorritor1000
                || this.systemType == LorritorSystemType.LorritorIPDemo
                || this.systemType == LorritorSystemType.LorritorIP900Server)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Returns true if LORRITOR system is an LORRITOR 50L class
        /// </summary> 
        public bool IsLiteClass()
        {
            bool retVal = false;

            // Lorritor50 and Lorritor50L are separate types, so a plain Lorritor50 system reports
            // false here and also false from IsCommServerClass.
            if (this.systemType == LorritorSystemType.Lorritor50L)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Processes incoming VSP Messages
        /// </summary> 
        public bool ProcessMessage(VspMessage vspMessage)
        {
            bool retVal = false;

            // Only a passthrough DateTimeResponse is handled. Every other message returns false
            // and leaves the state unchanged.
            if (vspMessage.VspMsgType == VspMsgType.Passthrough)
            {
                if (vspMessage.CompareMsgTypes(PassthroughMessageType.DateTimeResponse))
                {
                    // Returns ProcessDatetime's result, which is true even when the text does not
                    // parse, as long as nothing throws.
                    retVal = ProcessDatetime(vspMessage);
                }
            }

            return retVal;
        }

        # endregion

        #region User Properties

        /// <summary>
        /// Returns whether you are the DB owner or not.
        /// </summary> 
        public bool IsDatabaseOwner
        {
            // Set only during startup parsing and has no setter, so assigning DatabaseOwner later
            // does not change this flag.
            get { return this.isDatabaseOwner; }
        }

        /// <summary>
        /// Returns database owner.
        /// </summary> 
        public string DatabaseOwner
        {
            get { return this.databaseOwner; }
            set { this.databaseOwner = value; }
        }

        /// <summary>
        /// Returns if the VSP is up and running.
        /// </summary> 
        public bool Initialized
        {
            get { return this.initialized; }
        }

        /// <summary>
        /// Returns Type of System this is
        /// </summary>
        public LorritorSystemType SystemType
        {
            get { return this.systemType; }
        }

        /// <summary>
        /// Returns IP Address of the Nsp.
        /// </summary> 
        public string NspIpAddress
        {
            get { return this.nspIpAddress; }
        }

        /// <summary>
        /// Returns Extension.
        /// </summary> 
        public int Extension
        {
            get { return this.extension; }
        }

        /// <summary>
        /// Returns Password.
        /// </summary> 
        public int Password
        {
            get { return this.password; }
        }

        /// <summary>
        /// Returns Phone Type.
        /// </summary> 
        public LorritorPhoneType PhoneType
        {
            get { return this.phoneType; }
        }

        /// <summary>
        /// Whether the station has unified messaging
        /// </summary> 
        public bool UnifiedMessaging
        {
            get { return this.unifiedMessaging; }
        }

        /// <summary>
        /// Returns the VIP type.
        /// </summary> 
        public VipTypes VipType
        {
            get { return this.vipType; }
        }

        /// <summary>
        /// Whether or not you have privacy.
        /// </summary> 
        public bool Privacy
        {
            get { return this.privacy; }
        }

        /// <summary>
        /// Whether or not You have a DSS1.
        /// </summary> 
        public bool Dss1
        {
            get { return this.dss1; }
        }

        /// <summary>
        /// Whether or not You have a DSS2.
        /// </summary> 
        public bool Dss2
        {
            get { return this.dss2; }
        }

        /// <summary>
        /// Whether System has presence management.
        /// </summary> 
        public bool HasPresenceManagement
        {
            get { return this.hasPresenceManagement; }
        }

        /// <summary>
        /// Whether or not You have trunk to trunk.
        /// </summary> 
        public bool TrunkToTrunk
        {
            get { return this.trunkToTrunk; }
        }

        /// <summary>
        /// Whether or not you have associated cordless phone.
        /// </summary> 
        public bool AssocCordlessPhone
        {
            get { return this.assocCordlessPhone; }
        }

        /// <summary>
        /// Returns numberign plan.
        /// </summary> 
        public NumberingPlan NumberingPlan
        {
            get { return this.numberingPlan; }
        }

        /// <summary>
        /// Returns PBX timestamp.
        /// </summary> 
        public DateTime PbxTimeStamp
        {
            get { return this.pbxTimeStamp; }
        }

        /// <summary>
        /// Whether or not you have a PC Phone.
        /// </summary> 
        public bool PcPhone
        {
            get { return this.pcPhone; }
        }

        /// <summary>
        /// Returns PC MAC Address
        /// </summary> 
        public string PcMacAddress
        {
            get { return this.pcMacAddress; }
        }

        /// <summary>
        /// Returns Local Address
        /// </summary> 
        public string LocalAddress
        {
            get { return this.localAddress; }
        }

        /// <summary>
        /// Returns Source Port
        /// </summary> 
        public string SourcePort
        {
            get { return this.sourcePort; }
        }

        /// <summary>
        /// Returns Ksu Address
        /// </summary> 
        public string KsuAddress
        {
            get { return this.ksuAddress; }
        }

        /// <summary>
        /// Returns Ksu Public Address
        /// </summary> 
        public string KsuPublicAddress
        {
            get { return this.ksuPublicAddress; }
        }

        /// <summary>
        /// Returns Destination Port
        /// </summary> 
        public string DestPort
        {
            get { return this.destPort; }
        }

        /// <summary>
        /// Returns PC Phone Extension
        /// </summary> 
        public string PcPhoneExtension
        {
            get { return this.pcPhoneExtension; }
        }

        # endregion

        #region Private

        /// <summary>
        /// Processes VSP Start messages, this tells what stype of system we are connected to
        /// </summary>
        private void ProcessStartupResponse(VspMessage vspMessage)
        {
            // Uses exact, case-sensitive string matches. An unrecognised value leaves systemType
            // unchanged, which is Unknown for a new instance because this method runs only from
            // the constructor.
            string value = vspMessage.GetMessageValue("SYS_TYP");

            if (value == "LORRITOR-50")
            {
                this.systemType = LorritorSystemType.Lorritor50;
            }
            else if (value == "LORRITOR-50L")
            {
                this.systemType = LorritorSystemType.Lorritor50L;
            }
            else if (value == "LORRITOR-100")
            {
                this.systemType = LorritorSystemType.Lorritor100;
            }
            else if (value == "LORRITOR-200")
            {
                this.systemType = LorritorSystemType.Lorritor200;
            }
            else if (value == "LORRITOR-600")
            {
                this.systemType = LorritorSystemType.Lorritor600;
            }
            else if (value == "LORRITOR-1000")
            {
                this.systemType = LorritorSystemType.Lorritor1000;
            }
            else if (value == "IP 900 Demo")
            {
                this.systemType = LorritorSystemType.LorritorIPDemo;
            }
            else if (value == "IP Server 900")
            {
                this.systemType = LorritorSystemType.LorritorIP900Server;
            }

            // NSP_IP is stored exactly as received, with no format check.
            this.nspIpAddress = vspMessage.GetMessageValue("NSP_IP");

            string tempValue = "";
            int tempInt = 0;

            // Reset to 0 before parsing, so a missing or non-numeric EXT leaves 0.
            this.extension = 0;
            tempValue = vspMessage.GetMessageValue("EXT");

            if (int.TryParse(tempValue, out tempInt) == true)
            {
                this.extension = tempInt;
            }

            this.password = 0;
            tempValue = vspMessage.GetMessageValue("PW");

            // The PW text goes through ExtensionSettings.DecodePassword before parsing. A decoded
            // result that is not an integer leaves the password at 0.
            tempValue = ExtensionSettings.DecodePassword(tempValue);

            if (int.TryParse(tempValue, out tempInt) == true)
            {
                this.password = tempInt;
            }

            value = vspMessage.GetMessageValue("PHN_TYP");
            // Reset to Unknown, then matched against exact code strings. An unlisted code, such as
            // "13", keeps Unknown.
            this.phoneType = LorritorPhoneType.Unknown;
            if (value == "12")
            {
                this.phoneType = LorritorPhoneType.Phone12Keys;
            }
            else if (value == "24")
            {
                this.phoneType = LorritorPhoneType.Phone24Keys;
            }
            else if (value == "48")
            {
                this.phoneType = LorritorPhoneType.Phone48Keys;
            }
            else if (value == "49")
            {
                this.phoneType = LorritorPhoneType.Redbud;
            }
            else if (value == "50")
            {
                this.phoneType = LorritorPhoneType.Redwood;
            }
            else if (value == "51")
            {
                this.phoneType = LorritorPhoneType.RD1;
            }
            else if (value == "30")
            {
                this.phoneType = LorritorPhoneType.PhoneIP;
            }
            else if (value == "0")
            {
                this.phoneType = LorritorPhoneType.SipBluetooth;
            }
            else if (value == "2")
            {
                this.phoneType = LorritorPhoneType.RfidReader;
            }
            else if (value == "52")
            {
                this.phoneType = LorritorPhoneType.Phone36Keys;
            }

            string boolString = vspMessage.GetMessageValue("UNIFIED_MSG");
            // Only the exact uppercase text TRUE sets the flag, so "true" or "T" gives false.
            // PRIVACY below follows the same rule.
            if (boolString == "TRUE")
            {
                this.unifiedMessaging = true;
            }
            else
            {
                this.unifiedMessaging = false;
            }

            // Reset to None, so an unlisted VIP7_TYP value leaves None. Both VIP and SOFT map to
            // Pro. The IPCONF block further down can still replace this result with SoftPhone.
            this.vipType = VipTypes.None;
            string vipString = vspMessage.GetMessageValue("VIP7_TYP");
            if (vipString == "OPER")
            {
                this.vipType = VipTypes.OperatorConsole;
            }
            else if (vipString == "SPVR")
            {
                this.vipType = VipTypes.ACD_Supervisor;
            }
            else if (vipString == "AGNT")
            {
                this.vipType = VipTypes.ACD_Agent;
            }
            else if (vipString == "VIP")
            {
                this.vipType = VipTypes.Pro;
            }
            else if (vipString == "SOFT")
            {
                this.vipType = VipTypes.Pro;
            }

            string privacyString = vspMessage.GetMessageValue("PRIVACY");
            if (privacyString == "TRUE")
            {
                this.privacy = true;
            }
            else
            {
                this.privacy = false;
            }

            // All five feature flags are cleared before FEAT is read, so a short FEAT string
            // leaves the flags for its missing positions false.
            this.dss1 = false;
            this.dss2 = false;
            this.hasPresenceManagement = false;
            this.trunkToTrunk = false;
            this.assocCordlessPhone = false;

            // FEAT is read by character position: 0 is presence management, 1 is DSS1, 2 is DSS2,
            // 3 is trunk to trunk and 4 is the associated cordless phone. Only 'T' sets a flag.
            // For example, "TFT" sets presence management and DSS2 and leaves the other three
            // false.
            string featString = vspMessage.GetMessageValue("FEAT");
            if (featString.Length > 4)
            {
                if (featString[4] == 'T')
                {
                    this.assocCordlessPhone = true;
                }
            }
            if (featString.Length > 3)
            {
                if (featString[3] == 'T')
                {
                    this.trunkToTrunk = true;
                }
            }
            if (featString.Length > 2)
            {
                if (featString[2] == 'T')
                {
                    this.dss2 = true;
                }
            }
            if (featString.Length > 1)
            {
                if (featString[1] == 'T')
                {
                    this.dss1 = true;
                }
            }

            // DB_OWNER is compared with the EXT text rather than with the parsed extension, so
            // "0100" and "100" do not match.
            this.databaseOwner = vspMessage.GetMessageValue("DB_OWNER");

            string myext = vspMessage.GetMessageValue("EXT");

            this.isDatabaseOwner = false;

            if (this.databaseOwner == myext)
            {
                this.isDatabaseOwner = true;
            }

            // Not in old format
            if (featString.Length > 0)
            {
                if (featString[0] == 'T')
                {
                    this.hasPresenceManagement = true;
                }
            }
            else
            {
                //Older VSP support
                string featureString = vspMessage.GetMessageValue("FEATURES");
                // This fallback runs only when FEAT is empty. It can set presence management from
                // the first FEATURES character and DSS1 from a DSS value of exactly "T", while
                // DSS2, trunk to trunk and the cordless flag stay false.
                if (featureString.Length > 0)
                {
                    if (featureString[0] == 'T')
                    {
                        this.hasPresenceManagement = true;
                    }
                }

                string dssString = vspMessage.GetMessageValue("DSS");

                if (dssString == "T")
                {
                    this.dss1 = true;
                }
            }

            this.flexNum = false;
            string flexNumString = vspMessage.GetMessageValue("FLEX_NUM");
            if (flexNumString == "T")
            {
                this.flexNum = true;
            }

            // Built after systemType is resolved because the numbering plan receives the type as
            // well as the message.
            this.numberingPlan = new NumberingPlan(vspMessage, this.systemType);

            // PC Phone Stuff
            this.pcPhone = false;
            // These strings are reset to empty on every parse, so a message without a usable
            // IPCONF leaves no address values from earlier.
            this.pcMacAddress = "";
            this.localAddress = "";
            this.sourcePort = "";
            this.ksuAddress = "";
            this.ksuPublicAddress = "";
            this.destPort = "";
            this.pcPhoneExtension = "";
            string ipconf = vspMessage.GetMessageValue("IPCONF");
            // An empty or missing IPCONF leaves the PC phone off. Otherwise the value is split on
            // '~' and needs at least seven fields, in this order: MAC, local address, source port,
            // KSU address, KSU public address, destination port and PC phone extension. Extra
            // fields are ignored, and fewer than seven leave everything reset.
            if (!string.IsNullOrEmpty(ipconf))
            {
                string[] ipsplit = ipconf.Split('~');
                if (ipsplit.Length >= 7)
                {
                    this.pcPhone = true;
                    this.pcMacAddress = ipsplit[0];
                    this.localAddress = ipsplit[1];
                    this.sourcePort = ipsplit[2];
                    this.ksuAddress = ipsplit[3];
                    this.ksuPublicAddress = ipsplit[4];
                    this.destPort = ipsplit[5];
                    this.pcPhoneExtension = ipsplit[6];

                    // Overrides whatever VIP7_TYP produced, so a valid PC phone configuration
                    // reports SoftPhone after parsing.
                    this.vipType = VipTypes.SoftPhone;
                }
            }
        }

        /// <summary>
        /// Process system date/time message
        /// </summary>
        private bool ProcessDatetime(VspMessage vspMessage)
        {
            // Becomes true once the log line is reached, whether or not the text parsed. It stays
            // false only if something inside the try throws, such as Split on a null DATE or TIME
            // value.
            bool retVal = false;
            
            try
            {
                string dateString = vspMessage.GetMessageValue("DATE");
                string timeString = vspMessage.GetMessageValue("TIME");

                string[] splitDate = dateString.Split('~');
                string[] splitTime = timeString.Split('~');
                
                string combine = "";
                // Non-empty date pieces are joined with '/', so pieces MM, dd and yyyy give
                // MM/dd/yyyy. Empty pieces from doubled or trailing '~' are skipped.
                foreach (string currentSplit in splitDate)
                {
                    if (currentSplit != "")
                    {
                        if (combine == "")
                        {
                            combine = currentSplit;
                        }
                        else
                        {
                            combine = combine + "/" + currentSplit;
                        }
                    }
                }

                // The space always separates date from time, and the time pieces are joined with ':'
                // after it. An empty date leaves combine as " " and the time, so parsing then fails.
                combine = combine + " ";

                // The first non-empty time piece follows the space directly and later pieces get a
                // ':' before them, so TIME "9~05~30~" becomes 9:05:30.
                foreach (string currentSplit in splitTime)
                {
                    if (currentSplit != "")
                    {
                        if (combine.EndsWith(" "))
                        {
                            combine = combine + currentSplit;
                        }
                        else
                        {
                            combine = combine + ":" + currentSplit;
                        }
                    }
                }
                System.DateTime tempDateTime;
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
                // The invariant-culture format needs a two-digit month and day, a four-digit year,
                // a one- or two-digit hour and two-digit minutes and seconds. Anything else, such
                // as a single-digit month, fails, and pbxTimeStamp keeps its earlier value.
                if (DateTime.TryParseExact(combine, "MM/dd/yyyy H:mm:ss", ci, System.Globalization.DateTimeStyles.None, out tempDateTime))
                {
                    this.pbxTimeStamp = tempDateTime;
                }

                // Logged even when parsing failed, so the logged value can be the construction
                // time or an earlier PBX time.
                Logging.Log.OutputInfo("System Datetime " + this.pbxTimeStamp.ToString());
                retVal = true;
            }
            catch (Exception ex)
            {
                Logging.Log.OutputError("Unable to parse datetime" + ex.Message + " - " + ex.StackTrace);
            }

            return retVal;
        }
    }

        #endregion
}
