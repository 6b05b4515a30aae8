/*
 * Wraps one dynamic list row as a speed dial entry, copying its LOCATION, NAME and NUMBER values
 * into settable string properties and joining them for display.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
	public class SpeedDialDynamicListRow
	{
		public SpeedDialDynamicListRow(DynamicListRow dlSource)
		{
			// A null row leaves all three values as empty strings.
			if (dlSource != null)
			{
				location = dlSource.DynamicListRowDataDictionary["LOCATION"];
				name = dlSource.DynamicListRowDataDictionary["NAME"];
				number = dlSource.DynamicListRowDataDictionary["NUMBER"];
			}
		}

		public override string ToString()
		{
			// Example: location 2, name Home, number 555 gives "2 - Home - 555".
			return Location + " - " + Name + " - " + Number;
		}

		#region Properties

		string location = "";
		public string Location
		{
			set { location = value; }
			get { return location; }
		}

		string name = "";
		public string Name
		{
			set { name = value; }
			get { return name; }
		}

		string number = "";
		public string Number
		{
			set { number = value; }
			get { return number; }
		}

		#endregion Properties
	}
}
