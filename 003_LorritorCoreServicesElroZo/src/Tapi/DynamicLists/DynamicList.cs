/*
 * Holds one dynamic list's rows along with its type, format, field separator and XML-serialized
 * schema, and passes incoming lists on to listeners. ProcessDynamicList is the entry point for an
 * incoming list. For a RemoteCabinetList it first rebuilds the shared
 * DialString.LorritorLinksList. For every list type it then raises the static DynamicListUpdate
 * event, on a control's UI thread when the target it finds is a control. RefreshDynamicList only
 * forwards the request to ElroZoTapi.CoreTapi.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    using Lorritor.Shared.Code;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable]
    public class DynamicList
    {
        private string seperator = "~";
        private DynamicListType dynamicListTypes = DynamicListType.Unknown;
        private DynamicListFormat dynamicListFormat = DynamicListFormat.Standard;
        private Dictionary<string, DynamicListRow> dynamicListDataDictionary = new Dictionary<string, DynamicListRow>();
        private System.Collections.ArrayList fields = new System.Collections.ArrayList();

        public static event DynamicListUpdateEventHandler DynamicListUpdate;

        public static void RefreshDynamicList(DynamicListType dynamicListType, bool forceUpdate)
        {
            ElroZoTapi.CoreTapi.RefreshDynamicList(dynamicListType, forceUpdate);
        }

        public static void ProcessDynamicList(DynamicListEventArg lorritorEventArg)
        {
            if (lorritorEventArg.DynamicList.DynamicListType == DynamicListType.RemoteCabinetList)
            {
                // The links list is cleared and then refilled with the Extension of each row of
                // this list, so an empty remote cabinet list leaves it empty. Other list types
                // leave it untouched.
                DialString.LorritorLinksList.Clear();
                foreach (string key in lorritorEventArg.DynamicList.DynamicListDataDictionary.Keys)
                {
                    DynamicListRow dynamicListRow = lorritorEventArg.DynamicList.DynamicListDataDictionary[key];
                    RemoteCabinetDynamicListRow remoteCabinetRow = new RemoteCabinetDynamicListRow(dynamicListRow);
                    DialString.LorritorLinksList.Add(remoteCabinetRow.Extension);
                }
            }
            
            if (DynamicListUpdate != null)
            {
                // The event is raised once for all subscribers together. If the object
                // ElroZoTapi.LastTarget gives for it derives from Control, the whole invocation
                // goes through LorritorHelper.UIThread on that control. Otherwise every handler
                // runs on the calling thread.
                if (ElroZoTapi.LastTarget(DynamicListUpdate).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
                {
                    System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(DynamicListUpdate);
                    LorritorHelper.UIThread(ctrl, new Action(() => { DynamicListUpdate(lorritorEventArg); }));
                }
                else
                {
                    DynamicListUpdate(lorritorEventArg); 
                }
            }
        }

        public DynamicListType DynamicListType
        {
            get { return this.dynamicListTypes; }
            set { this.dynamicListTypes = value; }
        }

        public DynamicListFormat DynamicListFormat
        {
            get { return this.dynamicListFormat; }
            set { this.dynamicListFormat = value; }
        }

        public string Seperator
        {
            get { return this.seperator; }
            set { this.seperator = value; }
        }

        [XmlArray("Schema"), XmlArrayItem("Field", typeof(DynamicListSchema))]
        public System.Collections.ArrayList Schema
        {
            get { return this.fields; }
            set { this.fields = value; }
        }

        /// <summary>
        /// Kept out of XML serialization, so only the type, format, separator and schema are
        /// written. With no setter, callers add rows to this one instance.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, DynamicListRow> DynamicListDataDictionary
        {
            get { return this.dynamicListDataDictionary; }
        }
    }
}
