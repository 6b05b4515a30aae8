/*
 * Wraps one dynamic list row as a group mailbox entry: it copies the row's MAILBOX and NAME values
 * into editable fields and shows them as "name - extension".
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    public class GroupMailboxDynamicListRow
    {

        private string extension = "";
        private string name = "";

        public GroupMailboxDynamicListRow(DynamicListRow dlSource)
        {
            // With a null row both fields stay empty strings, so ToString returns just " - ".
            if (dlSource != null)
            {
                extension = dlSource.DynamicListRowDataDictionary["MAILBOX"];
                name = dlSource.DynamicListRowDataDictionary["NAME"];
            }
        }

        public override string ToString()
        {
            return name + " - " + extension;
        }

        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
