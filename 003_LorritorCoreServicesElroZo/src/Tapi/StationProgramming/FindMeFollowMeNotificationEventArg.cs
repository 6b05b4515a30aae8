using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    /// <summary>
    /// This is an event arg for a find me follow me notification.
    /// </summary>
    [Serializable]
    public class FindMeFollowMeNotificationEventArg : LorritorEventArgs
    {
        #region User Code

        #region User Variables

        private FindMeFollowMe findMeFollowMe = null;

        #endregion

        #region User Methods

        /// <summary>
        /// Initialize message.
        /// </summary> 
        public override bool InitializeMessage(Lorritor.CoreServices.ElroZo.Tapi.VspMessage vspMessage)
        {
            // Always reports success without reading the message, so FindMeFollowMe stays null
            // unless it is set through the property.
            bool retVal = true;

            return retVal;
        }

        #endregion

        #endregion

        #region User Properties

        public FindMeFollowMe FindMeFollowMe
        {
            get { return this.findMeFollowMe; }
            set { this.findMeFollowMe = value; }
        }

        #endregion
    }
}
