/*
 * Runs the logging service inside the test process through Program.Start and Program.Stop, and
 * checks that entries written through the static Log class reach the service's log files with the
 * fields Log fills in. Each test starts the service on a new temporary folder and copies the
 * LogSettings.xml that Log reads into it, so both sides use the same ports. The test then logs,
 * stops the service, and only after that reads the .log files back by matching the entry text. The
 * class also implements ILogViewer, so one test can register a viewing channel and collect the
 * entries the service pushes back into viewed. Dispose removes the last folder.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.LoggingService;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// Log and the logging service run alone: Log is process-wide, so no other test may log meanwhile.
	/// </summary>
	[CollectionDefinition("LoggingService", DisableParallelization = true)]
	public class LoggingServiceCollection
	{
	}

	/// <summary>
	/// The logging jobs through Log and the service (Program.Start/Stop) in this process. Log reads its
	/// ports from the common application data LogSettings.xml (the test host has no RunLocal), so the
	/// service gets the same file's ports: the defaults 14300/14301 unless that file says otherwise.
	/// </summary>
	[Collection("LoggingService")]
	public class LoggingServiceTests : ILogViewer, IDisposable
	{
		/// <summary>
		/// Holds the entries pushed through LogNotification. It is synchronized because the
		/// remoting callback adds to it on another thread while the test polls Count.
		/// </summary>
		private ArrayList viewed = ArrayList.Synchronized(new ArrayList());
		/// <summary>
		/// Static, so the well-known LogViewing type is registered once per application domain and
		/// not once per test instance; xUnit creates a new instance for every test.
		/// </summary>
		private static bool viewingRegistered = false;
		/// <summary>
		/// The folder made by the last StartService and deleted by Dispose. It stays null when a
		/// test never starts the service.
		/// </summary>
		private string directory;

		public void Dispose()
		{
			if (directory != null)
			{
				// The delete is recursive, so the Logs subfolder and the copied settings file go
				// with the folder.
				Directory.Delete(directory, true);
			}
		}

		void ILogViewer.LogNotification(LogEntry logEntry)
		{
			viewed.Add(logEntry);
		}

		private string StartService()
		{
			// The GUID in the folder name gives each test its own folder, so ReadLogged cannot
			// match lines written by an earlier test.
			directory = Path.Combine(Path.GetTempPath(), "LoggingServiceTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(directory);
			// The service reads LogSettings.xml from the folder it is given. Copying the file Log
			// reads makes both sides agree on ports; with no such file, both use their defaults.
			string settings = Path.Combine(Log.GetLogSettingsDirectory(), "LogSettings.xml");
			if (File.Exists(settings))
			{
				File.Copy(settings, Path.Combine(directory, "LogSettings.xml"));
			}
			Program.Start(directory);
			// Failures are thrown, so the retry pause after another test's failed call is skipped.
			Log.RethrowExceptions = true;
			return directory;
		}

		private static void StopService()
		{
			// Reset before stopping, so the throwing mode does not carry over to the next test,
			// which may log while no service is running.
			Log.RethrowExceptions = false;
			Program.Stop();
		}

		/// <summary>
		/// The logged entry with this text, read back from the service's log files.
		/// </summary>
		private static LogEntry ReadLogged(string directory, string text)
		{
			// Only *.log files in the Logs subfolder are searched. Sorting them by name keeps the
			// search order stable.
			string[] files = Directory.GetFiles(Path.Combine(directory, "Logs"), "*.log");
			Array.Sort(files);
			foreach (string file in files)
			{
				foreach (string line in File.ReadAllLines(file))
				{
					// A line ends with '|' followed by the entry text, so a suffix match finds the
					// entry. The first match wins, LogEntry parses the whole line back into its
					// fields, and null means no line matched.
					if (line.EndsWith("|" + text))
					{
						return new LogEntry(line);
					}
				}
			}
			return null;
		}

		[Fact]
		public void EntryLandsInServiceFolder()
		{
			string directory = StartService();
			try
			{
				Log.OutputWarning("job 1 entry");
			}
			finally
			{
				// The files are read only after Stop. The finally stops the service even when
				// OutputWarning throws, which it can because RethrowExceptions is on.
				StopService();
			}

			LogEntry entry = ReadLogged(directory, "job 1 entry");
			Assert.NotNull(entry);
			// Session 0 is expected because this test never calls IncrementSessionID.
			Assert.Equal(0, entry.SessionID);
			Assert.Equal(LogEntryType.Warning, entry.EntryType);
			Assert.Equal(Log.LoggingApplicationName, entry.ApplicationName);
			// The function name comes from the caller's stack frame, so it is this test method's
			// name.
			Assert.Equal("EntryLandsInServiceFolder", entry.ApplicationFunction);
			// File and line come from the debug symbols, which mono loads only with --debug
			// (MONO_ENV_OPTIONS=--debug); without them Log sends "" and 0.
			if (new StackFrame(0, true).GetFileName() != null)
			{
				// The expected file name has no path and is lower case.
				Assert.Equal("loggingservicetests.cs", entry.ApplicationFilename);
				Assert.True(entry.ApplicationLineNumber > 0);
			}
		}

		[Fact]
		public void AvailableOnlyWithService()
		{
			// Checked before StartService: with no service, IsLoggingAvailable is false and
			// OutputError must return without failing the test.
			Assert.False(Log.IsLoggingAvailable());
			Log.OutputError("job 2 entry without service");

			string directory = StartService();
			try
			{
				Assert.True(Log.IsLoggingAvailable());
				// While the service runs, Log reports the Logs subfolder of the folder passed to
				// Program.Start.
				Assert.Equal(Path.Combine(directory, "Logs"), Log.GetLoggingDirectory());
			}
			finally
			{
				StopService();
			}

			Assert.False(Log.IsLoggingAvailable());
		}

		[Fact]
		public void SubscribedPausedAndNewSession()
		{
			string directory = StartService();
			// A TCP channel on the viewing port, bound to loopback, lets the service call back
			// into this process. Its own name keeps it apart from other registered channels.
			IDictionary properties = new Hashtable();
			properties["name"] = "tcp-logviewing-test";
			properties["port"] = Log.GetLogViewingConnectionPort();
			properties["bindTo"] = "127.0.0.1";
			TcpChannel viewingChannel = new TcpChannel(properties, null, null);
			ChannelServices.RegisterChannel(viewingChannel, false);
			if (!viewingRegistered)
			{
				RemotingConfiguration.RegisterWellKnownServiceType(typeof(LogViewing), "LORRITORLogViewingUri", WellKnownObjectMode.Singleton);
				viewingRegistered = true;
			}
			// From here on, LogNotification receives the entries the service pushes.
			LogViewerProxyCallback.AttachViewer(this);
			int session;
			try
			{
				Log.SetSubscription(true);
				// While processing is paused, entries are held back. After half a second, neither
				// the viewer nor the log file may have the entry.
				Log.PauseLogProcessing(true);
				// Returns the new session number. Starting from 0 this gives 1, which is checked
				// after the finally.
				session = Log.IncrementSessionID(false);
				Log.OutputInfo("job 3 entry");
				Thread.Sleep(500);
				Assert.Empty(viewed);
				Assert.Null(ReadLogged(directory, "job 3 entry"));

				// Unpausing releases the held entry. The loop waits for the callback for up to 50
				// × 100 ms = 5 s.
				Log.PauseLogProcessing(false);
				for (int wait = 0; wait < 50 && viewed.Count == 0; wait++)
				{
					Thread.Sleep(100);
				}
				Log.SetSubscription(false);
			}
			finally
			{
				// The viewer is detached and the channel unregistered before the service stops, so
				// the next test can register a channel on the same port.
				LogViewerProxyCallback.DetachViewer();
				ChannelServices.UnregisterChannel(viewingChannel);
				StopService();
			}

			// Exactly one notification must arrive, carrying the new session, and the entry in the
			// file must carry the same session.
			Assert.Equal(1, session);
			LogEntry shown = (LogEntry)Assert.Single(viewed);
			Assert.Equal("job 3 entry", shown.Entry);
			Assert.Equal(session, shown.SessionID);
			Assert.Equal(session, ReadLogged(directory, "job 3 entry").SessionID);
		}

		[Fact]
		public void NamedPipesDeliverAsRemoting()
		{
			string directory = StartService();
			try
			{
				// One entry per protocol. Both go through LogBoth, so the function name and line
				// number should match between them.
				LogBoth(Log.LoggingProtocol.UseRemoting);
				LogBoth(Log.LoggingProtocol.UseNamedPipes);
			}
			finally
			{
				// Restored in the finally, so later tests log over remoting even if a call above
				// throws.
				Log.LogMessagingProtocol = Log.LoggingProtocol.UseRemoting;
				StopService();
			}

			LogEntry byRemoting = ReadLogged(directory, "job 4 entry by UseRemoting");
			LogEntry byPipes = ReadLogged(directory, "job 4 entry by UseNamedPipes");
			Assert.NotNull(byPipes);
			Assert.Equal(byRemoting.SessionID, byPipes.SessionID);
			Assert.Equal(LogEntryType.Error, byPipes.EntryType);
			Assert.Equal(byRemoting.ApplicationName, byPipes.ApplicationName);
			Assert.Equal(byRemoting.ApplicationFilename, byPipes.ApplicationFilename);
			Assert.Equal("LogBoth", byPipes.ApplicationFunction);
			Assert.Equal(byRemoting.ApplicationLineNumber, byPipes.ApplicationLineNumber);
		}

		/// <summary>
		/// A single call site for both protocols: the two entries differ only in their text, so any
		/// other field that differs comes from the protocol.
		/// </summary>
		private static void LogBoth(Log.LoggingProtocol protocol)
		{
			Log.LogMessagingProtocol = protocol;
			Log.OutputError("job 4 entry by " + protocol);
		}
	}
}
