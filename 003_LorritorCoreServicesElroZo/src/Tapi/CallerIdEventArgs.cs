/*
 * Copies caller-ID fields out of a VspMessage into properties. CALL_ID, NAME and NUMBER are stored
 * as text, while OFFH_TIME, RECALLED, CAMPEDON and CO are parsed as integers. InitializeMessage
 * always returns true, whatever the message holds.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable]
	public class CallerIdEventArgs : Lorritor.CoreServices.ElroZo.Tapi.LorritorEventArgs
	{
		private string callID = "";
		public string CallID
		{
			get{return callID;}
			set{callID = value;}
		}

		private string callerName = "";
		public string CallerName
		{
			get{return callerName ;}
			set{callerName  = value;}
		}

		private string callerNumber = "";
		public string CallerNumber
		{
			get{return callerNumber ;}
			set{callerNumber  = value;}
		}

		private int offHookTime = 0;
		public int OffHookTime
		{
			get{return offHookTime ;}
			set{offHookTime  = value;}
		}

		private bool recall = false;
		public bool Recall
		{
			get{return recall ;}
			set{recall  = value;}
		}

		private bool campedOn = false;
		public bool CampedOn
		{
			get {return campedOn;}
			set{campedOn = value;}
		}

		private int coLineNumber = 0;
		public int CoLineNumber
		{
			get{return coLineNumber;}
			set{coLineNumber = value;}
		}

		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool returnValue = false;
			returnValue = true;

			// Get the Call ID
			callID = vspMessage.GetMessageValue("CALL_ID");
			// Caller name
			callerName = vspMessage.GetMessageValue("NAME");
			// Caller number
			callerNumber = vspMessage.GetMessageValue("NUMBER");

			// Offhook Seconds
			string valueString = vspMessage.GetMessageValue("OFFH_TIME");
			int valueTryParse = 0;
			// A value that fails int.TryParse leaves offHookTime at its previous value, which is 0
			// on a fresh instance, instead of resetting it.
			if(int.TryParse(valueString, out valueTryParse))
			{
				offHookTime = valueTryParse;
			}

			// Recall
			valueString = vspMessage.GetMessageValue("RECALLED");
			// Only the integer 1 sets recall; any other integer, such as 0 or 2, clears it, and
			// text that is not an integer leaves the flag unchanged.
			if(int.TryParse(valueString, out valueTryParse))
			{
				if(valueTryParse == 1)
				{
					recall = true;
				}
				else
				{
					recall = false;
				}
			}

			// Camped On Flag
			valueString = vspMessage.GetMessageValue("CAMPEDON");
			// Same rule as RECALLED: 1 gives true, other integers give false, and unparsable text
			// changes nothing.
			if(int.TryParse(valueString, out valueTryParse))
			{
				if(valueTryParse == 1)
				{
					campedOn = true;
				}
				else
				{
					campedOn = false;
				}
			}

			// CO Line number
			valueString = vspMessage.GetMessageValue("CO");
			if(int.TryParse(valueString, out valueTryParse))
			{
				coLineNumber = valueTryParse;
			}
			return returnValue;
		}
	}
}
