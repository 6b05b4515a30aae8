// Lists, ACD and video viewer of the phone-system stand-in (see PhoneSystemStandIn.cs; the lists it
// keeps are in PhoneSystemData.Lists.cs):
//   DYNLST                  answered with the list asked for, in parts that fit the service's datagrams:
//                           STATUS 5 for a list in one message, else 1, 2 ... 4; one DATA pair per record,
//                           the fields in the order of the service's schema, each ended by SEP
//   KEY_COD 1433~<dept>~    an agent logs on or off (all its departments when no department is given)
//   KEY_COD 1378~           the agent's wrap starts (WrapStatus ENABLED with its time) or ends
//   AuthorizedVideoAdapterRequest   answered with the viewer mode and the authorised adapters, then
//                           each of those adapters' last event (VspViewerEvents)
// Agent log-on/off and wrap are broadcast as ACD events (type E) like the port status, and the lists
// they change (logged-in agents, ACD statistics) are sent again to each registered end point.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemStandIn
	{
		private const string ALL_AUTHORISED_EXTENSIONS = "ALL_AUTH_EXTS";

		private object listSendLock = new object();
		private Dictionary<string, Timer> wrapTimers = new Dictionary<string, Timer>();
		private Dictionary<string, PortStatus> statusBeforeWrap = new Dictionary<string, PortStatus>();
		// when an agent logged on ("logon <dept> <ext>") or started wrap ("wrap <ext>"), for the end events' DURATION
		private Dictionary<string, DateTime> acdStarts = new Dictionary<string, DateTime>();

		private void AddListHandlers()
		{
			typeHandlers[VspMsgType.DynamicListRequest] = HandleListRequest;
			passthroughHandlers[PassthroughMessageType.AuthorizedVideoAdapterRequest] = HandleAuthorizedVideoAdapters;

			// ACD keys are taken here; other key presses go to the handler registered before, if any
			Handler otherKeys;
			passthroughHandlers.TryGetValue(PassthroughMessageType.KeyPress, out otherKeys);
			passthroughHandlers[PassthroughMessageType.KeyPress] = delegate(Request request)
			{
				if (!HandleAcdKey(request))
				{
					if (otherKeys != null)
					{
						otherKeys(request);
					}
					else
					{
						Output("key " + request.Message.GetMessageValue("KEY_COD") + " not handled");
					}
				}
			};
		}

		#region Dynamic lists

		private void HandleListRequest(Request request)
		{
			string list = request.Message.GetMessageValue("LIST");
			string separator = request.Message.GetMessageValue("SEP");
			if (string.IsNullOrEmpty(separator))
			{
				separator = "~";
			}
			int number;
			DynamicListType type = int.TryParse(list, out number) ? (DynamicListType)number : DynamicListType.Unknown;

			List<string> records;
			lock (data)
			{
				records = GetListRecords(type, separator);
			}
			SendList(request, list, records);
		}

		/// <summary>The records of one list, from the state the stand-in keeps; empty for a list it does not hold.</summary>
		public List<string> GetListRecords(DynamicListType type, string separator)
		{
			List<string> records = new List<string>();
			switch (type)
			{
				case DynamicListType.ExtensionList:
					foreach (StandInExtension e in data.Extensions)
					{
						records.Add(Record(separator, e.Number, e.Name, e.Port.ToString()));
					}
					break;
				case DynamicListType.DepartmentList:
					foreach (StandInDepartment d in data.Departments)
					{
						records.Add(Record(separator, d.Number, d.Name, ((int)d.Type).ToString()));
					}
					break;
				case DynamicListType.AgentsList:
				case DynamicListType.AgentsLoggedInList:
					foreach (StandInDepartment d in data.Departments)
					{
						List<string> fields = new List<string>();
						fields.Add(d.Number);
						fields.AddRange(type == DynamicListType.AgentsList ? d.Agents : d.LoggedIn);
						records.Add(Record(separator, fields.ToArray()));
					}
					break;
				case DynamicListType.ACDStatsList:
					foreach (StandInDepartment d in data.Departments)
					{
						records.Add(Record(separator, d.Number, d.WaitSeconds().ToString(), d.Queue.ToString(), d.LoggedIn.Count.ToString(),
							d.AcdCalls.ToString(), d.PbxCalls.ToString(), d.ServiceLevel.ToString(), d.Answered.ToString(),
							d.Abandoned.ToString(), d.AverageQueue.ToString(), ""));
					}
					break;
				case DynamicListType.VideoAdapterList:
					foreach (StandInVideoAdapter a in data.VideoAdapters)
					{
						records.Add(Record(separator, a.Number, a.Name, a.Mac, a.Ip, a.Port, a.RfId, a.Type, a.Password));
					}
					break;
				default:
					StandInList list = data.FindList(type);
					if (list != null)
					{
						foreach (string row in list.Rows)
						{
							records.Add(Record(separator, row.Split('~')));
						}
					}
					break;
			}
			return records;
		}

		private static string Record(string separator, params string[] fields)
		{
			return string.Join(separator, fields) + separator;
		}

		/// <summary>
		/// Sends the records as one reply (STATUS 5) or, when they do not fit in ListPartBytes, as parts
		/// STATUS 1, 2 ... 4. The parts of one list go out together, not mixed with another reply.
		/// </summary>
		private void SendList(Request request, string list, List<string> records)
		{
			List<VspMessage> parts = new List<VspMessage>();
			VspMessage part = null;
			foreach (string record in records)
			{
				if (part != null && part.GetBinaryMessage("", "", "", "").Length + record.Length + 6 > data.ListPartBytes)
				{
					parts.Add(part);
					part = null;
				}
				if (part == null)
				{
					part = NewReply(VspMsgType.DynamicListResponse, request);
					part.AddMessagePair("LIST", list);
					part.AddMessagePair("STATUS", "5");
				}
				part.AddMessagePair("DATA", record);
			}
			if (part == null && parts.Count == 0)
			{
				part = NewReply(VspMsgType.DynamicListResponse, request);
				part.AddMessagePair("LIST", list);
				part.AddMessagePair("STATUS", "5");
			}
			if (part != null)
			{
				parts.Add(part);
			}

			lock (listSendLock)
			{
				for (int i = 0; i < parts.Count; i++)
				{
					string status = parts.Count == 1 ? "5" : (i == 0 ? "1" : (i == parts.Count - 1 ? "4" : "2"));
					parts[i].SetMessageValue("STATUS", status);
					Send(parts[i], request);
				}
			}
			Output("list " + list + ": " + records.Count + " records in " + parts.Count + " part(s) to " + request.Extension.Number);
		}

		/// <summary>Sends a list again to every registered end point (after a change the switch makes itself).</summary>
		public void SendListToEndPoints(DynamicListType type)
		{
			foreach (Request endPoint in EndPoints())
			{
				List<string> records;
				lock (data)
				{
					records = GetListRecords(type, "~");
				}
				SendList(endPoint, ((int)type).ToString(), records);
			}
		}

		// a request-like address for each extension with a registered end point, to send to unasked
		private List<Request> EndPoints()
		{
			List<Request> endPoints = new List<Request>();
			lock (data)
			{
				foreach (StandInExtension e in data.Extensions)
				{
					Request endPoint = ToEndPoint(e);
					if (endPoint != null)
					{
						endPoints.Add(endPoint);
					}
				}
			}
			return endPoints;
		}

		private Request ToEndPoint(StandInExtension extension)
		{
			if (string.IsNullOrEmpty(extension.EndPoint))
			{
				return null;
			}
			Request endPoint = new Request();
			endPoint.Extension = extension;
			endPoint.From = IPAddress.Parse(extension.EndPoint);
			return endPoint;
		}

		#endregion

		#region ACD

		// 1433~<dept>~ log on/off, 1378~ wrap; false for any other key
		private bool HandleAcdKey(Request request)
		{
			string[] keys = request.Message.GetMessageValue("KEY_COD").Split('~');
			if (keys[0] == "1433")
			{
				ToggleAgent(request.Extension.Number, keys.Length > 1 ? keys[1] : "");
				return true;
			}
			if (keys[0] == "1378")
			{
				ToggleWrap(request.Extension.Number);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Logs an agent on to a department it belongs to, or off when it is logged on; with no
		/// department, off from all its departments when logged on to any, else on to all of them.
		/// </summary>
		public bool ToggleAgent(string extensionNumber, string department)
		{
			StandInExtension agent;
			List<StandInDepartment> loggedOn = new List<StandInDepartment>();
			List<StandInDepartment> loggedOff = new List<StandInDepartment>();
			lock (data)
			{
				agent = data.FindExtension(extensionNumber);
				List<StandInDepartment> departments = data.Departments.FindAll(delegate(StandInDepartment d)
				{
					return d.Agents.Contains(extensionNumber) && (department == "" || d.Number == department);
				});
				if (agent == null || departments.Count == 0)
				{
					Output("log on/off: " + extensionNumber + " is no agent of " + (department == "" ? "any department" : department));
					return false;
				}
				bool logOff = departments.Exists(delegate(StandInDepartment d) { return d.LoggedIn.Contains(extensionNumber); });
				foreach (StandInDepartment d in departments)
				{
					if (logOff && d.LoggedIn.Remove(extensionNumber))
					{
						loggedOff.Add(d);
					}
					else if (!logOff)
					{
						d.LoggedIn.Add(extensionNumber);
						loggedOn.Add(d);
					}
				}
			}

			foreach (StandInDepartment d in loggedOn)
			{
				Output(extensionNumber + " logged on to " + d.Number);
				acdStarts["logon " + d.Number + " " + extensionNumber] = DateTime.Now;
				BroadcastAcdEvent(agent, d, LorritorAcdEventType.AcdAgentLogonStartEvent, 0);
			}
			foreach (StandInDepartment d in loggedOff)
			{
				Output(extensionNumber + " logged off from " + d.Number);
				BroadcastAcdEvent(agent, d, LorritorAcdEventType.AcdAgentLogonEndEvent, Since("logon " + d.Number + " " + extensionNumber));
			}
			SendListToEndPoints(DynamicListType.AgentsLoggedInList);
			SendListToEndPoints(DynamicListType.ACDStatsList);
			return true;
		}

		/// <summary>
		/// Starts an agent's wrap (for the wrap time of the first department it is logged on to) or
		/// ends it when it is in wrap. An agent logged on nowhere cannot wrap.
		/// </summary>
		public bool ToggleWrap(string extensionNumber)
		{
			lock (data)
			{
				if (wrapTimers.ContainsKey(extensionNumber))
				{
					EndWrap(extensionNumber);
					return true;
				}
				StandInExtension agent = data.FindExtension(extensionNumber);
				StandInDepartment department = data.Departments.Find(delegate(StandInDepartment d) { return d.LoggedIn.Contains(extensionNumber); });
				if (agent == null || department == null)
				{
					Output("wrap: " + extensionNumber + " is logged on to no department");
					return false;
				}

				Timer timer = null;
				if (department.WrapSeconds != WrapStatusEventArg.WRAP_FOREVER)
				{
					timer = new Timer(delegate(object state) { EndWrap(extensionNumber); }, null, department.WrapSeconds * 1000, Timeout.Infinite);
				}
				wrapTimers[extensionNumber] = timer;
				statusBeforeWrap[extensionNumber] = agent.Status;
				acdStarts["wrap " + extensionNumber] = DateTime.Now;
				Output(extensionNumber + " in wrap for " + department.WrapSeconds + " s");
				SendWrapStatus(agent, true, department.WrapSeconds);
				BroadcastAcdEvent(agent, department, LorritorAcdEventType.AcdAgentWrapStartEvent, 0);
				SetStatus(extensionNumber, PortStatus.AcdWrap);
			}
			return true;
		}

		private void EndWrap(string extensionNumber)
		{
			lock (data)
			{
				Timer timer;
				if (!wrapTimers.TryGetValue(extensionNumber, out timer))
				{
					return;
				}
				if (timer != null)
				{
					timer.Dispose();
				}
				wrapTimers.Remove(extensionNumber);
				StandInExtension agent = data.FindExtension(extensionNumber);
				StandInDepartment department = data.Departments.Find(delegate(StandInDepartment d) { return d.LoggedIn.Contains(extensionNumber); });
				Output(extensionNumber + " out of wrap");
				SendWrapStatus(agent, false, 0);
				if (department != null)
				{
					BroadcastAcdEvent(agent, department, LorritorAcdEventType.AcdAgentWrapEndEvent, Since("wrap " + extensionNumber));
				}
				SetStatus(extensionNumber, statusBeforeWrap[extensionNumber]);
			}
		}

		// WrapStatus passthrough (WRAP_ST ENABLED/DISABLED, WRAP_TI seconds) to the agent's end point
		private void SendWrapStatus(StandInExtension agent, bool enabled, int seconds)
		{
			Request endPoint = ToEndPoint(agent);
			if (endPoint != null)
			{
				VspMessage message = NewPassthroughReply(PassthroughMessageType.WrapStatus, endPoint);
				message.AddMessagePair("WRAP_ST", enabled ? "ENABLED" : "DISABLED");
				message.AddMessagePair("WRAP_TI", seconds.ToString());
				Send(message, endPoint);
			}
		}

		/// <summary>Sets a department's waiting calls (and how long the oldest has waited) and sends its statistics.</summary>
		public bool SetQueue(string department, int calls, int waitSeconds)
		{
			lock (data)
			{
				StandInDepartment d = data.FindDepartment(department);
				if (d == null)
				{
					return false;
				}
				d.Queue = calls;
				d.Wait = waitSeconds;
				d.WaitingSince = DateTime.MinValue;
			}
			SendListToEndPoints(DynamicListType.ACDStatsList);
			return true;
		}

		/// <summary>An ACD event (type E: EVENTTYP, EVTDT, agent, department ...), broadcast like the port status.</summary>
		public void BroadcastAcdEvent(StandInExtension agent, StandInDepartment department, LorritorAcdEventType type, int duration)
		{
			if (!running)
			{
				return;
			}
			VspMessage message = new VspMessage(VspMsgType.AcdEvent);
			message.AddMessagePair("MSG_BEG", "VSP");
			message.AddMessagePair("MSG_END", "VSP");
			message.AddMessagePair("EXT", agent.Number);
			message.AddMessagePair("PW", ExtensionSettings.EncodePassword(agent.Password));
			message.AddMessagePair("EVENTTYP", ((int)type).ToString());
			message.AddMessagePair("EVTDT", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			message.AddMessagePair("CALLSEQ", "0");
			message.AddMessagePair("DURATION", duration.ToString());
			message.AddMessagePair("ISACDCALL", "0");
			message.AddMessagePair("AGTNAME", agent.Name);
			message.AddMessagePair("DEPT", department.Number);
			message.AddMessagePair("DPTNAME", department.Name);
			message.AddMessagePair("COPORT", "");
			message.AddMessagePair("CONAME", "");
			message.AddMessagePair("CIDNUM", "");
			message.AddMessagePair("CIDNAME", "");
			try
			{
				byte[] bytes = message.GetBinaryMessage("", "", "", "");
				sender.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Parse(data.Address), StatusPortNumber));
			}
			catch (Exception ex)
			{
				Output("ACD event broadcast failed - " + ex.Message);
			}
		}

		private int Since(string key)
		{
			DateTime start;
			return acdStarts.TryGetValue(key, out start) ? (int)(DateTime.Now - start).TotalSeconds : 0;
		}

		#endregion

		#region Video viewer

		// APP_TYP VIEWER or MEDIA_MGMT: the viewer mode and the authorised adapters (AUTH_EVIDS 150~151);
		// a viewer then gets the last event of each of them
		private void HandleAuthorizedVideoAdapters(Request request)
		{
			List<StandInVideoAdapter> authorised;
			VspMessage reply = NewPassthroughReply(PassthroughMessageType.AuthorizedVideoAdapterResponse, request);
			lock (data)
			{
				authorised = data.VideoAdapters.FindAll(delegate(StandInVideoAdapter a) { return a.Authorized; });
				List<string> numbers = authorised.ConvertAll<string>(delegate(StandInVideoAdapter a) { return a.Number; });
				reply.AddMessagePair("VIEWER_TYP", data.VideoViewerType);
				reply.AddMessagePair("AUTH_EVIDS", string.Join("~", numbers.ToArray()));
			}
			Send(reply, request);

			if (request.Message.GetMessageValue("APP_TYP") == "VIEWER")
			{
				foreach (StandInVideoAdapter adapter in authorised)
				{
					if (adapter.LastEvent != LorritorVideoViewerEvent.Unknown)
					{
						SendViewerEvent(adapter, request);
					}
				}
			}
		}

		/// <summary>A video adapter's event: kept as its last event and sent to every end point when the adapter is authorised.</summary>
		public bool SetVideoEvent(string adapterNumber, LorritorVideoViewerEvent videoEvent)
		{
			StandInVideoAdapter adapter;
			lock (data)
			{
				adapter = data.FindVideoAdapter(adapterNumber);
				if (adapter == null)
				{
					return false;
				}
				adapter.LastEvent = videoEvent;
			}
			if (adapter.Authorized)
			{
				foreach (Request endPoint in EndPoints())
				{
					SendViewerEvent(adapter, endPoint);
				}
			}
			return true;
		}

		// VspViewerEvents: EXTS (the extensions it is for), VIDEOID, VIDEONAME, EVENTTYP and the switch's IP
		private void SendViewerEvent(StandInVideoAdapter adapter, Request request)
		{
			VspMessage message = NewReply(VspMsgType.VspViewerEvents, request);
			lock (data)
			{
				message.AddMessagePair("EXTS", ALL_AUTHORISED_EXTENSIONS);
				message.AddMessagePair("VIDEOID", adapter.Number);
				message.AddMessagePair("VIDEONAME", adapter.Name);
				message.AddMessagePair("EVENTTYP", ((int)adapter.LastEvent).ToString());
				message.AddMessagePair("IP", data.Address);
			}
			Send(message, request);
		}

		#endregion

		/// <summary>
		/// Console lines for the lists: "agent &lt;ext&gt; [dept]" logs on/off, "wrap &lt;ext&gt;",
		/// "queue &lt;dept&gt; &lt;calls&gt; [wait s]", "video &lt;adapter&gt; &lt;event&gt;". False for other lines.
		/// </summary>
		public bool ListCommand(string[] words)
		{
			int calls;
			int wait = 0;
			LorritorVideoViewerEvent videoEvent;
			if (words[0] == "agent" && (words.Length == 2 || words.Length == 3))
			{
				ToggleAgent(words[1], words.Length == 3 ? words[2] : "");
			}
			else if (words[0] == "wrap" && words.Length == 2)
			{
				ToggleWrap(words[1]);
			}
			else if (words[0] == "queue" && words.Length >= 3 && int.TryParse(words[2], out calls)
				&& (words.Length == 3 || int.TryParse(words[3], out wait)))
			{
				if (!SetQueue(words[1], calls, wait))
				{
					Output("no such department");
				}
			}
			else if (words[0] == "video" && words.Length == 3 && Enum.TryParse(words[2], true, out videoEvent))
			{
				if (!SetVideoEvent(words[1], videoEvent))
				{
					Output("no such video adapter");
				}
			}
			else
			{
				return false;
			}
			return true;
		}
	}
}
