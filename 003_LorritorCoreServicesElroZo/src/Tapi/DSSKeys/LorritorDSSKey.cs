using System;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;

namespace Lorritor.CoreServices.ElroZo.Tapi.DSSKeys
{
	/// <summary>
	/// This is a class that defines a DSS Key
	/// </summary>
    [Serializable]
    public class LorritorDSSKey : ICloneable
    {
        /// <summary>
        /// This value stores the id of the key
        /// </summary>
        private string id = "";

        /// <summary>
        /// This value stores the name of the key
        /// </summary>
        private string name = "";

        /// <summary>
        /// This value stores the title of the key
        /// </summary>
        private string title = "";

        /// <summary>
        /// This value stores the Value of the key
        /// </summary>
        private string codeValue = "";

        /// <summary>
        /// This value stores the tey type
        /// </summary>
        private LorritorDssKeyType lorritorDssKeyType = LorritorDssKeyType.Unknown;

        /// <summary>
        /// This stores the feature type
        /// </summary>
        private LorritorFeatureKeyType lorritorFeatureKeyType = LorritorFeatureKeyType.None;

        /// <summary>
        /// This value stores if the key should use the default values or not.
        /// </summary>
        private bool useDefault = true;

        /// <summary>
        /// This value stores the text color.  
        /// </summary>
        private Color textColor = Color.Black;

        /// <summary>
        /// This value stores if a key is active or not.
        /// </summary>
        private bool active = false;

        /// <summary>
        /// This is set only by the constructors, the VirtualKey setter and the copy methods. The
        /// "*" code prefix and any name prefix are applied at construction only, so changing this
        /// flag later does not add or remove them.
        /// </summary>
        private bool virtualKey = false;

        /// <summary>
        /// This is the default constructor for the dss keys.
        /// </summary>
        public LorritorDSSKey()
        {
            // ClearKey resets every field except id, so a new key keeps the id initializer.
            ClearKey();
        }

        /// <summary>
        /// A key that is not virtual, with the actual values.
        /// </summary>
        public LorritorDSSKey(string keyName, string keyCodeValue, LorritorDssKeyType keyType, LorritorFeatureKeyType featureKeyType)
            : this(keyName, keyCodeValue, keyType, featureKeyType, false)
        {
        }

        /// <summary>
        /// This is the constructor for a DSS key where you are passing in the actual values.
        /// </summary>
        public LorritorDSSKey(string keyName, string keyCodeValue, LorritorDssKeyType keyType, LorritorFeatureKeyType featureKeyType, bool keyVirtual)
        {
            // A virtual key gets a "VM " name prefix and a "*" code prefix, so "Front" and "201"
            // become "VM Front" and "*201". Title, color and UseDefault keep their field
            // initializers.
            if (keyVirtual == true)
            {
                this.name = "VM " + keyName;
                this.codeValue = "*" + keyCodeValue;
            }
            else
            {
                this.name = keyName;
                this.codeValue = keyCodeValue;
            }
            this.lorritorFeatureKeyType = featureKeyType;
            this.lorritorDssKeyType = keyType;
            this.virtualKey = keyVirtual;
        }

