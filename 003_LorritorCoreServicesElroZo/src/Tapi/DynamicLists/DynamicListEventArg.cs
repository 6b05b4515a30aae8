namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    using System;

    /// <summary>
    /// Event Arg Class For Carrying Dynamic List Updates.
    /// </summary>
    [Serializable]
    public class DynamicListEventArg : LorritorEventArgs
    {
        private DynamicList dynamicList = null;

        /// <summary>
        /// Initialize Object From VspMessage
        /// </summary>
        public override bool InitializeMessage(VspMessage vspMessage)
        {
            return true;
        }

        public DynamicList DynamicList
        {
            get { return this.dynamicList; }
            set { this.dynamicList = value; }
        }
    }
}
