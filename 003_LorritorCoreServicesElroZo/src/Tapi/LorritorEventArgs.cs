namespace Lorritor.CoreServices.ElroZo.Tapi
{
    using System;
   
    /// <summary>
    /// Abstract. Each Event Creates a Derived Class from LorritorEventArgs.  Derived Classes
    /// use the InitializeMessage Method for transferring the message info.
    /// </summary>
    [Serializable]
    public abstract class LorritorEventArgs : System.EventArgs
    {
        /// <summary>
        /// Returns whether the message could be read into this event.
        /// </summary>
        public abstract bool InitializeMessage(VspMessage vspMessage);
    }
}
