namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    /// <summary>
    /// Encapsulation of a dynamic list line.
    /// </summary>
    public class CoLineDynamicListRow
    {
        private string extension = "";
        private string name = "";

        /// <summary>
        /// Constructor, builds a line dynamic list item.
        /// </summary>
        /// <param name="dlSource">underlying dynamic list row (this functions effectively wraps this)</param>
        public CoLineDynamicListRow( DynamicListRow dlSource )
        {
            // A null source leaves both fields as empty strings, so the row displays as " - ".
            if (dlSource!=null)
            {
                extension = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                name = dlSource.DynamicListRowDataDictionary["NAME"];
            }
        }

        public override string ToString()
        {
            // This text is what line lists display, for example "Reception - 204".
            return name + " - " + extension;
        }

        public string Extension { get { return extension; } set { extension = value; } }
        public string Name { get { return name; } set { name = value; } }
    }
}
