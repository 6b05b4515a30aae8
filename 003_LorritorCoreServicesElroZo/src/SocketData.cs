#region using
using System;
using System.Net.Sockets;

#endregion using
namespace Lorritor.Shared.Code {
	/// <summary>
	/// Summary description for SocketData.
	/// </summary>
	public class SocketData : IDisposable {
		/// <summary>
		/// Holds a socket together with its byte buffer.
		/// </summary>
		private Socket socket;
		private byte[] buffer;

		public SocketData(Socket socket, byte[] buffer) {
			this.socket = socket;
			this.buffer = buffer;
		}

		public void Dispose() {
			buffer = null;

			// Shutdown happens only while the socket is connected; it is closed either way.
			if (socket.Connected) {
				socket.Shutdown(SocketShutdown.Both);
			}
			socket.Close();

			socket = null;
		}

		public Socket Socket {
			get { return socket; }
		}

		public byte[] Buffer {
			get { return buffer; }
			set { buffer = value; }
		}
	}
}
