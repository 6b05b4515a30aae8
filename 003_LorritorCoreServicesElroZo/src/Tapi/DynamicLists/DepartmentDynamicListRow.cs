namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    /// <summary>
    /// One row of the department list (DEPARTMENT, NAME).
    /// </summary>
    public class DepartmentDynamicListRow
    {

        private string department = "";
        private string name = "";

        public DepartmentDynamicListRow(DynamicListRow dlSource)
        {
            if (dlSource != null)
            {
                department = dlSource.DynamicListRowDataDictionary["DEPARTMENT"];
                name = dlSource.DynamicListRowDataDictionary["NAME"];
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
    }
}
