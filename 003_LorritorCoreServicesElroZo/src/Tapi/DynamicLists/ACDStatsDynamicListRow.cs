/*
 * Holds one row of ACD statistics as eleven strings, copied from a DynamicListRow's data
 * dictionary by key. Each field can also be read and replaced through its property.
 */
using System.Collections.Generic;

namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    public class ACDStatsDynamicListRow
    {
        /// <summary>
        /// Every field starts as an empty string, so a row built from null has no null values.
        /// </summary>
        private string department = "";
        private string wait = "";
        private string queue = "";
        private string agents = "";
        private string acdCalls = "";
        private string pbxCalls = "";
        private string serviceLevel = "";
        private string answered = "";
        private string abandoned = "";
        private string avqQueue = "";
        private string unknown = "";

        public ACDStatsDynamicListRow(DynamicListRow dlSource)
        {
            // A null source leaves all eleven fields empty.
            if (dlSource != null)
            {
                // Each value is looked up with exactly the key text written here, including
                // ANWSERED, ABONDONED and AVGQUEUE. A key that differs from the one the source
                // uses will not match. The row is filled only once, at construction, so later
                // changes to the source row are not seen here.
                department = dlSource.DynamicListRowDataDictionary["DEPARTMENT"];
                wait = dlSource.DynamicListRowDataDictionary["WAIT"];
                queue = dlSource.DynamicListRowDataDictionary["QUEUE"];
                agents = dlSource.DynamicListRowDataDictionary["AGENTS"];
                acdCalls = dlSource.DynamicListRowDataDictionary["ACDCALLS"];
                pbxCalls = dlSource.DynamicListRowDataDictionary["PBXCALLS"];
                serviceLevel = dlSource.DynamicListRowDataDictionary["SERVICELEVEL"];
                answered = dlSource.DynamicListRowDataDictionary["ANWSERED"];
                abandoned = dlSource.DynamicListRowDataDictionary["ABONDONED"];
                avqQueue = dlSource.DynamicListRowDataDictionary["AVGQUEUE"];
                unknown = dlSource.DynamicListRowDataDictionary["UNKNOWN"];
            }

        }
        public override string ToString()
        {
            // Returns only the department, so a row with no source shows as an empty string.
            return department;
        }
        
        public string Department { get { return department; } set { department = value; } }
        public string Wait { get { return wait; } set { wait = value; } }
        public string Queue { get { return queue; } set { queue = value; } }
        public string Agents { get { return agents; } set { agents = value; } }
        public string AcdCalls { get { return acdCalls; } set { acdCalls = value; } }
        public string PbxCalls { get { return pbxCalls; } set { pbxCalls = value; } }
        public string ServiceLevel { get { return serviceLevel; } set { serviceLevel = value; } }
        public string Answered { get { return answered; } set { answered = value; } }
        public string Abandoned { get { return abandoned; } set { abandoned = value; } }
        public string AvqQueue { get { return avqQueue; } set { avqQueue = value; } }
        public string Unknown { get { return unknown; } set { unknown = value; } }
    }
}
