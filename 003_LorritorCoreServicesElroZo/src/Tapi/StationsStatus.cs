using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
	/// <summary>
	/// Station status object that keeps track of stations
	/// on LORRITOR systems and mappings between their port numbers
	/// and extensions
	/// </summary>
	[Serializable]
	public class StationsStatus
	{
		#region Members
        private bool extensionsRefreshed = false;
		string ipAddress = "";
        int coLines = 0;
        int extensions = 0;
        bool insertCoLines = true;

		/// <summary>
		/// Dictionary of the station extensions
		/// used to access the station objects
		/// </summary>
        Dictionary<string, Station> stationExtDictionary = new Dictionary<string, Station>();

		/// <summary>
		/// Dictionary of the station ports
		/// used to access the station objects
		/// </summary>
        Dictionary<int, Station> stationPortDictionary = new Dictionary<int, Station>();

		/// <summary>
		/// Status of the co lines on the system, requested
		/// by refreshing the port statuses
		/// </summary>
		ArrayList coLinesStatus = new ArrayList();
		#endregion

		#region Methods
        /// <summary>
        /// Method that can be used to add a station to
        /// the station status object
        /// </summary>
        /// <param name="station">Station object to add</param>
		public void AddStation(Station station)
		{
			// A null station is ignored. A duplicate extension or port makes Dictionary.Add throw,
			// and if the port is the duplicate, the extension entry has already been added.
			if(station != null)
			{
				stationExtDictionary.Add(station.Extension, station);
				stationPortDictionary.Add(station.Port,station);
			}
		}
		
		/// <summary>
		/// Method that can be used to update the station
		/// status, called when all the port list is retrieved
		/// from the server, on the LORRITOR systems the last X number
		/// of ports are always defined as the station ports,
		/// the previous number of ports are the co lines
		/// </summary>
		/// <param name="ports">All the port statuses returned from the server</param>
		/// <returns>(true) if any of the station statuses changed</returns>
		public bool Update(ArrayList ports)
		{
			bool updated = false;

            int coLineCount = 0;

            // The ports list holds the CO lines first and the stations after them. The CO line
            // slots are refreshed only when the status list has exactly CoLines entries and the
            // server sent at least that many ports.
            if (coLinesStatus.Count == CoLines && CoLines <= ports.Count)
            {
                for (coLineCount = 0; coLineCount < CoLines; coLineCount++)
                {
                    coLinesStatus[coLineCount] = ports[coLineCount];
                }
            }
            
            Station station;
            foreach (int port in stationPortDictionary.Keys)
            {
                station = stationPortDictionary[port];
                // Station ports are 1-based and follow the CO lines. With 8 CO lines, port 1 maps
                // to index 8. Stations whose index falls past the end of the list keep their old
                // status.
                if (station.Port + coLines - 1 < ports.Count)
                {
                    // Only a real change sets the return value, so the result means that some
                    // station's status changed.
                    if (station.StationStatus != (PortStatus)ports[station.Port + coLines - 1])
                    {
                        station.StationStatus = (PortStatus)ports[station.Port + coLines - 1];
                        updated = true;
                    }
                }
            }

			// Changes in CO line status do not count toward this result.
			return updated;
		}
        #endregion

        #region Properties

        /// <summary>
        /// Boolena flag to indicate if the extension have been refreshed
        /// this is reset by each phone after their own refresh of the extensions
        /// </summary>
        public bool ExtensionsRefreshed
        {
            get { return extensionsRefreshed; }
            set { extensionsRefreshed = value; }
        }

		/// <summary>
		/// Ip Address of the LORRITOR system
		/// </summary>
		public string IpAddress
		{
			get{return ipAddress;}
			set{ipAddress = value;}
		}

		/// <summary>
        /// Number of co lines on the station object these are 
        /// not true telephone lines
		/// </summary>
		public int CoLines
		{
			get{return coLines;}
			set
            {
                coLines = value;
                // The status list is filled with OnHook entries only on the first set. Setting a
                // different count later leaves the list at its first length, so Update stops
                // copying CO line statuses until the counts match again.
                if (insertCoLines == true)
                {
                    insertCoLines = false;
                    for (int index = 0; index < coLines; index++)
                    {
                        coLinesStatus.Add(PortStatus.OnHook);
                    }
                }
            }
		}

		/// <summary>
		/// Extensions available.  This may not be the same as number of
		/// station objects or ports, as this represents ALL the 
		/// telephones
		/// </summary>
		public int Extensions
		{
			get{return extensions;}
			set{extensions = value;}
		}
        
        /// <summary>
        /// Dictionary containing all the station objects
        /// by extension access (Extension is the key)
        /// </summary>
        public Dictionary<string, Station> StationExtDictionary
        {
            get { return stationExtDictionary; }
        }


        /// <summary>
        /// Dictionary containing all the station objects
        /// by port access (Port is the key)
        /// </summary>
        public Dictionary<int, Station> StationPortDictionary
        {
            get { return stationPortDictionary; }
        }
        
        
        /// <summary>
		/// ArrayList containing all the co line port status
		/// </summary>
		public ArrayList CoLinesStatus
		{
			get{return coLinesStatus;}
			set{coLinesStatus = value;}
		}

		#endregion

    }
}
