/*
 * Stores the object returned by Clone on the incoming message as its VspMessage. If cloning
 * throws, the error is logged, false is returned and the property keeps its earlier value, which
 * starts as null.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable]
	public class VspMessageEventArgs : LorritorEventArgs
	{
		public override bool InitializeMessage(VspMessage vspMessageIncoming)
		{
			bool returnValue = false;
			try
			{
				vspMessage = (VspMessage)vspMessageIncoming.Clone();
				returnValue = true;
			}
			catch(Exception ex)
			{
				Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("VspMessageEventArgs error - " + ex.Message + " - " + ex.StackTrace);
			}
			return returnValue;
		}

		private VspMessage vspMessage = null;
		public VspMessage VspMessage
		{
			get
			{
				return vspMessage;
			}
		}
	}
}
