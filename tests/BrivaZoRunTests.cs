using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Text;
using System.Threading;
using Lorritor.CoreServices.BrivaZo;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Stubs.PhoneSystem;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// The service's jobs from BrivaZo.exe's start: the phone-system stand-in runs in this process, the
	/// service (BrivaZo.exe /app) runs from a copy in a folder of its own whose RunLocal points it at
	/// the stand-in on 127.0.0.1, on ports no running system uses (a free port prefix, chosen here).
	/// The test host has no RunLocal of its own, so the client side here is told the service's port
	/// the way ElroZoTapi.CoreTapi would have read it from RunLocal (see UseService).
	/// </summary>
	public class BrivaZoRunTests : IDisposable
	{
		private ServiceRun run = null;

		public void Dispose()
		{
			if (run != null)
			{
				run.Dispose();
			}
		}

		[Fact]
		public void AppConnectsRunsTheStartUpSequenceAndHeartbeats()
		{
			run = new ServiceRun(true);
			run.StartService("/app");

			// the start-up sequence, in its order, then the heartbeat every 30 s
			string[] sequence = { "ENDPNT", "VspStartRequest", "FGETADDRESS_SYNC", "FGETFMFM", "FGETSCHED", "HEART",
								  "FGETIPTCONFIG", "DYNLST", "DYNLST", "UserProgrammingRequest", "LcdDisplay" };
			Assert.True(run.WaitFor(() => run.Count("LcdDisplay") >= 1, 30), run.Output);
			Assert.Equal(sequence, run.Received().GetRange(0, sequence.Length).ToArray());
			Assert.True(run.WaitFor(() => run.Output.Contains("Startup - VspStartResponse")
				&& run.Output.Contains("Startup - UserProgrammingResponse - 1"), 10), run.Output);
			Assert.True(run.WaitFor(() => run.Count("HEART") >= 2, 45), run.Output);
			Assert.Equal("127.0.0.1", run.StandIn.Data.FindExtension("100").EndPoint);

			// the status window is up; closing it ends the service, which saves its settings
			Assert.True(run.CloseWindow("Core Telephony Service Status"), run.Output);
			Assert.Equal(0, run.WaitForExit());
			Assert.Contains("Shutdown LORRITOR Core Telephony Service - Complete", run.Output);
			Assert.True(File.Exists(Path.Combine(run.Folder, "RunLocal", "CoreTelephonySettings.xml")));
		}

		[Fact]
		public void ClientRegistersGetsPortStatusAndUnregisters()
		{
			// the client in an application domain of its own (see ClientAppDomain)
			using (ClientAppDomain domain = new ClientAppDomain("BrivaZoRunTests"))
			{
				domain.Run(ClientRegistersGetsPortStatusAndUnregistersJob);
			}
		}

		private void ClientRegistersGetsPortStatusAndUnregistersJob()
		{
			// without KeepHeartbeatActive the switch link follows the clients
			run = new ServiceRun(false);
			run.StartService("/app");
			Assert.True(run.WaitFor(() => run.Output.Contains("ConnectServiceStartup Successful"), 30), run.Output);
			Thread.Sleep(3000);
			Assert.Equal(0, run.Count("ENDPNT"));

			// what ElroZoTapi.CoreTapi does: register, open the callback on the port given, attach it
			CoreTapiServer server = UseService(run.ServerPort);
			int clientPort = server.RegisterClient("alice", "BrivaZoRunTests");
			Assert.Equal(run.ServerPort + 1, clientPort);
			AttachClient(clientPort);
			Assert.True(ElroZoTapi.RegisterClient("alice", "BrivaZoRunTests"));
			Assert.True(run.WaitFor(() => run.Count("LcdDisplay") >= 1, 30), run.Output);

			// a port-status broadcast of the switch reaches the client as PortStatusEvent
			List<byte[]> statuses = new List<byte[]>();
			PortStatusUpdateEventHandler handler = delegate(PortStatusEventArg e) { lock (statuses) statuses.Add(e.PortStationStatus); };
			ElroZoTapi.PortStatusEvent += handler;
			try
			{
				Assert.True(run.StandIn.SetStatus("101", PortStatus.DND));
				// extension 101 is port 2, after the 8 CO lines: entry 9, the low nibble of byte 17 + 4
				Assert.True(run.WaitFor(() => { lock (statuses) return statuses.Exists(s => s.Length > 21 && (s[21] & 0x0F) == (int)PortStatus.DND); }, 15));
			}
			finally
			{
				ElroZoTapi.PortStatusEvent -= handler;
			}

			// another Windows user is refused while alice holds the service: ContactSync (this user) says so
			// and ends with 2, its code for any run that did not register
			Assert.True(run.RunContactSync() == 2, run.ContactSyncOutput);
			Assert.Contains("Unable to connect to LORRITOR Phone System.  Windows User Name unavailable", run.ContactSyncOutput);

			// unregistering frees the slot and the user: no client is left, so the service drops the
			// switch link; this user's ContactSync then registers, which connects it again
			Assert.True(ElroZoTapi.UnregisterClient());
			Assert.Equal(1, run.Count("ENDPNT"));
			// as when alice's process ends: its callback port is closed
			ChannelServices.UnregisterChannel(ChannelServices.GetChannel("tcp-core-tapi" + clientPort));
			Assert.True(run.RunContactSync() == 0, run.ContactSyncOutput);
			Assert.True(run.WaitFor(() => run.Count("ENDPNT") == 2, 15), run.Output);
		}

		[Fact]
		public void ExtensionSettingsChangedByAClientPersistAcrossARestart()
		{
			run = new ServiceRun(true);
			run.StartService("/app");
			Assert.True(run.WaitFor(() => run.StandIn.Data.FindExtension("100").EndPoint != "", 30), run.Output);

			UseService(run.ServerPort);
			ExtensionSettings settings = ElroZoTapi.GetExtensionSettings();
			Assert.Equal("100", settings.Extension);
			settings.Extension = "101";
			settings.Password = "1234";
			string error = "";
			Assert.True(ElroZoTapi.UpdateExtensionSettings(settings, ref error), error);
			// the service reconnects as 101
			Assert.True(run.WaitFor(() => run.StandIn.Data.FindExtension("101").EndPoint != "", 30), run.Output);

			Assert.True(run.CloseWindow("Core Telephony Service Status"), run.Output);
			Assert.Equal(0, run.WaitForExit());
			Assert.Equal("101", CoreTelephonySettings.Load(Path.Combine(run.Folder, "RunLocal", "CoreTelephonySettings.xml")).ExtensionSettings.Extension);

			// started again, it comes up as 101
			run.StandIn.Data.FindExtension("101").EndPoint = "";
			run.StartService("/app");
			Assert.True(run.WaitFor(() => run.StandIn.Data.FindExtension("101").EndPoint != "", 30), run.Output);
			Assert.Equal("101", ElroZoTapi.GetExtensionSettings().Extension);
		}

		[Fact]
		public void SwitchStoppedAndStartedAgainIsReconnected()
		{
			run = new ServiceRun(true);
			run.StartService("/app");
			Assert.True(run.WaitFor(() => run.Count("LcdDisplay") >= 1, 30), run.Output);

			// the switch goes away: the next heartbeat fails and the service tries to connect again
			run.StandIn.Stop();
			int before = run.Output.Length;
			Assert.True(run.WaitFor(() => run.Output.Substring(before).Contains("Port: " + (run.Prefix * 1000 + 5)), 45), run.Output);

			// the switch is back: the service runs the start-up sequence again
			run.StartStandIn();
			Assert.True(run.WaitFor(() => run.Count("LcdDisplay") >= 1, 45), run.Output);
			// a start-up that overlaps the switch's own start loses its first messages; the next
			// heartbeat (30 s) then runs the sequence again, and the one after that is the second
			Assert.True(run.WaitFor(() => run.Count("HEART") >= 2, 75), run.Output);
		}

		[Fact]
		public void HelpAndInvalidSwitches()
		{
			run = new ServiceRun(false);

			// /help shows its text in a message box, and on the console once the box is closed
			run.StartService("/help");
			Assert.True(run.CloseWindow("LORRITOR Core Telephony Service"), run.Output);
			Assert.Equal(0, run.WaitForExit());
			Assert.Contains("/app - Launches the service as a windows application.", run.Output);

			// an invalid switch: "Invalid Parameter Passed" and exit code 3 (with /s, no message box)
			run.StartService("/bogus", "/s");
			Assert.Equal(3, run.WaitForExit());
			Assert.Contains("Invalid Parameter Passed", run.Output);
		}

		/// <summary>
		/// Points ElroZoTapi at the service on this port, as its CoreTapi getter does with the port in
		/// RunLocal\CoreTapiSettings.xml.
		/// </summary>
		internal static CoreTapiServer UseService(int port)
		{
			CoreTapiServer server = (CoreTapiServer)Activator.GetObject(typeof(CoreTapiServer), "tcp://127.0.0.1:" + port + "/BrivaZoUri");
			typeof(ElroZoTapi).GetField("coreTapiServer", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, server);
			return server;
		}

		/// <summary>
		/// What ElroZoTapi.CoreTapi does with the port the service gave: opens the callback there and
		/// attaches it as this domain's client.
		/// </summary>
		internal static void AttachClient(int clientPort)
		{
			ElroZoTapi tapi = (ElroZoTapi)Activator.CreateInstance(typeof(ElroZoTapi), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { clientPort }, null);
			CoreTapiClient.AttachClient(tapi);
			typeof(ElroZoTapi).GetField("elroZoTapi", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, tapi);
		}

		/// <summary>
		/// Registers this domain with the service at the port as the client named identifier, as
		/// ElroZoTapi.RegisterClient does; returns the callback port the service gave.
		/// </summary>
		internal static int RegisterAsClient(int serverPort, string identifier)
		{
			int clientPort = UseService(serverPort).RegisterClient(Environment.UserName, identifier);
			AttachClient(clientPort);
			Assert.True(ElroZoTapi.RegisterClient(Environment.UserName, identifier));
			return clientPort;
		}

		/// <summary>
		/// The stand-in and a copy of the service with its own RunLocal and temp folder.
		/// </summary>
		internal class ServiceRun : IDisposable
		{
			public readonly int Prefix;
			public readonly string Folder;
			public PhoneSystemStandIn StandIn;
			private Process process = null;
			private StringBuilder output = new StringBuilder();
			private List<IntPtr> windowsBefore = new List<IntPtr>();
			private const string StatusWindowName = "Core Telephony Service Status";
			private IntPtr statusWindow = IntPtr.Zero;
			// holds the prefix for this run (see FreePrefix)
			private readonly Socket hold;

			public ServiceRun(bool keepHeartbeatActive)
			{
				Prefix = FreePrefix(out hold);
				Folder = Path.Combine(Path.GetTempPath(), "BrivaZoRunTests-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(Path.Combine(Folder, "RunLocal"));
				string from = AppDomain.CurrentDomain.BaseDirectory;
				foreach (string file in Directory.GetFiles(from))
				{
					string name = Path.GetFileName(file);
					if (name.EndsWith(".dll") || name.EndsWith(".dll.config") || name.StartsWith("BrivaZo.exe") || name.StartsWith("ContactSync.exe"))
					{
						File.Copy(file, Path.Combine(Folder, name));
					}
				}

				ElroZoSettings tapiSettings = new ElroZoSettings();
				tapiSettings.Connection = ServerPort;
				tapiSettings.Save(Path.Combine(Folder, "RunLocal", "CoreTapiSettings.xml"));

				CoreTelephonySettings settings = new CoreTelephonySettings();
				settings.ExtensionSettings.NspPrivateIPAddress = "127.0.0.1";
				settings.ExtensionSettings.NspPublicIPAddress = "127.0.0.1";
				settings.ExtensionSettings.PortNumberPrefix = Prefix;
				settings.ExtensionSettings.ImPort = Prefix * 1000 + 96;
				settings.ExtensionSettings.Extension = "100";
				settings.ExtensionSettings.Password = "1234";
				settings.ConnectionStart = ServerPort + 1;
				settings.KeepHeartbeatActive = keepHeartbeatActive;
				settings.Save(Path.Combine(Folder, "RunLocal", "CoreTelephonySettings.xml"));

				StartStandIn();
			}

			public int ServerPort
			{
				get { return Prefix * 1000 + 500; }
			}

			public void StartStandIn()
			{
				PhoneSystemData data = PhoneSystemData.CreateDefault();
				data.PortNumberPrefix = Prefix;
				data.StatusBroadcastSeconds = 1;
				StandIn = new PhoneSystemStandIn(data);
				StandIn.Start();
			}

			/// <summary>
			/// A port prefix whose ports (switch, service, remoting, clients) nothing here uses, held for
			/// this run by a listening socket on its port 999 until Dispose: a run starting at the same
			/// time, in this application domain or another, cannot take it between the check and the binds.
			/// </summary>
			private static int FreePrefix(out Socket hold)
			{
				for (int prefix = 31; prefix < 57; prefix++)
				{
					if (prefix == 46)
					{
						continue;
					}
					hold = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					try
					{
						hold.Bind(new IPEndPoint(IPAddress.Any, prefix * 1000 + 999));
						hold.Listen(1);
					}
					catch (SocketException)
					{
						hold.Close();
						continue;
					}
					bool free = true;
					foreach (int offset in new int[] { 4, 5, 6, 500, 501, 502 })
					{
						free = free && Free(prefix * 1000 + offset, ProtocolType.Tcp);
					}
					foreach (int offset in new int[] { 90, 91, 92, 96, 99 })
					{
						free = free && Free(prefix * 1000 + offset, ProtocolType.Udp);
					}
					if (free)
					{
						return prefix;
					}
					hold.Close();
				}
				throw new InvalidOperationException("no free port prefix");
			}

			private static bool Free(int port, ProtocolType protocol)
			{
				try
				{
					using (Socket socket = new Socket(AddressFamily.InterNetwork, protocol == ProtocolType.Tcp ? SocketType.Stream : SocketType.Dgram, protocol))
					{
						// Mono sets SO_REUSEADDR on its sockets, with which a UDP port bound by another such socket binds again
						socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
						socket.Bind(new IPEndPoint(IPAddress.Any, port));
					}
					return true;
				}
				catch (SocketException)
				{
					return false;
				}
			}

			/// <summary>
			/// Starts the service. Runs in this process start one at a time until the status window of
			/// the service (/app) shows: the new status window is then this run's own, not that of a
			/// service another run (in this application domain or another) starts meanwhile.
			/// </summary>
			public void StartService(params string[] args)
			{
				using (Mutex starting = new Mutex(false, "Lorritor.Tests.ServiceRun.StartService"))
				{
					starting.WaitOne();
					try
					{
						windowsBefore = X11Windows.TopWindows();
						lock (output)
						{
							output.Length = 0;
						}
						process = Start("BrivaZo.exe", args, output);
						statusWindow = IntPtr.Zero;
						if (Array.IndexOf(args, "/app") >= 0)
						{
							WaitFor(() => (statusWindow = NewWindow(StatusWindowName)) != IntPtr.Zero || process.HasExited, 30);
						}
					}
					finally
					{
						starting.ReleaseMutex();
					}
				}
			}

			private Process Start(string exe, string[] args, StringBuilder text)
			{
				ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, exe) + "\" " + string.Join(" ", args));
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				info.RedirectStandardError = true;
				info.WorkingDirectory = Folder;
				info.EnvironmentVariables["MONO_IOMAP"] = "all";
				info.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
				// the single-instance lock lives in the temp folder: one of its own
				info.EnvironmentVariables["TMPDIR"] = Folder;
				Process started = Process.Start(info);
				started.OutputDataReceived += (sender, e) => { lock (text) text.AppendLine(e.Data); };
				started.ErrorDataReceived += (sender, e) => { lock (text) text.AppendLine(e.Data); };
				started.BeginOutputReadLine();
				started.BeginErrorReadLine();
				return started;
			}

			/// <summary>
			/// ContactSync.exe with no arguments (it registers and unregisters); its exit code.
			/// </summary>
			public string ContactSyncOutput = "";

			public int RunContactSync()
			{
				StringBuilder text = new StringBuilder();
				using (Process contactSync = Start("ContactSync.exe", new string[0], text))
				{
					bool exited = contactSync.WaitForExit(60000);
					contactSync.WaitForExit();
					lock (text) ContactSyncOutput = text.ToString();
					Assert.True(exited, ContactSyncOutput);
					return contactSync.ExitCode;
				}
			}

			public string Output
			{
				get { lock (output) return output.ToString(); }
			}

			public List<string> Received()
			{
				lock (StandIn.Data)
				{
					return new List<string>(StandIn.Received);
				}
			}

			public int Count(string name)
			{
				return Received().FindAll(r => r == name).Count;
			}

			public bool WaitFor(Func<bool> condition, int seconds)
			{
				for (int i = 0; i < seconds * 10; i++)
				{
					if (condition())
					{
						return true;
					}
					Thread.Sleep(100);
				}
				return condition();
			}

			/// <summary>
			/// Closes the service's new top-level window of this name once it shows (WM_DELETE_WINDOW);
			/// for the status window, the one that showed at the start.
			/// </summary>
			public bool CloseWindow(string name)
			{
				return WaitFor(() =>
				{
					IntPtr window = NewWindow(name);
					if (window != IntPtr.Zero && (name != StatusWindowName || statusWindow == IntPtr.Zero || window == statusWindow))
					{
						X11Windows.Close(window);
						return true;
					}
					return false;
				}, 30);
			}

			// the first top-level window of this name that was not there when the service started (else zero);
			// the status window found at the start counts first. A window gone since is forgotten: the
			// X server may give its id to a window of a client that connects later.
			private IntPtr NewWindow(string name)
			{
				List<IntPtr> windows = X11Windows.TopWindows();
				windowsBefore.RemoveAll(w => !windows.Contains(w));
				if (windows.Contains(statusWindow) && X11Windows.Name(statusWindow) == name)
				{
					return statusWindow;
				}
				return windows.Find(w => !windowsBefore.Contains(w) && X11Windows.Name(w) == name);
			}

			public int WaitForExit()
			{
				Assert.True(process.WaitForExit(30000), Output);
				process.WaitForExit();
				return process.ExitCode;
			}

			public void Dispose()
			{
				if (process != null && !process.HasExited)
				{
					process.Kill();
					process.WaitForExit();
				}
				StandIn.Stop();
				hold.Close();
				try { Directory.Delete(Folder, true); } catch (IOException) { }
			}
		}
	}
}
