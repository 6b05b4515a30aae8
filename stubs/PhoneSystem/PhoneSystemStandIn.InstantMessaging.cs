// Instant messages of the phone-system stand-in (see PhoneSystemStandIn.cs; its state in
// PhoneSystemData.InstantMessaging.cs). The service sends each instant message of a client (003
// LorritorInstantMessaging through ElroZoTapi.SendTextMessageData) as one UDP datagram to the message's
// TEXTIP at its ImPort: MSG_TYP INFO, INVITE, QUERY, REPLY, MSG, QPHOTO or PHOTO, EXT the extension it is
// for, ORIG the one it is from. The stand-in takes them on its own address at that port (beside the
// service's listener on any address, which both bind with ReuseAddress), and for the extension it is for:
//   logged on at an end point (a service registered as it): relays it there on the status port, as the
//   switch's other passthroughs, TEXTIP the sender's address
//   else: answers for it from its state - QUERY with INFO (its port status as presence: on hook
//   Available, off hook or in wrap Busy, DND Quiet, off premises Idle), QPHOTO with its picture in PHOTO
//   segments, INVITE with REPLY Accept Invitation; what it is sent is shown on the console
// Each extension not logged on keeps the extensions it has exchanged messages with; they hear of
// its presence (INFO) when its port status changes. SendInstantMessage (console "im <from> <to> <text>")
// sends a message to an extension as another one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemStandIn
	{
		private UdpClient imListener;

		/// <summary>Every instant message taken from the service, in order.</summary>
		public List<VspMessage> InstantMessages = new List<VspMessage>();

		private int ImPortNumber
		{
			get { return data.PortNumberPrefix * 1000 + data.ImPort; }
		}

		private void StartInstantMessaging()
		{
			try
			{
				imListener = new UdpClient();
				imListener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				imListener.Client.Bind(new IPEndPoint(IPAddress.Parse(data.Address), ImPortNumber));
			}
			catch (SocketException ex)
			{
				Output("instant message port " + ImPortNumber + " - " + ex.Message);
				return;
			}
			UdpClient listener = imListener;
			StartThread(delegate() { ReceiveInstantMessages(listener); });
			Output("instant messages on port " + ImPortNumber);
		}

		private void StopInstantMessaging()
		{
			if (imListener != null)
			{
				imListener.Close();
			}
		}

		private void ReceiveInstantMessages(UdpClient listener)
		{
			while (running)
			{
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				byte[] bytes;
				try
				{
					bytes = listener.Receive(ref from);
				}
				catch (Exception)
				{
					break;
				}
				try
				{
					HandleInstantMessage(Parse(bytes), from.Address);
				}
				catch (Exception ex)
				{
					Output("instant message error - " + ex.Message);
				}
			}
		}

		private void HandleInstantMessage(VspMessage message, IPAddress from)
		{
			string type = message.GetMessageValue("MSG_TYP");
			string to = message.GetMessageValue("EXT");
			string orig = message.GetMessageValue("ORIG");
			lock (data)
			{
				InstantMessages.Add(message);
				Output("instant message " + type + " from " + orig + " to " + to + (type == "MSG" ? ": " + message.GetMessageValue("MSG") : ""));
				StandInExtension target = data.FindExtension(to);
				if (target == null)
				{
					Output("instant message for unknown extension " + to + ", dropped");
					return;
				}
				if (LoggedOn(target))
				{
					message.SetMessageValue("TEXTIP", from.ToString());
					SendToExtension(target, message);
					return;
				}

				if (data.FindExtension(orig) != null && !target.ImContacts.Contains(orig))
				{
					target.ImContacts.Add(orig);
				}
				if (type == "QUERY")
				{
					SendAs(target, orig, "INFO");
				}
				else if (type == "INVITE")
				{
					SendAs(target, orig, "REPLY", "RESPOND", "Accept Invitation");
				}
				else if (type == "QPHOTO")
				{
					SendPicture(target, orig);
				}
			}
		}

		/// <summary>
		/// Sends a message to extension "to" as extension "from"; false if either is not held or "to"
		/// is not logged on.
		/// </summary>
		public bool SendInstantMessage(string from, string to, string text)
		{
			lock (data)
			{
				StandInExtension extension = data.FindExtension(from);
				return extension != null && SendAs(extension, to, "MSG", "MSG", text);
			}
		}

		/// <summary>"im &lt;from&gt; &lt;to&gt; &lt;text&gt;": false if the words are not this command.</summary>
		public bool InstantMessageCommand(string[] words)
		{
			if (words[0] != "im" || words.Length < 4)
			{
				return false;
			}
			if (!SendInstantMessage(words[1], words[2], string.Join(" ", words, 3, words.Length - 3)))
			{
				Output("no such extension, or the one it is for is not logged on");
			}
			return true;
		}

		// An instant message of this type from extension "from" to the end point of extension "to", with
		// from's name and presence (a PHOTO segment carries only its pairs), TEXTIP the stand-in's address.
		private bool SendAs(StandInExtension from, string to, string type, params string[] pairs)
		{
			StandInExtension target = data.FindExtension(to);
			if (target == null || !LoggedOn(target))
			{
				return false;
			}
			if (!from.ImContacts.Contains(to))
			{
				from.ImContacts.Add(to);
			}

			VspMessage message = new VspMessage(VspMsgType.Passthrough);
			message.AddMessagePair("MSG_BEG", "VSP");
			message.AddMessagePair("MSG_END", "VSP");
			message.AddMessagePair("MSG_TYP", type);
			message.AddMessagePair("TEXTIP", data.Address);
			message.AddMessagePair("EXT", to);
			message.AddMessagePair("ORIG", from.Number);
			if (type != "PHOTO")
			{
				LorritorInstantMessagingContactState state = Presence(from);
				message.AddMessagePair("NAME", from.Name);
				message.AddMessagePair("QUOTE", LorritorInstantMessaging.MyQuotes[(int)state]);
				message.AddMessagePair("STATE", ((int)state).ToString());
			}
			for (int i = 0; i + 1 < pairs.Length; i += 2)
			{
				message.AddMessagePair(pairs[i], pairs[i + 1]);
			}
			SendToExtension(target, message);
			Output("instant message " + type + " from " + from.Number + " to " + to + (type == "MSG" ? ": " + message.GetMessageValue("MSG") : ""));
			return true;
		}

		private void SendPicture(StandInExtension from, string to)
		{
			if (from.Picture == "")
			{
				return;
			}
			string picture;
			try
			{
				picture = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, from.Picture)));
			}
			catch (Exception ex)
			{
				Output("picture of " + from.Number + " - " + ex.Message);
				return;
			}
			int size = data.PhotoSegmentCharacters;
			int count = (picture.Length + size - 1) / size;
			for (int i = 0; i < count; i++)
			{
				SendAs(from, to, "PHOTO", "PHOTOSEQ", i.ToString(), "PHOTOCNT", count.ToString(),
					"PHOTODATA", picture.Substring(i * size, Math.Min(size, picture.Length - i * size)));
			}
		}

		// An extension is logged on at its end point while no other extension has registered and heartbeat
		// from that address since: a PC runs one service, for one extension, and its log-off may not come.
		private bool LoggedOn(StandInExtension extension)
		{
			if (extension.EndPoint == "")
			{
				return false;
			}
			foreach (StandInExtension other in data.Extensions)
			{
				if (other.EndPoint == extension.EndPoint && other.LastHeartbeat > extension.LastHeartbeat)
				{
					return false;
				}
			}
			return true;
		}

		private static LorritorInstantMessagingContactState Presence(StandInExtension extension)
		{
			switch (extension.Status)
			{
				case PortStatus.OnHook:
					return LorritorInstantMessagingContactState.Available;
				case PortStatus.DND:
				case PortStatus.OffPremiseDND:
					return LorritorInstantMessagingContactState.Quiet;
				case PortStatus.OffPremises:
					return LorritorInstantMessagingContactState.Idle;
				default:
					return LorritorInstantMessagingContactState.Busy;
			}
		}

		// With each port-status broadcast: an extension not logged on whose presence changed
		// tells the extensions it has exchanged messages with.
		private void SendPresenceChanges()
		{
			lock (data)
			{
				foreach (StandInExtension extension in data.Extensions)
				{
					LorritorInstantMessagingContactState state = Presence(extension);
					if (!LoggedOn(extension) && state != extension.ImStateSent)
					{
						extension.ImStateSent = state;
						foreach (string contact in extension.ImContacts)
						{
							SendAs(extension, contact, "INFO");
						}
					}
				}
			}
		}
	}
}
