/*
 * Holds one user session's ID, start and end timestamps and the row range it spans, and renders
 * them as a one-line label. The constructor marks the end as LogQueryCriteria.NullDate, so a
 * session reads as active until EndDateTime is set to a real time.
 */
using System;

namespace Lorritor.Applications.TelveDex

{
	/// <summary>
	/// This class is designed to organize the program's understanding of user sessions.
	/// </summary>
	public class LogSession
	{
		/// <summary>
		/// A session ID of -1 makes ToString return "All Sessions".
		/// </summary>
		private int sessionID = -1;
		private System.DateTime startDateTime = DateTime.Now;
		private System.DateTime endDateTime = DateTime.Now;
		private int startingRow = -1;
		private int endingRow = -1;

		public LogSession(int sessionID, int startingRow, System.DateTime startDateTime)
		{
			this.sessionID = sessionID;
			this.startingRow = startingRow;
			this.startDateTime = startDateTime;
			// This is the "still active" value that ToString checks for.
			this.endDateTime = LogQueryCriteria.NullDate;
		}

		public int SessionID
		{
			get {return this.sessionID;}
		}

		public System.DateTime StartDateTime
		{
			get {return this.startDateTime;}
			set {this.startDateTime = value;}
		}
		public System.DateTime EndDateTime
		{
			get {return this.endDateTime;}
			set {this.endDateTime = value;}
		}

		public int StartingRow
		{
			get {return this.startingRow;}
			set {this.startingRow = value;}
		}
		public int EndingRow
		{
			get {return this.endingRow;}
			set {this.endingRow = value;}
		}

		public override string ToString()
		{
			string retVal = "";
			if (this.sessionID == -1)
			{
				retVal = "All Sessions";
			}
			else
			{
				string start = "", end = "";
				// When the start and end fall in the same year, the year is left out of the start
				// text, because format item {3} is not used there.
				if (this.startDateTime.Year == this.endDateTime.Year)
                    start = String.Format("{1}{0}{2} {4}:{5}:{6}.{7}", "/", 
                        this.startDateTime.Month.ToString("D2"), this.startDateTime.Day.ToString("D2"), this.startDateTime.Year, 
                        this.startDateTime.Hour.ToString("D2"), this.startDateTime.Minute.ToString("D2"), this.startDateTime.Second.ToString("D2"), this.startDateTime.Millisecond.ToString("D3"));
				else
                    start = String.Format("{1}{0}{2}{0}{3} {4}:{5}:{6}.{7}", "/", 
                        this.startDateTime.Month.ToString("D2"), this.startDateTime.Day.ToString("D2"), this.startDateTime.Year,
                        this.startDateTime.Hour.ToString("D2"), this.startDateTime.Minute.ToString("D2"), this.startDateTime.Second.ToString("D2"), this.startDateTime.Millisecond.ToString("D3"));

				// An end time still equal to NullDate prints "(Active Session)" instead of an end
				// time and a row count.
				if (this.endDateTime == LogQueryCriteria.NullDate)
				{
					end = "(Active Session)";
				}
				else
				{
                    // The row count is endingRow minus startingRow. For example, rows 10 to 25
                    // print "15 Row(s)".
                    end = String.Format("{1}{0}{2}{0}{3} {4}:{5}:{6}.{7}  {8} Row(s)", "/", this.endDateTime.Month.ToString("D2"), 
                        this.endDateTime.Day.ToString("D2"), this.endDateTime.Year, this.endDateTime.Hour.ToString("D2"), this.endDateTime.Minute.ToString("D2"), 
                        this.endDateTime.Second.ToString("D2"), this.endDateTime.Millisecond.ToString("D3"), this.endingRow-this.startingRow);
				}

                retVal = String.Format("Session {0} - {1} to {2}", this.sessionID, start, end);

			}
			return retVal;
		}
	}
}
