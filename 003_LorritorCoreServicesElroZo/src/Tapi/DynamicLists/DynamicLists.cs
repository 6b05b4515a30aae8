namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    /// <summary>Represents a row in the DYN_QA_MBOX dynamic list.</summary>
    public class QaMailBoxDynamicListRow
    {
        private string extension = "";
        private string name = "";

        /// <summary>Create from the dynamic list row.</summary>
        /// <param name="dlSource">Dynamic list row.</param>
        public QaMailBoxDynamicListRow(DynamicListRow dlSource)
        {
            // A null row leaves Extension and Name as empty strings rather than null, so ToString
            // still works.
            if (dlSource != null)
            {
                extension = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                name = dlSource.DynamicListRowDataDictionary["NAME"];
            }
        }
        /// <summary>Display text.</summary>
        /// <returns>NAME - EXTENSION</returns>
        public override string ToString()
        {
            // Name "Sales" and extension "2001" give "Sales - 2001". An empty name gives " -
            // 2001", because the separator is always added.
            return name + " - " + extension;
        }
        /// <summary>Mailbox extension/DN.</summary>
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }
        /// <summary>Mailbox name - may be empty.</summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

    /// <summary>Represents a row in the DYN_ESILINK dynamic list.</summary>
    public class LorritorLinkDynamicListRow
    {
        private string extension = "";
        private string name = "";

        /// <summary>Create from the dynamic list row.</summary>
        /// <param name="dlSource">Dynamic list row.</param>
        public LorritorLinkDynamicListRow(DynamicListRow dlSource)
        {
            // Same null rule as the mailbox row: both fields stay empty.
            if (dlSource != null)
            {
                extension = dlSource.DynamicListRowDataDictionary["EXTENSION"];
                name = dlSource.DynamicListRowDataDictionary["NAME"];
            }
        }
        /// <summary>Display text.</summary>
        /// <returns>NAME - EXTENSION</returns>
        public override string ToString()
        {
            // Same format as the mailbox row: "Branch - 300", or " - 300" when the name is empty.
            return name + " - " + extension;
        }
        /// <summary>Extension/DN.</summary>
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }
        /// <summary>Name - may be empty.</summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

    /// <summary>Represents a row in the DYN_CAS_MBOX dynamic list.</summary>
    public class CascadeMailBoxDynamicListRow
    {
        private string mailbox = "";
        private string name = "";

        /// <summary>Create from the dynamic list row.</summary>
        /// <param name="dlSource">Dynamic list row.</param>
        public CascadeMailBoxDynamicListRow(DynamicListRow dlSource)
        {
            // A null row leaves Mailbox and Name empty.
            if (dlSource != null)
            {
                // This list keys the number as MAILBOX, not EXTENSION as the other two rows do.
                mailbox = dlSource.DynamicListRowDataDictionary["MAILBOX"];
                name = dlSource.DynamicListRowDataDictionary["NAME"];
            }
        }
        /// <summary>Display text.</summary>
        /// <returns>NAME - MAILBOX</returns>
        public override string ToString()
        {
            // Name "Overflow" and mailbox "5100" give "Overflow - 5100".
            return name + " - " + mailbox;
        }
        /// <summary>Cascade mailbox.</summary>
        public string Mailbox
        {
            get { return mailbox; }
            set { mailbox = value; }
        }
        /// <summary>Mailbox name - may be empty.</summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