        // this will load the DSSKey from a dynamic list file
        public LorritorDSSKey(DynamicListRow dlSource,DynamicListType dlType,bool keyVirtual)
        {
            // Make sure that the feature key type is set to none
            this.lorritorFeatureKeyType = LorritorFeatureKeyType.None;

            // See what type of dynamic list this is so that we can set the fields appropriately
            if (dlType == DynamicListType.ExtensionList)
            {
                this.codeValue = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                this.name = dlSource.DynamicListRowDataDictionary["NAME"];
                if (keyVirtual == true)
                {
                    this.lorritorDssKeyType = LorritorDssKeyType.VirtualUserMailBox;
                    // The "*" is added after the extension is read, so "201" becomes "*201". A
                    // user mailbox key keeps its name as listed, unlike the guest and QA keys
                    // below.
                    this.codeValue = "*" + this.codeValue;
                }
                else
                {
                    this.lorritorDssKeyType = LorritorDssKeyType.Extension;
                }
            }
            else if (dlType == DynamicListType.COLineList)
            {
                this.codeValue = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                // int.TryParse with its default styles also accepts a sign and surrounding spaces,
                // so " 0012" becomes "12" and "+5" becomes "5". Values that are not integers or
                // lie outside the Int32 range, such as "99999999999", fail the parse and are kept
                // exactly as read.
                int testInt = 0;
                // Need to make sure that it is a number
                if (int.TryParse(this.codeValue, out testInt) == true)
                {
                    // This will eliminate the leading 0's.
                    this.codeValue = testInt.ToString();
                }
                this.name = dlSource.DynamicListRowDataDictionary["NAME"];
                this.lorritorDssKeyType = LorritorDssKeyType.COLine;
            }
            else if (dlType == DynamicListType.DepartmentList)
            {
                // Department keys take their code from the DEPARTMENT column.
                this.codeValue = dlSource.DynamicListRowDataDictionary["DEPARTMENT"];
                this.name = dlSource.DynamicListRowDataDictionary["NAME"];
                this.lorritorDssKeyType = LorritorDssKeyType.Department;
            }
            else if (dlType == DynamicListType.GuestInfoMBList)
            {
                this.codeValue = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                this.name = dlSource.DynamicListRowDataDictionary["NAME"];
                if (keyVirtual == true)
                {
                    this.lorritorDssKeyType = LorritorDssKeyType.VirtualGuestMailBox;
                    // A guest virtual key gets "G " before its name, so "Smith" becomes "G Smith".
                    this.name = "G " + this.name;
                    this.codeValue = "*" + this.codeValue;
                }
                else
                {
                    this.lorritorDssKeyType = LorritorDssKeyType.GuestInfoMailBox;
                }
            }
            else if (dlType == DynamicListType.QAMailboxList)
            {
                this.codeValue = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                this.name = dlSource.DynamicListRowDataDictionary["NAME"];
                if (keyVirtual == true)
                {
                    this.lorritorDssKeyType = LorritorDssKeyType.VirtualQAMailBox;
                    // The QA prefix has no space, so "Smith" becomes "QSmith".
                    this.name = "Q" + this.name;
                    this.codeValue = "*" + this.codeValue;
                }
                else
                {
                    this.lorritorDssKeyType = LorritorDssKeyType.QAMailBox;
                }
            }
            else if (dlType == DynamicListType.SpeedDialList)
            {
                // Speed dial keys take their code from the LOCATION column instead of EXTENSION.
                this.codeValue = dlSource.DynamicListRowDataDictionary["LOCATION"];
                this.name = dlSource.DynamicListRowDataDictionary["NAME"];
                this.lorritorDssKeyType = LorritorDssKeyType.SpeedDial;
            }
            else if (dlType == DynamicListType.CellularMgmtList)
            {
                this.codeValue = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                this.name = dlSource.DynamicListRowDataDictionary["NAME"];
                this.lorritorDssKeyType = LorritorDssKeyType.CellularSpeedDial;
            }
            if (this.lorritorDssKeyType == LorritorDssKeyType.BroadcastMailBox)
            {
                if (keyVirtual == true)
                {
                    this.lorritorDssKeyType = LorritorDssKeyType.VirtualBroadcastMailBox;
                    this.name = "VM " + this.name;
                    this.codeValue = "*" + this.codeValue;
                }
                else
                {
                    this.lorritorDssKeyType = LorritorDssKeyType.Extension;
                }
            }
            // The flag is stored for every list type. This means CO line, department, speed dial
            // and cellular keys can be marked virtual even though they get no prefix and no
            // virtual key type. An unrecognized list type leaves the name and code at "" and the
            // type at Unknown.
            this.virtualKey = keyVirtual;
        }


