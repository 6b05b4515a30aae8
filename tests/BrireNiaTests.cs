/*
 * Tests the test client (009): its settings file, its start-up outcomes, its File > Exit handling,
 * its build config and its activity-log export. StartUp copies BrireNia.exe and its DLLs into a
 * temp folder, writes a RunLocal settings file naming the service port, and runs it under mono. It
 * then closes the first new X11 top-level window whose name passes the predicate, and returns the
 * collected output and exit code. FakeService is a RealProxy over ICoreTapiServer that records
 * every call; its static Port registers the remoting channel on first use. Tests attach its Server
 * to CoreTapiServer before a run and detach it afterwards, so that shared state must not be
 * touched by two tests at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Lorritor.Applications.BrireNia.TestClient;
using Lorritor.Applications.BrireNia.TestControls;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// The test client (009). Start-up runs BrireNia.exe itself (a copy with its own RunLocal
	/// port) under the display the tests run in, and closes the window it ends on (the message box
	/// or the challenge) the way a window manager would; the core service it reaches is 003's
	/// CoreTapiServer served from here, with or without a server attached.
	/// </summary>
	[Collection("BrireNia start-up")]
	public class BrireNiaTests
	{
		/// <summary>
		/// Matches a lower-case GUID in 8-4-4-4-12 hex form, the name the challenge window is
		/// checked against.
		/// </summary>
		private static readonly Regex GuidName = new Regex("^[0-9a-f]{8}(-[0-9a-f]{4}){3}-[0-9a-f]{12}$");

		[Fact]
		public void SettingsRoundTrip()
		{
			string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".xml");
			TestClientUtilitySettings settings = new TestClientUtilitySettings();
			settings.WindowLocation = new Point(40, 30);
			settings.WindowSize = new Size(900, 700);
			settings.WindowMax = true;
			settings.SelectedTab = 5;
			settings.AutoLaunch = true;
			try
			{
				settings.Save(file);
				TestClientUtilitySettings loaded = TestClientUtilitySettings.Load(file);

				Assert.Equal(new Point(40, 30), loaded.WindowLocation);
				Assert.Equal(new Size(900, 700), loaded.WindowSize);
				Assert.True(loaded.WindowMax);
				Assert.Equal(5, loaded.SelectedTab);
				Assert.True(loaded.AutoLaunch);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void SettingsWithoutAFileOpenTheDesignerWindowOnTheFirstTab()
		{
			TestClientUtilitySettings settings = TestClientUtilitySettings.Load(Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".xml"));

			Assert.Equal(new Size(832, 671), settings.WindowSize);
			Assert.Equal(0, settings.SelectedTab);
			Assert.False(settings.WindowMax);
			Assert.False(settings.AutoLaunch);
		}

		[Fact]
		public void ConnectRefusedSaysItCannotConnect()
		{
			// A port just released by FreePort has no listener, so the connect is refused; only a
			// new window with an empty name (the message box) is closed.
			StartUp run = StartUp.Run(FreePort(), name => name == "");

			Assert.True(run.WindowClosed, "exit " + run.ExitCode + ": " + run.Output);
			Assert.Contains("CoreTapi Initialization Failed", run.Output);
			Assert.DoesNotContain("Tries - ", run.Output);
			Assert.Equal(0, run.ExitCode);
		}

		[Fact]
		public void ConnectFailedSaysItCannotConnect()
		{
			FakeService.Calls.Clear();
			// Reading FakeService.Port registers the channel, so the port listens, but no server
			// is attached; the expected result is a single failed try.
			CoreTapiServer.DetachServer();
			StartUp run = StartUp.Run(FakeService.Port, name => name == "");

			Assert.True(run.WindowClosed, "exit " + run.ExitCode + ": " + run.Output);
			Assert.Contains("Unable to connect to LORRITOR Phone System.  Tries - 1", run.Output);
			Assert.Equal(0, run.ExitCode);
		}

		[Fact]
		public void ChallengeRejectedEndsWithCodeZero()
		{
			FakeService.Calls.Clear();
			CoreTapiServer.AttachServer(FakeService.Server);
			try
			{
				// Closing the GUID-named challenge window rejects it, and the client then
				// unregisters, giving exactly the three calls below in order.
				StartUp run = StartUp.Run(FakeService.Port, name => GuidName.IsMatch(name));

				Assert.True(run.WindowClosed, "exit " + run.ExitCode + ": " + run.Output);
				Assert.Equal(0, run.ExitCode);
				lock (FakeService.Calls)
				{
					Assert.Equal(new[] { "RegisterClient " + Environment.UserName + " {DEB3DED9-4820-4f73-B3DA-5DA941DAB006}", "GetExtensionSettings", "UnregisterClient" }, FakeService.Calls.ToArray());
				}
			}
			finally
			{
				CoreTapiServer.DetachServer();
			}
		}

		[Fact]
		public void FileExitSavesTheWindowSettings()
		{
			// Deleted first, so the SelectedTab read at the end can only come from the save done
			// by this run's exit.
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LORRITOR", "LorritorTesting", "TestClientUtilitySettings.xml");
			File.Delete(file);
			CoreTapiServer.AttachServer(FakeService.Server);
			// Points ElroZoTapi's static server at the fake service, so the form's calls reach
			// FakeService in this process.
			BrivaZoRunTests.UseService(FakeService.Port);
			try
			{
				using (TestClientUtilityForm form = new TestClientUtilityForm())
				{
					// The tab is selected before Exit is clicked, so the saved settings carry tab
					// 3; Application.Run returns once the form closes.
					form.Shown += (sender, e) =>
					{
						((TabControl)form.Controls.Find("tabControl", true)[0]).SelectedIndex = 3;
						((ToolStripMenuItem)form.MainMenuStrip.Items["fileToolStripMenuItem"]).DropDownItems["exitToolStripMenuItem"].PerformClick();
					};
					Application.Run(form);
				}
			}
			finally
			{
				CoreTapiServer.DetachServer();
			}

			Assert.Equal(3, TestClientUtilitySettings.Load(file).SelectedTab);
		}

		[Fact]
		public void BuildMapsUser32ToTheStandInBesideTheRedirects()
		{
			XmlDocument config = new XmlDocument();
			config.Load(typeof(TestClientUtilityForm).Assembly.Location + ".config");

			Assert.Equal("libuser32stub.so", config.SelectSingleNode("/configuration/dllmap[@dll='user32']/@target").Value);
			Assert.NotNull(config.SelectSingleNode("//*[local-name()='bindingRedirect']"));
		}

		[Fact]
		public void SaveActivityLogWritesTheLogAndCancelWritesNothing()
		{
			string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			string cancelled = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			string shown = null;
			using (TapiTestDlg dlg = new TapiTestDlg())
			{
				// Each export click opens a modal save dialog and blocks, so the answer timer is
				// started before the click and runs inside that dialog's message loop.
				dlg.Shown += (sender, e) =>
				{
					shown = dlg.Controls.Find("rtbActivity", true)[0].Text;
					AnswerSaveDialog(saved, "Save");
					((Button)dlg.Controls.Find("btnExport", true)[0]).PerformClick();
					AnswerSaveDialog(cancelled, "Cancel");
					((Button)dlg.Controls.Find("btnExport", true)[0]).PerformClick();
					dlg.Close();
				};
				dlg.ShowDialog();
			}

			try
			{
				Assert.Contains("TAPI Tester started;", shown);
				Assert.Equal(shown, File.ReadAllText(saved));
				// Cancel must leave no file behind, which is why only the saved file is deleted.
				Assert.False(File.Exists(cancelled));
			}
			finally
			{
				File.Delete(saved);
			}
		}

		/// <summary>Once the save dialog shows, types the file name and presses the button.</summary>
		private static void AnswerSaveDialog(string fileName, string button)
		{
			// A Windows Forms timer ticks on the UI thread, so it fires inside the modal dialog's
			// loop; it polls every 200 ms until the dialog titled below is open.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += (sender, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Save Activity Log...");
				if (dialog != null)
				{
					// Disposed at once, so each timer answers exactly one dialog.
					timer.Dispose();
					// The combo box with DropDown style is the editable file-name box.
					dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
					dialog.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
				}
			};
			timer.Start();
		}

		internal static int FreePort()
		{
			// Port 0 lets the OS choose a port; it is free once the listener stops, though nothing
			// holds it after that.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// The core service's remoting end (what 004 serves) on a port of its own. Server answers
		/// RegisterClient with a free callback port, GetExtensionSettings with new settings and
		/// the rest with defaults, and writes each call down.
		/// </summary>
		private class FakeService : RealProxy
		{
			public static readonly List<string> Calls = new List<string>();
			/// <summary>
			/// Every call on this proxy lands in Invoke.
			/// </summary>
			public static readonly ICoreTapiServer Server = (ICoreTapiServer)new FakeService().GetTransparentProxy();
			public static readonly int Port = Serve();

			private FakeService() : base(typeof(ICoreTapiServer)) { }

			private static int Serve()
			{
				int port = FreePort();
				IDictionary props = new Hashtable();
				// The channel name includes the port, so it cannot clash with another registered
				// channel.
				props["name"] = "brirenia-tests-" + port;
				props["port"] = port.ToString();
				props["bindTo"] = "127.0.0.1";
				ChannelServices.RegisterChannel(new TcpChannel(props, null, null), false);
				RemotingConfiguration.RegisterWellKnownServiceType(typeof(CoreTapiServer), "BrivaZoUri", WellKnownObjectMode.Singleton);
				return port;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
				lock (Calls)
				{
					// Only RegisterClient is recorded with its user and identifier arguments; the
					// other calls are recorded by name alone.
					Calls.Add(call.MethodName == "RegisterClient" ? "RegisterClient " + call.GetArg(0) + " " + call.GetArg(1) : call.MethodName);
				}

				// A RegisterClient call gets a fresh free port as its callback port,
				// ExtensionSettings gets a new object and other value types get their default
				// (false, 0). Void and other reference types return null.
				object result = null;
				if (call.MethodName == "RegisterClient")
					result = FreePort();
				else if (returnType == typeof(ExtensionSettings))
					result = new ExtensionSettings();
				else if (returnType.IsValueType && returnType != typeof(void))
					result = Activator.CreateInstance(returnType);
				// The call's own arguments are passed back as the out arguments.
				return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
			}
		}

		/// <summary>
		/// One start of BrireNia.exe: a copy in a folder of its own whose RunLocal names the
		/// service port, run with its log on stdout; the first new window whose name passes is
		/// closed (WM_DELETE_WINDOW) once it shows.
		/// </summary>
		private class StartUp
		{
			public string Output;
			public int ExitCode = -1;
			public bool WindowClosed;

			public static StartUp Run(int port, Predicate<string> windowName)
			{
				string from = AppDomain.CurrentDomain.BaseDirectory;
				string dir = Path.Combine(Path.GetTempPath(), "brirenia-" + System.Guid.NewGuid());
				// RunLocal must exist before the settings file is saved into it.
				Directory.CreateDirectory(Path.Combine(dir, "RunLocal"));
				foreach (string file in Directory.GetFiles(from))
				{
					// Files starting with BrireNia.exe also take in its .config, which carries the
					// dllmap the client needs.
					if (file.EndsWith(".dll") || Path.GetFileName(file).StartsWith("BrireNia.exe"))
						File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
				}
				ElroZoSettings settings = new ElroZoSettings();
				settings.Connection = port;
				settings.Save(Path.Combine(dir, "RunLocal", "CoreTapiSettings.xml"));

				StartUp run = new StartUp();
				StringBuilder output = new StringBuilder();
				ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "BrireNia.exe") + "\"");
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				info.RedirectStandardError = true;
				info.EnvironmentVariables["MONO_IOMAP"] = "all";
				info.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
				// Its single-instance lock lives in the temp folder: a folder of its own.
				info.EnvironmentVariables["TMPDIR"] = dir;
				// Snapshot of the windows already open, so only windows the new process opens can
				// be closed.
				List<IntPtr> before = X11Windows.TopWindows();
				using (Process process = Process.Start(info))
				{
					process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
					process.ErrorDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
					process.BeginOutputReadLine();
					process.BeginErrorReadLine();
					// Polls every 500 ms for at most 120 rounds (60 s), stopping once a window is
					// closed or the process has ended.
					for (int i = 0; i < 120 && !run.WindowClosed && !process.HasExited; i++)
					{
						Thread.Sleep(500);
						foreach (IntPtr window in X11Windows.TopWindows())
						{
							if (!before.Contains(window) && X11Windows.IsViewable(window) && X11Windows.Name(window) != null && windowName(X11Windows.Name(window)))
							{
								X11Windows.Close(window);
								run.WindowClosed = true;
								break;
							}
						}
					}
					// After the timed wait, the untimed WaitForExit also waits for the redirected
					// streams to drain, so Output is complete; on a timeout the process is killed
					// and ExitCode stays -1.
					if (process.WaitForExit(30000))
					{
						process.WaitForExit();
						run.ExitCode = process.ExitCode;
					}
					else
						process.Kill();
				}
				lock (output)
					run.Output = output.ToString();
				// Removes the copy, its RunLocal folder and the temp folder used for its
				// single-instance lock.
				Directory.Delete(dir, true);
				return run;
			}
		}
	}

	/// <summary>
	/// Start-ups share the X display, FakeService's call list and CoreTapiServer's attached server,
	/// so the tests in this collection run one at a time.
	/// </summary>
	[CollectionDefinition("BrireNia start-up", DisableParallelization = true)]
	public class BrireNiaStartUpCollection
	{
	}
}
