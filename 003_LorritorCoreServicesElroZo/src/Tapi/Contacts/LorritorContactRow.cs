/*
 * Holds one contact's names, company, email, up to two home, work and cell numbers each paired
 * with an integer favorite value, photo details, and import and archive metadata, in a
 * serializable row whose import status is left out of XML serialization. The name, company and
 * extension setters turn null into an empty string. The number setters also strip parentheses,
 * spaces and hyphens, then blank the whole value if any remaining character is not a digit, '*',
 * '#', 'P' or 'F'. ToString builds a display label that falls back from the name to company, email
 * and then numbers, and CompareTo sorts rows by that label.
 */
using System;
using System.Xml;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi.Contacts
{
    /// <summary>
    /// A data object representing a single contact row (the information about one contact) in the contact list.
    /// </summary>
    [System.Serializable()]
    public class LorritorContactRow : System.IComparable
    {
        private string archiveRowID = "";
        private string id = "";
        /// <summary>
        /// Name and company fields start empty, and their setters replace null with "", so ToString
        /// and GetContactStringKey can call Trim on them without null checks.
        /// </summary>
        private string firstName = "";
        private string lastName = "";
        private string associatedExtension = "";
        private bool includeInQCL = false;
        
        private string homeNumber1 = "";
        private string homeNumber2 = "";
        private int homeNumberFav = 0;

        private string workNumber1 = "";
        private string workNumber2 = "";
        /// <summary>
        /// The favorite values are plain integers, stored as given with no range check and no link
        /// to the number fields in this class.
        /// </summary>
        private int workNumberFav = 0;

        private string cellNumber1 = "";
        private string cellNumber2 = "";
        private string emailAddress = "";

        private string companyName = "";

        private int cellNumberFav = 0;
        
        private string photoEtag = "";
        private Uri photoUri = null;
        private Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging.ContactPicture photoData = null;

        /// <summary>
        /// A newly built row counts as a manual entry until ContactSource is set.
        /// </summary>
        private LorritorContactSource contactSource = LorritorContactSource.ManualEntry;
        private LorritorImportSyncContactStatus importContactStatus = LorritorImportSyncContactStatus.None;
        private string sourceId = "";
        private LorritorContactArchiveState archiveState = LorritorContactArchiveState.None;
        /// <summary>
        /// The archive timestamp starts at a fixed constant rather than DateTime.MinValue, and
        /// nothing here changes it apart from the setter.
        /// </summary>
        private DateTime archiveTimestamp = new DateTime(2000,1,1,0,0,0);
        
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. All state comes from the field
        /// initializers and from later property sets.
        /// </summary>
        public LorritorContactRow()
        {
        }

        /// <summary>
        /// Sorts by the display string from ToString, so contacts without names sort by company,
        /// email or number. An argument that is not a LorritorContactRow throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            int retVal = 0;
            // A null argument passes this cast and then throws NullReferenceException on
            // cr.ToString().
            LorritorContactRow cr = (LorritorContactRow)obj;
            string compareThis = this.ToString();
            string compareWith = cr.ToString();
            // string.CompareTo uses a culture-sensitive comparison. A row labeled "Acme" (company
            // only) sorts before one labeled "Ann Lee", and a row with an empty label sorts before
            // any row with a label.
            retVal = compareThis.CompareTo(compareWith);
            return retVal;
        }

        public string GetContactStringKey()
        {
            string contactString = "";
            // The parts are joined with no separator, so first "Jo", last "Ann" and first "JoAnn",
            // last "" both give "JoAnn". Surrounding spaces are trimmed from each part here,
            // unlike ToString.
            contactString = firstName.Trim() + lastName.Trim() + companyName.Trim();
            return contactString;
        }

        public override string ToString()
        {
            // Trimming drops the joining space when one name is missing: first "", last "Lee"
            // becomes " Lee" and then "Lee". When both names are empty, the label is "" and the
            // fallbacks below apply.
            string contactString = firstName + " " + lastName;
            contactString = contactString.Trim();
            if (contactString == null || contactString == "")
            {
                // The company is trimmed only for this emptiness test, and the untrimmed value is
                // returned, so "  Acme " keeps its spaces. Fallback order is company, email, work,
                // home, then cell numbers, with slot 1 before slot 2 in each pair.
                if (!String.IsNullOrEmpty(companyName.Trim()))
                {
                    contactString = companyName;
                }
                else if (EmailAddress != null && EmailAddress != "")
                {
                    contactString = EmailAddress;
                }
                else if (WorkNumber1 != null && WorkNumber1 != "")
                {
                    contactString = WorkNumber1;
                }
                else if (WorkNumber2 != null && WorkNumber2 != "")
                {
                    contactString = WorkNumber2;
                }
                else if (HomeNumber1 != null && HomeNumber1 != "")
                {
                    contactString = HomeNumber1;
                }
                else if (HomeNumber2 != null && HomeNumber2 != "")
                {
                    contactString = HomeNumber2;
                }
                else if (CellNumber1 != null && CellNumber1 != "")
                {
                    contactString = CellNumber1;
                }
                else if (CellNumber2 != null && CellNumber2 != "")
                {
                    contactString = CellNumber2;
                }
            }
            // When every source is empty, the label stays "", so such rows sort first in
            // CompareTo.
            if (contactString == null || contactString == "")
            {
                contactString = "";
            }
            return contactString;
        }

        /// <summary>
        /// Unlike the name setters, Id, EmailAddress, SourceId, ArchiveRowID and PhotoEtag store
        /// null as given.
        /// </summary>
        public string Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public string FirstName
        {
            get
            {
                return firstName;
            }

            set
            {
                firstName = value;
                if (firstName == null)
                {
                    firstName = "";
                }
            }
        }

        public string LastName
        {
            get
            {
                return lastName;
            }

            set
            {
                lastName = value;
                if (lastName == null)
                {
                    lastName = "";
                }
            }
        }

        public string AssociatedExtension
        {
            get
            {
                return associatedExtension;
            }

            set
            {
                associatedExtension = value;
                if (associatedExtension == null)
                {
                    associatedExtension = "";
                }
                // The extension has no separators stripped before this check, so "12-34" is
                // blanked entirely. An empty string passes the check and stays "".
                if (!this.IsPhoneNumeric(associatedExtension))
                {
                    associatedExtension = "";
                }
            }
        }

        public string CompanyName
        {
            get
            {
                return companyName;
            }

            set
            {
                companyName = value;
                if (companyName == null)
                {
                    companyName = "";
                }
            }
        }

        public bool IncludeInQCL
        {
            get
            {
                return includeInQCL;
            }

            set
            {
                includeInQCL = value;
            }
        }

        public string HomeNumber1
        {
            get
            {
                return homeNumber1;
            }

            set
            {
                homeNumber1 = value;
                if (homeNumber1 == null)
                {
                    homeNumber1 = "";
                }
                // Only these four separator characters are removed, and only before the check. For
                // example, "(555) 123-4567" is stored as "5551234567", while "555.123.4567" or
                // "555p1" fails on '.' or the lowercase 'p' and becomes "".
                homeNumber1 = homeNumber1.Replace("(","");
                homeNumber1 = homeNumber1.Replace(")","");
                homeNumber1 = homeNumber1.Replace(" ","");
                homeNumber1 = homeNumber1.Replace("-","");
                if (!this.IsPhoneNumeric(homeNumber1))
                {
                    homeNumber1 = "";
                }
            }
        }

        public string HomeNumber2
        {
            get
            {
                return homeNumber2;
            }

            set
            {
                homeNumber2 = value;
                if (homeNumber2 == null)
                {
                    homeNumber2 = "";
                }
                // This setter follows the same strip-then-validate rule as HomeNumber1; the same
                // holds for the work and cell setters below.
                homeNumber2 = homeNumber2.Replace("(","");
                homeNumber2 = homeNumber2.Replace(")","");
                homeNumber2 = homeNumber2.Replace(" ","");
                homeNumber2 = homeNumber2.Replace("-","");
                if (!this.IsPhoneNumeric(homeNumber2))
                {
                    homeNumber2 = "";
                }
            }
        }

        public int HomeNumberFav
        {
            get
            {
                return homeNumberFav;
            }

            set
            {
                homeNumberFav = value;
            }
        }


        public string WorkNumber1
        {
            get
            {
                return workNumber1;
            }

            set
            {
                workNumber1 = value;
                if (workNumber1 == null)
                {
                    workNumber1 = "";
                }
                // Every number setter replaces a rejected value with "" instead of throwing, so a
                // caller cannot tell a cleared number from an invalid one.
                workNumber1 = workNumber1.Replace("(","");
                workNumber1 = workNumber1.Replace(")","");
                workNumber1 = workNumber1.Replace(" ","");
                workNumber1 = workNumber1.Replace("-","");
                if (!this.IsPhoneNumeric(workNumber1))
                {
                    workNumber1 = "";
                }
            }
        }

        public string WorkNumber2
        {
            get
            {
                return workNumber2;
            }

            set
            {
                workNumber2 = value;
                if (workNumber2 == null)
                {
                    workNumber2 = "";
                }
                workNumber2 = workNumber2.Replace("(","");
                workNumber2 = workNumber2.Replace(")","");
                workNumber2 = workNumber2.Replace(" ","");
                workNumber2 = workNumber2.Replace("-","");
                if (!this.IsPhoneNumeric(workNumber2))
                {
                    workNumber2 = "";
                }
            }
        }

        public int WorkNumberFav
        {
            get
            {
                return workNumberFav;
            }

            set
            {
                workNumberFav = value;
            }
        }

        public string CellNumber1
        {
            get
            {
                return cellNumber1;
            }

            set
            {
                cellNumber1 = value;
                if (cellNumber1 == null)
                {
                    cellNumber1 = "";
                }
                cellNumber1 = cellNumber1.Replace("(","");
                cellNumber1 = cellNumber1.Replace(")","");
                cellNumber1 = cellNumber1.Replace(" ","");
                cellNumber1 = cellNumber1.Replace("-","");
                if (!this.IsPhoneNumeric(cellNumber1))
                {
                    cellNumber1 = "";
                }
            }
        }

        public string CellNumber2
        {
            get
            {
                return cellNumber2;
            }

            set
            {
                cellNumber2 = value;
                if (cellNumber2 == null)
                {
                    cellNumber2 = "";
                }
                cellNumber2 = cellNumber2.Replace("(","");
                cellNumber2 = cellNumber2.Replace(")","");
                cellNumber2 = cellNumber2.Replace(" ","");
                cellNumber2 = cellNumber2.Replace("-","");
                if (!this.IsPhoneNumeric(cellNumber2))
                {
                    cellNumber2 = "";
                }
            }
        }

        public int CellNumberFav
        {
            get
            {
                return cellNumberFav;
            }

            set
            {
                cellNumberFav = value;
            }
        }

        public string EmailAddress
        {
            get
            {
                return emailAddress;
            }

            set
            {
                // No normalization or format check is applied, so any string, including null, is
                // kept.
                emailAddress = value;
            }
        }
        
        public LorritorContactSource ContactSource
        {
            get
            {
                return contactSource;
            }

            set
            {
                contactSource = value;
            }
        }

        public string SourceId
        {
            get
            {
                return sourceId;
            }

            set
            {
                sourceId = value;
            }
        }

        /// <summary>
        /// Because of XmlIgnore, the import status is not written out. After XML deserialization it
        /// holds the field default, None.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public LorritorImportSyncContactStatus ImportContactStatus
        {
            get
            {
                return importContactStatus;
            }

            set
            {
                importContactStatus = value;
            }
        }

        public string ArchiveRowID
        {
            get
            {
                return archiveRowID;
            }

            set
            {
                archiveRowID = value;
            }
        }

        /// <summary>
        /// ArchiveState and ArchiveTimestamp are independent fields. Setting one does not update
        /// the other.
        /// </summary>
        public LorritorContactArchiveState ArchiveState
        {
            get
            {
                return archiveState;
            }

            set
            {
                archiveState = value;
            }
        }

        public DateTime ArchiveTimestamp
        {
            get
            {
                return archiveTimestamp;
            }

            set
            {
                archiveTimestamp = value;
            }
        }

        /// <summary>
        /// The photo ETag, URI and picture data are stored separately, with no check here that they
        /// refer to the same photo.
        /// </summary>
        public string PhotoEtag
        {
            get
            {
                return photoEtag;
            }

            set
            {
                photoEtag = value;
            }
        }
        
        public Uri PhotoUri
        {
            get
            {
                return photoUri;
            }

            set
            {
                photoUri = value;
            }
        }

        public Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging.ContactPicture PhotoData
        {
            get
            {
                return photoData;
            }

            set
            {
                photoData = value;
            }
        }

        /// <summary>
        /// Check to see that every character of the passed string is
        /// valid as part of a phone number.
        /// </summary>
        /// <param name="numVal"></param>
        /// <returns></returns>
        private bool IsPhoneNumeric(string numVal)
        {
            bool isNumeric = true;
            // The loop stops at the first rejected character. An empty string never enters the
            // loop and returns true, which is why the setters can keep "".
            foreach (char num in numVal)
            {
                if (!this.IsPhoneNumeric(num))
                {
                    isNumeric = false;
                    break;
                }
            }
            return isNumeric;            
        }

        
        /// <summary>
        /// Check to see that the passed character is valid
        /// as part of a phone number, allows all numbers 0-9
        /// plus the other defined numeric values.
        /// </summary>
        /// <param name="numVal"></param>
        /// <returns></returns>
        private bool IsPhoneNumeric(char numVal)
        {
            bool isNumeric = true;
            // Each character is turned into a one-character string so that int.TryParse can test
            // it. Only the ASCII digits '0' to '9' parse; a lone sign or space does not.
            string numAsString = new string(numVal,1);
            int tryNum;
            // A character passes if it parses as a digit or is one of the four listed symbols. For
            // example, '7' parses, '#' fails parsing but is listed, and 'p' fails both because the
            // test is case-sensitive.
            if (!int.TryParse(numAsString, out tryNum) && !(numVal=='*' || numVal=='#' || numVal=='P' || numVal=='F'))
            {
                isNumeric = false;
            }
            return isNumeric;
        }
    }
}