        /// <summary>
        /// This function is called when we are generating the code value of a key.
        /// </summary>
        public string GenerateCodeValue()
        {
            // A feature type with no branch below, including None, returns an empty string. Every
            // other key type returns the stored code unchanged, including any "*" prefix added for
            // a virtual key.
            string rVal = "";
            // Need to check the type first
            if (lorritorDssKeyType == LorritorDssKeyType.FeatureKey)
            {
                // See which key code type this is so that we can calculate the value
                if (lorritorFeatureKeyType == LorritorFeatureKeyType.AcctCode)
                {
                    // Need to append on parameters
                    if (this.codeValue.Length > 1)
                    {
                        // A single-character code is dropped rather than appended, so a code of
                        // "12" yields "584:12" but a code of "7" yields "584". An empty code also
                        // yields "584". The length check throws if CodeValue was set to null.
                        rVal = 584.ToString() + ":" + this.codeValue;
                    }
                    else
                    {
                        rVal = 584.ToString();
                    }
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.AcdAdmin)
                {
                    // No separator is used here, so a code of "2" gives "5632". The log on/off and
                    // call forward codes below are joined the same way.
                    rVal = 563.ToString() + this.codeValue;
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.AcdAgentWrap)
                {
                    rVal = 562.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.AcdLogOnOff)
                {
                   // The prefix is a single digit, so a code of "12" gives "512".
                   rVal = 5.ToString() + this.codeValue;
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.BackgroundAnnounce)
                {
                    rVal = 569.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.CallerId)
                {
                    rVal = 574.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.CallForward)
                {
                    rVal = 565.ToString() + this.codeValue;
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.CallForwardNoAnswer)
                {
                    rVal = 567.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.Conference)
                {
                    rVal = 570.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.DoorUnlock)
                {
                    rVal = 581.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.Headset)
                {
                    rVal = 564.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.LoopKey)
                {
                    rVal = 587.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.ManualDayNight)
                {
                    rVal = 560.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.Monitor)
                {
                    rVal = 568.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.MuteDnd)
                {
                    rVal = 578.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.OverHeadPage)
                {
                   rVal = 599.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.OverrideRing)
                {
                   rVal = 580.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone0)
                {
                   // The page zones return text codes, so the result of this method is not always
                   // numeric.
                   rVal = "PZ0";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone1)
                {
                   rVal = "PZ1";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone2)
                {
                   rVal = "PZ2";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone3)
                {
                   rVal = "PZ3";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone4)
                {
                   rVal = "PZ4";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone5)
                {
                   rVal = "PZ5";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone6)
                {
                   rVal = "PZ6";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone8)
                {
                   rVal = "PZ8";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PageZone9)
                {
                   rVal = "PZ9";
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PersonalGtg1)
                {
                   rVal = 571.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PersonalGtg2)
                {
                   rVal = 572.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.PersonalGtg3)
                {
                   rVal = 573.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.QuickPage)
                {
                   rVal = 577.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.QuickSwitch)
                {
                   rVal = 583.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.Redial)
                {
                   rVal = 566.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.ServiceObserve)
                {
                   rVal = 561.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.VideoAdaptor)
                {
                    // Unlike the account code, the colon is always added, so an empty code gives
                    // "586:".
                    rVal = 586.ToString() + ":" + this.codeValue;
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.VirtualAnswer1)
                {
                   rVal = 575.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.VirtualAnswer2)
                {
                   rVal = 576.ToString();
                }
                else if (lorritorFeatureKeyType == LorritorFeatureKeyType.Voicemail)
                {
                   rVal = 579.ToString();
                }
            }
            else
            {
                rVal = this.codeValue;
            }
            return rVal;
        }

        /// <summary>
        /// This function gets the default color for a key type
        /// </summary>
        public static Color GetDefaultTextColor(LorritorDssKeyType lorritorDssKeyType)
        {
            // Only the key type decides the color, not the feature type or the virtual flag. Types
            // not listed here, such as Unknown, ExternalNumber and CellularSpeedDial, fall back to
            // black.
            Color rVal = Color.Black;

            // Figure out the text color from the key type
            if (lorritorDssKeyType == LorritorDssKeyType.COLine)
            {
                rVal = Color.Red;
            }
            else if ((lorritorDssKeyType == LorritorDssKeyType.Extension) || (lorritorDssKeyType == LorritorDssKeyType.Department) ||
                (lorritorDssKeyType == LorritorDssKeyType.GuestInfoMailBox) || (lorritorDssKeyType == LorritorDssKeyType.BroadcastMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.QAMailBox) || (lorritorDssKeyType == LorritorDssKeyType.GroupMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.CascadeMailbox))
            {
                rVal = Color.Blue;
            }
            else if (lorritorDssKeyType == LorritorDssKeyType.FeatureKey)
            {
                rVal = Color.Green;
            }
            else if (lorritorDssKeyType == LorritorDssKeyType.SpeedDial)
            {
                rVal = Color.Goldenrod;
            }
            else if ((lorritorDssKeyType == LorritorDssKeyType.VirtualBroadcastMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.VirtualCascadeMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.VirtualGroupsMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.VirtualGuestMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.VirtualQAMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.VirtualUserMailBox))
            {
                rVal = Color.Purple;
            }

            return rVal;
        }

