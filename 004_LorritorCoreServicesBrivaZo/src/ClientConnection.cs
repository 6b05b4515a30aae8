using Lorritor.CoreServices.ElroZo.ClientServer;

namespace Lorritor.CoreServices.BrivaZo
{
    /// <summary>
    /// One registered client: the remoting proxy of its callback object and the identifier it
    /// registered with.
    /// </summary>
    public class ClientConnection
    {
        private CoreTapiClient coreTapiClient = null;
        private string identifier = "";

        public CoreTapiClient CoreTapiClient
        {
            get { return coreTapiClient; }
            set { coreTapiClient = value; }
        }

        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }
    }
}
