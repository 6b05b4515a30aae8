using System;
using System.Collections.Generic;

namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    /// <summary>
    /// One row of a dynamic list: column name to value, filled by the core service from the
    /// list's schema.
    /// </summary>
    [Serializable]
    public class DynamicListRow
    {
        private Dictionary<string, string> dynamicListRowDataDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> DynamicListRowDataDictionary
        {
            get { return this.dynamicListRowDataDictionary; }
        }
    }
}
