/*
 * Serializable record of an id, a name and an account code as strings, each starting as an empty
 * string rather than null, so a fresh row is blank until the setters fill it.
 */
using System;


namespace Lorritor.CoreServices.ElroZo.Tapi.AccountCodes
{
    [Serializable]
    public class LorritorAccountCodesRow
    {
        private string id = "";
        private string name = "";
        private string accountCode = "";

        public LorritorAccountCodesRow()
        {
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        public string AccountCode
        {
            get { return accountCode; }
            set { accountCode = value; }
        }
    }
}
