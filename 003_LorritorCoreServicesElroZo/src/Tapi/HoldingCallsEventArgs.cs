/*
 * Parses the held-call broadcast in DATA into HeldCall objects and counts holds. The '~'-separated
 * tokens after index 0 form entries of a name, an optional 'E' exclusive marker, a port and a hold
 * time in seconds. InitializeMessage always returns true, and parsing stops at the first empty
 * name or incomplete entry.
 */
using System;
using System.Collections;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable]
	public class HoldingCallsEventArgs : LorritorEventArgs
	{	
		private ArrayList heldCallList = new ArrayList();
		private int systemWideHolds = 0;
		private bool exclusiveHold = false;

		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool returnValue = false;
			returnValue = true;
            // The whole message is written to the debug log on every call.
            Log.OutputDebug("Verify - Holding Calls - " + vspMessage.ToString());
			//BROADCAST: V2.1 Pickup/Hold 
			//%STX-0x010X:u~ND0~UE0~DG1
			//%STX-0x010X:u~ND0~UE0~DG1~ND0~UE0~DG1~ND0~UE0~DG1~ND0~UE0~DG1~ND0~UE0~DG1

			string value = vspMessage.GetMessageValue("DATA");
			if(!string.IsNullOrEmpty(value))
			{
				string[] values = value.Split('~');
				int lcv = 1;
				HeldCall heldCall = null;
				while(lcv < values.Length)
				{
					bool goodEntry = false;
					string name = "";
					string number = "";
					string port = "";
					string timeRaw = "";
					int time = 0;
					bool exclusive = false;
					if(!string.IsNullOrEmpty(values[lcv]))
					{
						//Get the Calling Name - Number
						name = values[lcv];
						lcv++;
						if(lcv < values.Length)
						{
							// A name starting with EXT becomes a number with that prefix removed;
							// a name starting with CO becomes the fixed name "CO " with no number;
							// any other text becomes the number, with "CO" removed.
							if(name.StartsWith("EXT"))
							{
								// extension
								number = name.Replace("EXT", "");
								number = number.Trim();
								name = "";
							}
							else if(name.StartsWith("CO"))
							{
								name = "CO ";
								number = "";
							}
							else
							{
								// External
								number = name.Replace("CO", "");
								number = number.Trim();
								name = "";
							}
                            
							//Get the Port Number
							port = values[lcv];
							lcv++;
						
							if(lcv < values.Length)
							{
                                exclusive = false;

								//Is the Port an Exclusive Hold? E = Exclusive
								if(port == "E")
								{
									exclusiveHold = true;
									exclusive = true;
									port = values[lcv];
									lcv++;
								}
								else
								{
									systemWideHolds++;
								}

								if(lcv < values.Length)
								{
									// Time raw is in seconds
									int timeParsed = 0;
									timeRaw = values[lcv];
									// A non-numeric time still gives a good entry, with 0 seconds.
									// Example: tokens "u~EXT 205~0303~45" give number "205", port
									// "0303" and a time of 45 seconds.
									if(int.TryParse(timeRaw, out timeParsed))
									{
										time = timeParsed;
									}
									lcv++;
									goodEntry = true;
								}
							}
						}
						if(goodEntry)
						{
							heldCall = new HeldCall();
							heldCall.Name = name;
							heldCall.Number = number;
							heldCall.Port = port;
							heldCall.Time = new TimeSpan(0, 0, time);
							heldCall.ExclusiveHold = exclusive;

							heldCallList.Add(heldCall);
						}
						else
						{
							break;
						}
					}
					else
					{
						break;
					}
				}
			}
			return returnValue;
		}

		public ArrayList HeldCallList
		{
			get{return heldCallList;}
		}

		public int SystemWideHolds
		{
			set{systemWideHolds = value;}
			get{return systemWideHolds;}
		}

		public bool ExclusiveHold
		{
			set{exclusiveHold = value;}
			get{return exclusiveHold;}
		}
	}
}
