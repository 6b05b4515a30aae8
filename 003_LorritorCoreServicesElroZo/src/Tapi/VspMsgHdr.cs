using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// The four header bytes of a VSP message: the source IP address it came from.
    /// </summary>
    [Serializable]
    public class VspMsgHdr
    {
        public byte byte1;
        public byte byte2;
        public byte byte3;
        public byte byte4;
    }
}
