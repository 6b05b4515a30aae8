// Console entry of the phone-system stand-in (see PhoneSystemStandIn.cs).
// Run: mono PhoneSystemStandIn.exe [data file]   (default PhoneSystemStandIn.xml beside the exe, written if missing)
// Lines on standard input: "status <extension> <OnHook|OffHook|DND|...>" sets a port state and broadcasts it,
// "list" shows the extensions, "call <extension> <from number or extension> [name]" rings an extension, "agent", "wrap", "queue", "video" (see PhoneSystemStandIn.Lists.cs), "voicemail", "mailbox" (see PhoneSystemStandIn.VoiceMail.cs), "im <from> <to> <text>" sends an instant message to an extension as another one, "programming <extension>" shows its user programming (see PhoneSystemStandIn.StationProgramming.cs), "quit" ends. Without a console it runs until it is stopped.
using System;
using System.IO;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PhoneSystemStandIn.xml");
			PhoneSystemStandIn standIn = new PhoneSystemStandIn(PhoneSystemData.Load(path));
			standIn.Start();
			PhoneSystemStandIn.Output("data file " + path);

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
				{
					continue;
				}
				if (words[0] == "quit")
				{
					standIn.Stop();
					return 0;
				}
				if (words[0] == "status" && words.Length == 3)
				{
					PortStatus status;
					if (!Enum.TryParse(words[2], true, out status) || !standIn.SetStatus(words[1], status))
					{
						PhoneSystemStandIn.Output("no such extension or state");
					}
				}
				else if (words[0] == "list")
				{
					lock (standIn.Data)
					{
						foreach (StandInExtension e in standIn.Data.Extensions)
						{
							PhoneSystemStandIn.Output(e.Number + " port " + e.Port + " " + e.Status + " end point " + e.EndPoint + " heartbeat " + e.LastHeartbeat.ToString("HH:mm:ss"));
						}
					}
				}
				else if (!standIn.CallCommand(words) && !standIn.ListCommand(words) && !standIn.VoiceMailConsoleCommand(words) && !standIn.InstantMessageCommand(words) && !standIn.ProgrammingCommand(words))
				{
					PhoneSystemStandIn.Output("commands: status <extension> <state>, list, call <extension> <from> [name], agent <extension> [department], wrap <extension>, queue <department> <calls> [wait], video <adapter> <event>, voicemail <extension> <from> [seconds] [name], mailbox <extension>, im <from> <to> <text>, programming <extension>, quit");
				}
			}
			// no console: run until stopped
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
