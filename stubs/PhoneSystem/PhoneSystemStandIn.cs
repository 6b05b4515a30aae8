// Stand-in for the LORRITOR phone switch ("NSP"), the device the core telephony service (BrivaZo.exe, 004)
// talks to. The device is not rebuilt: this plays it on this machine's loopback, in the formats 004 sends
// and parses (003 VspMessage), for the extensions it holds (PhoneSystemData.cs):
//   TCP prefix*1000+CommandPort    one VSP message per connection from the service; each request type has
//                                  its own handler below (Handlers), answered on the service's status port
//   TCP prefix*1000+VmCommandPort  voicemail/MPX commands, logged
//   UDP prefix*1000+StatusPort     where the answers and the port-status broadcasts go (to 127.0.0.1)
// A message is 4 header bytes (0 here), the VspMsgType as one byte, then KEY\0VALUE\0 pairs from
// MSG_BEG\0VSP to MSG_END\0VSP. Port status is the binary NspStatus layout of 004 (PortStatusUpdate).
// Local operating mode only (no MPX over UDP).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemStandIn
	{
		/// <summary>One request as received: the message, the extension it is for and where it came from.</summary>
		public class Request
		{
			public VspMessage Message;
			public StandInExtension Extension;
			public IPAddress From;
		}

		public delegate void Handler(Request request);

		private PhoneSystemData data;
		private TcpListener commandListener;
		private TcpListener vmCommandListener;
		private UdpClient sender = new UdpClient();
		private Timer broadcastTimer;
		private volatile bool running;
		private Dictionary<VspMsgType, Handler> typeHandlers = new Dictionary<VspMsgType, Handler>();
		private Dictionary<VspMsgType, string> typeNames = new Dictionary<VspMsgType, string>();
		private Dictionary<PassthroughMessageType, Handler> passthroughHandlers = new Dictionary<PassthroughMessageType, Handler>();

		/// <summary>Every request received, in order: ENDPNT, HEART, DYNLST or the PassthroughMessageType name of its MSG_TYP.</summary>
		public List<string> Received = new List<string>();

		public PhoneSystemStandIn(PhoneSystemData data)
		{
			this.data = data;

			// requests of the service's start-up sequence (FSETAPISET is VspStartRequest, FGETUREGFUNCTIONS
			// UserProgrammingRequest, FSETKEYCODE LcdDisplay), its heartbeat and log-off
			typeHandlers[VspMsgType.EndpointRegister] = HandleEndpointRegister;
			typeHandlers[VspMsgType.HeartBeat] = HandleHeartBeat;
			typeHandlers[VspMsgType.DynamicListRequest] = HandleDynamicList;
			typeNames[VspMsgType.EndpointRegister] = "ENDPNT";
			typeNames[VspMsgType.HeartBeat] = "HEART";
			typeNames[VspMsgType.DynamicListRequest] = "DYNLST";
			passthroughHandlers[PassthroughMessageType.VspStartRequest] = HandleStartRequest;
			passthroughHandlers[PassthroughMessageType.FGETADDRESS_SYNC] = HandleAcknowledge;
			passthroughHandlers[PassthroughMessageType.FGETFMFM] = HandleAcknowledge;
			passthroughHandlers[PassthroughMessageType.FGETSCHED] = HandleAcknowledge;
			passthroughHandlers[PassthroughMessageType.FGETIPTCONFIG] = HandleAcknowledge;
			passthroughHandlers[PassthroughMessageType.UserProgrammingRequest] = HandleUserProgramming;
			passthroughHandlers[PassthroughMessageType.LcdDisplay] = HandleAcknowledge;
			passthroughHandlers[PassthroughMessageType.VspShutdown] = HandleShutdown;
			AddCallHandlers();
			AddListHandlers();
			AddStationProgrammingHandlers();
		}

		public PhoneSystemData Data
		{
			get { return data; }
		}

		public void Start()
		{
			IPAddress address = IPAddress.Parse(data.Address);
			commandListener = new TcpListener(address, data.PortNumberPrefix * 1000 + data.CommandPort);
			vmCommandListener = new TcpListener(address, data.PortNumberPrefix * 1000 + data.VmCommandPort);
			commandListener.Start();
			vmCommandListener.Start();
			running = true;
			StartThread(delegate() { AcceptLoop(commandListener, true); });
			StartThread(delegate() { AcceptLoop(vmCommandListener, false); });
			StartWaveTransfer();
			StartInstantMessaging();
			StartDiscovery();
			broadcastTimer = new Timer(delegate(object state) { BroadcastPortStatus(); }, null, 0, data.StatusBroadcastSeconds * 1000);
			Output("listening on " + data.Address + " command port " + (data.PortNumberPrefix * 1000 + data.CommandPort)
				+ ", voicemail command port " + (data.PortNumberPrefix * 1000 + data.VmCommandPort)
				+ ", sending to status port " + StatusPortNumber);
		}

		public void Stop()
		{
			running = false;
			if (broadcastTimer != null)
			{
				broadcastTimer.Dispose();
			}
			commandListener.Stop();
			vmCommandListener.Stop();
			StopWaveTransfer();
			StopInstantMessaging();
			StopDiscovery();
			Output("stopped");
		}

		private int StatusPortNumber
		{
			get { return data.PortNumberPrefix * 1000 + data.StatusPort; }
		}

		/// <summary>Sets an extension's port state and broadcasts the port status at once.</summary>
		public bool SetStatus(string extensionNumber, PortStatus status)
		{
			StandInExtension extension;
			lock (data)
			{
				extension = data.FindExtension(extensionNumber);
				if (extension != null)
				{
					extension.Status = status;
				}
			}
			if (extension != null)
			{
				BroadcastPortStatus();
			}
			return extension != null;
		}

		#region Connections

		private static void StartThread(ThreadStart start)
		{
			Thread thread = new Thread(start);
			thread.IsBackground = true;
			thread.Start();
		}

		private void AcceptLoop(TcpListener listener, bool commands)
		{
			while (running)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					break;
				}
				ReadConnection(client, commands);
			}
		}

		// The service writes one message and closes its side: read to the end, then handle it.
		// Connections are taken one at a time, so requests are handled in the order they came.
		private void ReadConnection(TcpClient client, bool commands)
		{
			try
			{
				IPAddress from = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
				MemoryStream received = new MemoryStream();
				using (NetworkStream stream = client.GetStream())
				{
					stream.ReadTimeout = 5000;
					byte[] buffer = new byte[4096];
					int count;
					while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						received.Write(buffer, 0, count);
					}
				}
				client.Close();
				if (received.Length == 0)
				{
					Output("empty connection from " + from);
				}
				else
				{
					VspMessage message = Parse(received.ToArray());
					if (commands)
					{
						Dispatch(message, from);
					}
					else
					{
						DispatchVoiceMail(message, from);
					}
				}
			}
			catch (Exception ex)
			{
				Output("connection error - " + ex.Message);
			}
		}

		/// <summary>Reads one VSP message; messages sent without their 5-byte header start with MSG_BEG.</summary>
		public static VspMessage Parse(byte[] bytes)
		{
			string text = Encoding.UTF8.GetString(bytes);
			VspMessage message = new VspMessage();
			if (text.StartsWith("MSG_BEG"))
			{
				message.ParseMessage(VspMsgType.Unknown, text, '\0');
			}
			else
			{
				message.ParseMessage((VspMsgType)bytes[4], text.Substring(5), '\0');
			}
			return message;
		}

		private void Dispatch(VspMessage message, IPAddress from)
		{
			Request request = new Request();
			request.Message = message;
			request.From = from;

			Handler handler = null;
			string name = message.VspMsgType.ToString();
			if (typeHandlers.TryGetValue(message.VspMsgType, out handler))
			{
				name = typeNames[message.VspMsgType];
			}
			else
			{
				int msgTyp;
				if (int.TryParse(message.GetMessageValue("MSG_TYP"), out msgTyp))
				{
					name = ((PassthroughMessageType)msgTyp).ToString();
					passthroughHandlers.TryGetValue((PassthroughMessageType)msgTyp, out handler);
				}
			}

			lock (data)
			{
				Received.Add(name);
				request.Extension = data.FindExtension(message.GetMessageValue("EXT"));
				if (request.Extension == null)
				{
					Output(name + " for unknown extension " + message.GetMessageValue("EXT") + ", not answered");
					return;
				}
				if (ExtensionSettings.DecodePassword(message.GetMessageValue("PW")) != request.Extension.Password)
				{
					Output(name + " with a wrong password for extension " + request.Extension.Number + ", not answered");
					return;
				}
			}

			if (handler == null)
			{
				Output("unhandled " + message.ToString());
				return;
			}
			Output(name + " from " + request.Extension.Number);
			handler(request);
		}

		#endregion

		#region Handlers

		// ENDPNT (MSG_TYP 5656, TYPE, VER): the service's PC registers as the end point of the extension.
		private void HandleEndpointRegister(Request request)
		{
			lock (data)
			{
				request.Extension.EndPoint = request.From.ToString();
			}
			HandleAcknowledge(request);
		}

		// API/VIP set (VIP_APP VIP7 or API api): answered with the system configuration.
		private void HandleStartRequest(Request request)
		{
			SendStartResponse(request);
		}

		// HEART (MSG_TYP 5050, the registration with CALLCTL, OPCON, PROTMPX...): noted, answered with the port status.
		private void HandleHeartBeat(Request request)
		{
			lock (data)
			{
				request.Extension.LastHeartbeat = DateTime.Now;
			}
			BroadcastPortStatus();
		}

		// FEXIT (VspShutdown): the end point logs off.
		private void HandleShutdown(Request request)
		{
			lock (data)
			{
				request.Extension.EndPoint = "";
			}
		}

		// DYNLST: the list in one reply (STATUS 5), one DATA pair per record; lists the stand-in does not hold are empty.
		private void HandleDynamicList(Request request)
		{
			string list = request.Message.GetMessageValue("LIST");
			string separator = request.Message.GetMessageValue("SEP");
			if (string.IsNullOrEmpty(separator))
			{
				separator = "~";
			}

			VspMessage reply = NewReply(VspMsgType.DynamicListResponse, request);
			reply.AddMessagePair("LIST", list);
			reply.AddMessagePair("STATUS", "5");
			if (list == ((int)DynamicListType.ExtensionList).ToString())
			{
				lock (data)
				{
					foreach (StandInExtension extension in data.Extensions)
					{
						reply.AddMessagePair("DATA", extension.Number + separator + extension.Name + separator + extension.Port + separator);
					}
				}
			}
			Send(reply, request);
		}

		// FUNC ALL or one FUNC: the user programming the stand-in holds (FUNC 1, manage greetings).
		private void HandleUserProgramming(Request request)
		{
			string function = request.Message.GetMessageValue("FUNC");
			if (function == "ALL" || function == "1")
			{
				VspMessage reply = NewPassthroughReply(PassthroughMessageType.UserProgrammingResponse, request);
				reply.AddMessagePair("FUNC", "1");
				lock (data)
				{
					StandInExtension e = request.Extension;
					reply.AddMessagePair("DATA", "~" + e.DefaultGreeting + "~" + (e.Greeting1 ? "1" : "0") + "~" + (e.Greeting2 ? "1" : "0") + "~" + (e.Greeting3 ? "1" : "0"));
				}
				Send(reply, request);
			}
		}

		// Requests the stand-in keeps no data for: acknowledged by a passthrough with the same MSG_TYP.
		private void HandleAcknowledge(Request request)
		{
			VspMessage reply = NewReply(VspMsgType.Passthrough, request);
			reply.AddMessagePair("MSG_TYP", request.Message.GetMessageValue("MSG_TYP"));
			Send(reply, request);
		}

		#endregion

		#region Replies and broadcasts

		private void SendStartResponse(Request request)
		{
			VspMessage reply = NewPassthroughReply(PassthroughMessageType.VspStartResponse, request);
			lock (data)
			{
				StandInExtension e = request.Extension;
				reply.AddMessagePair("SYS_TYP", data.SystemType);
				reply.AddMessagePair("NSP_IP", data.Address);
				reply.AddMessagePair("PHN_TYP", e.PhoneType);
				reply.AddMessagePair("VIP7_TYP", e.VipType);
				reply.AddMessagePair("UNIFIED_MSG", e.UnifiedMessaging ? "TRUE" : "FALSE");
				reply.AddMessagePair("PRIVACY", "FALSE");
				reply.AddMessagePair("FEAT", data.Features);
				reply.AddMessagePair("DB_OWNER", data.DatabaseOwner);
				reply.AddMessagePair("FLEX_NUM", "T");
				reply.AddMessagePair("OH_FLX", data.Overhead);
				reply.AddMessagePair("EXT_FLX", data.ExtensionRange);
				reply.AddMessagePair("DPT_FLX", data.DepartmentRange);
				reply.AddMessagePair("GIMB1_FLX", data.GuestInfo1Range);
				reply.AddMessagePair("GIMB2_FLX", data.GuestInfo2Range);
				reply.AddMessagePair("QA_FLX", data.QaRange);
				reply.AddMessagePair("BDMB_FLX", data.Broadcast);
				reply.AddMessagePair("GRP_FLX", data.GroupRange);
				reply.AddMessagePair("CAS_FLX", data.CascadeRange);
				reply.AddMessagePair("FEAT_FLX", data.FeatureRange);
				reply.AddMessagePair("SSD_FLX", data.SpeedDialRange);
				reply.AddMessagePair("REM_FLX", data.RemoteCabinetRange);
			}
			Send(reply, request);
		}

		// MSG_BEG, EXT and PW of the extension; the caller adds its pairs, then MSG_END is kept last.
		private VspMessage NewReply(VspMsgType type, Request request)
		{
			VspMessage reply = new VspMessage(type);
			reply.AddMessagePair("MSG_BEG", "VSP");
			reply.AddMessagePair("MSG_END", "VSP");
			reply.AddMessagePair("EXT", request.Extension.Number);
			reply.AddMessagePair("PW", ExtensionSettings.EncodePassword(request.Extension.Password));
			return reply;
		}

		private VspMessage NewPassthroughReply(PassthroughMessageType msgTyp, Request request)
		{
			VspMessage reply = NewReply(VspMsgType.Passthrough, request);
			reply.AddMessagePair("MSG_TYP", ((int)msgTyp).ToString());
			return reply;
		}

		private void Send(VspMessage reply, Request request)
		{
			byte[] bytes = reply.GetBinaryMessage("", "", "", "");
			sender.Send(bytes, bytes.Length, new IPEndPoint(request.From, StatusPortNumber));
		}

		/// <summary>
		/// The NspStatus broadcast (004 PortStatusUpdate): header, type, message type, the switch's IP,
		/// CO line count, extension count and port table length (shorts big-endian), then the port
		/// states two per byte, high nibble first: the CO lines, then ports 1, 2, ...
		/// </summary>
		public byte[] GetPortStatusMessage()
		{
			lock (data)
			{
				int ports = 0;
				foreach (StandInExtension extension in data.Extensions)
				{
					ports = Math.Max(ports, extension.Port);
				}
				PortStatus[] table = new PortStatus[data.CoLines + ports];
				foreach (StandInExtension extension in data.Extensions)
				{
					if (extension.Port > 0)
					{
						table[data.CoLines + extension.Port - 1] = extension.Status;
					}
				}
				SetCoLineStatus(table);

				byte[] message = new byte[17 + (table.Length + 1) / 2];
				message[4] = (byte)VspMsgType.PortUpdate;
				IPAddress.Parse(data.Address).GetAddressBytes().CopyTo(message, 7);
				SetShort(message, 11, data.CoLines);
				SetShort(message, 13, data.Extensions.Count);
				SetShort(message, 15, table.Length);
				for (int i = 0; i < table.Length; i++)
				{
					message[17 + i / 2] |= (byte)(i % 2 == 0 ? (int)table[i] << 4 : (int)table[i]);
				}
				return message;
			}
		}

		private static void SetShort(byte[] message, int index, int value)
		{
			message[index] = (byte)(value >> 8);
			message[index + 1] = (byte)value;
		}

		public void BroadcastPortStatus()
		{
			if (!running)
			{
				return;
			}
			try
			{
				byte[] message = GetPortStatusMessage();
				sender.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(data.Address), StatusPortNumber));
				SendPresenceChanges();
			}
			catch (Exception ex)
			{
				Output("port status broadcast failed - " + ex.Message);
			}
		}

		#endregion

		public static void Output(string text)
		{
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " PhoneSystem: " + text);
		}
	}
}
