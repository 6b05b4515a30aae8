/*
 * Each test gets its own fixture. The constructor creates a unique temp folder with an Installed
 * subfolder, makes sure the Apps folder exists and keeps a copy of any existing settings file. It
 * also starts a background UDP responder on a loopback port and publishes that port through the
 * discovery environment variables; Dispose undoes each of these steps. Package writes a zip into
 * Apps, and Wizard writes the catalogue and settings before the form is built, so a test calls
 * Package first when the catalogue must find its file. Pages are hosted in a Form and driven
 * through public calls or, for one private handler, by reflection, with WaitFor pumping messages
 * until background work reports back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Lorritor.Installation.SyveNor;
using NetFwTypeLib;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// The installer wizard (006, SyveNor.exe), one test per job, through its pages and ProcessStep.
	/// The phone system is a UDP responder in the test that answers the ElroZoUtil stand-in's
	/// questions; packages go into the Apps folder beside the running program, where the download
	/// page reads them; the wizard's settings file points at a catalogue of the test. Whatever the
	/// tests add there is taken away again.
	/// </summary>
	public class SyveNorTests : IDisposable
	{
		/// <summary>
		/// The only extension and password the responder answers VALID|true for.
		/// </summary>
		private const string Extension = "1001";
		private const string Password = "1234";

		/// <summary>
		/// A fresh GUID in the name keeps each test instance's files apart.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "SyveNorTests-" + Guid.NewGuid().ToString("N"));
		private readonly string installDirectory;
		private readonly string appsFolder = Path.Combine(Application.StartupPath, "Apps");
		/// <summary>
		/// True only when this fixture created Apps, so Dispose never removes a folder that was
		/// already there.
		/// </summary>
		private readonly bool appsCreated;
		private readonly string settingsFile = AppManagerSettings.GetSettingsFileName();
		/// <summary>
		/// Null when no settings file existed; Dispose then deletes the file instead of restoring
		/// it.
		/// </summary>
		private readonly string settingsBackup;
		/// <summary>
		/// Zip names written by Package, removed from both Apps and the wizard's Download folder in
		/// Dispose.
		/// </summary>
		private readonly List<string> packages = new List<string>();
		/// <summary>
		/// Port 0 lets the system choose a free port. Binding in the field initializer means the
		/// port is known, and requests queue, before the thread starts receiving.
		/// </summary>
		private readonly UdpClient phoneSystem = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
		private readonly Thread phoneSystemThread;

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlopen(string fileName, int flags);

		public SyveNorTests()
		{
			// xunit runs a shadow copy of SyveNor.exe, away from the ElroZoUtil stand-in beside it.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libElroZoUtil.so"), 2);
			}
			installDirectory = Path.Combine(folder, "Installed");
			Directory.CreateDirectory(installDirectory);
			// Checked before CreateDirectory, which would otherwise make it always false.
			appsCreated = !Directory.Exists(appsFolder);
			Directory.CreateDirectory(appsFolder);
			if (File.Exists(settingsFile))
			{
				settingsBackup = File.ReadAllText(settingsFile);
			}

			// A background thread does not keep the test process alive while it is blocked in
			// Receive; it ends when Dispose closes the socket.
			phoneSystemThread = new Thread(AnswerAsThePhoneSystem);
			phoneSystemThread.IsBackground = true;
			phoneSystemThread.Start();
			Environment.SetEnvironmentVariable("LORRITOR_NSP_DISCOVERY", "127.0.0.1");
			// Points discovery at the responder's actual port on loopback.
			Environment.SetEnvironmentVariable("LORRITOR_NSP_DISCOVERY_PORT", ((IPEndPoint)phoneSystem.Client.LocalEndPoint).Port.ToString());
			// ProcessStep.ProcessStatus is static, so each test starts from Running whatever an
			// earlier test left.
			ProcessStep.ProcessStatus = ProcessStep.ProcessStepStatus.Running;
		}

		public void Dispose()
		{
			// Closing first makes the blocked Receive throw, which ends the responder thread.
			phoneSystem.Close();
			Environment.SetEnvironmentVariable("LORRITOR_NSP_DISCOVERY", null);
			Environment.SetEnvironmentVariable("LORRITOR_NSP_DISCOVERY_PORT", null);
			foreach (string package in packages)
			{
				File.Delete(Path.Combine(appsFolder, package));
				File.Delete(Path.Combine(LorritorInstallHelperForm.GetWorkingDirectory(), "Download", package));
			}
			// Apps is removed only if this fixture created it and no other entries remain in it.
			if (appsCreated && Directory.GetFileSystemEntries(appsFolder).Length == 0)
			{
				Directory.Delete(appsFolder);
			}
			if (settingsBackup != null)
			{
				File.WriteAllText(settingsFile, settingsBackup);
			}
			else
			{
				File.Delete(settingsFile);
			}
			// Recursive delete of the temp folder, taking the catalogue, Download and Installed
			// contents with it.
			Directory.Delete(folder, true);
		}

		// The phone-system side of the ElroZoUtil stand-in: extension 1001 with password 1234.
		private void AnswerAsThePhoneSystem()
		{
			// Requests are ASCII text split on '|'. One whose first field is DISCOVER gets
			// NSP|Test NSP. Any other is treated as a check with the extension in field 1 and the
			// password in field 2, so X|1001|1234 gets VALID|true and X|1001|9999 gets
			// VALID|false. Any exception ends the loop, including the one Receive throws once the
			// socket is closed and an index error from a request with fewer than three fields.
			try
			{
				while (true)
				{
					// Receive overwrites this with the sender's endpoint, which the reply is sent
					// back to.
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					string[] request = Encoding.ASCII.GetString(phoneSystem.Receive(ref from)).Split('|');
					string answer = request[0] == "DISCOVER" ? "NSP|Test NSP"
						: "VALID|" + (request[1] == Extension && request[2] == Password ? "true" : "false");
					byte[] bytes = Encoding.ASCII.GetBytes(answer);
					phoneSystem.Send(bytes, bytes.Length, from);
				}
			}
			catch (Exception)
			{
				// closed
			}
		}

		/// <summary>
		/// Sets only the catalogue fields these tests use; an empty script name means there is no
		/// install script to run.
		/// </summary>
		private static ApplicationDefinition Definition(string name, string package, string installFolder, string script)
		{
			ApplicationDefinition ad = new ApplicationDefinition();
			ad.Name = name;
			ad.InstallFileName = package;
			ad.InstallFolder = installFolder;
			ad.InstallScriptFileName = script;
			return ad;
		}

		/// <summary>
		/// One entry in each list, in the text formats the install-script test passes in.
		/// </summary>
		private static InstallationScript Script(string shortcut, string runningApp, string firewallApp)
		{
			InstallationScript script = new InstallationScript();
			script.Shortcuts.Add(shortcut);
			script.RunningApps.Add(runningApp);
			script.FirewallApps.Add(firewallApp);
			return script;
		}

		// A .zip in the Apps folder; entries are name, text, name, text...
		private void Package(string name, params string[] entries)
		{
			using (ZipFile zip = new ZipFile())
			{
				// Entries come in name/text pairs; an odd count indexes past the end of the array.
				for (int i = 0; i < entries.Length; i += 2)
				{
					zip.AddEntry(entries[i], entries[i + 1]);
				}
				zip.Save(Path.Combine(appsFolder, name));
			}
			// Recorded so Dispose deletes the zip from Apps and from the Download folder.
			packages.Add(name);
		}

		// The wizard's settings point at a catalogue of these applications; the new wizard reads it.
		private LorritorInstallHelperForm Wizard(params ApplicationDefinition[] applications)
		{
			ApplicationConfiguration configuration = new ApplicationConfiguration();
			configuration.ApplicationDefinitions.AddRange(applications);
			// Every call writes the same catalogue path and overwrites the shared settings file,
			// so the form built last reads the applications of its own call.
			string catalogue = Path.Combine(folder, "ApplicationConfiguration.xml");
			configuration.Save(catalogue);

			AppManagerSettings settings = new AppManagerSettings();
			// The catalogue's local path, turned into a file URI.
			settings.ApplicationURL = new Uri(catalogue).AbsoluteUri;
			settings.InstallDirectory = installDirectory;
			// The settings folder may not exist yet on a fresh machine.
			Directory.CreateDirectory(Path.GetDirectoryName(settingsFile));
			settings.Save(settingsFile);
			return new LorritorInstallHelperForm();
		}

		/// <summary>
		/// Showing the page docked in a form gives its controls handles and layout; the caller
		/// disposes the form.
		/// </summary>
		private static Form Host(Control page)
		{
			Form host = new Form();
			page.Dock = DockStyle.Fill;
			host.Controls.Add(page);
			host.Show();
			return host;
		}

		/// <summary>
		/// Searches the whole control tree by Name and takes the first match; a missing name
		/// throws.
		/// </summary>
		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Polls for up to 30 seconds, calling DoEvents so events raised on the UI thread are
		/// handled. The final check decides the result, so a condition that turns true just after
		/// the deadline still passes.
		/// </summary>
		private static void WaitFor(Func<bool> condition)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition() && watch.ElapsedMilliseconds < 30000)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(condition(), "timed out");
		}

		/// <summary>
		/// Runs the page's private KeyPress handler by reflection with a null sender; Handled set
		/// to true means the key was refused.
		/// </summary>
		private static bool KeyRefused(NspDiscoveryCtrl page, char key)
		{
			KeyPressEventArgs e = new KeyPressEventArgs(key);
			typeof(NspDiscoveryCtrl).GetMethod("extensionTextBox_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(page, new object[] { null, e });
			return e.Handled;
		}

		[Fact]
		public void PhoneSystemPageFindsThePhoneSystemAndChecksExtensionAndPassword()
		{
			NspDiscoveryCtrl page = new NspDiscoveryCtrl();
			using (Form host = Host(page))
			{
				// The next lines assert at once, so discovery against the responder is expected to
				// have finished when ActivateControl returns.
				page.ActivateControl();

				ListView cabinets = Find<ListView>(page, "cabinetListView");
				Assert.Single(cabinets.Items);
				Assert.Equal("Test NSP", cabinets.Items[0].Text);
				Assert.Equal("127.0.0.1", cabinets.Items[0].SubItems[1].Text);
				Assert.Equal("127.0.0.1", Find<TextBox>(page, "ipAddressTextBox").Text);

				// The extension's first digit is 1 to 6.
				Assert.True(KeyRefused(page, '7'));
				Assert.False(KeyRefused(page, '1'));

				Assert.True(NspDiscoveryCtrl.VerifyExtensionPassword("127.0.0.1", Extension, Password, NspDiscoveryCtrl.AppType.Vip));
				// A check with the wrong password 9999 leaves all three authorization flags false.
				LorritorInstallHelperForm.UpdateApplicationAuthorizationFlags("127.0.0.1", Extension, "9999");
				Assert.False(LorritorInstallHelperForm.GetVipValid() || LorritorInstallHelperForm.GetVvValid() || LorritorInstallHelperForm.GetMmValid());

				// Next with a valid extension and password completes the page.
				Find<TextBox>(page, "extensionTextBox").Text = Extension;
				Find<TextBox>(page, "passwordTextBox").Text = Password;
				// Nullable, so the assertion can tell an event that never fired from one fired
				// with false.
				bool? forward = null;
				page.ProcessCompleted += delegate(bool f) { forward = f; };
				Assert.True(page.MoveNext());
				Assert.True(forward == true);
				Assert.True(LorritorInstallHelperForm.GetVipValid());
				Assert.Equal(Extension, page.Extension);
			}
		}

		[Fact]
		public void PackagesAreCopiedAndUnzippedIntoTheInstallFolder()
		{
			Package("SyveNorTestA.zip", "ReadMe.txt", "A", "bin/Tool.txt", "T");
			using (Wizard(Definition("Test A", "SyveNorTestA.zip", "TestA", "")))
			{
				// The download runs in the background, and the test waits for either event. It
				// then expects the zip unpacked with its subfolder under the definition's
				// InstallFolder, the definition marked InstalledSuccessful, and the count bar at 1
				// of 1.
				DownloadProgressCtrl page = new DownloadProgressCtrl();
				page.DownloadDirectory = Path.Combine(folder, "Download");
				using (Form host = Host(page))
				{
					bool completed = false, failed = false;
					page.ProcessCompleted += delegate(bool forward) { completed = forward; };
					page.ProcessFailed += delegate { failed = true; };
					page.ActivateControl();
					WaitFor(() => completed || failed);

					Assert.True(completed);
					Assert.Equal("A", File.ReadAllText(Path.Combine(installDirectory, "TestA", "ReadMe.txt")));
					Assert.Equal("T", File.ReadAllText(Path.Combine(installDirectory, "TestA", "bin", "Tool.txt")));
					Assert.True(((ApplicationDefinition)LorritorInstallHelperForm.GetCurrentApplicationConfiguration().ApplicationDefinitions[0]).InstalledSuccessful);
					ProgressBar count = Find<ProgressBar>(page, "downloadCountProgressBar");
					Assert.Equal(1, count.Maximum);
					Assert.Equal(1, count.Value);
				}
			}
		}

		[Fact]
		public void PathsThatLeaveTheirFolderAreRefused()
		{
			// A package name that leads out of the Apps folder fails the page before anything is copied.
			using (Wizard(Definition("Test Out", "..\\..\\SyveNorTestOut.zip", "TestOut", "")))
			{
				DownloadProgressCtrl page = new DownloadProgressCtrl();
				page.DownloadDirectory = Path.Combine(folder, "Download");
				bool failed = false;
				page.ProcessFailed += delegate { failed = true; };
				// No form and no wait: the refusal is expected to happen during ActivateControl
				// itself.
				page.ActivateControl();
				Assert.True(failed);
				Assert.False(Directory.Exists(Path.Combine(installDirectory, "TestOut")));
			}

			// An entry that leads out of the install folder is left out; the rest is unzipped.
			Package("SyveNorTestZip.zip", "Inside.txt", "in", "../Escaped.txt", "out");
			using (Wizard(Definition("Test Zip", "SyveNorTestZip.zip", "TestZip", "")))
			{
				DownloadProgressCtrl page = new DownloadProgressCtrl();
				page.DownloadDirectory = Path.Combine(folder, "Download");
				using (Form host = Host(page))
				{
					bool completed = false, failed = false;
					page.ProcessCompleted += delegate(bool forward) { completed = forward; };
					page.ProcessFailed += delegate { failed = true; };
					page.ActivateControl();
					WaitFor(() => completed || failed);

					Assert.True(completed);
					Assert.True(File.Exists(Path.Combine(installDirectory, "TestZip", "Inside.txt")));
					// The ../ entry appears neither in the install root nor in the application's
					// folder.
					Assert.False(File.Exists(Path.Combine(installDirectory, "Escaped.txt")));
					Assert.False(File.Exists(Path.Combine(installDirectory, "TestZip", "Escaped.txt")));
				}
			}
		}

		[Fact]
		public void InstallScriptMakesShortcutsAndFirewallEntriesAndUninstallRemovesThem()
		{
			// The program folder and script are written by hand and the definition is marked
			// installed, so the script page runs without the download page.
			string programFolder = Path.Combine(installDirectory, "TestB");
			string program = Path.Combine(programFolder, "Program.txt");
			Directory.CreateDirectory(programFolder);
			File.WriteAllText(program, "program");
			// The shortcut text is five lines: link name, target relative to the program folder,
			// menu folder, description and arguments. Running and firewall apps are a name and a
			// process or file joined by '|'.
			Script("SyveNor Test Shortcut\nProgram.txt\nSyveNor Test\nA test shortcut\n-x", "SyveNor Test|syvenor-no-such-process",
				"SyveNor Test|Program.txt").Save(Path.Combine(programFolder, "InstallScript.xml"));
			string desktopLink = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "SyveNor Test Shortcut.lnk");
			string menuFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "applications", "SyveNor Test");

			using (Wizard(Definition("Test B", "SyveNorTestB.zip", "TestB", "InstallScript.xml")))
			{
				((ApplicationDefinition)LorritorInstallHelperForm.GetCurrentApplicationConfiguration().ApplicationDefinitions[0]).InstalledSuccessful = true;

				InstallScriptCtrl install = new InstallScriptCtrl();
				bool completed = false;
				install.ProcessCompleted += delegate(bool forward) { completed = forward; };
				install.InstallMode = true;
				install.ActivateControl();
				WaitFor(() => completed);

				// The link is read as plain text holding TargetPath, Description and Arguments
				// lines.
				string link = File.ReadAllText(desktopLink);
				Assert.Contains("TargetPath=" + program, link);
				Assert.Contains("Description=A test shortcut", link);
				Assert.Contains("Arguments=-x", link);
				Assert.True(File.Exists(Path.Combine(menuFolder, "SyveNor Test Shortcut.lnk")));
				// The firewall rule is looked up by the full program path and carries the name
				// from the script.
				INetFwAuthorizedApplication rule = new NetFwMgrClass().LocalPolicy.CurrentProfile.AuthorizedApplications.Item(program);
				Assert.Equal("SyveNor Test", rule.Name);
				Assert.True(rule.Enabled);
				// The running-app entry is recorded unchanged in the app checklist.
				Assert.Contains("SyveNor Test|syvenor-no-such-process", LorritorInstallHelperForm.GetAppChecklist().ToArray());

				InstallScriptCtrl uninstall = new InstallScriptCtrl();
				completed = false;
				uninstall.ProcessCompleted += delegate(bool forward) { completed = forward; };
				uninstall.InstallMode = false;
				uninstall.ActivateControl();
				WaitFor(() => completed);

				// Uninstall removes the desktop link, the menu folder and the whole program
				// folder.
				Assert.False(File.Exists(desktopLink));
				Assert.False(Directory.Exists(menuFolder));
				Assert.False(Directory.Exists(programFolder));
			}
		}

		[Fact]
		public void RunningApplicationsAreFoundByProcessName()
		{
			InstallScriptCtrl page = new InstallScriptCtrl();
			// The upper-cased name of this process is still found, so the name match ignores case.
			Assert.True(page.IsProcessOpen(Process.GetCurrentProcess().ProcessName.ToUpper()));
			Assert.False(page.IsProcessOpen("syvenor-no-such-process"));
		}

		[Fact]
		public void ConsoleCommandsRunThroughCmdBatchFiles()
		{
			string workFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LORRITOR", "LORRITORAppManager");
			ProcessStep step = ProcessStep.CreateConsoleCommandStep("Say hello", "echo hello", folder);
			bool failed = false;
			step.ProcessFailed += delegate { failed = true; };
			// The asserts follow StartProcess directly, so the step is expected to write its batch
			// files and finish before it returns.
			step.StartProcess();

			// The command goes into LorritorCommand.bat, called by a wrapper that records its errorlevel.
			Assert.Equal("echo hello", File.ReadAllText(Path.Combine(workFolder, "LorritorCommand.bat")).Trim());
			string wrapper = File.ReadAllText(Path.Combine(workFolder, "LorritorCommandTemp.bat"));
			Assert.Contains("cd \"" + folder + "\"", wrapper);
			Assert.Contains("LorritorErrorLevel.txt", wrapper);
			// ToString returns the description given to CreateConsoleCommandStep.
			Assert.Equal("Say hello", step.ToString());

			// Batch files need Windows' cmd.exe: elsewhere the step fails.
			bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
			Assert.Equal(windows, step.CompletedSuccess);
			Assert.Equal(!windows, failed);
		}

		[Fact]
		public void WizardGoesBackAndNextToTheEndAndSetsTheExitCode()
		{
			Package("SyveNorTestC.zip", "ReadMe.txt", "C");
			ApplicationDefinition application = Definition("Test C", "SyveNorTestC.zip", "TestC", "");

			// Cancelled before the end: exit code 1.
			using (LorritorInstallHelperForm wizard = Wizard(application))
			{
				wizard.Show();
				// Next is enabled once discovery has filled the first page; cancelling before the
				// end leaves exit code 1.
				WaitFor(() => Find<Button>(wizard, "nextButton").Enabled);
				Find<Button>(wizard, "cancelButton").PerformClick();
				Assert.Equal(1, LorritorInstallHelperForm.GetProgramExit());
			}

			using (LorritorInstallHelperForm wizard = Wizard(application))
			{
				Button back = Find<Button>(wizard, "backButton"), next = Find<Button>(wizard, "nextButton");
				wizard.Show();
				WaitFor(() => next.Enabled);
				// Back stays disabled on the first page.
				Assert.False(back.Enabled);
				Assert.Equal("127.0.0.1", Find<TextBox>(wizard, "ipAddressTextBox").Text);
				Find<TextBox>(wizard, "extensionTextBox").Text = Extension;
				Find<TextBox>(wizard, "passwordTextBox").Text = Password;

				// With a valid extension and password, Next opens the application list with the
				// catalogue's one entry checked.
				next.PerformClick();
				CheckedListBox applications = Find<CheckedListBox>(wizard, "appCheckedListBox");
				Assert.True(applications.Visible);
				Assert.Equal("Test C", applications.Items[0].ToString());
				Assert.True(applications.GetItemChecked(0));

				// Going back and then forward again returns to the same application list.
				back.PerformClick();
				Assert.True(Find<NspDiscoveryCtrl>(wizard, "nspDiscoveryCtrl").Visible);
				next.PerformClick();
				Assert.True(applications.Visible);

				// Install: copy and unzip, run the (empty) script, and finish.
				next.PerformClick();
				Label finished = Find<Label>(wizard, "finishedLabel");
				WaitFor(() => finished.Visible);
				Assert.Equal("The LORRITOR App Manager has completed.", finished.Text);
				Assert.True(File.Exists(Path.Combine(installDirectory, "TestC", "ReadMe.txt")));
				Assert.Equal(0, LorritorInstallHelperForm.GetProgramExit());
				// Cancel on the finished page leaves exit code 0.
				Find<Button>(wizard, "cancelButton").PerformClick();
				Assert.Equal(0, LorritorInstallHelperForm.GetProgramExit());
			}
		}
	}
}
