/*
 * Turns one dynamic list row into a video viewer entry by reading its extension, name, MAC, IP,
 * port, RFID, type and password values by key into settable fields. Authorized and EventState are
 * never filled from the row. They start as false and Unknown and change only through their
 * setters. ToString pairs the name with the numeric adapter ID taken from the extension.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    public class VideoViewerDynamicListRow
    {

        private int videoAdapterID = -1;
        private string name = "";
        private string macAddress = "";
        private string ipAddress = "";
        private string port = "";
        private string rfID = "";
        private LorritorVideoAdapterType adapterType = LorritorVideoAdapterType.Local;
        private string password = "";
        private bool authorized = false;
        private LorritorVideoViewerEvent eventState =
                    LorritorVideoViewerEvent.Unknown;
        private string extName = "";

        public VideoViewerDynamicListRow(DynamicListRow dlSource)
        {
            // With a null row every field keeps its default, so ExtName stays empty and ToString
            // gives " - -1".
            if (dlSource != null)
            {
                
                string ext = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                // ExtName keeps the raw extension text even when parsing fails, so "12a" becomes
                // "Ext 12a".
                extName = "Ext " + ext;
                int i = 0;
                // Only a whole-number extension sets the adapter ID. For example, "205" gives 205,
                // while "12a" or an empty string leaves it at -1.
                if (int.TryParse(ext, out i))
                {
                    videoAdapterID = i;
                }
                name = dlSource.DynamicListRowDataDictionary["NAME"];
                macAddress = dlSource.DynamicListRowDataDictionary["MAC"];
                ipAddress = dlSource.DynamicListRowDataDictionary["IP"];
                port = dlSource.DynamicListRowDataDictionary["PORT"];
                rfID = dlSource.DynamicListRowDataDictionary["RFID"];
                string tmpType = dlSource.DynamicListRowDataDictionary["TYPE"];
                // Only the exact, case-sensitive text "LOC" selects Local. Any other value,
                // including "loc" or an empty string, selects Remote.
                if (tmpType == "LOC")
                {
                    adapterType = LorritorVideoAdapterType.Local;
                }
                else
                {
                    adapterType = LorritorVideoAdapterType.Remote;
                }
                password = dlSource.DynamicListRowDataDictionary["PW"];
                

            }
        }

        public override string ToString()
        {
            // An unparsed extension shows as the default ID, for example "Lobby - -1".
            return name + " - " + videoAdapterID.ToString();
        }

        public int VideoAdapterID
        {
            get { return videoAdapterID; }
            set { videoAdapterID = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        public string ExtName
        {
            get { return extName; }
            set { extName = value; }
        }

        public string MacAddress
        {
            get { return macAddress; }
            set { macAddress = value; }
        }

        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        public string RfID
        {
            get { return rfID; }
            set { rfID = value; }
        }

        public LorritorVideoAdapterType AdapterType
        {
            get { return adapterType; }
            set { adapterType = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public bool Authorized 
        {
            get { return authorized; }
            set {  authorized = value; }

        }

        public LorritorVideoViewerEvent EventState
        {
            get { return eventState; }
            set { eventState = value; }
        }
    }
}
