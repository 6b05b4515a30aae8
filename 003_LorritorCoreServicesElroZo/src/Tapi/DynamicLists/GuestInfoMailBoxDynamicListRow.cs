/*
 * Wraps one dynamic list row as a guest-info mailbox entry, copying its EXTENSION and NAME values
 * into settable properties and formatting them for display.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    public class GuestInfoMailBoxDynamicListRow
    {
        string extension = "";
        string name = "";

        public GuestInfoMailBoxDynamicListRow(DynamicListRow dlSource)
        {
            // A null source leaves both fields as empty strings instead of throwing.
            if (dlSource != null)
            {
                extension = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                name = dlSource.DynamicListRowDataDictionary["NAME"];
            }
        }

        public override string ToString()
        {
            // Produces "name - extension", for example "Lobby - 1234".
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
