/*
 * Fills call-forward details from a VspMessage. InitializeMessage takes the forward target from
 * the first non-empty value of CF_EXT, CF_MB and CF_NUMBER, then derives a separate no-answer
 * status from CFNA and CFNA_NUMBER. It always returns true, and the public setters let callers
 * overwrite any parsed value afterwards.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable]
	public class CallForwardEventArgs : LorritorEventArgs
	{
		private string callFwdNumber = "";
		private string callFwdNaNumber = "";
		private CallFwdType callFwdType = CallFwdType.None;
		private CallFwdNAStatus callFwdNAStatus = CallFwdNAStatus.None;

		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool returnValue = true;

			// The order of these checks sets the priority: when CF_EXT and CF_MB are both present,
			// the type is Extension and CF_MB is never read.
			callFwdNumber = vspMessage.GetMessageValue("CF_EXT");
			if(!string.IsNullOrEmpty(callFwdNumber))
			{
				callFwdType = CallFwdType.Extension;
			}
			else
			{
				callFwdNumber = vspMessage.GetMessageValue("CF_MB"); 
				if(!string.IsNullOrEmpty(callFwdNumber))
				{
					callFwdType = CallFwdType.Mailbox;
				}
				else
				{
					callFwdNumber = vspMessage.GetMessageValue("CF_NUMBER"); 
					if(!string.IsNullOrEmpty(callFwdNumber))
					{
						callFwdType = CallFwdType.External;
					}
					else
					{
						callFwdType = CallFwdType.None;
						callFwdNumber = "";
					}
				}
			}

			string callFwdNaType = vspMessage.GetMessageValue("CFNA");
			callFwdNaNumber = vspMessage.GetMessageValue("CFNA_NUMBER"); 

			// Both conditions must hold, so an ENABLED flag with an empty number gives None.
			// Example: CFNA "T" with number "1234" (length 4) gives NoAnswerNumber, while "205"
			// (length 3) gives NoAnswer.
			if((callFwdNaType == "ENABLED" || callFwdNaType == "T") && !string.IsNullOrEmpty(callFwdNaNumber))
			{
				// Extension
				if(callFwdNaNumber.Length > 3)
				{
					callFwdNAStatus = CallFwdNAStatus.NoAnswerNumber;
				}
					// Voicemail
				else
				{
					callFwdNAStatus = CallFwdNAStatus.NoAnswer;
				}
			}
			else
			{
				callFwdNAStatus = CallFwdNAStatus.None;
			}
			return returnValue;
		}

		public string CallFwdNumber
		{
			get{return callFwdNumber;}
			set{callFwdNumber = value;}
		}

		public string CallFwdNaNumber
		{
			get{return callFwdNaNumber;}
			set{callFwdNaNumber = value;}
		}

		public CallFwdType CallFwdType
		{
			get{return callFwdType;}
			set{callFwdType = value;}
		}

		public CallFwdNAStatus CallFwdNAStatus
		{
			get{return callFwdNAStatus;}
			set{callFwdNAStatus = value;}
		}
	}
}
