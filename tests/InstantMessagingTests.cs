using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;
using Lorritor.Installation.SyveNor;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// Instant messages between a client of the service and the extensions of the
	/// phone-system stand-in: 003's LorritorInstantMessaging in this process, registered with
	/// BrivaZo.exe /app the way ElroZoTapi.CoreTapi registers, both run as BrivaZoRunTests' ServiceRun does.
	/// The client runs in an application domain of its own (see ClientAppDomain).
	/// </summary>
	[Collection("ElroZoTapi client")]
	public class InstantMessagingTests : IDisposable
	{
		private BrivaZoRunTests.ServiceRun run = null;
		private readonly List<InstantMessageEventArg> received = new List<InstantMessageEventArg>();

		public void Dispose()
		{
			LorritorInstantMessaging.InstantMessageEvent -= Received;
			LorritorInstantMessaging.Myself = null;
			if (run != null)
			{
				ElroZoTapi.UnregisterClient();
				run.Dispose();
			}
		}

		// The stand-in and the service, and this process registered as their client (see BrivaZoRunTests).
		private void Start()
		{
			run = new BrivaZoRunTests.ServiceRun(true);
			run.StartService("/app");
			Assert.True(run.WaitFor(() => run.Count("LcdDisplay") >= 1, 30), run.Output);
			BrivaZoRunTests.RegisterAsClient(run.ServerPort, "InstantMessagingTests");
			LorritorInstantMessaging.InstantMessageEvent += Received;
		}

		private void Received(InstantMessageEventArg e)
		{
			lock (received)
			{
				received.Add(e);
			}
		}

		// The first message of this type that passes, waiting up to 15 s for it.
		private InstantMessageEventArg Wait(LorritorInstantMessagingEventType type, Predicate<InstantMessageEventArg> passes)
		{
			InstantMessageEventArg found = null;
			run.WaitFor(() =>
			{
				lock (received)
				{
					found = received.Find(e => e.MessageType == type && passes(e));
				}
				return found != null;
			}, 15);
			return found;
		}

		[Fact]
		public void MessagesPresenceAndPicturesPassBetweenTheClientAndTheStandInsExtensions()
		{
			using (ClientAppDomain domain = new ClientAppDomain("InstantMessagingTests"))
			{
				domain.Run(MessagesPresenceAndPicturesJob);
			}
		}

		private void MessagesPresenceAndPicturesJob()
		{
			Start();
			LorritorInstantMessagingContactRow me = new LorritorInstantMessagingContactRow();
			me.ExtNumber = "100";
			me.Name = "Alice";
			LorritorInstantMessaging.Myself = me;
			LorritorInstantMessagingContactRow bob = new LorritorInstantMessagingContactRow();
			bob.ExtNumber = "101";
			bob.IpEndPoint = new IPEndPoint(IPAddress.Loopback, 0);

			// sent through the service, it reaches extension 101 at the stand-in
			LorritorInstantMessaging.SendTextMessage(bob, "Hello Bob");
			Assert.True(run.WaitFor(() => { lock (run.StandIn.Data) return run.StandIn.InstantMessages.Exists(m => m.GetMessageValue("MSG") == "Hello Bob"); }, 15), run.Output);
			VspMessage sent;
			lock (run.StandIn.Data)
			{
				sent = run.StandIn.InstantMessages.Find(m => m.GetMessageValue("MSG") == "Hello Bob");
			}
			Assert.Equal("101", sent.GetMessageValue("EXT"));
			Assert.Equal("100", sent.GetMessageValue("ORIG"));
			Assert.Equal("Alice", sent.GetMessageValue("NAME"));

			// 101's presence is answered from its port state, and follows it
			Assert.True(run.StandIn.SetStatus("101", PortStatus.DND));
			LorritorInstantMessaging.RequestStatus(bob, false);
			InstantMessageEventArg info = Wait(LorritorInstantMessagingEventType.Info, e => e.OrigNumber == "101" && e.State == LorritorInstantMessagingContactState.Quiet);
			Assert.NotNull(info);
			Assert.Equal("100", info.ExtNumber);
			Assert.Equal("Station 101", info.Name);
			Assert.Equal("127.0.0.1", info.IpAddress);
			Assert.True(run.StandIn.SetStatus("101", PortStatus.OffHook));
			Assert.NotNull(Wait(LorritorInstantMessagingEventType.Info, e => e.OrigNumber == "101" && e.State == LorritorInstantMessagingContactState.Busy));

			// and its picture, in segments
			string picture = Path.Combine(run.Folder, "101.png");
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				bitmap.Save(picture, ImageFormat.Png);
			}
			lock (run.StandIn.Data)
			{
				run.StandIn.Data.FindExtension("101").Picture = picture;
				run.StandIn.Data.PhotoSegmentCharacters = 40;
			}
			LorritorInstantMessaging.QueryPhoto(bob);
			InstantMessageEventArg last = Wait(LorritorInstantMessagingEventType.Photo, e => e.OrigNumber == "101" && e.PhotoSeq == e.PhotoSegmentCount - 1);
			Assert.NotNull(last);
			Assert.True(last.PhotoSegmentCount > 1);
			ContactPicture photo = new ContactPicture();
			lock (received)
			{
				received.FindAll(e => e.MessageType == LorritorInstantMessagingEventType.Photo).ForEach(e => photo.AddToPictureData(e.PhotoData, e.PhotoSeq));
			}
			string error;
			Image image = photo.ConstructImageFromPictureData(out error);
			Assert.True(image != null, error);
			Assert.Equal(new Size(40, 30), image.Size);

			// a message from 101, sent at the stand-in, reaches the client
			Assert.True(run.StandIn.SendInstantMessage("101", "100", "Hi Alice"));
			InstantMessageEventArg message = Wait(LorritorInstantMessagingEventType.Message, e => e.OrigNumber == "101");
			Assert.NotNull(message);
			Assert.Equal("Hi Alice", message.Message);
			Assert.Equal(LorritorInstantMessagingContactState.Busy, message.State);
		}
	}

	/// <summary>
	/// The installer's phone-system page against the phone-system stand-in: 006's
	/// NspDiscoveryCtrl, through the ElroZoUtil stand-in, finds it and checks passwords with it.
	/// The stand-in runs on a free port prefix (BrivaZoRunTests' ServiceRun, without the service).
	/// </summary>
	[Collection("Phone-system discovery")]
	public class PhoneSystemDiscoveryTests : IDisposable
	{
		private readonly BrivaZoRunTests.ServiceRun run = new BrivaZoRunTests.ServiceRun(false);

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlopen(string fileName, int flags);

		public PhoneSystemDiscoveryTests()
		{
			// as SyveNorTests: the shadow copy of SyveNor.exe is away from the ElroZoUtil stand-in
			dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libElroZoUtil.so"), 2);
			Environment.SetEnvironmentVariable("LORRITOR_NSP_DISCOVERY", "127.0.0.1");
			Environment.SetEnvironmentVariable("LORRITOR_NSP_DISCOVERY_PORT", (run.Prefix * 1000 + run.StandIn.Data.DiscoveryPort).ToString());
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("LORRITOR_NSP_DISCOVERY", null);
			Environment.SetEnvironmentVariable("LORRITOR_NSP_DISCOVERY_PORT", null);
			run.Dispose();
		}

		[Fact]
		public void ThePhoneSystemPageFindsTheStandInWhichChecksThePasswords()
		{
			NspDiscoveryCtrl page = new NspDiscoveryCtrl();
			using (Form host = new Form())
			{
				host.Controls.Add(page);
				host.Show();
				page.ActivateControl();
				ListView cabinets = (ListView)page.Controls.Find("cabinetListView", true)[0];
				Assert.Single(cabinets.Items);
				Assert.Equal("LORRITOR-100", cabinets.Items[0].Text);
				Assert.Equal("127.0.0.1", cabinets.Items[0].SubItems[1].Text);
			}
			Assert.True(NspDiscoveryCtrl.VerifyExtensionPassword("127.0.0.1", "101", "1234", NspDiscoveryCtrl.AppType.Vip));
			Assert.False(NspDiscoveryCtrl.VerifyExtensionPassword("127.0.0.1", "101", "9999", NspDiscoveryCtrl.AppType.Vip));
			Assert.False(NspDiscoveryCtrl.VerifyExtensionPassword("127.0.0.1", "199", "1234", NspDiscoveryCtrl.AppType.MediaManager));
		}
	}

	// The discovery settings are the process's environment, which SyveNorTests sets too.
	[CollectionDefinition("Phone-system discovery", DisableParallelization = true)]
	public class PhoneSystemDiscoveryCollection
	{
	}
}
