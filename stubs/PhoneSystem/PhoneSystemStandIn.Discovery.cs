// Discovery of the phone-system stand-in (see PhoneSystemStandIn.cs): the installer (006 SyveNor, through
// the stand-in for ElroZoUtil.dll in stubs/ElroZoUtil) finds phone systems and checks an extension's
// password with one UDP datagram to prefix*1000+DiscoveryPort (59099 with the default prefix), answered
// with one datagram:
//   DISCOVER                                  NSP|<the system type>
//   VALIDATE|<extension>|<password>|<type>    VALID|true when the stand-in holds the extension with that
//                                             password, else VALID|false (<type> is the application, 1-3)
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemData
	{
		public int DiscoveryPort = 99;
	}

	public partial class PhoneSystemStandIn
	{
		private UdpClient discoveryListener;

		private void StartDiscovery()
		{
			int port = data.PortNumberPrefix * 1000 + data.DiscoveryPort;
			try
			{
				discoveryListener = new UdpClient(new IPEndPoint(IPAddress.Parse(data.Address), port));
			}
			catch (SocketException ex)
			{
				Output("discovery port " + port + " - " + ex.Message);
				return;
			}
			UdpClient listener = discoveryListener;
			StartThread(delegate() { AnswerDiscovery(listener); });
			Output("discovery on port " + port);
		}

		private void StopDiscovery()
		{
			if (discoveryListener != null)
			{
				discoveryListener.Close();
			}
		}

		private void AnswerDiscovery(UdpClient listener)
		{
			while (running)
			{
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				string request;
				try
				{
					request = Encoding.UTF8.GetString(listener.Receive(ref from)).Trim();
				}
				catch (Exception)
				{
					break;
				}

				string[] fields = request.Split('|');
				string answer = null;
				if (request == "DISCOVER")
				{
					answer = "NSP|" + data.SystemType;
				}
				else if (fields[0] == "VALIDATE" && fields.Length == 4)
				{
					bool valid;
					lock (data)
					{
						StandInExtension extension = data.FindExtension(fields[1]);
						valid = extension != null && extension.Password == fields[2];
					}
					answer = "VALID|" + (valid ? "true" : "false");
				}
				Output("discovery " + (fields[0] == "VALIDATE" && fields.Length > 1 ? "VALIDATE " + fields[1] : request) + " from " + from.Address + (answer == null ? ", not answered" : " - " + answer));
				if (answer != null)
				{
					byte[] bytes = Encoding.UTF8.GetBytes(answer);
					try
					{
						listener.Send(bytes, bytes.Length, from);
					}
					catch (Exception ex)
					{
						Output("discovery answer failed - " + ex.Message);
					}
				}
			}
		}
	}
}
