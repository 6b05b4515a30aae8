/*
 * Wraps one dynamic list row as a remote cabinet entry, copying its NAME and an EXTENSION with one
 * leading zero removed, and formats them for display.
 */
using System;


namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    public class RemoteCabinetDynamicListRow
    {
        string extension = "";
        string name = "";

        public RemoteCabinetDynamicListRow(DynamicListRow dlSource)
        {
            if (dlSource != null)
            {
                extension = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                // Removes just one leading zero, so "0123" becomes "123" and "00123" becomes
                // "0123"; a null source skips this and keeps both fields empty.
                if (extension.StartsWith("0"))
                    extension = extension.Substring(1);

                name = dlSource.DynamicListRowDataDictionary["NAME"];
            }
        }

        public override string ToString()
        {
            return this.Name + " - " + this.Extension;
        }

        public string Extension
        {
            get {return extension; }
            set {extension = value; }
        }

        public string Name
        {
            get{ return this.name; }
            set{this.name = value;}
        }
    }
}
