/*
 * Abstract base that fixes an endpoint and creates an IPv4 socket at construction, choosing a
 * datagram socket for UDP and a stream socket for every other protocol; subclasses implement
 * Connect and Disconnect over the protected mainSoc and endPoint.
 */
using System.Net.Sockets;
using System.Net;

namespace Lorritor.CoreServices.BrivaZo.Sockets
{
    public abstract class BaseSocket
    {
        protected Socket mainSoc;
        protected IPEndPoint endPoint;

        public abstract void Connect();
        public abstract void Disconnect();

        public BaseSocket(IPAddress serverIP, int port, ProtocolType protocolType)
        {
            endPoint = new IPEndPoint(serverIP, port);
            SocketType socType = SocketType.Stream;
            if (protocolType == ProtocolType.Udp)
            {
                socType = SocketType.Dgram;
            }
            this.mainSoc = new Socket(AddressFamily.InterNetwork, socType, protocolType);

        }

        public string LocalIP
        {
            get
            {
                // Returned unchanged only when no socket is set.
                string sRc = "0.0.0.0";
                if (mainSoc != null)
                {
                    IPEndPoint localIpEndPoint = (IPEndPoint)mainSoc.LocalEndPoint;
                    sRc = localIpEndPoint.Address.ToString();
                }
                return sRc;
            }
        }


        public Socket MainSoc
        {
            get { return mainSoc; }
            set { mainSoc = value; }
        }

    }
}
