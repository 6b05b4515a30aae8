/*
 * Builds a station record from a dynamic list row, taking its extension, name and port, and keeps
 * a settable port status that starts as OnHook.
 */
using System;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
	[Serializable]
	public class Station
	{
		/// <summary>
		/// dlRow is used without a null check, so it must not be null.
		/// </summary>
		public Station(DynamicListRow dlRow)
		{
			extension = dlRow.DynamicListRowDataDictionary["EXTENSION"];
			name = dlRow.DynamicListRowDataDictionary["NAME"];
			string strPort = dlRow.DynamicListRowDataDictionary["PORT"];

			int port;
			// A PORT value that does not parse as an integer, such as empty text, leaves Port at
			// 0.
			if( Int32.TryParse( strPort, out port ) )
			{
				this.port = port;
			}
		}

		string extension = "";
		public string Extension
		{
			set { extension = value; }
			get { return extension; }
		}

		int port = 0;
		public int Port
		{
			set { port = value; }
			get { return port; }
		}

		string name = "";
		public string Name
		{
			set { name = value; }
			get { return name; }
		}

		PortStatus stationStatus = PortStatus.OnHook;
		public PortStatus StationStatus
		{
			set { stationStatus = value; }
			get { return stationStatus; }
		}
	}
}
