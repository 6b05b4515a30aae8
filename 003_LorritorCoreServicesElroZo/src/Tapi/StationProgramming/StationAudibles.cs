/*
 * Holds a station's audible settings (audible type, ring volume and message ring) and sends the
 * related passthrough requests. TestTone encodes an audible type and a volume into a DATA payload
 * for a PlayTone passthrough message and raises a static flag that every instance shares. Refresh
 * requests user programming with FUNC 4. Clone copies the three per-instance settings into a new
 * object. The static flag is set to true by TestTone and otherwise changes only through the
 * TestingStationAudible setter.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    /// <summary>
    /// Audible Features.  
    /// </summary>
    [Serializable]
    public class StationAudibles: StationProgrammingBase
    {
        #region User Code

        #region User Variables

        private LorritorStationAudibleType lorritorStationAudibleType = LorritorStationAudibleType.Normal;	
        private int ringVolume = 0;
        private bool messageRing = false;
        private static bool testingStationAudible = false;

        #endregion

        #region User Events

        /// <summary>
        /// Test the audible types
        /// </summary>
        public static void TestTone(int volume, LorritorStationAudibleType lorritorStationAudibleType)
        {
            testingStationAudible = true;

            string tempString = "";
            // The payload is the enum's numeric value followed by the volume, each ending in '~'.
            // For example, a type whose value is 2 with volume 5 gives "2~5~". The volume is
            // passed through as given, with no range check in this method.
            tempString = tempString + ((int)lorritorStationAudibleType).ToString() + "~";
            tempString = tempString + volume.ToString() + "~";

            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.PlayTone, new string[] { "DATA", tempString });

        }

        /// <summary>
        /// Allows all programming to be updated
        /// </summary>
        public static void Refresh()
        {
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "4" });
        }

        #endregion

        #region User Methods

        /// <summary>
        /// Copies only the three fields declared in this class into a fresh instance. The static
        /// test flag is shared by all instances, so it is not part of the copy.
        /// </summary>
        public override object Clone()
        {
            StationAudibles stationAudibles = new StationAudibles();

            stationAudibles.lorritorStationAudibleType = this.lorritorStationAudibleType;
            stationAudibles.ringVolume = this.ringVolume;
            stationAudibles.messageRing = this.messageRing;

            return stationAudibles;
        }

        #endregion

        #endregion

        #region User Properties

        /// <summary>
        /// Type of audible
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public LorritorStationAudibleType LorritorStationAudibleType
        {
            get { return this.lorritorStationAudibleType; }
            set { this.lorritorStationAudibleType = value; }
        }

        /// <summary>
        /// Ring Volume
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int RingVolume
        {
            get { return this.ringVolume; }
            set { this.ringVolume = value; }
        }

        /// <summary>
        /// Message ring
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool MessageRing
        {
            get { return this.messageRing; }
            set { this.messageRing = value; }
        }

        /// <summary>
        /// Whether we are testing the audibles
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static bool TestingStationAudible
        {
            get { return StationAudibles.testingStationAudible; }
            set { StationAudibles.testingStationAudible = value; }
        }

        #endregion
    }
}
