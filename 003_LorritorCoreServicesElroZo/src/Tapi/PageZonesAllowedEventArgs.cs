namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;

    /// <summary>
    /// Holds which paging zones an agent may pick on the phone display. There is no property for
    /// zone 7, so a 7 in the list is ignored.
    /// </summary>
    [Serializable]
    public class PageZonesAllowedEventArgs : LorritorEventArgs {

        private bool broadcast = false;
        /// <summary>
        /// True if broadcast zone is an option for agent to select on LCDs.
        /// </summary>
        public bool Broadcast {
            get { return broadcast; }
            set { broadcast = value; }
        }

        private bool pageZone0 = false;
        /// <summary>
        /// True if page zone 0 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone0 {
            get { return pageZone0; }
            set { pageZone0 = value; }
        }

        private bool pageZone1 = false;
        /// <summary>
        /// True if page zone 1 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone1 {
            get { return pageZone1; }
            set { pageZone1 = value; }
        }

        private bool pageZone2 = false;
        /// <summary>
        /// True if page zone 2 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone2 {
            get { return pageZone2; }
            set { pageZone2 = value; }
        }

        private bool pageZone3 = false;
        /// <summary>
        /// True if page zone 3 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone3 {
            get { return pageZone3; }
            set { pageZone3 = value; }
        }

        private bool pageZone4 = false;
        /// <summary>
        /// True if page zone 4 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone4 {
            get { return pageZone4; }
            set { pageZone4 = value; }
        }

        private bool pageZone5 = false;
        /// <summary>
        /// True if page zone 5 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone5 {
            get { return pageZone5; }
            set { pageZone5 = value; }
        }

        private bool pageZone6 = false;
        /// <summary>
        /// True if page zone 6 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone6 {
            get { return pageZone6; }
            set { pageZone6 = value; }
        }

        private bool pageZone8 = false;
        /// <summary>
        /// True if page zone 8 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone8 {
            get { return pageZone8; }
            set { pageZone8 = value; }
        }

        private bool pageZone9 = false;
        /// <summary>
        /// True if page zone 9 is an option for agent to select on LCDs.
        /// </summary>
        public bool PageZone9 {
            get { return pageZone9; }
            set { pageZone9 = value; }
        }
       
        /// <summary>
        /// Intialize and prepare objects to be consumed by applications.
        /// </summary>
        /// <param name="vspMessage">Raw message received from the server.</param>
        /// <returns>Success if everything were created the right way.</returns>
        public override bool InitializeMessage(VspMessage vspMessage) {
            bool success = false;

            try {
                string tempString = vspMessage.GetMessageValue("PAGE_ZONES");

                // The list is '~' separated. For example "0~3~599" turns on zone 0, zone 3 and
                // broadcast.
                string[] pageZoneArray = tempString.Split('~');

                // Every flag is cleared first so a zone missing from this message is reported as
                // not allowed, whatever an earlier message said.
                broadcast = false;
                pageZone0 = false;
                pageZone1 = false;
                pageZone2 = false;
                pageZone3 = false;
                pageZone4 = false;
                pageZone5 = false;
                pageZone6 = false;
                pageZone8 = false;
                pageZone9 = false;

                // Entries must match exactly. Unknown values, entries with spaces and empty
                // entries from repeated '~' are skipped. Duplicates are harmless.
                foreach (string pageZoneString in pageZoneArray) {

                    // Broadcast.
                    if (pageZoneString == "599") {
                        broadcast = true;
                    }

                    // Page Zone 0.
                    else if (pageZoneString == "0") {
                        pageZone0 = true;
                    }

                    // Page Zone 1.
                    else if (pageZoneString == "1") {
                        pageZone1 = true;
                    }

                    // Page Zone 2.
                    else if (pageZoneString == "2") {
                        pageZone2 = true;
                    }

                    // Page Zone 3.
                    else if (pageZoneString == "3") {
                        pageZone3 = true;
                    }

                    // Page Zone 4.
                    else if (pageZoneString == "4") {
                        pageZone4 = true;
                    }

                    // Page Zone 5.
                    else if (pageZoneString == "5") {
                        pageZone5 = true;
                    }

                    // Page Zone 6.
                    else if (pageZoneString == "6") {
                        pageZone6 = true;
                    }

                    // Page Zone 8.
                    else if (pageZoneString == "8") {
                        pageZone8 = true;
                    }

                    // Page Zone 9.
                    else if (pageZoneString == "9") {
                        pageZone9 = true;
                    }
                }

                success = true;
            }
            catch (Exception exc) {
                // The logged text names a different class, so search the log for that name when
                // tracing failures here.
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("LCDChangedEventArg error - " + exc.Message + " - " + exc.StackTrace);
            }

            return success;
        }

    } // End class PageZonesAllowedEventArgs
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
