/*
 * Collects recall ports from the '~'-separated DATA field of a VspMessage, keeping each non-empty
 * token unchanged and dropping empty ones. InitializeMessage always returns true.
 */
using System;
using System.Collections;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable]
	public class HoldingRecallEventArgs : Lorritor.CoreServices.ElroZo.Tapi.LorritorEventArgs
	{
		private ArrayList recallPortsList = new ArrayList();

		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool returnValue = false;
			returnValue = true;
			//BROADCAST: V2.1 Pickup/Hold 
			//%STX-0x010,REC:u~~0303-u~0202-u
			string value = vspMessage.GetMessageValue("DATA");
			string[] values = value.Split('~');
			// Unlike the parsers that skip index 0, this loop keeps every non-empty token,
			// including the first.
			foreach(string port in values)
			{
				if(!string.IsNullOrEmpty(port))
				{
					recallPortsList.Add(port);
				}
			}

			return returnValue;
		}

		public ArrayList RecallPortsList
		{
			get{return recallPortsList;}
			set{recallPortsList = value;}
		}
	}
}
