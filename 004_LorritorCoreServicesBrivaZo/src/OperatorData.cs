#region using
using System;

#endregion using
namespace Lorritor.CoreServices.BrivaZo {
	/// <summary>
	/// Operator call state broadcast (VspMsgType.OperatorData)
	/// </summary>
	/// <remarks>
	/// The fields are read in this order from the start of the message: 25 bytes, the same header
	/// as PortStatusUpdate, then the call. The caller ID number (bytes 25-36) and name (bytes 37-52)
	/// are copied into the two arrays by the caller.
	/// </remarks>
	public struct OperatorData {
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
		public byte callID1;
		public byte callID2;
		public byte callID3;
		public byte callID4;
		public short lineNumber;
		public short callState;
		public short tenantID;
		public short callOwner;
		public short department;
		public char[] cidNumber;
		public char[] cidName;

		public override String ToString() {
			return string.Format("Operator Data for IP {0}.{1}.{2}.{3}", ip1, ip2, ip3, ip4);
		}
	}
}