        /// <summary>
        /// This is the function that will copy a key.
        /// </summary>
        public object Clone()
        {
            // Every field except id is copied, so the copy starts with an empty id. Strings are
            // immutable and Color is a struct, so the copy shares no mutable state with the
            // original.
            LorritorDSSKey newKey = new LorritorDSSKey();
            newKey.name = this.name;
            newKey.title = this.title;
            newKey.codeValue = this.codeValue;
            newKey.lorritorDssKeyType = this.lorritorDssKeyType;
            newKey.lorritorFeatureKeyType = this.lorritorFeatureKeyType;
            newKey.active = this.active;
            newKey.TextColor = this.TextColor;
            newKey.useDefault = this.useDefault;
            newKey.virtualKey = this.virtualKey;
            return newKey;
        }

        /// <summary>
        /// This function will copy only the key values
        /// </summary>
        public void CopyKeyValues(LorritorDSSKey copyFromKeys)
        {
            // Like Clone, this leaves id as it was. A null source throws on the first assignment,
            // before any field is changed.
            this.name = copyFromKeys.name;
            this.title = copyFromKeys.title;
            this.codeValue = copyFromKeys.codeValue;
            this.lorritorDssKeyType = copyFromKeys.lorritorDssKeyType;
            this.lorritorFeatureKeyType = copyFromKeys.lorritorFeatureKeyType;
            this.active = copyFromKeys.active;
            this.TextColor = copyFromKeys.TextColor;
            this.UseDefault = copyFromKeys.UseDefault;
            this.virtualKey = copyFromKeys.virtualKey;
        }

        /// <summary>
        /// This function is used to clear all the other values to the default
        /// </summary>
        public void ClearKey()
        {
            // Every field except id returns to its initializer value, so a cleared key matches a
            // newly built default key apart from its id.
            this.name = "";
            this.title = "";
            this.codeValue = "";
            this.lorritorDssKeyType = LorritorDssKeyType.Unknown;
            this.lorritorFeatureKeyType = LorritorFeatureKeyType.None;
            this.active = false;
            this.textColor = Color.Black;
            this.useDefault = true;
            this.virtualKey = false;
        }

        /// <summary>
        /// This function is used to execute a dss key action
        /// </summary>
        public bool Execute()
        {
            // Only the key types listed below do anything. Virtual mailbox types,
            // CellularSpeedDial and Unknown return false without dialing. Feature keys pass the
            // raw code and the feature type to the phone, not the result of GenerateCodeValue.
            bool somethingClicked = false;
            // Need to check the key type
            if (lorritorDssKeyType == LorritorDssKeyType.COLine)
            {
                // Mark that something did happen
                somethingClicked = true;
                // This is a co line so we will just need to dial.
                ElroZoTapi.SelectCoLine(this.codeValue);
            }
            else if ((lorritorDssKeyType == LorritorDssKeyType.Extension) ||
                (lorritorDssKeyType == LorritorDssKeyType.Department) ||
                (lorritorDssKeyType == LorritorDssKeyType.GuestInfoMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.BroadcastMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.QAMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.GroupMailBox) ||
                (lorritorDssKeyType == LorritorDssKeyType.CascadeMailbox) ||
                (lorritorDssKeyType == LorritorDssKeyType.SpeedDial))
            {
                // Mark that something did happen
                somethingClicked = true;
                // This is an internal number so we will just need to dial
                ElroZoTapi.DialNumber(this.codeValue, "");
            }
            else if (lorritorDssKeyType == LorritorDssKeyType.ExternalNumber)
            {
                // Mark that something did happen
                somethingClicked = true;
                // This is an external number so we will need to dial the number with a name
                ElroZoTapi.DialNumber(this.codeValue, this.name);
            }
            else if (lorritorDssKeyType == LorritorDssKeyType.FeatureKey)
            {
                // Mark that something did happen
                somethingClicked = true;
                // This is a feature key so we will be calling the feature key function in
                // the phone.
                ElroZoTapi.ProcessFeatureKeyCode(this.lorritorFeatureKeyType, this.codeValue);
            }
            return somethingClicked;
        }

