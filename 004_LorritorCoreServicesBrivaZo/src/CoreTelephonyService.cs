#region using
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Drawing;
using System.Data.SQLite;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Microsoft.Win32;

using System.ServiceProcess;

using Lorritor.CoreServices.ElroZo;
using Lorritor.CoreServices.ElroZo.Logging;


#endregion using

namespace Lorritor.CoreServices.BrivaZo {
	/// <summary>
	/// Runs either under the service control manager or, with /app, as a desktop application with a
	/// status window. Install, uninstall and help arguments end the process without starting either
	/// mode.
	/// </summary>
	public class CoreTelephonyService : ServiceBase {
		#region constants
		/// <summary>
		/// constant name of the service
		/// </summary>
		public const string serviceName = "LORRITOR Core Telephony Service";
		/// <summary>
		/// constant display name of the service
		/// </summary>
		public const string serviceDisplayName = "LORRITOR Core Telephony Service";
		/// <summary>
		/// constant service description
		/// </summary>
		public const string serviceDescription = "Manage communication between the PC and the LORRITOR Phone Switch.";
		#endregion constants
		#region variables
		/// <summary>
		/// Event log object
		/// </summary>
		private System.Diagnostics.EventLog eventLog;
		/// <summary>
		/// CoreTelephony service dialog
		/// </summary>
		protected CoreTelephonyDlg dlg = null;
		/// <summary>
		/// Set to true if in service mode, set to false for application mode
		/// </summary>
		private bool runAsService = true;
		/// <summary>
		/// Display name of the service
		/// </summary>
		private String displayName = "";
		/// <summary>
		/// Service description
		/// </summary>
		private String description = "";
		/// <summary>
		/// CoreTelephony object used in the service
		/// </summary>
		private CoreTelephony coreTelephony = null;
		private System.ComponentModel.IContainer components = null;
		#endregion variables
		#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public CoreTelephonyService() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			DisplayName = serviceDisplayName;
			Description = serviceDescription;

			// Creating the source also creates the "LORRITOR Log" log if it does not exist yet.
			// This needs rights to write the event log registry keys.
			if (!EventLog.SourceExists("LORRITOR Log Source")) {
				EventLog.CreateEventSource("LORRITOR Log Source", "LORRITOR Log");
			}

			eventLog.Source = "ElroZoTelephony";
			eventLog.Log = "LORRITOR Log";

			Log.LoggingAuthorized = 31;
		}
		#endregion constructor
		#region standard functions
		/// <summary>
		/// Starts the Core Telephony object
		/// </summary>
		public bool StartCoreTelephony() {
			// On failure coreTelephony stays null. Startup ignores this result, so its next call
			// throws and Startup then returns false.
			bool response = false;

			try {
				coreTelephony = new CoreTelephony();
				response = true;
			}
			catch (System.Exception err) {
				Log.OutputFatal("Unable to start Core Telephony - " + err.Message);
			}

			return response;
		}

