/*
 * Holds one station's settings as a group of section objects plus a string-keyed DSS key
 * dictionary and a call sequence counter, shaped for XML serialization. Each section has a public
 * getter and setter, and every section except LorritorDSSConsoles is created up front, so a newly
 * constructed instance has no other null sections.
 */
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo;
using Lorritor.CoreServices.ElroZo.Logging;
using System.Data.SQLite;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.CoreServices.BrivaZo
{
    public class StationSettings
    {
        private ManageGreetings manageGreetings = new ManageGreetings();
        /// <summary>
        /// Starts null and is marked XmlIgnore, so it is neither written to XML nor restored from
        /// it and stays null after loading until code assigns it.
        /// </summary>
        private LorritorDSSConsoles lorritorDSSConsoles = null;
        private GeneralStationSettings generalStationSettings = new GeneralStationSettings();
        private StationAudibles stationAudibles = new StationAudibles();
        private PasswordSecurity passwordSecurity = new PasswordSecurity();
        private MessageNotification messageNotification = new MessageNotification();
        private PresenceManagement presenceManagement = new PresenceManagement();
        /// <summary>
        /// Starts empty rather than null, so keys can be added without a null check.
        /// </summary>
        private SerializableDictionary<string, LorritorDSSKey> dssKeyDictionary = new SerializableDictionary<string, LorritorDSSKey>();
        /// <summary>
        /// Starts at 0 and changes only through the CallSequence setter; nothing in this class
        /// increments it.
        /// </summary>
        private int callSequence = 0;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances when
        /// reading.
        /// </summary>
        public StationSettings()
        {
        }

        public ManageGreetings ManageGreetings
        {
            get { return manageGreetings; }
            set { manageGreetings = value; }
        }

        [XmlIgnore]
        public LorritorDSSConsoles LorritorDSSConsoles
        {
            get { return lorritorDSSConsoles; }
            set { lorritorDSSConsoles = value; }
        }

        public GeneralStationSettings GeneralStationSettings
        {
            get { return generalStationSettings; }
            set { generalStationSettings = value; }
        }

        public StationAudibles StationAudibles
        {
            get { return stationAudibles; }
            set { stationAudibles = value; }
        }
        
        public PasswordSecurity PasswordSecurity
        {
            get { return passwordSecurity; }
            set { passwordSecurity = value; }
        }
        
        public MessageNotification MessageNotification
        {
            get { return messageNotification; }
            set { messageNotification = value; }
        }

        public PresenceManagement PresenceManagement
        {
            get { return presenceManagement; }
            set { presenceManagement = value; }
        }
        
        public int CallSequence
        {
            get { return callSequence; }
            set { callSequence = value; }
        }

        /// <summary>
        /// The setter replaces the whole dictionary, so references to the old one held elsewhere no
        /// longer reflect this object's keys.
        /// </summary>
        public SerializableDictionary<string, LorritorDSSKey> DssKeyDictionary
        {
            get { return dssKeyDictionary; }
            set { dssKeyDictionary = value; }
        }
    
    }
}
