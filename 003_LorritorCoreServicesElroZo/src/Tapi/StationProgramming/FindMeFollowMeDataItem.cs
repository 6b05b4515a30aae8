/*
 * Holds one find-me/follow-me entry: a number to ring, how many rings, a priority, voicemail and
 * enabled flags, and an optional daily time window. Entries travel as six '~'-separated fields,
 * read by the string constructor and written by GetEntryValue; times and ids are not part of that
 * text. Times are compared as full DateTime values on the 1980-01-01 date, where a start and end
 * both at 00:00 mean the entry has no schedule and an end at 00:00 means 23:59. VerifyDataItem
 * checks user input, Compare and CompareDatesOverlap compare two entries, and IsScheduleActive
 * tests the window against the current clock time.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    [Serializable]
    public class FindMeFollowMeDataItem
    {
        private string id = "";
        private string listId = "";
        /// <summary>
        /// Priority defaults to 1 and ring count to 2 when nothing else sets them.
        /// </summary>
        private int priority = 1;
        /// <summary>
        /// Both times default to the current date and time, unlike the 1980-01-01 midnight values
        /// the parsing constructor stores.
        /// </summary>
        private DateTime startTime = DateTime.Now;
        private DateTime endTime = DateTime.Now;
        private int ringCount = 2;
        private string name = "";
        private string number = "";
        private bool vMail = false;
        private bool enabled = false;

        /// <summary>
        /// Gives each new entry a fresh GUID string as its id; the parsing constructor does not
        /// call this, so parsed entries keep an empty id.
        /// </summary>
        public FindMeFollowMeDataItem()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Compares priority, ring count, name and number (case-insensitively via ToLower) and the
        /// voicemail flag, plus the enabled flag only when includeEnabled is true; id, list id and
        /// times are ignored. The argument must not be null.
        /// </summary>
        public bool Compare(FindMeFollowMeDataItem findMeFollowMeDataItem, bool includeEnabled)
        {
            bool isMatch = true;

            if ( ! (this.priority == findMeFollowMeDataItem.Priority ) )
                isMatch = false;
            
            
            if ( isMatch )
             if ( this.ringCount != findMeFollowMeDataItem.RingCount )
                 isMatch = false;
                 
            if ( isMatch )
             if ( this.name.ToLower() != findMeFollowMeDataItem.Name.ToLower() )
                 isMatch = false;

            if ( isMatch )
             if ( this.number.ToLower() != findMeFollowMeDataItem.Number.ToLower() )
                 isMatch = false;

            if ( isMatch )
             if ( this.vMail != findMeFollowMeDataItem.VMail )
                 isMatch = false;

            if ( includeEnabled )
                if ( isMatch )
                 if ( this.enabled != findMeFollowMeDataItem.Enabled )
                     isMatch = false;


            return isMatch;
        }

        /// <summary>
        /// Returns false when the two time windows intersect and true when they do not, or when
        /// either entry is unscheduled.
        /// </summary>
        public bool CompareDatesOverlap(FindMeFollowMeDataItem findMeFollowMeDataItem)
        {
            bool isMatch = true;

            DateTime matchedEndTime = findMeFollowMeDataItem.endTime;
            // An end of 00:00 stands for 23:59 on 1980-01-01, so the comparisons below rely on the
            // stored times carrying that same date.
            if ( matchedEndTime.Hour == 0 && matchedEndTime.Minute == 0 )
                matchedEndTime = new DateTime(1980, 1, 1, 23, 59, 00);

            DateTime thisEndTime = this.endTime;
            if ( thisEndTime.Hour == 0 && thisEndTime.Minute == 0 )
                thisEndTime = new DateTime(1980, 1, 1, 23, 59, 00);


            if ( this.startTime.Hour == 0 && this.startTime.Minute == 0 && this.endTime.Hour == 0 && this.endTime.Minute == 0 )
                isMatch = true;
            else if ( findMeFollowMeDataItem.startTime.Hour == 0 && findMeFollowMeDataItem.startTime.Minute == 0 &&
                        findMeFollowMeDataItem.endTime.Hour == 0 &&findMeFollowMeDataItem.endTime.Minute == 0 )
                isMatch = true;
            else if ( this.startTime < matchedEndTime && findMeFollowMeDataItem.startTime < thisEndTime )
                isMatch = false;
            else if ( this.startTime < matchedEndTime && matchedEndTime < thisEndTime )
                isMatch = false;
            

            return isMatch;
        }

        /// <summary>
        /// Reports whether the current clock time lies inside the window; equal times or an
        /// unscheduled entry are never active.
        /// </summary>
        public bool IsScheduleActive()
        {
            bool result = false;

            if (this.startTime == this.endTime || 
                this.startTime.Hour == 0 && this.startTime.Minute == 0 && this.endTime.Hour == 0 && this.endTime.Minute == 0 )
                result = false;
            else
            {
                DateTime currentTimeNoDate = DateTime.Now;
                // Moves the current time onto 1980-01-01 so only the time of day is compared with
                // the stored window.
                currentTimeNoDate = new DateTime(1980, 1, 1, currentTimeNoDate.Hour, currentTimeNoDate.Minute, currentTimeNoDate.Second); 
                
                DateTime thisEndTime = this.endTime;
                if ( thisEndTime.Hour == 0 && thisEndTime.Minute == 0 )
                    thisEndTime = new DateTime(1980, 1, 1, 23, 59, 00);

                // Example: a window of 08:00–00:00 becomes 08:00–23:59, so 22:30 is active but
                // 23:59:30 is not.
                if ( startTime <= currentTimeNoDate && currentTimeNoDate < thisEndTime )
                    result = true;
            }

            return result;
        }

        /// <summary>
        /// Validates the entry for input: a row with neither name nor number counts as blank and
        /// passes; otherwise both are required, the number needs at least five characters, and only
        /// 0–9, #, * and upper-case P or F are accepted. On failure the message starts with "Row "
        /// plus the priority; on success it is cleared to an empty string.
        /// </summary>
        public bool VerifyDataItem(bool verifyDates, out string message)
        {
            bool result = true;
            bool skipThisEntry = false;

            message = "Row " + this.priority.ToString() + "\n\n";          
            if ( string.IsNullOrEmpty( this.name ) && string.IsNullOrEmpty( this.number ) )
            {
                skipThisEntry = true;
                result = true;
            }
            else if ( string.IsNullOrEmpty( this.name ) )
            {
                message += "Name is required.";
                result = false;
            }
            else if ( string.IsNullOrEmpty( this.number ) )
            {
                message += "Number is required.";
                result = false;
            }
            else if ( this.number.Length < 5 )
            {
                message += "Number length is less than the required length.";
                result = false;
            }
            else
            {
                result = true;
                foreach( char c in this.number )
                {
                    if ( ! (c >= '0' && c <= '9') && !(  c == '#' || c == '*' || c == 'P' || c =='F' ) )
                    {
                        message += "Number is not properly formatted.\nOnly enter numbers 0 - 9, #, *, P or F";
                        result = false;
                        break;
                    }
                }
            }

            if ( result && verifyDates && ! skipThisEntry )
            {
                // Example: a start of 22:00 with an end of 00:00 passes, because that end means
                // 23:59, while 00:00–00:00 and 12:00–09:00 fail.
                if ( startTime >= endTime )
                {
                    if ( endTime.Hour == 0 && endTime.Minute == 0 )
                    {
                        DateTime skipDateCheckTime = new DateTime(1980, 1, 1, 23, 59, 00);
                        if ( ( startTime > skipDateCheckTime ) || ( startTime.Hour == 0 && startTime.Minute == 0 && endTime.Hour == 0 && endTime.Minute == 0 ) )
                        {
                            message += "Start Time must be before the End Time";
                            result = false;

                        }
                    }
                    else
                    {
                        message += "Start Time must be before the End Time";
                        result = false;
                    }
                }
            }


            if ( result )
                message = "";

            return result;
        }

        /// <summary>
        /// Parses "priority~enabled~rings~name~number~vmail", for example "3~T~4~Office~12345~F";
        /// only T counts as true. Any other number of fields leaves every field at its initial
        /// value, an unparsable priority falls back to defaultPriority, an unparsable ring count
        /// keeps 2, and entryValues must not be null.
        /// </summary>
        public FindMeFollowMeDataItem( string entryValues, int defaultPriority )
        {
            string[] values = entryValues.Split( '~' );
            if ( values.Length == 6 )
            {
                string parseValue = values[0];
                int parsedInt = 0;
                priority = defaultPriority;
                if ( Int32.TryParse( parseValue, out parsedInt ) )
                    priority = parsedInt;

                parseValue = values[1];
                this.enabled = false;
                if ( parseValue == "T" )
                    this.enabled = true;

                parseValue = values[2];
                parsedInt = 0;
                if ( Int32.TryParse( parseValue, out parsedInt ) )
                    this.ringCount = parsedInt;

                this.name = values[3];
                this.number = values[4];

                parseValue = values[5];

                this.vMail = false;
                if ( parseValue == "T" )
                    this.vMail = true;

                // Both times are set to 1980-01-01 00:00, which marks the parsed entry as
                // unscheduled.
                this.startTime = new DateTime(1980,1,1,0,0,0,0);
                this.endTime = new DateTime(1980,1,1,0,0,0,0);
            }
        }

        /// <summary>
        /// Writes the six-field form read by the parsing constructor; an entry lacking a name or a
        /// number, or whose number is shorter than five characters, becomes "~~~~~", six empty
        /// fields. Name and number must not contain '~', or the fields shift when read back.
        /// </summary>
        public string GetEntryValue()
        {
            string result = "~~~~~";
            if ( !string.IsNullOrEmpty( this.name ) && !string.IsNullOrEmpty( this.number ) )
            {
                if ( this.number.Length > 4 )
                {
                    result = this.priority.ToString() + "~";
                    if (this.enabled)
                        result += "T~";
                    else
                        result += "F~";

                    result += this.ringCount.ToString() + "~";
                    result += this.name + "~";
                    result += this.number + "~";
                    if ( this.vMail )
                        result += "T";
                    else
                        result += "F";
                }
            }

                return result;
        }


        public string Id
        {
            get{ return id; }
            set{ id = value; }
        }

        public string ListId
        {
            get{ return listId; }
            set{ listId = value; }
        }

        public int Priority
        {
            get{ return priority; }
            set{ priority = value; }
        }

        public DateTime StartTime
        {
            get{ return startTime; }
            set{ startTime = value; }
        }

        public DateTime EndTime
        {
            get{ return endTime; }
            set{ endTime = value; }
        }

        public int RingCount
        {
            get{ return ringCount; }
            set{ ringCount = value; }
        }

        public string Name
        {
            get{ return name; }
            set{ name = value; }
        }

        public string Number
        {
            get{ return number; }
            set{ number = value; }
        }

        public bool VMail
        {
            get{ return vMail; }
            set{ vMail = value; }
        }

        public bool Enabled
        {
            get{ return enabled; }
            set{ enabled = value; }
        }
    }
}