		/// <summary>
		/// The main entry point for the process
		/// </summary>
		public void RunService(string[] args) {
			string Msg;
			bool silent;
			bool exit;
			String file;
			bool found;

			CoreTelephonyDlg dlgTelephony;

			try {
				Msg = "";
				silent = false;
				exit = false;
				// Only the file name is kept here; install joins it to Application.StartupPath to
				// build the service executable path.
				file = Path.GetFileName(Assembly.GetEntryAssembly().CodeBase);
				found = false;
				ExitCode = 0;

				// Arguments are handled in order. Msg keeps only the last message, and ExitCode
				// keeps the last non-zero code, since nothing resets it to 0.
				foreach (string MyArgs in args) {
					switch (MyArgs.ToLower()) {
						case "/app":
						case "-app":
							runAsService = false;
							break;
						case "/i":
						case "/install":
						case "-i":
						case "-install":
							found = true;
							if (ServicesAPI.IsInstalled(ServiceName)) {
								Msg = "Service is already installed";
							}
							else {
								if (ServicesAPI.Install(Application.StartupPath + Path.DirectorySeparatorChar + file, ServiceName, DisplayName, Description, ServicesAPI.ServiceType.SERVICE_WIN32_OWN_PROCESS, (ServiceAccessType)ServicesAPI.ServiceType.SERVICE_INTERACTIVE_PROCESS, ServicesAPI.ServiceStartType.SERVICE_AUTO_START, ServicesAPI.ServiceErrorControl.SERVICE_ERROR_NORMAL)) {
									Msg = "Service has been Installed";
								}
								else {
									Msg = "Service Installation Failed";
									ExitCode = 1;
								}
							}
							break;
						case "/u":
						case "/uninstall":
						case "-u":
						case "-uninstall":
							found = true;
							if (ServicesAPI.IsInstalled(ServiceName)) {
								try {
									// Up to five stop attempts 1.5 s apart, about 7.5 s in all.
									// Uninstall runs afterwards even if the service is still
									// running.
									for (int k = 0; k < 5; k++) {
										ServiceController Controller = new ServiceController();
										Controller.ServiceName = ServiceName;

										Controller.Refresh();
										if (Controller.Status == ServiceControllerStatus.Running) {
											Controller.Stop();
										}

										if (Controller.Status != ServiceControllerStatus.Running) {
											break;
										}

										Thread.Sleep(1500);
									}
								}
								catch (Exception err01) {
									// A failure while stopping is only traced; uninstalling still
									// goes ahead.
									System.Diagnostics.Trace.WriteLine("The Core Telephony Loading failed: " + err01.ToString());
								}

								if (ServicesAPI.Uninstall(ServiceName)) {
									Msg = "Uninstallation Completed";
								}
								else {
									Msg = "Uninstallation Failed";
									ExitCode = 2;
								}
							}
							else {
								Msg = "Service is not installed";
							}
							break;
						case "/help":
						case "-help":
						case "/h":
						case "-h":
						case "/?":
						case "-?":
							// {0} is replaced by the executable's file name.
							string UsageText = "Usage: {0} [options]\n\nOptions:\n\n" +
									"/app - Launches the service as a windows application.\n\n" +
									"/install or /i - Installs the Windows service.\n\n" +
									"/uninstall or /u - Uninstalls the Windows service.\n\n" +
									"/silently or /s - Runs the install / uninstall without displaying a message box\n\n" +
									"/? | /help - Shows this help text for command line options.";

							Msg = string.Format(UsageText, file);

							// Help sets exit so its text is shown in a message box even with /s.
							exit = true;
							break;
						case "/s":
						case "-s":
						case "/silent":
						case "-silent":
							silent = true;
							break;
						default:
							// An unknown argument does not stop processing; later arguments still
							// run and may overwrite this message.
							Msg = "Invalid Parameter Passed";
							ExitCode = 3;
							break;
					}
				}

				// Any install, uninstall, help or invalid argument stops here without starting.
				// /app and /s alone leave Msg empty and fall through to startup.
				if (found == true || Msg != "") {
					if (silent == false || exit == true) {
						MessageBox.Show(Msg, Application.ProductName);
					}
					Console.WriteLine(Msg);
					System.Diagnostics.Trace.WriteLine(Msg);

					Application.Exit();
				}
				else {
					// This causes the service to start or the service application to start

					if (Startup()) {
						if (runAsService) {
							eventLog.WriteEntry("ServiceExecutable:RunService: Running as a service.");
							// Blocks until the service control manager stops the service; Shutdown
							// then runs.
							Run(this);
							Shutdown();
						}
						else {
							// No service control manager in application mode, so OnStart is called
							// directly to log the start.
							OnStart(args);

							dlgTelephony = new CoreTelephonyDlg();

							dlgTelephony.Location = new Point(CoreTelephony.CoreTelephonySettings.WindowLocation.X, CoreTelephony.CoreTelephonySettings.WindowLocation.Y);

							// The dialog is attached only while it is open and is detached after
							// Application.Run returns, before Shutdown.
							coreTelephony.CoreTelephonyDlg = dlgTelephony;

							Application.Run(dlgTelephony);

							// Position and size are written back after the window closes, so the
							// next /app run opens it where it was left.
							CoreTelephony.CoreTelephonySettings.WindowLocation = new Point(dlgTelephony.Location.X, dlgTelephony.Location.Y);
							CoreTelephony.CoreTelephonySettings.WindowSize = new Size(dlgTelephony.Size.Width, dlgTelephony.Size.Height);

							coreTelephony.CoreTelephonyDlg = null;

							Shutdown();

							OnStop();

							Application.Exit();
						}
					}
					else {
						// Shutdown also runs after a failed startup. If coreTelephony is null,
						// Shutdown catches the error and returns false.
						Shutdown();

						Application.Exit();
					}
				}
			}
			catch (Exception err) {
				// Errors are logged to both the event log and Log; ExitCode is left unchanged.
				eventLog.WriteEntry("RunService failed: " + err.ToString());

				Log.OutputError("RunService failed: " + err.ToString());
			}
		}
		#endregion standard functions
		#region properties
		/// <summary>
		/// If true runs as a service, otherwise runs as an application
		/// </summary>
		public bool RunAsService {
			get { return runAsService; }
			set { runAsService = value; }
		}
		/// <summary>
		/// Service display name
		/// </summary>
		public string DisplayName {
			get {
				// An empty display name falls back to ServiceName, which InitializeComponent sets.
				if (displayName == "")
					return base.ServiceName;
				else
					return displayName;
			}
			set { displayName = value; }
		}
		/// <summary>
		/// Service description
		/// </summary>
		public string Description {
			get { return description; }
			set { description = value; }
		}
		#endregion properties
		#region service functions
		/// <summary>
		/// Handles starting the service
		/// </summary>
		protected override void OnStart(string[] args) {
			eventLog.WriteEntry("Start LORRITOR Core Telephony Service");
		}

