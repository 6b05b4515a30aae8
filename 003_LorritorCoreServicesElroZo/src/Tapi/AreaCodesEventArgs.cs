namespace Lorritor.CoreServices.ElroZo.Tapi {
    using System;
    using System.Collections;

    /// <summary>
    /// Holds the local area code lists for 7-digit and 10-digit dialling, as strings in the order
    /// received.
    /// </summary>
    [Serializable]
    public class AreaCodesEventArgs : LorritorEventArgs {

        private ArrayList local7List = new ArrayList();
        /// <summary>
        /// Contains a list of local 7 area codes to be applied to all numbers.
        /// </summary>
        public ArrayList Local7List {
            get { return local7List; }
            set { local7List = value; }
        }

        private ArrayList local10List = new ArrayList();
        /// <summary>
        /// Contains a list of local 10 area codes to be applied to all numbers.
        /// </summary>
        public ArrayList Local10List {
            get { return local10List; }
            set { local10List = value; }
        }

        /// <summary>
        /// Intialize and prepare objects to be consumed by applications.
        /// </summary>
        /// <param name="vspMessage">Raw message received from the server.</param>
        /// <returns>Success if everything were created the right way.</returns>
        public override bool InitializeMessage(VspMessage vspMessage) {
            //Process the local7s first
            string local7Temp = vspMessage.GetMessageValue("LOCAL_7_DIGIT");
            string[] local7 = local7Temp.Split('~');
            string local10Temp = vspMessage.GetMessageValue("LOCAL_10_DIGIT");
            string[] local10 = local10Temp.Split('~');
            // Both lists are cleared so each message replaces the earlier contents instead of
            // adding to them. The same list objects are kept, so references held elsewhere see the
            // change.
            local7List.Clear();
            foreach (string s in local7)
            {
                // Empty entries from leading, trailing or repeated '~' are dropped. For example
                // "~212~~718" gives 212 and 718.
                if (String.IsNullOrEmpty(s) == false)
                    local7List.Add(s);
            }
            //Process the local10s next
            local10List.Clear();
            foreach (string s in local10)
            {
                if (String.IsNullOrEmpty(s) == false)
                    local10List.Add(s);
            }
            return true;
        }
    } // End class AreaCodesEventArgs
} // End namespace Lorritor.CoreServices.ElroZo.Tapi
