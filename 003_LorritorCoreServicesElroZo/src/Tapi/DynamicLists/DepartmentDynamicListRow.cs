namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    /// <summary>
    /// One row of the department list (DEPARTMENT, NAME).
    /// </summary>
    public class DepartmentDynamicListRow
    {

        private string department = "";
        private string name = "";
        private LorritorDepartmentType lorritorDepartmentType = LorritorDepartmentType.Unknown;

        public DepartmentDynamicListRow(DynamicListRow dlSource)
        {
            if (dlSource != null)
            {
                department = dlSource.DynamicListRowDataDictionary["DEPARTMENT"];
                name = dlSource.DynamicListRowDataDictionary["NAME"];

                // TYPE carries the department type's number; a missing or non-numeric TYPE stays
                // Unknown.
                string type;
                int typeValue;
                if (dlSource.DynamicListRowDataDictionary.TryGetValue("TYPE", out type) && int.TryParse(type, out typeValue))
                {
                    lorritorDepartmentType = (LorritorDepartmentType)typeValue;
                }
            }
        }

        public override string ToString()
        {
            return name + " - " + department;
        }

        public string Department
        {
            get { return department; }
            set { department = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public LorritorDepartmentType LorritorDepartmentType
        {
            get { return lorritorDepartmentType; }
            set { lorritorDepartmentType = value; }
        }
    }
}
