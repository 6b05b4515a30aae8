/*
 * Wraps one dynamic list row. The constructor reads MANAGER and DEPARTMENTS from the row's data
 * dictionary and splits the department text on '|' into DepartmentItems.
 */
using System;
using System.Collections;

namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
	/// <summary>
	/// Summary description for ACDManagerListDynamicListRow.
	/// </summary>
	public class ACDManagerListDynamicListRow
	{
		private string departmentsRaw = "";
		private string manager = "";
		private ArrayList departmentItems = new ArrayList();
		public ACDManagerListDynamicListRow(DynamicListRow dlSource)
		{
			// A null row leaves the manager, the raw text and the item list empty.
			if(dlSource != null)
			{
				manager = dlSource.DynamicListRowDataDictionary["MANAGER"];
				departmentsRaw = dlSource.DynamicListRowDataDictionary["DEPARTMENTS"];
                // Example: "Sales|Support" gives two items, while an empty string gives one empty
                // item.
                string[] departments = departmentsRaw.Split('|');
                departmentItems.Clear();
                foreach (String department in departments)
                {
                    departmentItems.Add(department);
                }
			}
		}

		public override string ToString()
		{
			return Manager + " - " + departmentsRaw;
		}

		public string Manager
		{
			get{return manager;}
			set{manager = value;}
		}

		public string DepartmentRaw
		{
			get{return departmentsRaw;}
			set{departmentsRaw = value;}
		}

		public ArrayList DepartmentItems
		{
			get{return departmentItems;}
		}
	}
}
