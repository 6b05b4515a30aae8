using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.CallLog
{
    /// <summary>
    /// The extension's call log: a list of LorritorCallLogRow, sent whole to the clients.
    /// </summary>
    [Serializable]
    public class LorritorCallLogList
    {
        private System.Collections.ArrayList items = new System.Collections.ArrayList();

        public System.Collections.ArrayList Items
        {
            get { return this.items; }
        }
    }
}
