/*
 * Holds a station password and its security level. Refresh sends a user programming passthrough
 * request, Commit hands this object to ElroZoTapi.UpdateStationProgrammingData, and Clone copies
 * both values into a new instance.
 */
using System;
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    [Serializable]
    public class PasswordSecurity : StationProgrammingBase
    {
        public static void Refresh()
        {
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new[] { "FUNC", "5" });
        }

        public override void Commit()
        {
            ElroZoTapi.UpdateStationProgrammingData(this);
        }


        /// <summary>
        /// Strings are immutable and the level is an enum, so the copy shares no mutable state with
        /// the original.
        /// </summary>
        public override object Clone()
        {
            return new PasswordSecurity
                       {
                           Password = Password,
                           LorritorPasswordSecurityLevel = LorritorPasswordSecurityLevel,
                       };
        }


        #region public Properties

        /// <summary>
        /// Both properties carry XmlIgnore, so XML serialization writes neither value, while
        /// [Serializable] binary serialization still keeps the fields.
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        [XmlIgnore]
        public LorritorPasswordSecurityLevel LorritorPasswordSecurityLevel
        {
            get { return this.lorritorPasswordSecurityLevel; }
            set { this.lorritorPasswordSecurityLevel = value; }
        }

        #endregion

        #region Private data members

        string password = "";
        LorritorPasswordSecurityLevel lorritorPasswordSecurityLevel = LorritorPasswordSecurityLevel.NoPassword;

        #endregion
    }
}
