using System;
using System.Collections;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo;

namespace Lorritor.Applications.TelveDex
{
    #region LogQueryCriteria Class
    // --------------------------------------------------------------------------
    //
    //	Business:	Logging
    //	Category:	LogQueryCriteria Class
    //  Function:   This module provides the LogQueryCriteria Class which implements
    //              Object for the Log Query Criteria.
    //
    // ---------------------------------------------------------------------------
    public class LogQueryCriteria : ICloneable
    {
		// members
        private static TimeSpan endOfDay = new TimeSpan(23, 59, 59);
        private static TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);
        /// <summary>
        /// NullDate marks a date as unset. Code compares against it by equality rather than using
        /// it as a bound, and ExecuteQuery skips its start-after-end check when either date holds
        /// it.
        /// </summary>
        private static DateTime nullDate = new DateTime(1900, 12, 31); 

        private string name = "";
        private QueryType queryType = QueryType.AllDates;
        private DateTime startDateTime = DateTime.Now;
        private DateTime endDateTime = DateTime.Now;
        private int querySessionID = -1;
        private int previousDays = -1;
        private String messageText = "";
        private int logEntryTypeFilter = 0;
        private bool defaultQuery = false;
        private ArrayList applicationNames = new ArrayList();
        private ArrayList applicationFiles = new ArrayList();
        private ArrayList applicationFunctions = new ArrayList();

        public LogQueryCriteria()
        {
            // 31 sets the five low bits. AddPriliminaryEntry keeps an entry when its type ANDed
            // with this mask is non-zero, so this admits every type whose value lies in those
            // bits.
            this.logEntryTypeFilter = 31;
            this.QueryType = QueryType.AllDates;
            this.QuerySessionID = -1;
            // 0 previous days means today only: midnight today through 23:59:59 today.
            this.PreviousDays = 0;
            this.MessageText = "";
            this.StartDateTime = DateTime.Now.Date;
            // The end stops at the last whole second, so an entry stamped later within that second
            // fails the inclusive end comparison.
            this.EndDateTime = DateTime.Now.Date + LogQueryCriteria.EndOfDay;
            this.defaultQuery = false;
        }

        /// <summary>
        /// Clone starts from a fresh instance and copies each list element by element, so adding to
        /// or removing from the clone's lists leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            LogQueryCriteria lqc = new LogQueryCriteria();
            lqc.Name = this.Name;
            lqc.DefaultQuery = this.DefaultQuery;
            lqc.QueryType = this.QueryType;
            lqc.StartDateTime = this.StartDateTime;
            lqc.EndDateTime = this.EndDateTime;
            lqc.QuerySessionID = this.QuerySessionID;
            lqc.LogEntryTypeFilter = this.LogEntryTypeFilter;
            lqc.PreviousDays = this.PreviousDays;
            lqc.MessageText = this.MessageText;

            foreach (string item in this.ApplicationNames)
            {
                lqc.ApplicationNames.Add(item);
            }
            foreach (string item in this.ApplicationFiles)
            {
                lqc.ApplicationFiles.Add(item);
            }
            foreach (string item in this.ApplicationFunctions)
            {
                lqc.ApplicationFunctions.Add(item);
            }

            return lqc;
        }
 

        #region Public Methods
        /// <summary>
        /// ResetQuery sets both dates to NullDate, the session to -1 and previous days to -1.
        /// QueryType, the type mask, Name, DefaultQuery and the three lists are kept.
        /// </summary>
        public void ResetQuery()
        {
            StartDateTime = LogQueryCriteria.NullDate;
            EndDateTime = LogQueryCriteria.NullDate;
            QuerySessionID = -1;
            this.previousDays = -1;
            MessageText = "";
        }

        public void InitializeQuery()
        {
        }
        #endregion Public Methods

        /// <summary>
        /// Override for the ToString() method.
        /// </summary>

        public override string ToString()
        {
            // ToString returns Name, so the criteria show by name wherever they are displayed as
            // text.
            return this.name;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the Name of the Predefined Query
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the DefaultQuery Flag of the Predefined Query
        /// </summary>
        public Boolean DefaultQuery
        {
            get { return defaultQuery; }
            set { defaultQuery = value; }
        }

        /// <summary>
        /// Gets or sets the QueryType of the Log Query
        /// </summary>
        public QueryType QueryType
        {
            get { return queryType; }
            set { queryType = value; }
        }

        /// <summary>
        /// Gets or sets the Start Date/Time of the Log Query
        /// </summary>
        public DateTime StartDateTime
        {
            get { return startDateTime; }
            set { startDateTime = value; }
        }

        /// <summary>
        /// Gets or sets the End Date/Time of the Log Query
        /// </summary>
        public DateTime EndDateTime
        {
            get { return endDateTime; }
            set { endDateTime = value; }
        }

        /// <summary>
        /// Gets or sets the Session ID of the Log Query
        /// </summary>
        public int QuerySessionID
        {
            get { return querySessionID; }
            set { querySessionID = value; }
        }

        /// <summary>
        /// Gets or sets the Log Entry Type Filter of the Log Query
        /// </summary>
        public int LogEntryTypeFilter
        {
            get { return logEntryTypeFilter; }
            set { logEntryTypeFilter = value; }
        }

        /// <summary>
        /// Gets or sets the Previous Days of the Log Query
        /// </summary>
        public int PreviousDays
        {
            get { return previousDays; }
            set { previousDays = value; }
        }

        /// <summary>
        /// Gets or sets the Message that is used for a partial search/ of the Log Entries.
        /// </summary>
        public String MessageText
        {
            get { return messageText; }
            set { messageText = value; }
        }

        /// <summary>
        /// Gets or sets the Application Name List used for the Query.
        /// </summary>
        [XmlArray("ApplicationNames"), XmlArrayItem("ApplicationNames", typeof(string))]
        public ArrayList ApplicationNames
        {
            // The list properties have getters only. XmlSerializer fills a get-only collection by
            // adding items to the existing list, so these lists must never be null.
            get { return applicationNames; }
        }

        /// <summary>
        /// Gets or sets the Application File List used for the Query.
        /// </summary>
        [XmlArray("ApplicationFiles"), XmlArrayItem("ApplicationFile", typeof(string))]
        public ArrayList ApplicationFiles
        {
            get { return applicationFiles; }
        }

        /// <summary>
        /// Gets or sets the Application Function List used for the Query.
        /// </summary>
        [XmlArray("ApplicationFunctions"), XmlArrayItem("ApplicationFunction", typeof(string))]
        public ArrayList ApplicationFunctions
        {
            get { return applicationFunctions; }
        }

        [XmlIgnore()]
        static public TimeSpan EndOfDay
        {
            get { return endOfDay; }
        }

        [XmlIgnore()]
        static public TimeSpan OneDay
        {
            get { return oneDay; }
        }

        [XmlIgnore()]
        static public DateTime NullDate
        {
            get { return nullDate; }
        }

        #endregion Public Properties
    }
    #endregion
}
