/*
 * The constructor writes one .log file per day into a unique temp folder, and each test loads it
 * through LoadLogs. Queries then go through Run, which resets the results, applies the criteria
 * and then the application name, file and function lists, and returns LogEntriesFiltered. The same
 * LogQueryResults object keeps its name, file and function lists between runs, so a test that
 * unchecks an item checks it again before the next stage. LogViewerSettings is saved to and loaded
 * from XML files in the same folder, and Dispose deletes the folder.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Lorritor.Applications.TelveDex;
using Lorritor.CoreServices.ElroZo.Logging;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// The log viewer (007), one test per job through LogQueryResults, LogQueryCriteria and
	/// LogViewerSettings, then the filter branches. The log folder is written here in LogEntry's
	/// format: four days ending today (PreviousDays counts back from today), sessions 4 to 7,
	/// two applications, three files and three functions. LoadLogs asks Log whether a logging
	/// service is running, so these tests share the logging service's collection.
	/// </summary>
	[Collection("LoggingService")]
	public class TelveDexTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "telvedex-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Date only, so AddHours and AddMinutes below give exact times of day for the range
		/// boundaries.
		/// </summary>
		private readonly DateTime day0 = DateTime.Now.Date.AddDays(-3);

		public TelveDexTests()
		{
			Directory.CreateDirectory(dir);
			// Of these eleven lines, nine are loaded as entries: the blank line and the session -1
			// line are not among the entries counted in the first test.
			WriteLog(day0, new string[] {
				Line(4, "Debug", day0.AddHours(8), "AppA", "a.cs", "Start", "alpha one"),
				Line(4, "Information", day0.AddHours(9), "AppB", "b.cs", "Run", "beta two"),
				"-1|Debug|" + Stamp(day0.AddHours(9.5)) + "|AppA|a.cs|Start|1|not a session",
				"",
				Line(5, "Warning", day0.AddHours(10), "AppA", "a.cs", "Run", "alpha three") });
			WriteLog(day0.AddDays(1), new string[] {
				Line(5, "Error", day0.AddDays(1).AddHours(8), "AppB", "b.cs", "Stop", "Beta Four"),
				Line(5, "Fatal", day0.AddDays(1).AddHours(12), "AppA", "c.cs", "Start", "gamma five") });
			WriteLog(day0.AddDays(2), new string[] {
				Line(6, "Debug", day0.AddDays(2).AddHours(8), "AppB", "b.cs", "Run", "beta six"),
				Line(6, "Error", day0.AddDays(2).AddHours(18), "AppA", "a.cs", "Stop", "alpha seven") });
			WriteLog(day0.AddDays(3), new string[] {
				Line(7, "Information", day0.AddDays(3).AddMinutes(30), "AppA", "a.cs", "Start", "alpha eight"),
				Line(7, "Warning", day0.AddDays(3).AddHours(1), "AppB", "c.cs", "Run", "gamma nine") });
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		private static string Stamp(DateTime time)
		{
			// A fixed format and the invariant culture give the same text on any machine.
			return time.ToString("yyyy/MM/dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
		}

		private static string Line(int session, string type, DateTime time, string app, string file, string function, string text)
		{
			return session + "|" + type + "|" + Stamp(time) + "|" + app + "|" + file + "|" + function + "|10|" + text;
		}

		private void WriteLog(DateTime day, string[] lines)
		{
			// Files are named yyyyMMdd.log, so file-name order is date order.
			File.WriteAllLines(Path.Combine(dir, day.ToString("yyyyMMdd") + ".log"), lines);
		}

		private LogQueryResults Load(string folder)
		{
			LogQueryResults results = new LogQueryResults();
			Assert.True(results.LoadLogs(folder, 0));
			return results;
		}

		/// <summary>
		/// The stages in the order the form's RefreshQuery runs them.
		/// </summary>
		private static ArrayList Run(LogQueryResults results, LogQueryCriteria criteria)
		{
			string error = "";
			results.ClearResults();
			// The error string is passed as the assertion message, so a refused query shows why.
			Assert.True(results.ExecuteQuery(criteria, ref error), error);
			results.FilterAppName();
			results.FilterFilename();
			results.FilterFunction();
			return results.LogEntriesFiltered;
		}

		private static LogQueryCriteria Query(QueryType type)
		{
			LogQueryCriteria criteria = new LogQueryCriteria();
			criteria.QueryType = type;
			return criteria;
		}

		private static string Texts(ArrayList entries)
		{
			string texts = "";
			foreach (LogEntry entry in entries)
			{
				// Joined with commas so a whole result compares as one string.
				texts += (texts == "" ? "" : ",") + entry.Entry;
			}
			return texts;
		}

		// A folder loads in file-name order, sessions alternate white and light gray.
		[Fact]
		public void FolderLoadsWithSessionsInAlternatingColours()
		{
			LogQueryResults results = Load(dir);

			Assert.Equal(dir, results.LogDirectoryLocation);
			Assert.Equal(9, results.LogEntries.Count);
			ArrayList sessions = new ArrayList();
			foreach (LogSession session in results.LogSessions)
			{
				sessions.Add(session.SessionID);
			}
			// -1 is the All Sessions entry, listed ahead of the sessions found in the files.
			Assert.Equal(new int[] { -1, 4, 5, 6, 7 }, (int[])sessions.ToArray(typeof(int)));
			Assert.Equal("All Sessions", results.LogSessions[0].ToString());
			Assert.EndsWith("(Active Session)", results.LastSession.ToString());

			ArrayList shown = Run(results, Query(QueryType.AllDates));
			Assert.Equal("alpha one,beta two,alpha three,Beta Four,gamma five,beta six,alpha seven,alpha eight,gamma nine", Texts(shown));
			// Colours follow sessions in order: session 4 white (2 rows), 5 light gray (3), 6
			// white (2), 7 light gray (2).
			Color[] colours = { Color.White, Color.White, Color.LightGray, Color.LightGray, Color.LightGray, Color.White, Color.White, Color.LightGray, Color.LightGray };
			for (int i = 0; i < colours.Length; i++)
			{
				Assert.Equal(colours[i], ((LogEntry)shown[i]).BackColor);
			}
			// A missing folder makes LoadLogs return false.
			Assert.False(new LogQueryResults().LoadLogs(Path.Combine(dir, "missing"), 0));
		}

		// The filter types in the order the filter type list shows them.
		[Fact]
		public void QueryTypesInTheFilterListOrder()
		{
			// Enum.GetValues returns members sorted by value, so this pins both the order and the
			// numbering.
			Assert.Equal(new QueryType[] { QueryType.AllDates, QueryType.OnDate, QueryType.AfterDate, QueryType.AfterTimestamp, QueryType.DateRange,
				QueryType.TimestampRange, QueryType.PreviousDays, QueryType.Session, QueryType.ActiveSession }, (QueryType[])Enum.GetValues(typeof(QueryType)));
		}

		// The date branches, with start and end set as RefreshQuery sets them.
		[Fact]
		public void DateFiltersPickTheirDays()
		{
			LogQueryResults results = Load(dir);
			DateTime day1 = day0.AddDays(1);

			LogQueryCriteria onDate = Query(QueryType.OnDate);
			// OnDate uses both start and end, from day1 midnight to the end of day1, so only
			// day1's two rows pass.
			onDate.StartDateTime = day1;
			onDate.EndDateTime = day1 + LogQueryCriteria.EndOfDay;
			Assert.Equal("Beta Four,gamma five", Texts(Run(results, onDate)));

			LogQueryCriteria afterDate = Query(QueryType.AfterDate);
			// AfterDate from day2 midnight takes day2 and day3.
			afterDate.StartDateTime = day0.AddDays(2);
			Assert.Equal("beta six,alpha seven,alpha eight,gamma nine", Texts(Run(results, afterDate)));

			LogQueryCriteria afterTimestamp = Query(QueryType.AfterTimestamp);
			// AfterTimestamp at day1 10:00 drops Beta Four at 8:00 and keeps gamma five at 12:00.
			afterTimestamp.StartDateTime = day1.AddHours(10);
			Assert.Equal("gamma five,beta six,alpha seven,alpha eight,gamma nine", Texts(Run(results, afterTimestamp)));

			LogQueryCriteria dateRange = Query(QueryType.DateRange);
			dateRange.StartDateTime = day0;
			dateRange.EndDateTime = day1 + LogQueryCriteria.EndOfDay;
			Assert.Equal("alpha one,beta two,alpha three,Beta Four,gamma five", Texts(Run(results, dateRange)));

			LogQueryCriteria timestampRange = Query(QueryType.TimestampRange);
			// Both bounds are inclusive: beta two sits exactly at day0 9:00 and Beta Four exactly
			// at day1 8:00.
			timestampRange.StartDateTime = day0.AddHours(9);
			timestampRange.EndDateTime = day1.AddHours(8);
			Assert.Equal("beta two,alpha three,Beta Four", Texts(Run(results, timestampRange)));

			LogQueryCriteria previousDays = Query(QueryType.PreviousDays);
			// PreviousDays 1 takes yesterday and today (day2 and day3); 0 takes today only.
			previousDays.PreviousDays = 1;
			Assert.Equal("beta six,alpha seven,alpha eight,gamma nine", Texts(Run(results, previousDays)));
			previousDays.PreviousDays = 0;
			Assert.Equal("alpha eight,gamma nine", Texts(Run(results, previousDays)));
		}

		// An end before the start is refused with the status bar's message.
		[Fact]
		public void RangeEndingBeforeItsStartIsRefused()
		{
			LogQueryResults results = Load(dir);
			LogQueryCriteria range = Query(QueryType.DateRange);
			range.StartDateTime = day0.AddDays(2);
			range.EndDateTime = day0;
			string error = "";

			Assert.False(results.ExecuteQuery(range, ref error));
			Assert.Equal("Error: End Date/Time is before the Start Date/Time", error);
		}

		// A chosen session, "All Sessions" (-1), and the active (last) session.
		[Fact]
		public void SessionFiltersPickTheirSession()
		{
			LogQueryResults results = Load(dir);

			LogQueryCriteria session = Query(QueryType.Session);
			session.QuerySessionID = 5;
			Assert.Equal("alpha three,Beta Four,gamma five", Texts(Run(results, session)));
			// Session 5 spans three rows, one on day0 and two on day1, so EndingRow minus
			// StartingRow is 3.
			Assert.Equal(3, results.GetSession(5).EndingRow - results.GetSession(5).StartingRow);

			session.QuerySessionID = -1;
			// -1 selects every session, giving all nine rows.
			Assert.Equal(9, Run(results, session).Count);

			LogQueryCriteria active = Query(QueryType.ActiveSession);
			// Taken from LastSession, here session 7.
			active.QuerySessionID = results.LastSession.SessionID;
			Assert.Equal("alpha eight,gamma nine", Texts(Run(results, active)));
		}

		// Entry types, the application name/file/function lists and the message text.
		[Fact]
		public void TypeListAndTextFiltersNarrowTheRows()
		{
			LogQueryResults results = Load(dir);

			LogQueryCriteria types = Query(QueryType.AllDates);
			// The type filter is a sum of LogEntryType values, here Error and Fatal.
			types.LogEntryTypeFilter = (int)LogEntryType.Error + (int)LogEntryType.Fatal;
			Assert.Equal("Beta Four,gamma five,alpha seven", Texts(Run(results, types)));

			LogQueryCriteria all = Query(QueryType.AllDates);
			// Unchecking All and checking AppB keeps only AppB rows. The file list then shows only
			// files AppB uses: a.cs is hidden, and c.cs is visible through gamma nine.
			results.DicNames["All"].CheckedItem = false;
			results.DicNames["AppB"].CheckedItem = true;
			Assert.Equal("beta two,Beta Four,beta six,gamma nine", Texts(Run(results, all)));
			Assert.False(results.DicFiles["a.cs"].Visible);
			Assert.True(results.DicFiles["c.cs"].Visible);

			results.DicNames["All"].CheckedItem = true;
			// With names back on All, file c.cs picks gamma five (AppA) and gamma nine (AppB).
			results.DicFiles["All"].CheckedItem = false;
			results.DicFiles["c.cs"].CheckedItem = true;
			Assert.Equal("gamma five,gamma nine", Texts(Run(results, all)));

			results.DicFiles["All"].CheckedItem = true;
			results.DicFunctions["All"].CheckedItem = false;
			results.DicFunctions["Stop"].CheckedItem = true;
			Assert.Equal("Beta Four,alpha seven", Texts(Run(results, all)));

			results.DicFunctions["All"].CheckedItem = true;
			LogQueryCriteria text = Query(QueryType.AllDates);
			text.MessageText = "BETA";
			// Message text matching ignores case, so BETA finds beta and Beta.
			Assert.Equal("beta two,Beta Four,beta six", Texts(Run(results, text)));

			// A name set through the indexer is listed like an added one.
			results.DicNames["AppZ"] = new LogFilterItem("AppZ", false, true, true);
			Assert.Equal("AppZ", results.DicNames.OrderedKeys[results.DicNames.OrderedKeys.Count - 1]);
		}

		// Saved filters (with the protected default filter) come back after a restart.
		[Fact]
		public void SavedFiltersSurviveARestart()
		{
			string file = Path.Combine(dir, "LogViewerSettings.xml");
			LogViewerSettings settings = LogViewerSettings.Load(file);
			// Loading a file that does not exist yet gives empty settings.
			Assert.Empty(settings.SavedQueries);

			LogQueryCriteria defaultQuery = new LogQueryCriteria();
			defaultQuery.Name = "Default Filter";
			defaultQuery.DefaultQuery = true;
			settings.SavedQueries.Add(defaultQuery);
			LogQueryCriteria errors = new LogQueryCriteria();
			errors.Name = "Errors";
			errors.QueryType = QueryType.Session;
			errors.QuerySessionID = 5;
			errors.LogEntryTypeFilter = 8;
			errors.MessageText = "beta";
			errors.ApplicationNames.Add("AppB");
			errors.ApplicationFiles.Add("b.cs");
			errors.ApplicationFunctions.Add("Stop");
			settings.SavedQueries.Add(errors);
			LogQueryCriteria doomed = new LogQueryCriteria();
			doomed.Name = "Doomed";
			settings.SavedQueries.Add(doomed);
			// Renaming after Add still reaches the saved file because the list holds the object
			// itself; Remove drops Doomed before saving.
			errors.Name = "Only Errors";
			settings.SavedQueries.Remove(doomed);
			settings.LastQueryName = "Only Errors";
			settings.Save(file);

			LogViewerSettings loaded = LogViewerSettings.Load(file);
			Assert.Equal("Only Errors", loaded.LastQueryName);
			Assert.Equal(2, loaded.SavedQueries.Count);
			Assert.True(((LogQueryCriteria)loaded.SavedQueries[0]).DefaultQuery);
			Assert.Equal("Default Filter", loaded.SavedQueries[0].ToString());
			LogQueryCriteria back = (LogQueryCriteria)loaded.SavedQueries[1];
			Assert.Equal("Only Errors", back.Name);
			Assert.False(back.DefaultQuery);
			Assert.Equal(QueryType.Session, back.QueryType);
			Assert.Equal(5, back.QuerySessionID);
			Assert.Equal(8, back.LogEntryTypeFilter);
			Assert.Equal("beta", back.MessageText);
			Assert.Equal(new object[] { "AppB" }, back.ApplicationNames.ToArray());
			Assert.Equal(new object[] { "b.cs" }, back.ApplicationFiles.ToArray());
			Assert.Equal(new object[] { "Stop" }, back.ApplicationFunctions.ToArray());
			// Clone carries the function list over.
			Assert.Equal(new object[] { "Stop" }, ((LogQueryCriteria)back.Clone()).ApplicationFunctions.ToArray());
		}

		// The filtered rows exported as LogEntry lines load back from their folder.
		[Fact]
		public void ExportedRowsLoadBack()
		{
			LogQueryResults results = Load(dir);
			LogQueryCriteria errors = Query(QueryType.AllDates);
			errors.LogEntryTypeFilter = (int)LogEntryType.Error;
			ArrayList shown = Run(results, errors);

			string exportDir = Path.Combine(dir, "export");
			Directory.CreateDirectory(exportDir);
			// LogEntry.ToString writes the line format the loader reads, so the two Error rows
			// round-trip.
			using (StreamWriter file = new StreamWriter(Path.Combine(exportDir, "errors.log"), true))
			{
				foreach (LogEntry logEntry in shown)
				{
					file.WriteLine(logEntry.ToString());
				}
			}

			LogQueryResults reloaded = Load(exportDir);
			Assert.Equal("Beta Four,alpha seven", Texts(Run(reloaded, Query(QueryType.AllDates))));
			LogEntry first = (LogEntry)reloaded.LogEntries[0];
			Assert.Equal(5, first.SessionID);
			Assert.Equal(LogEntryType.Error, first.EntryType);
			Assert.Equal(day0.AddDays(1).AddHours(8), first.TimeStamp);
			Assert.Equal("AppB", first.ApplicationName);
			Assert.Equal("b.cs", first.ApplicationFilename);
			Assert.Equal("Stop", first.ApplicationFunction);
			// Three sessions: All Sessions plus 5 and 6.
			Assert.Equal(3, reloaded.LogSessions.Count);

			// The viewer reloads into the same LogQueryResults: the day index starts again too.
			Assert.True(results.LoadLogs(exportDir, 0));
			LogQueryCriteria onDate = Query(QueryType.OnDate);
			onDate.StartDateTime = day0.AddDays(2);
			onDate.EndDateTime = day0.AddDays(2) + LogQueryCriteria.EndOfDay;
			// The export holds only alpha seven on day2, and this query finds just that row after
			// reloading into the same object.
			Assert.Equal("alpha seven", Texts(Run(results, onDate)));
		}

		// The defaults open a usable window; hidden columns and filter panel are kept; the dialogs open.
		[Fact]
		public void ViewSettingsAndDialogs()
		{
			LogViewerSettings settings = new LogViewerSettings();
			Assert.True(settings.ColWidthSession > 0 && settings.ColWidthTimestamp > 0 && settings.ColWidthAppName > 0 && settings.ColWidthFile > 0
				&& settings.ColWidthFunction > 0 && settings.ColWidthLine > 0 && settings.ColWidthMessage > 0 && settings.ColWidthIcon > 0);
			Assert.False(settings.FilterBoxHidden);
			Assert.False(settings.WindowMax);
			Assert.True(settings.WindowSize.Width >= 820 && settings.WindowSize.Height >= 600);
			Assert.Equal(0, settings.MaxLogToLoad);
			Assert.True(settings.LoggingViewMode);
			Assert.True(settings.ShowSessionAlternatingColor);

			string file = Path.Combine(dir, "view.xml");
			// Negating the width, as for a hidden column, survives the round trip: the default 60
			// comes back as -60.
			settings.ColWidthSession = settings.ColWidthSession * -1;
			settings.FilterBoxHidden = true;
			settings.FilterBoxHeight = 200;
			settings.WindowLocation = new Point(10, 20);
			settings.Save(file);
			LogViewerSettings loaded = LogViewerSettings.Load(file);
			Assert.Equal(-60, loaded.ColWidthSession);
			Assert.True(loaded.FilterBoxHidden);
			Assert.Equal(200, loaded.FilterBoxHeight);
			Assert.Equal(new Point(10, 20), loaded.WindowLocation);

			using (LogViewerOptionsDlg options = new LogViewerOptionsDlg(loaded))
			{
				// The dialog holds the settings instance it was given, not a copy.
				Assert.Same(loaded, options.LogViewerSettings);
			}
			using (AboutBoxDlg about = new AboutBoxDlg())
			{
				Assert.StartsWith("About ", about.Text);
			}
			using (SystemInformationDlg information = new SystemInformationDlg())
			{
				Assert.Equal("System Information", information.Text);
			}
		}

		// A live entry runs through the last query; an active-session query follows a new session.
		[Fact]
		public void LiveEntriesFollowTheActiveSession()
		{
			LogQueryResults results = Load(dir);
			LogQueryCriteria active = Query(QueryType.ActiveSession);
			// The active query is bound to session 7 here.
			active.QuerySessionID = results.LastSession.SessionID;
			Run(results, active);

			LogEntry live = new LogEntry("8|Information|" + Stamp(DateTime.Now) + "|AppC|d.cs|Live|1|live entry");
			bool newSession = false;
			// AddEntry returns true when the entry passes the last query. A new session id sets
			// newSession and moves LastSession, and the active-session query follows it, so the
			// live row joins the filtered list after the session 7 rows.
			Assert.True(results.AddEntry(live, ref newSession));
			Assert.True(newSession);
			Assert.Equal(8, results.LastSession.SessionID);
			Assert.Equal(10, results.LogEntries.Count);
			Assert.Equal("alpha eight,gamma nine,live entry", Texts(results.LogEntriesFiltered));
			// A new application name is added to the name list.
			Assert.True(results.DicNames.Contains("AppC"));

			LogQueryCriteria errors = Query(QueryType.AllDates);
			errors.LogEntryTypeFilter = (int)LogEntryType.Error;
			Run(results, errors);
			LogEntry debug = new LogEntry("8|Debug|" + Stamp(DateTime.Now) + "|AppC|d.cs|Live|2|not shown");
			// A Debug entry fails the Error filter and returns false but is still stored;
			// newSession stays false because session 8 already exists.
			Assert.False(results.AddEntry(debug, ref newSession));
			Assert.False(newSession);
			Assert.Equal(11, results.LogEntries.Count);
		}
	}
}
