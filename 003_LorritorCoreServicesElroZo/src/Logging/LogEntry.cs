/*
 * Holds one log record and converts it to and from a pipe-delimited text line. The parsing
 * constructor accepts the seven- or eight-field form, or treats text with no '|' as a plain
 * message and fills the source details from the calling stack frame. Any other field count leaves
 * the "Invalid Log Entry" warning that the default constructor sets. ToString always writes eight
 * fields with the session ID first, so its output takes the eight-field branch when no field
 * contains '|'.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;

namespace Lorritor.CoreServices.ElroZo.Logging
{
	[Serializable]
	public class LogEntry
	{
		private LogEntryType entryType;
		private string entry = "";
		private DateTime timeStamp;
		private string applicationName = "";
		private string applicationFilename = "";
		private string applicationFunction = "";
		private int applicationLineNumber = -1;
		/// <summary>
		/// Stays -1 for default, plain-message and invalid entries; only the seven- or eight-field
		/// parse sets it, to 0 or to the parsed number.
		/// </summary>
		private int sessionID = -1;
		/// <summary>
		/// Not part of the text form: neither ToString nor the parser touches it.
		/// </summary>
		private Color backColor = Color.White;

		/// <summary>
		/// Every constructor chains here, so an entry is an "Invalid Log Entry" warning stamped
		/// with the creation time until parsing overwrites its fields.
		/// </summary>
		public LogEntry() 
		{
			entryType=LogEntryType.Warning;
			entry = "Invalid Log Entry";
			ApplicationFilename="LogEntry.cs";
			ApplicationName="LoggingSystem";
			ApplicationFunction="LogEntry";
			ApplicationLineNumber=0;
			this.TimeStamp = DateTime.Now;
		}

		public LogEntry(string logEntryText) : this()
		{
			string Original = logEntryText;
			// Text with no '|', including an empty string, splits into one element and takes the
			// plain-message branch; null input throws here.
			string[] parsed = Original.Split ('|');

			if(parsed.Length == 7 || parsed.Length == 8)
			{
				int base_offset = 0;
				// Seven-field lines get session 0. An eight-field line such as "5|Error|..." sets
				// 5 and shifts every later index by one; an unparsable first field keeps 0.
				SessionID=0;
				if(parsed.Length == 8)
				{
					string sessionIDval = parsed[0];
					int val = -1;
					if(int.TryParse(sessionIDval, out val))
					{
						sessionID=val;
					}

					base_offset = 1;
				}

				// The match is case-sensitive; an unknown type name keeps the Warning set by the
				// default constructor.
				if (parsed[base_offset] == "Debug")
				{
					this.EntryType = LogEntryType.Debug;
				}
				else if (parsed[base_offset] == "Information")
				{
					this.EntryType = LogEntryType.Information;
				}
				else if (parsed[base_offset] == "Warning")
				{
					this.EntryType = LogEntryType.Warning;
				}
				else if (parsed[base_offset] == "Error")
				{
					this.EntryType = LogEntryType.Error;
				}
				else if (parsed[base_offset] == "Fatal")
				{
					this.EntryType = LogEntryType.Fatal;
				}
				DateTime dateVal = DateTime.Now;
				// On a failed parse the creation time from the default constructor stays.
				if(DateTime.TryParse(parsed[1+base_offset], out dateVal))
				{
					this.TimeStamp = dateVal;
				}

				this.ApplicationName = parsed[2+base_offset]; 
				//remove pathing and only show filename.
				this.ApplicationFilename = parsed[3+base_offset].ToLower(); 
				// Only '\' is treated as a separator here, so "C:\src\Foo.cs" becomes "foo.cs".
				string[] chunks = ApplicationFilename.Split('\\');
				if(chunks.Length > 0)
				{
					ApplicationFilename = chunks[chunks.Length-1];
				}
				this.ApplicationFunction = parsed[4+base_offset];

				int val_int = 0;
				// An unparsable line number keeps the 0 set by the default constructor.
				if(int.TryParse(parsed[5+base_offset], out val_int))
				{
					this.ApplicationLineNumber = val_int;
				}

				this.Entry = parsed[6+base_offset]; 
			}
			else if(parsed.Length == 1)
			{
				this.EntryType = LogEntryType.Debug;
				this.TimeStamp = DateTime.Now;

				// Frame 1 is the code that called this constructor; file name and line number are
				// only available when debug symbols exist, otherwise the name is null and the line
				// is 0.
				System.Diagnostics.StackFrame sf =  new System.Diagnostics.StackFrame(1, true);
				ApplicationName= Application.ProductName;
				string temp = sf.GetFileName();
				if(temp != null)
				{
					string[] chunks = temp.Split(Path.DirectorySeparatorChar);
					if(chunks.Length > 0)
					{
						ApplicationFilename = chunks[chunks.Length-1];
					}
				}
				ApplicationFunction = sf.GetMethod().Name;
				ApplicationLineNumber = sf.GetFileLineNumber();
				this.Entry = logEntryText;
			}
			else
			{
				// Two to six fields, or more than eight, reset the invalid-entry values; the
				// timestamp stays the creation time.
				entryType=LogEntryType.Warning;
				entry = "Invalid Log Entry";
				ApplicationFilename="LogEntry.cs";
				ApplicationName="LoggingSystem";
				ApplicationFunction="LogEntry";
				ApplicationLineNumber=0;
			}
		}

		public override string ToString()
		{
			// Produces "yyyy/MM/dd HH:mm:ss.fff", with the year unpadded.
			string ret_value = "{1}{0}{2}{0}{3} {4}:{5}:{6}.{7}";
			string TS = string.Format (ret_value, "/", TimeStamp.Year, TimeStamp.Month.ToString("D2"), TimeStamp.Day.ToString("D2"), TimeStamp.Hour.ToString("D2"),
				TimeStamp.Minute.ToString("D2"), TimeStamp.Second.ToString("D2"), TimeStamp.Millisecond.ToString("D3"));

			string ret_value_with_sessionID = "{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}";
			// Field order is session, type, timestamp, name, file name (lowercased by its getter),
			// function, line, message.
			string fin = string.Format (ret_value_with_sessionID, SessionID.ToString(), EntryType.ToString(), TS, ApplicationName, ApplicationFilename, ApplicationFunction, ApplicationLineNumber.ToString(), Entry);
			return fin;
		}

		public LogEntryType EntryType
		{
			get{return entryType;}
			set{entryType=value;}
		}

		public string Entry
		{
			get{return entry;}
			set{
				//preserve the field separator used by the parsing constructor
				//- convert it to a less offending char.
				string s_value = value;
				// Turning '|' into '\' keeps a message from adding fields when the line is parsed
				// again.
				entry = s_value.Replace ('|', '\\');
			}
		}

		public DateTime TimeStamp
		{
			get{return timeStamp;}
			set{timeStamp = value;}
		}

		public string FormattedTimestamp
		{
			get
			{
				// Uses '.' between every part, giving "yyyy.MM.dd HH.mm.ss.fff".
				return string.Format ("{1}{0}{2}{0}{3} {4}{0}{5}{0}{6}{0}{7}", ".", timeStamp.Year, timeStamp.Month.ToString("D2"), timeStamp.Day.ToString("D2"), timeStamp.Hour.ToString("D2"),
					timeStamp.Minute.ToString("D2"), timeStamp.Second.ToString("D2"), timeStamp.Millisecond.ToString("D3"));
			}
		}

		public string DisplayTimestamp
		{
			get
			{
				// Month comes first here: "MM/dd/yyyy HH:mm:ss.fff".
				return string.Format ("{1}{0}{2}{0}{3} {4}:{5}:{6}.{7}", "/", timeStamp.Month.ToString("D2"), timeStamp.Day.ToString("D2"), timeStamp.Year, timeStamp.Hour.ToString("D2"),
					timeStamp.Minute.ToString("D2"), timeStamp.Second.ToString("D2"), timeStamp.Millisecond.ToString("D3"));
			}
		}

		public string ApplicationName
		{
			get{return applicationName;}
			set{applicationName=value;}
		}

		public string ApplicationFilename
		{
			// Lowercases on every read, so whatever case is stored comes back, and is written by
			// ToString, in lowercase.
			get{return applicationFilename.ToLower();}
			set{applicationFilename=value;}		
		}

		public string ApplicationFunction
		{
			get{return applicationFunction;}
			set{applicationFunction=value;}		
		}


		public int ApplicationLineNumber
		{
			get{return applicationLineNumber;}
			set{applicationLineNumber=value;}		
		}

		public int SessionID
		{
			get{return sessionID;}
			set{sessionID=value;}		
		}

		public Color BackColor
		{
			get{return backColor;}
			set{backColor=value;}
		}
	}
}