        /// <summary>
        /// This function is used to compare DSS keys.  This function will return true when they are the same.
        /// </summary>
        public bool Compare(LorritorDSSKey copyFromKeys)
        {
            // The checks stop at the first difference. The string fields use CompareTo, which is a
            // culture-sensitive comparison, not an ordinal one. A null field on this key throws,
            // while a null field only on the other key counts as a mismatch. Color equality also
            // compares how the color was named, so Color.Red and the same ARGB value built from
            // numbers count as different. Id is not compared, so keys with different ids can
            // match.
            bool matched = true;
            // Start comparing the items in the key correctly.
            if (this.name.CompareTo(copyFromKeys.name) != 0)
            {
                matched = false;
            }
            else if (this.title.CompareTo(copyFromKeys.title) != 0)
            {
                matched = false;
            }
            else if (this.codeValue.CompareTo(copyFromKeys.codeValue) != 0)
            {
                matched = false;
            }
            else if (this.lorritorDssKeyType != copyFromKeys.lorritorDssKeyType)
            {
                matched = false;
            }
            else if (this.lorritorFeatureKeyType != copyFromKeys.lorritorFeatureKeyType)
            {
                matched = false;
            }
            else if (this.active != copyFromKeys.active)
            {
                matched = false;
            }
            else if (this.TextColor != copyFromKeys.TextColor)
            {
                matched = false;
            }
            else if (this.UseDefault != copyFromKeys.UseDefault)
            {
                matched = false;
            }
            else if (this.virtualKey != copyFromKeys.virtualKey)
            {
                matched = false;
            }
            return matched;
        }

        /// <summary>
        /// This is the function that we are overloading for the ToString Value of a dss key
        /// </summary>
        public override string ToString()
        {
            string name = "";
            // A non-empty title always wins. Otherwise the name is shown, including any "VM ", "G
            // " or "Q" prefix added at construction.
            if (String.IsNullOrEmpty(this.Title))
            {
                name = this.name;
            }
            else
            {
                name = this.Title;
            }
            return name;
        }

        /// <summary>
        /// This function returns if the key is virtual or not.
        /// </summary>
        public bool IsKeyVirtual()
        {
            return this.virtualKey;
        }

        #region Public Properties
        /// <summary>
        /// This is the property that gets and sets the id for the key.
        /// </summary>
        public string Id
        {
            // Id is not cleared, cloned, copied or compared by the methods above, so it stays with
            // this instance.
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// This is the property that gets and sets the title for the key.
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// This is the property that gets and sets the name for the key.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// This is the property that gets and sets the code value for the key.
        /// </summary>
        public string CodeValue
        {
            get
            {
                return this.codeValue;
            }
            set
            {
                this.codeValue = value;
            }
        }

        /// <summary>
        /// This is the property that gets and sets the key type for the key.
        /// </summary>
        public LorritorDssKeyType LorritorDssKeyType
        {
            get
            {
                return this.lorritorDssKeyType;
            }
            set
            {
                this.lorritorDssKeyType = value;
            }
        }

        /// <summary>
        /// This is the property that gets and sets the feature key type for the key.
        /// </summary>
        public LorritorFeatureKeyType LorritorFeatureKeyType
        {
            get
            {
                return this.lorritorFeatureKeyType;
            }
            set
            {
                this.lorritorFeatureKeyType = value;
            }
        }

        /// <summary>
        /// This is the property that gets and sets the active flag for the key.
        /// </summary>
        public bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.active = value;
            }
        }

        /// <summary>
        /// This function gets the xml text color for the key.
        /// </summary>
        [XmlElement("TextColor")]
        public string XMLTextColor
        {
            // TextColor carries XmlIgnore, so this string property is what XmlSerializer writes
            // and reads for the color, under the element name "TextColor". Renaming the element
            // changes the XML that is written and expected on reading.
            get
            {
                return LorritorHelper.SerializeColor(this.TextColor);
            }
            set
            {
                this.TextColor = LorritorHelper.DeserializeColor(value);
            }
        }

        /// <summary>
        /// This function gets the text color for the key.
        /// </summary>      
        [XmlIgnore]
        public Color TextColor
        {
            get
            {
                return this.textColor;
            }
            set
            {
                this.textColor = value;
            }
        }

        /// <summary>
        /// This function gets the use default flag
        /// </summary>
        public bool UseDefault
        {
            get
            {
                return this.useDefault;
            }
            set
            {
                this.useDefault = value;
            }
        }

        /// <summary>
        /// This returns if the key is virtual or not.
        /// </summary>
        public bool VirtualKey
        {
            get
            {
                return this.virtualKey;
            }
            set
            {
                this.virtualKey = value;
            }
        }
        #endregion
	}
}
