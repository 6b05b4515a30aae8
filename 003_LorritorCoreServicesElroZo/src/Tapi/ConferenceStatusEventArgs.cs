/*
 * Builds a list of ConferenceMember objects from two '~'-separated fields of a VspMessage. CONF_ST
 * supplies pairs of name and call ID, then CONF_MEM_NUMBERS supplies numbers that are matched to
 * those members by position. InitializeMessage always returns true.
 */
using System;
using System.Collections;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable()]
	public class ConferenceStatusEventArgs : LorritorEventArgs
	{
		private ArrayList conferenceList = new ArrayList();

		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool returnValue = false;
			returnValue = true;
			//BROADCAST: V3.3 Conference Status
			//%STX-0x24D790B,CONF_ST:u~~%STX-0x1DE30F2,~5200~user~0101~u~~user08
			int lcv = 1;
			ConferenceMember conferenceMember = null;
			string value = vspMessage.GetMessageValue("CONF_ST");
			string[] conferenceStatusList = value.Split('~');
			// Index 0 is skipped and tokens are read in pairs. Example: "x~A~7~B~9" yields member
			// A with call 7 and member B with call 9; an empty name token skips its pair.
			while(lcv < conferenceStatusList.Length)
			{
				if(!string.IsNullOrEmpty(conferenceStatusList[lcv]))
				{
					conferenceMember = new ConferenceMember();
					conferenceMember.Name = conferenceStatusList[lcv];
					conferenceMember.CallID = conferenceStatusList[lcv + 1];
					conferenceMember.ConferenceMemberStatus = ConferenceMemberType.ConnectedMember;
					conferenceList.Add(conferenceMember);
				}
				lcv += 2;
			}

			lcv = 1;
			string number = "";
			value = vspMessage.GetMessageValue("CONF_MEM_NUMBERS");
			string[] memberNumbers = value.Split('~');
			// The number at index n goes to the member at list position n - 1, and numbers beyond
			// the member count are ignored.
			while(lcv < memberNumbers.Length)
			{
				number = memberNumbers[lcv];
				if(lcv - 1 < conferenceList.Count)
				{
					conferenceMember = (ConferenceMember)conferenceList[lcv - 1];
					conferenceMember.Number = number;
				}
				lcv++;
			}
			return returnValue;
		}

		public ArrayList ConferenceList
		{
			get{return conferenceList;}
		}
	}
}
