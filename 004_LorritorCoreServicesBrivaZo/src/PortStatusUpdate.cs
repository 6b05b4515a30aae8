#region using
using System;
using System.Collections;


using Lorritor.CoreServices.ElroZo.Logging;

#endregion using
namespace Lorritor.CoreServices.BrivaZo {
	/// <summary>
	/// Port Status Update structure
	/// </summary>
	/// <remarks>
	/// This is the structure that is sent when a port status update is made, to the port status update event
	/// </remarks>
	public struct PortStatusUpdate {
		public byte hdr1;
		public byte hdr2;
		public byte hdr3;
		public byte hdr4;
		public byte vspType;
		public short msgType;
		public byte ip1;
		public byte ip2;
		public byte ip3;
		public byte ip4;
		public short coLines;
		public short extensions;
		public short portTableLength;
		/// <summary>
		/// Untyped list; it is null in a default-constructed struct.
		/// </summary>
		public ArrayList ports;

		public override String ToString() {
			return string.Format("Port Update for IP {0}.{1}.{2}.{3}", ip1, ip2, ip3, ip4);
		}
	}
}
