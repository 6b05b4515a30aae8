namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;

    /// <summary>
    /// Holds the local site name sent by the server.
    /// </summary>
    [Serializable]
    public class LocalSiteEventArgs : LorritorEventArgs {

        private string site = "";
        /// <summary>
        /// Local site text value.
        /// </summary>
        public string Site {
            get { return site; }
            set { site = value; }
        }

        #region METHODS
       
        /// <summary>
        /// Intialize and prepare objects to be consumed by applications.
        /// </summary>
        /// <param name="vspMessage">Raw message received from the server.</param>
        /// <returns>Success if everything were created the right way.</returns>
        public override bool InitializeMessage(VspMessage vspMessage) {
            this.site = vspMessage.GetMessageValue("SITE");
            // Remove the separator characters from the site text.
            this.site = this.site.Replace("~", "");
            return true;
        }

        #endregion

    } // End class LocalSiteEventArgs
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
