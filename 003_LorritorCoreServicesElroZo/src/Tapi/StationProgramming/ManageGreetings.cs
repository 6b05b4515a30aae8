/*
 * Holds one station's personal greeting settings and sends greeting requests to the station.
 * StationProgrammingBase sets the pattern: a subclass implements Clone, and Commit passes the
 * whole object to ElroZoTapi.UpdateStationProgrammingData. ManageGreetings adds static requests
 * that use no instance state. Refresh asks for user programming data, and Play, Record and Delete
 * each send a PersonalGreetingRecord message. Stop sends no message of its own and calls Release
 * on the key features instead.
 */
using System;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Logging;


namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    [Serializable()]
    public abstract class StationProgrammingBase : ICloneable
    {
        public abstract object Clone();

        /// <summary>
        /// Commit changes to the station
        /// </summary>
        public virtual void Commit()
        {
            // Sends the whole object, not only the changed fields; it is virtual, so a subclass
            // can change how it commits.
            ElroZoTapi.UpdateStationProgrammingData(this);
        }

    }

    [Serializable()]
    public class ManageGreetings : StationProgrammingBase
    {
        public static void Refresh()
        {
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "1" });
        }

        #region ICloneable Members

        public override object Clone()
        {
            // Copies each of the seven backing values one by one; a property added to the class
            // must also be copied here, or the clone will carry that property's default.
            ManageGreetings mgCopy = new ManageGreetings();
            mgCopy.DefaultRecording = this.DefaultRecording;
            mgCopy.Greeting1Name = this.Greeting1Name;
            mgCopy.Greeting2Name = this.Greeting2Name;
            mgCopy.Greeting3Name = this.Greeting3Name;
            mgCopy.Greeting1Active = this.Greeting1Active;
            mgCopy.Greeting2Active = this.Greeting2Active;
            mgCopy.Greeting3Active = this.Greeting3Active;
            return mgCopy;
        }

        #endregion


        /// <summary>
        /// Greeting1Name
        /// </summary>
        public string Greeting1Name
        {
            get { return greeting1Name; }
            set { greeting1Name = value; }
        }

        /// <summary>
        /// Greeting2Name
        /// </summary>
        public string Greeting2Name
        {
            get { return greeting2Name; }
            set { greeting2Name = value; }
        }

        /// <summary>
        /// Greeting3Name
        /// </summary>
        public string Greeting3Name
        {
            get { return greeting3Name; }
            set { greeting3Name = value; }
        }

        /// <summary>
        /// DefaultRecording  
        /// </summary>
        [XmlIgnore]
        public int DefaultRecording
        {
            // XmlIgnore on this property and on the three Active flags means XML serialization
            // keeps only the three names, while Clone still copies all seven values.
            get { return defaultRecording; }
            set { defaultRecording = value; }
        }

        /// <summary>
        /// Greeting1Active  
        /// </summary>
        [XmlIgnore]
        public bool Greeting1Active
        {
            get { return greeting1Active; }
            set { greeting1Active = value; }
        }

        /// <summary>
        /// Greeting2Active  
        /// </summary>
        [XmlIgnore]
        public bool Greeting2Active
        {
            get { return greeting2Active; }
            set { greeting2Active = value; }
        }

        /// <summary>
        /// Greeting3Active  
        /// </summary>
        [XmlIgnore]
        public bool Greeting3Active
        {
            get { return greeting3Active; }
            set { greeting3Active = value; }
        }

        
        static public void Play(int greeting)
        {
            // Play, Record and Delete build the same message and differ only in the ACTION value;
            // the greeting number is sent as text with no range check, so Play(2) sends PG_NUM
            // "2".
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.PersonalGreetingRecord, new string[] { "PG_NUM", greeting.ToString(), "ACTION", "1" });
        }

        static public void Stop()
        {
            Keys.LorritorKeysFeatures.Release();
        }

        static public void Record(int greeting)
        {
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.PersonalGreetingRecord, new string[] { "PG_NUM", greeting.ToString(), "ACTION", "2" });
        }

        static public void Delete(int greeting)
        {
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.PersonalGreetingRecord, new string[] { "PG_NUM", greeting.ToString(), "ACTION", "3" });
        }


        /// <summary>
        /// A new instance, including the one Clone starts from, holds these values until each is
        /// overwritten.
        /// </summary>
        private int defaultRecording = 1;
        private bool greeting1Active = false;
        private bool greeting2Active = false;
        private bool greeting3Active = false;
        private string greeting1Name = "Greeting 1";
        private string greeting2Name = "Greeting 2";
        private string greeting3Name = "Greeting 3";

    }
}
