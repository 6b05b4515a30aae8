/*
 * Holds the service's saved options and its run-time status in one object that XmlSerializer
 * writes and reads whole. Load builds the object from a file and falls back to a new default
 * object when the file is missing or reading it throws. Save writes back every public read-write
 * property not marked XmlIgnore. The field initializers are also the defaults: XmlSerializer
 * builds the object through the parameterless constructor, so any element missing from the file
 * keeps its initial value. The XmlIgnore properties are never written or read, so every loaded
 * object starts them at zero, false or DateTime.MinValue.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.CoreServices.BrivaZo
{
    /// <summary>
    /// The service's settings, kept in CoreTelephonySettings.xml. The members marked XmlIgnore are
    /// run-time state and start afresh each time.
    /// </summary>
    public class CoreTelephonySettings
    {
        /// <summary>
        /// Serialized as a nested element; the initializer means a file without that element still
        /// gives a non-null object, unless the setter is later handed null.
        /// </summary>
        private ExtensionSettings extensionSettings = new ExtensionSettings();
        private int connectionStart = 15001;
        private int maxNumberOfConnections = 10;
        private bool keepHeartbeatActive = false;
        private bool forceOpConsoleActive = false;
        private bool processAsDatabaseOwner = false;
        private bool forwardMessageTSP = false;
        private Point windowLocation = new Point(50, 50);
        private Size windowSize = new Size(0, 0);

        /// <summary>
        /// From here on the fields back the XmlIgnore properties, so only code running in this
        /// process sets them.
        /// </summary>
        private int activeClientConnections = 0;
        private bool isDatabaseOwner = false;
        private bool receivingTSPHeartBeat = false;
        private bool connectedToPhoneSystem = false;
        private DateTime lastTSPHeartBeatReceived = DateTime.MinValue;
        /// <summary>
        /// Both timestamps stay at DateTime.MinValue until something assigns them.
        /// </summary>
        private DateTime lastPortStatusUpdate = DateTime.MinValue;

        /// <summary>
        /// Writes the settings to filePath, replacing any file there.
        /// </summary>
        public void Save(string filePath)
        {
            // Serializes the public read-write properties of this instance; the private fields are
            // reached only through them.
            XmlSerializer serializer = new XmlSerializer(typeof(CoreTelephonySettings));
            // File.Create truncates an existing file, so a previous save is lost as soon as this
            // line runs.
            System.IO.FileStream myFileStream = System.IO.File.Create(filePath);
            serializer.Serialize(myFileStream, this);
            myFileStream.Close();
        }

        /// <summary>
        /// Never returns null: a missing or unreadable file gives the defaults.
        /// </summary>
        public static CoreTelephonySettings Load(string filePath)
        {
            // Null means nothing was loaded; the missing-file path and the catch path both leave
            // it null, so the check below supplies the defaults.
            CoreTelephonySettings settings = null;
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CoreTelephonySettings));
                    // Opened for reading only.
                    System.IO.Stream myFileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    settings = (CoreTelephonySettings)serializer.Deserialize(myFileStream);
                    myFileStream.Close();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller always gets an object back.
                Log.OutputError("Error loading " + filePath + " - " + ex.Message);
            }

            // Covers both a missing file and a failed read; the default object carries the field
            // initializers, for example ConnectionStart 15001 and MaxNumberOfConnections 10.
            if (settings == null)
            {
                settings = new CoreTelephonySettings();
            }
            return settings;
        }

        /// <summary>
        /// Extension, password, addresses and ports of the phone system.
        /// </summary>
        public ExtensionSettings ExtensionSettings
        {
            get { return extensionSettings; }
            set { extensionSettings = value; }
        }

        /// <summary>
        /// First of the local TCP ports handed to clients for their callbacks.
        /// </summary>
        public int ConnectionStart
        {
            get { return connectionStart; }
            set { connectionStart = value; }
        }

        /// <summary>
        /// Stored as given; this class does no range check.
        /// </summary>
        public int MaxNumberOfConnections
        {
            get { return maxNumberOfConnections; }
            set { maxNumberOfConnections = value; }
        }

        /// <summary>
        /// Keeps the switch link and heartbeat up when no client is registered.
        /// </summary>
        public bool KeepHeartbeatActive
        {
            get { return keepHeartbeatActive; }
            set { keepHeartbeatActive = value; }
        }

        public bool ForceOpConsoleActive
        {
            get { return forceOpConsoleActive; }
            set { forceOpConsoleActive = value; }
        }

        public bool ProcessAsDatabaseOwner
        {
            get { return processAsDatabaseOwner; }
            set { processAsDatabaseOwner = value; }
        }

        /// <summary>
        /// Bridges the TAPI TSP driver on this machine to the switch.
        /// </summary>
        public bool ForwardMessageTSP
        {
            get { return forwardMessageTSP; }
            set { forwardMessageTSP = value; }
        }

        public Point WindowLocation
        {
            get { return windowLocation; }
            set { windowLocation = value; }
        }

        public Size WindowSize
        {
            get { return windowSize; }
            set { windowSize = value; }
        }

        [XmlIgnore]
        public int ActiveClientConnections
        {
            get { return activeClientConnections; }
            set { activeClientConnections = value; }
        }

        /// <summary>
        /// Set from the switch's start-up reply (SystemConfig).
        /// </summary>
        [XmlIgnore]
        public bool IsDatabaseOwner
        {
            get { return isDatabaseOwner; }
            set { isDatabaseOwner = value; }
        }

        [XmlIgnore]
        public bool ReceivingTSPHeartBeat
        {
            get { return receivingTSPHeartBeat; }
            set { receivingTSPHeartBeat = value; }
        }

        [XmlIgnore]
        public bool ConnectedToPhoneSystem
        {
            get { return connectedToPhoneSystem; }
            set { connectedToPhoneSystem = value; }
        }

        [XmlIgnore]
        public DateTime LastTSPHeartBeatReceived
        {
            get { return lastTSPHeartBeatReceived; }
            set { lastTSPHeartBeatReceived = value; }
        }

        [XmlIgnore]
        public DateTime LastPortStatusUpdate
        {
            get { return lastPortStatusUpdate; }
            set { lastPortStatusUpdate = value; }
        }
    }
}
