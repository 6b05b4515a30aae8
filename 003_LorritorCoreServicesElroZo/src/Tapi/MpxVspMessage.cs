using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// A VSP message queued for the multiplexer (remote mode), with the MPX service that carries it.
    /// </summary>
    [Serializable]
    public class MpxVspMessage
    {
        private MpxServiceType serviceType = MpxServiceType.Unknown;
        private VspMessage message = null;

        public MpxVspMessage(MpxServiceType serviceType, VspMessage message)
        {
            this.serviceType = serviceType;
            this.message = message;
        }

        public MpxServiceType ServiceType
        {
            get { return this.serviceType; }
        }

        public VspMessage Message
        {
            get { return this.message; }
            set { this.message = value; }
        }
    }
}