		/// <summary>
		/// Handles stopping the service
		/// </summary>
		protected override void OnStop() {
			eventLog.WriteEntry("Stop LORRITOR Core Telephony Service");
		}

		/// <summary>
		/// Starts this application and connects to services
		/// </summary>
		private bool Startup() {
			bool response = false;

			try {
				StartCoreTelephony();
				coreTelephony.ConnectServiceStartup();

				Log.OutputDebug("Start LORRITOR Core Telephony Service - Complete");

				response = true;
			}
			catch (System.Exception err) {
				Log.OutputDebug("Startup Failed - " + err.Message);
			}

			return response;
		}

		/// <summary>
		/// Shuts down this application and disconnects from services
		/// </summary>
		private bool Shutdown() {
			bool response = false;

			try {
				// Disconnect runs before DisconnectServiceShutdown. Any exception is only logged
				// at debug level, and no caller checks the result.
				coreTelephony.Disconnect();
				coreTelephony.DisconnectServiceShutdown();

				Log.OutputDebug("Shutdown LORRITOR Core Telephony Service - Complete");

				response = true;
			}
			catch (System.Exception err) {
				Log.OutputDebug("Shutdown Failed - " + err.Message);
			}

			return response;
		}
		#endregion service functions
		#region destructor
		/// <summary>
		/// Destructor
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion destructor
		#region object functions
		/// <summary>
		/// Sets ServiceName, which the install, uninstall and DisplayName fallback rely on, so it
		/// must run first in the constructor.
		/// </summary>
		private void InitializeComponent() {
			this.eventLog = new System.Diagnostics.EventLog();
			((System.ComponentModel.ISupportInitialize)(this.eventLog)).BeginInit();
			// 
			// CoreTelephonyService
			// 
			this.ServiceName = "LORRITOR Core Telephony Service";
			((System.ComponentModel.ISupportInitialize)(this.eventLog)).EndInit();

		}
		#endregion object functions
	}
}
