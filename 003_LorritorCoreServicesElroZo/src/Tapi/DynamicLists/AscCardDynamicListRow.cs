/*
 * Turns one dynamic list row into typed fields: EXTENSION, IP, PW and MEDIA are copied from the
 * row's data dictionary, and MEDIA is split on '|' into media items plus a remote port. The parse
 * happens only in the constructor, so a later change through the MediaRaw setter leaves MediaItems
 * and RemotePort as they were. A null row leaves every string empty and the item list empty.
 */
using System;
using System.Collections;

namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    public class AscCardDynamicListRow
    {
        private string extension = "";
        private string ipAddress = "";
        private string password = "";
        private string mediaRaw = "";
        private ArrayList mediaItems = new ArrayList();
        private string remotePort = "";

        public AscCardDynamicListRow(DynamicListRow dlSource)
        {
            if (dlSource != null)
            {
                extension = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                ipAddress = dlSource.DynamicListRowDataDictionary["IP"];
                password = dlSource.DynamicListRowDataDictionary["PW"];
                mediaRaw = dlSource.DynamicListRowDataDictionary["MEDIA"];

                // process the mediaRaw.
                // MEDIA = "NEC_T7|Port|1025"
                string[] strSplit = mediaRaw.Split('|');

                mediaItems.Clear();
                bool bCheckForPort = false;
                remotePort = "";
                // A token equal to "port" in any letter case is dropped, the token after it
                // becomes remotePort, and every other token goes to mediaItems; "NEC_T7|Port|1025"
                // gives items [NEC_T7] and port 1025. A trailing "port" leaves the port empty, and
                // when "port" appears several times, the last one wins.
                foreach (string s in strSplit)
                {
                    if (bCheckForPort)
                    {
                        remotePort = s;
                        bCheckForPort = false;
                    }
                    else
                    {
                        if (s.ToLower().CompareTo("port") == 0)
                        {
                            bCheckForPort = true;
                        }
                        if (!bCheckForPort)
                        {
                            mediaItems.Add(s);
                        }
                    }
                }
            }
        }

        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }

        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string MediaRaw
        {
            get { return mediaRaw; }
            set { mediaRaw = value; }
        }

        public ArrayList MediaItems
        {
            get { return mediaItems; }
        }

        public string RemotePort
        {
            get { return remotePort; }
            set { remotePort = value; }
        }
    }
}
