/*
 * Turns one generic dynamic list row into a typed view: EXTENSION becomes Extension, and AGENTS is
 * kept raw and also split on '|' into ObservableExtItems. A null source leaves both strings empty
 * and the list empty.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    using System;
    using System.Collections;



    public class ServiceObserveDynamicListRow
        {
        private string extension = "";
        public string Extension { get { return this.extension; } set { this.extension = value; } }

        private string observableExtRaw = "";
        public string ObservableExtRaw { get { return this.observableExtRaw; } set { this.observableExtRaw = value; } }

        private ArrayList observableExtItems = new ArrayList();
        public ArrayList ObservableExtItems { get { return this.observableExtItems; } }

        public ServiceObserveDynamicListRow(DynamicListRow dlSource)
            {
            if (dlSource != null)
                {
                this.extension = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                this.observableExtRaw = dlSource.DynamicListRowDataDictionary["AGENTS"];
                // Split keeps empty pieces, so "201|202" gives two items, an empty AGENTS value
                // gives one empty-string item, and "201||202" gives three.
                string[] observableExtensions = this.observableExtRaw.Split('|');
                observableExtItems.Clear();
                foreach (string observableExt in observableExtensions)
                    {
                    this.observableExtItems.Add(observableExt);
                    }
                }
            }
        }
}
