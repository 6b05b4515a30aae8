/*
 * Holds the configuration and directory data for one phone extension and resolves dialled numbers
 * to display names. Callers fill the CO line list and the per-category dictionaries through
 * read-only getters that hand out the same collection instances. They then call
 * LookupExtensionName, which tries each source in a fixed priority order and stops at the first
 * non-empty name. IsSystemSpeedDial answers a narrower exact-key question against the same speed
 * dial dictionary. The remaining members are plain settable values, such as numbering ranges, page
 * flags and editing flags, that this class stores but does not interpret.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;



namespace Lorritor.CoreServices.ElroZo.Tapi
    {
    /// <summary>
    /// Mutable state holder with one lookup routine. A new instance has empty collections, null
    /// object references, zero ranges and false flags, so every value must be supplied by the
    /// caller after construction.
    /// </summary>
    public class ExtensionData
        {
        /// <summary>
        /// Backing field for the Extension property; starts as an empty string, not null.
        /// </summary>
        string extension = "";
        public ExtensionData()
            {

            }

        /// <summary>
        /// Returns true only when number is an exact key of the speed dial dictionary, compared
        /// with ordinal string equality. Unlike LookupExtensionName, it does not trim and does not
        /// fall back to matching row locations or numbers, so " 12" or a partial number returns
        /// false. A null number throws ArgumentNullException from the dictionary.
        /// </summary>
        public bool IsSystemSpeedDial(string number)
            {
            bool rtnVal = false;

            if (this.speedDialDictionary.ContainsKey(number))
                {
                rtnVal = true;
                }

            return rtnVal;
            }

        /// <summary>
        /// Resolves a number to a name and category by checking, in order, CO lines, extensions,
        /// departments, guest info mailboxes, QA mailboxes, cascade mailboxes, group mailboxes,
        /// speed dials and finally contacts. Each stage runs only while name is still empty, so the
        /// first source that yields a non-empty name wins and later sources are not consulted. For
        /// example, if "200" is both an extension key and a department key, the result is the
        /// extension's name with type Extension.
        /// </summary>
        public bool LookupExtensionName(string number, out string name, out LorritorPhoneNumberType lorritorPhoneNumberType)
            {
            // Both outputs are set before any check, so the early return and the no-match path
            // both leave name empty and the type Unknown.
            name = "";
            lorritorPhoneNumberType = LorritorPhoneNumberType.Unknown;

            // number must not be null, since Trim is called on it; an empty or whitespace-only
            // number returns false at once.
            if(string.IsNullOrEmpty(number.Trim()))
                {
                return false;
                }

            // TryParse leaves numberIntVal at 0 when number is not a plain integer, such as "12a",
            // so such input is compared against CO lines as 0.
            int numberIntVal = 0;
            int.TryParse(number, out numberIntVal);

            int lineNumberIntVal = 0;
            // CO lines match numerically, not by text: "012" and "12" both parse to 12 and match a
            // line whose Extension is "12". Lines whose Extension does not parse are skipped, and
            // the first numeric match ends the loop. Each ArrayList element is cast to
            // CoLineDynamicListRow, so any other item type throws InvalidCastException.
            foreach (DynamicLists.CoLineDynamicListRow coLineDLRow in this.coLineList)
                {
                if (int.TryParse(coLineDLRow.Extension, out lineNumberIntVal))
                    {
                    if (numberIntVal == lineNumberIntVal)
                        {
                        name = coLineDLRow.Name;
                        lorritorPhoneNumberType = LorritorPhoneNumberType.CoLine; 
                        break;
                        }
                    }
                }
            
            // From here on the sources are keyed dictionaries matched on the untrimmed number with
            // ordinal equality. So "012" will not find key "12" and " 12" will not find either,
            // unlike in the numeric CO line stage.
            if(string.IsNullOrEmpty(name))
                {
                if (this.extensionDictionary.ContainsKey(number))
                    {
                    DynamicLists.ExtensionDynamicListRow row = this.extensionDictionary[number];
                    name = row.Name;
                    lorritorPhoneNumberType = LorritorPhoneNumberType.Extension; 
                    }
                }

            if  (string.IsNullOrEmpty(name))
                {
                if (this.departmentDictionary.ContainsKey(number))
                    {
                    DynamicLists.DepartmentDynamicListRow row = this.departmentDictionary[number];
                    name = row.Name;
                    lorritorPhoneNumberType = LorritorPhoneNumberType.Department;
                    }
                }

            if (string.IsNullOrEmpty(name))
                {
                if(this.guestInfoMBDictionary.ContainsKey(number))
                    {
                    DynamicLists.GuestInfoMailBoxDynamicListRow row = this.guestInfoMBDictionary[number];
                    name = row.Name;
                    lorritorPhoneNumberType = LorritorPhoneNumberType.GuestInfoMailBox; 
                    }
                }

            if (string.IsNullOrEmpty(name))
                {
                if (this.qaMBDictionary.ContainsKey(number))
                    {
                    DynamicLists.QaMailBoxDynamicListRow row = this.qaMBDictionary[number];
                    name = row.Name;
                    lorritorPhoneNumberType = LorritorPhoneNumberType.QAMailBox;
                    }
                }

            if (string.IsNullOrEmpty(name))
                {
                if (this.cascadeMailboxDictionary.ContainsKey(number))
                    {
                    DynamicLists.CascadeMailBoxDynamicListRow row = this.cascadeMailboxDictionary[number];
                    name = row.Name;
                    lorritorPhoneNumberType = LorritorPhoneNumberType.CascadeMailbox;
                    }
                }

            if (string.IsNullOrEmpty(name))
                {
                if (this.groupMailboxDictionary.ContainsKey(number))
                    {
                    DynamicLists.GroupMailboxDynamicListRow row = this.groupMailboxDictionary[number];
                    name = row.Name;
                    lorritorPhoneNumberType = LorritorPhoneNumberType.GuestInfoMailBox;
                    }
                }

            // Speed dials are tried first by exact key, the same test IsSystemSpeedDial uses; the
            // loose scan below runs only when that fails.
            if (string.IsNullOrEmpty(name))
                {
                if (this.speedDialDictionary.ContainsKey(number))
                    {
                    DynamicLists.SpeedDialDynamicListRow row = this.speedDialDictionary[number];
                    name = row.Name;
                    lorritorPhoneNumberType = LorritorPhoneNumberType.SpeedDial;
                    }
                else
                    {
                    // Fallback scan over every speed dial row in the dictionary's enumeration
                    // order. The first row that passes any of the four tests supplies the name, so
                    // when several rows qualify the winner depends on that order, not on how close
                    // the match is.
                    foreach (string speedDial in this.speedDialDictionary.Keys)
                        {
                        DynamicLists.SpeedDialDynamicListRow row = this.speedDialDictionary[speedDial];
                        // A row matches when the trimmed number equals its trimmed Location or
                        // Number, or is contained anywhere in either. Containment makes short
                        // input match broadly: number "23" matches a row whose Number is
                        // "5552301", and a single digit matches any row containing that digit.
                        // Location and Number must be non-null or Trim throws.
                        if (number.Trim().CompareTo(row.Location.Trim()) == 0 ||
                            number.Trim().CompareTo(row.Number.Trim()) == 0 ||
                            row.Location.Trim().Contains(number.Trim()) ||
                            row.Number.Trim().Contains(number.Trim()))
                            {
                            name = row.Name;
                            lorritorPhoneNumberType = LorritorPhoneNumberType.SpeedDial;
                            break;
                            }
                        }
                    }
                }

            // Contacts are the last resort and are skipped entirely while the Contacts property is
            // null.
            if(string.IsNullOrEmpty(name))
                {
                if (this.Contacts != null)
                    {
                    // Contacts are scanned in the order ContactDictionary.Values yields them.
                    // Within each contact the six numbers are tried as home 1, home 2, work 1,
                    // work 2, cell 1, cell 2, and the first contact with any matching number ends
                    // the loop.
                    foreach (Contacts.LorritorContactRow row in this.Contacts.ContactDictionary.Values)
                        {
                        // A stored number matches when its cleaned form ends with the trimmed
                        // input, so input "1234" matches a contact whose cleaned number is
                        // "5551234". Blank fields are passed over without calling CleanNumber.
                        if (row.HomeNumber1.Trim().Length > 0 &&
                            Tapi.DialString.CleanNumber(row.HomeNumber1.Trim()).EndsWith(number.Trim()))
                            {   
                            // The display name is the contact row's ToString result and the type
                            // stays Unknown, so a true return with type Unknown marks a contact
                            // match rather than a directory entry.
                            name = row.ToString();
                            lorritorPhoneNumberType = LorritorPhoneNumberType.Unknown; 
                            break;
                            }

                        else if (row.HomeNumber2.Trim().Length > 0 &&
                            Tapi.DialString.CleanNumber(row.HomeNumber2.Trim()).EndsWith(number.Trim()))
                            {
                            name = row.ToString();
                            lorritorPhoneNumberType = LorritorPhoneNumberType.Unknown; 
                            break;
                            }

                        else if (row.WorkNumber1.Trim().Length > 0 &&
                            Tapi.DialString.CleanNumber(row.WorkNumber1.Trim()).EndsWith(number.Trim()))
                            {
                            name = row.ToString();
                            lorritorPhoneNumberType = LorritorPhoneNumberType.Unknown; 
                            break;
                            }

                        else if (row.WorkNumber2.Trim().Length > 0 &&
                            Tapi.DialString.CleanNumber(row.WorkNumber2.Trim()).EndsWith(number.Trim()))
                            {
                            name = row.ToString();
                            lorritorPhoneNumberType = LorritorPhoneNumberType.Unknown; 
                            break;
                            }

                        else if (row.CellNumber1.Trim().Length > 0 &&
                            Tapi.DialString.CleanNumber(row.CellNumber1.Trim()).EndsWith(number.Trim()))
                            {
                            name = row.ToString();
                            lorritorPhoneNumberType = LorritorPhoneNumberType.Unknown; 
                            break;
                            }

                        else if (row.CellNumber2.Trim().Length > 0 &&
                            Tapi.DialString.CleanNumber(row.CellNumber2.Trim()).EndsWith(number.Trim()))
                            {
                            name = row.ToString();
                            lorritorPhoneNumberType = LorritorPhoneNumberType.Unknown; 
                            break;
                            }
                        }
                    }
                }

            // Success means a non-empty name. A directory row that matches but has an empty Name
            // does not count: later stages keep searching, and if none supplies a name the method
            // returns false even though that row may already have set the type.
            return !string.IsNullOrEmpty(name);
            }

        #region SystemInfo

        /// <summary>
        /// System-wide configuration reference; null until a caller assigns it, and nothing in this
        /// class reads it.
        /// </summary>
        private SystemConfig systemConfig = null;
        public SystemConfig SystemConfig
            {
            get { return this.systemConfig; }
            set { this.systemConfig = value; }
            }
        
        /// <summary>
        /// Exposes the extension field declared before the constructor.
        /// </summary>
        public string Extension
            {
            get { return extension; }
            set { extension = value; }
            }

        #endregion

        #region LSI Components

        /// <summary>
        /// CO line rows read by LookupExtensionName. The getter returns the live ArrayList, so
        /// callers add rows to it directly, and every element must be a CoLineDynamicListRow for
        /// the lookup's cast to succeed.
        /// </summary>
        private System.Collections.ArrayList coLineList = new System.Collections.ArrayList();
        public System.Collections.ArrayList CoLineList
            {
            get { return coLineList; }
            }
        
        /// <summary>
        /// Each directory category below keeps an ArrayList and a keyed Dictionary side by side.
        /// They are separate instances with no syncing code here, and LookupExtensionName reads
        /// only the dictionaries, so a row added only to a list is invisible to lookups.
        /// </summary>
        private System.Collections.ArrayList extensionList = new System.Collections.ArrayList();
        public System.Collections.ArrayList ExtensionList
            {
            get { return extensionList; }
            }
        /// <summary>
        /// Keyed by the number string with the default ordinal comparer, so keys must match the
        /// exact text callers pass to LookupExtensionName.
        /// </summary>
        private Dictionary<string, DynamicLists.ExtensionDynamicListRow> extensionDictionary = new Dictionary<string, DynamicLists.ExtensionDynamicListRow>();
        public Dictionary<string, DynamicLists.ExtensionDynamicListRow> ExtensionDictionary
            {
            get { return extensionDictionary; }
            }

        /// <summary>
        /// Department rows, in the same list and dictionary pairing as the extension collections.
        /// </summary>
        private System.Collections.ArrayList departmentList = new System.Collections.ArrayList();
        public System.Collections.ArrayList DepartmentList
            {
            get { return departmentList; }
            }
        private Dictionary<string, DynamicLists.DepartmentDynamicListRow> departmentDictionary = new Dictionary<string, DynamicLists.DepartmentDynamicListRow>();
        public Dictionary<string, DynamicLists.DepartmentDynamicListRow> DepartmentDictionary
            {
            get { return departmentDictionary; }
            }

        /// <summary>
        /// Guest info mailbox rows, paired with the dictionary below in the same way.
        /// </summary>
        private System.Collections.ArrayList guestInfoMBList = new System.Collections.ArrayList();
        public System.Collections.ArrayList GuestInfoMBList
            {
            get { return guestInfoMBList; }
            }
        private Dictionary<string, DynamicLists.GuestInfoMailBoxDynamicListRow> guestInfoMBDictionary = new Dictionary<string, DynamicLists.GuestInfoMailBoxDynamicListRow>();
        public Dictionary<string, DynamicLists.GuestInfoMailBoxDynamicListRow> GuestInfoMBDictionary
            {
            get { return guestInfoMBDictionary; }
            }

        /// <summary>
        /// QA mailbox rows, in the same list and dictionary pairing.
        /// </summary>
        private System.Collections.ArrayList qaMBList = new System.Collections.ArrayList();
        public System.Collections.ArrayList QaMBList
            {
            get { return qaMBList; }
            }
        private Dictionary<string, DynamicLists.QaMailBoxDynamicListRow> qaMBDictionary = new Dictionary<string, DynamicLists.QaMailBoxDynamicListRow>();
        public Dictionary<string, DynamicLists.QaMailBoxDynamicListRow> QAMBDictionary
            {
            get { return qaMBDictionary; }
            }

        /// <summary>
        /// Cascade mailbox rows; the dictionary below is consulted after QA mailboxes and before
        /// group mailboxes.
        /// </summary>
        private System.Collections.ArrayList cascadeMailboxList = new System.Collections.ArrayList();
        public System.Collections.ArrayList CascadeMailboxList
            {
            get { return cascadeMailboxList; }
            }
        private Dictionary<string, DynamicLists.CascadeMailBoxDynamicListRow> cascadeMailboxDictionary = new Dictionary<string, DynamicLists.CascadeMailBoxDynamicListRow>();
        public Dictionary<string, DynamicLists.CascadeMailBoxDynamicListRow> CascadeMailboxDictionary
            {
            get { return cascadeMailboxDictionary; }
            }

        /// <summary>
        /// A single group mailbox row held apart from the group mailbox list and dictionary.
        /// LookupExtensionName does not look at it, so a lookup finds it only if it is also added
        /// to the dictionary.
        /// </summary>
        DynamicLists.GroupMailboxDynamicListRow broadcastMB = null;
        public DynamicLists.GroupMailboxDynamicListRow BroadcastMB
            {
            get { return broadcastMB; }
            set { broadcastMB = value; }
            }

        private System.Collections.ArrayList groupMailboxList = new System.Collections.ArrayList();
        public System.Collections.ArrayList GroupMailboxList
            {
            get { return groupMailboxList; }
            }
        private Dictionary<string, DynamicLists.GroupMailboxDynamicListRow> groupMailboxDictionary = new Dictionary<string, DynamicLists.GroupMailboxDynamicListRow>();
        public Dictionary<string, DynamicLists.GroupMailboxDynamicListRow> GroupMailboxDictionary
            {
            get { return groupMailboxDictionary; }
            }

        /// <summary>
        /// Speed dial rows. The dictionary below backs both IsSystemSpeedDial and the speed dial
        /// stage of LookupExtensionName, whose fallback scan also compares each row's Location and
        /// Number.
        /// </summary>
        private System.Collections.ArrayList speedDialList = new System.Collections.ArrayList();
        public System.Collections.ArrayList SpeedDialList
            {
            get { return speedDialList; }
            }
        private Dictionary<string, DynamicLists.SpeedDialDynamicListRow> speedDialDictionary = new Dictionary<string, DynamicLists.SpeedDialDynamicListRow>();
        public Dictionary<string, DynamicLists.SpeedDialDynamicListRow> SpeedDialDictionary
            {
            get { return speedDialDictionary; }
            }

        /// <summary>
        /// Getter-only ArrayList whose contents are managed by callers; it accepts any item type
        /// and nothing here checks what it holds.
        /// </summary>
        private System.Collections.ArrayList serviceObserveList = new System.Collections.ArrayList();
        public System.Collections.ArrayList ServiceObserveList
            {
            get { return serviceObserveList; }
            }

        /// <summary>
        /// Another getter-only ArrayList filled and read by callers, with the same untyped
        /// contents.
        /// </summary>
        private System.Collections.ArrayList celluarManagementList = new System.Collections.ArrayList();
        public System.Collections.ArrayList CelluarManagementList
            {
            get { return celluarManagementList; }
            }

        /// <summary>
        /// Contact store used as the final fallback of LookupExtensionName; it may stay null, in
        /// which case that stage is skipped.
        /// </summary>
        private Contacts.LorritorContacts contacts = null;
        public Contacts.LorritorContacts Contacts
            {
            get { return this.contacts; }
            set { this.contacts = value; }
            }

        /// <summary>
        /// Account code data, null until assigned.
        /// </summary>
        private AccountCodes.LorritorAccountCodes accountCodes = null;
        public Lorritor.CoreServices.ElroZo.Tapi.AccountCodes.LorritorAccountCodes AccountCodes
            {
            get { return this.accountCodes; }
            set { this.accountCodes = value;}
            }

        /// <summary>
        /// Stored only; nothing in this class reads or changes it after construction.
        /// </summary>
        bool editingAccountCodes = false;
        public bool EditingAccountCodes
            {
            get { return this.editingAccountCodes; }
            set { this.editingAccountCodes = value; }
            }

        /// <summary>
        /// Key console objects, each null until assigned; the two editing flags that follow are
        /// independent plain booleans.
        /// </summary>
        private DSSKeys.LorritorKeysConsole lorritorKeysConsoles = null;
        public DSSKeys.LorritorKeysConsole LorritorKeysConsoles
            {
            get { return this.lorritorKeysConsoles; }
            set { this.lorritorKeysConsoles = value; }
            }

        private DSSKeys.LorritorFeatureKeysConsole lorritorFeatureKeysConsoles = null;
        public DSSKeys.LorritorFeatureKeysConsole LorritorFeatureKeysConsoles
            {
            get { return this.lorritorFeatureKeysConsoles; }
            set { this.lorritorFeatureKeysConsoles = value; }
            }

        bool editingLorritorKeysConsole = false;
        public bool EditingLorritorKeysConsole
            {
            get { return this.editingLorritorKeysConsole; }
            set { this.editingLorritorKeysConsole = value; }
            }

        bool editingLorritorFeatureKeysConsole = false;
        public bool EditingLorritorFeatureKeysConsole
            {
            get { return this.editingLorritorFeatureKeysConsole; }
            set { this.editingLorritorFeatureKeysConsole = value; }
            }

        /// <summary>
        /// Presence management settings, null until assigned.
        /// </summary>
        private StationProgramming.PresenceManagement presenceManagement = null;
        public StationProgramming.PresenceManagement PresenceManagement
            {
            get { return this.presenceManagement; }
            set { this.presenceManagement = value; }
            }

        #endregion

        #region Extension Numbers

        /// <summary>
        /// Numbering plan kept as a raw int, default 0; this class attaches no meaning to
        /// particular values.
        /// </summary>
        int numberingPlan = 0;
        public int NumberingPlan
            {
            get { return numberingPlan; }
            set { numberingPlan = value; }
            }
        /// <summary>
        /// Broadcast and Overhead are plain ints defaulting to 0, separate from the BroadcastMB row
        /// and the page flags.
        /// </summary>
        int broadcast = 0;
        public int Broadcast
            {
            get { return broadcast; }
            set { broadcast = value; }
            }
        int overhead = 0;
        public int Overhead
            {
            get { return overhead; }
            set { overhead = value; }
            }

        /// <summary>
        /// Number ranges are stored as Start and End pairs, each defaulting to 0, so an unset
        /// category reads as the range 0 to 0. No setter checks that Start is not above End or that
        /// ranges don't overlap, and LookupExtensionName does not use these ranges.
        /// </summary>
        int coLineStart = 0;
        public int CoLineStart
            {
            get { return coLineStart; }
            set { coLineStart = value; }
            }
        int coLineEnd = 0;
        public int CoLineEnd
            {
            get { return coLineEnd; }
            set { coLineEnd = value; }
            }
        int stationStart = 0;
        public int StationStart
            {
            get { return stationStart; }
            set { stationStart = value; }
            }
        int stationEnd = 0;
        public int StationEnd
            {
            get { return stationEnd; }
            set { stationEnd = value; }
            }
        int departmentStart = 0;
        public int DepartmentStart
            {
            get { return departmentStart; }
            set { departmentStart = value; }
            }
        int departmentEnd = 0;
        public int DepartmentEnd
            {
            get { return departmentEnd; }
            set { departmentEnd = value; }
            }
        int guestInfo1Start = 0;
        public int GuestInfo1Start
            {
            get { return guestInfo1Start; }
            set { guestInfo1Start = value; }
            }
        int guestInfo1End = 0;
        public int GuestInfo1End
            {
            get { return guestInfo1End; }
            set { guestInfo1End = value; }
            }
        int guestInfo2Start = 0;
        public int GuestInfo2Start
            {
            get { return guestInfo2Start; }
            set { guestInfo2Start = value; }
            }
        int guestInfo2End = 0;
        public int GuestInfo2End
            {
            get { return guestInfo2End; }
            set { guestInfo2End = value; }
            }
        int qaStart = 0;
        public int QaStart
            {
            get { return qaStart; }
            set { qaStart = value; }
            }
        int qaEnd = 0;
        public int QaEnd
            {
            get { return qaEnd; }
            set { qaEnd = value; }
            }
        int groupStart = 0;
        public int GroupStart
            {
            get { return groupStart; }
            set { groupStart = value; }
            }
        int groupEnd = 0;
        public int GroupEnd
            {
            get { return groupEnd; }
            set { groupEnd = value; }
            }
        int cascadeStart = 0;
        public int CascadeStart
            {
            get { return cascadeStart; }
            set { cascadeStart = value; }
            }
        int cascadeEnd = 0;
        public int CascadeEnd
            {
            get { return cascadeEnd; }
            set { cascadeEnd = value; }
            }
        int featureKeysStart = 0;
        public int FeatureKeysStart
            {
            get { return featureKeysStart; }
            set { featureKeysStart = value; }
            }
        int featureKeysEnd = 0;
        public int FeatureKeysEnd
            {
            get { return featureKeysEnd; }
            set { featureKeysEnd = value; }
            }
        int speedDialStart = 0;
        public int SpeedDialStart
            {
            get { return speedDialStart; }
            set { speedDialStart = value; }
            }
        int speedDialEnd = 0;
        public int SpeedDialEnd
            {
            get { return speedDialEnd; }
            set { speedDialEnd = value; }
            }
        int remoteCabinetStart = 0;
        public int RemoteCabinetStart
            {
            get { return remoteCabinetStart; }
            set { remoteCabinetStart = value; }
            }
        int remoteCabinetEnd = 0;
        public int RemoteCabinetEnd
            {
            get { return remoteCabinetEnd; }
            set { remoteCabinetEnd = value; }
            }
        int lorritorLinkStart = 0;
        public int LorritorLinkStart
            {
            get { return lorritorLinkStart; }
            set { lorritorLinkStart = value; }
            }
        int lorritorLinkEnd = 0;
        public int LorritorLinkEnd
            {
            get { return lorritorLinkEnd; }
            set { lorritorLinkEnd = value; }
            }
        int acdLoginStart = 0;
        public int AcdLoginStart
            {
            get { return acdLoginStart; }
            set { acdLoginStart = value; }
            }
        int acdLoginEnd = 0;
        public int AcdLoginEnd
            {
            get { return acdLoginEnd; }
            set { acdLoginEnd = value; }
            }
        int acdAdminStart = 0;
        public int AcdAdminStart
            {
            get { return acdAdminStart; }
            set { acdAdminStart = value; }
            }
        int acdAdminEnd = 0;
        public int AcdAdminEnd
            {
            get { return acdAdminEnd; }
            set { acdAdminEnd = value; }
            }

        /// <summary>
        /// Paging range, another unchecked Start and End pair defaulting to 0.
        /// </summary>
        int pageStart = 0;
        public int PageStart
            {
            get { return pageStart; }
            set { pageStart = value; }
            }

        int pageEnd = 0;
        public int PageEnd
            {
            get { return pageEnd; }
            set { pageEnd = value; }
            }

        /// <summary>
        /// Paging flags, all false by default; each is an independent bool and no combination is
        /// enforced here.
        /// </summary>
        bool broadcastPage = false;
        public bool BroadcastPage
            {
            get { return broadcastPage; }
            set { broadcastPage = value; }
            }

        bool pageZone0 = false;
        public bool PageZone0
            {
            get { return pageZone0; }
            set { pageZone0 = value; }
            }

        bool pageZone1 = false;
        public bool PageZone1
            {
            get { return pageZone1; }
            set { pageZone1 = value; }
            }

        bool pageZone2 = false;
        public bool PageZone2
            {
            get { return pageZone2; }
            set { pageZone2 = value; }
            }

        bool pageZone3 = false;
        public bool PageZone3
            {
            get { return pageZone3; }
            set { pageZone3 = value; }
            }

        bool pageZone4 = false;
        public bool PageZone4
            {
            get { return pageZone4; }
            set { pageZone4 = value; }
            }

        bool pageZone5 = false;
        public bool PageZone5
            {
            get { return pageZone5; }
            set { pageZone5 = value; }
            }

        bool pageZone6 = false;
        public bool PageZone6
            {
            get { return pageZone6; }
            set { pageZone6 = value; }
            }

        bool pageZone8 = false;
        public bool PageZone8
            {
            get { return pageZone8; }
            set { pageZone8 = value; }
            }

        bool pageZone9 = false;
        public bool PageZone9
            {
            get { return pageZone9; }
            set { pageZone9 = value; }
            }


        #endregion

        #region Vip Settings

        /// <summary>
        /// VIP setting, VipTypes.None until a caller sets it.
        /// </summary>
        VipTypes vipType = VipTypes.None;
        public VipTypes VipType
            {
            get { return vipType; }
            set { vipType = value; }
            }

        #endregion

        }

    }
