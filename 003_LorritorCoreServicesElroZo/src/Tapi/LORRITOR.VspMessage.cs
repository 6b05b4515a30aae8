/*
 * Holds one VSP message as a flat list of alternating name and value strings, plus a four-byte
 * header and a message type, and converts it between delimited text and byte buffers. Constructors
 * and SetMpxBinaryMessage turn incoming bytes or text into pairs through ParseMessage, with a zero
 * byte standing for the '|' delimiter. GetFormattedMessage, GetBinaryMessage and
 * GetMpxBinaryMessage go the other way. A second pair list holds parameters that MergeParameters
 * folds into the messages, or that formatting writes just before the final pair. A message counts
 * as valid when its list is even, longer than four, opens with MSG_BEG and closes with MSG_END,
 * each paired with VSP, Juniper or WAV.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Net;
using System.Xml.Serialization;

using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
	[Serializable()]
	public class VspMessage: System.ICloneable
	{
		/// <summary>
		/// Four header bytes that lead every serialized message; IsValidMessage(ext, localMode)
		/// reads them as a dotted IPv4 address, with all zeros meaning no address.
		/// </summary>
		private VspMsgHdr hdr = new VspMsgHdr();
		private VspMsgType vspMsgTypes = VspMsgType.Unknown;
		/// <summary>
		/// Even indexes hold names and the following odd index holds the value, so every lookup
		/// steps by two, and a lone trailing entry is never read as a name.
		/// </summary>
		private ArrayList arrayMessages = new ArrayList();
		/// <summary>
		/// Pairs kept apart from the messages until MergeParameters copies them in, or
		/// GetFormattedMessage writes them before the last pair.
		/// </summary>
		private ArrayList arrayParameters = new ArrayList();
		/// <summary>
		/// When true, formatting prefixes the four header bytes and the type as characters.
		/// </summary>
		private bool includeHeader = true;

		#region Constructors and Desctructors
		
		public VspMessage()
		{
			hdr.byte1 = 0;
			hdr.byte2 = 0;
			hdr.byte3 = 0;
			hdr.byte4 = 0;
		}

		public VspMessage(VspMsgType msgType)
		{
			hdr.byte1 = 0;
			hdr.byte2 = 0;
			hdr.byte3 = 0;
			hdr.byte4 = 0;
			vspMsgTypes = msgType;
		}

		/// <summary>
		/// Expects the header in chars 0-3. Char 4 is skipped because the type comes from msgType.
		/// Each char is appended as is, with zero turned into the '|' delimiter.
		/// </summary>
		public VspMessage(VspMsgType msgType, char[] byMsg)
		{
			string message = "";
			hdr.byte1 = (byte) byMsg[0];
			hdr.byte2 = (byte) byMsg[1];
			hdr.byte3 = (byte) byMsg[2];
			hdr.byte4 = (byte) byMsg[3];
			
			for(int i = 5; i < byMsg.Length; i++)
			{
				if(byMsg[i]==0)
					message += "|"; // Encode '|'
				else
					message += byMsg[i];
			}
            ParseMessage(msgType,message,'|');
		}

		/// <summary>
		/// Needs at least five bytes: bytes 0-3 are the header, byte 4 is the type and the body
		/// starts at byte 5.
		/// </summary>
		public VspMessage(byte[] byMsg)
		{
			byte[] byMessage = new byte[byMsg.Length-5];
			hdr.byte1 = byMsg[0];
			hdr.byte2 = byMsg[1];
			hdr.byte3 = byMsg[2];
			hdr.byte4 = byMsg[3];
			// The type byte is cast straight to the enum, so a byte with no named member still
			// yields that numeric value.
			VspMsgType msgType = (VspMsgType) ((int) byMsg[4]);

			// Zero bytes separate fields on the wire and become '|', the delimiter ParseMessage
			// splits on below.
			for(int i = 5; i < byMsg.Length; i++)
			{
				if(byMsg[i]==0)
					byMessage[i-5] = (byte) '|'; // Encode '|'
				else
					byMessage[i-5] = byMsg[i];
			}

			//Get the string from the information that was passed in
			string message = "";

			//UTF7 encoding is used because the plain ASCII encoding caused problems
			System.Text.UTF7Encoding utf7 = new System.Text.UTF7Encoding();

			try
			{
                message = utf7.GetString(byMessage);

			}
			catch(Exception ex) 
			{

				//It really doesn't matter what Encoding type is used because 
				//exceptions are only produced during the exchange between
				//the server and the client.
				Log.OutputError("UTF7Encoding Error - " + ex.Message + " - " + ex.StackTrace);

				//Try using First Generation Encoding (ASCII).
				try
				{
					ASCIIEncoding encode = new ASCIIEncoding();
					message = encode.GetString(byMessage);

					Log.OutputInfo("Using ASCIIEncoding");
				}
				catch(Exception ex2)
				{
					Log.OutputError("ASCIIEncoding Error - " + ex2.Message + " - " + ex.StackTrace);
				}

			}
			// If both decoders fail or the body is empty, ParseMessage is not called: the message
			// keeps no pairs and its type stays Unknown, so the type byte is lost.
			if(!string.IsNullOrEmpty(message))
			{
				ParseMessage(msgType, message,'|');
			}
		}

		/// <summary>
		/// For MpxVmcService the whole string is the body and the header stays zero. Any other type
		/// needs at least five characters: chars 0-3 are the header, char 4 is skipped, and the
		/// body starts at index 5.
		/// </summary>
		public VspMessage(VspMsgType msgType, string message, char delimiter)
		{
			string localMessage = "";
			

			if(msgType == VspMsgType.MpxVmcService)
			{
				localMessage = message;
				hdr.byte1 =  0;//Connection number is 0 for Microsoft Messages
				hdr.byte2 =  0;
				hdr.byte3 =  0;
				hdr.byte4 =  0;
			}
			else
			{
				localMessage = message.Substring(5,message.Length-5);
				hdr.byte1 =  (byte) message[0];
				hdr.byte2 =  (byte) message[1];
				hdr.byte3 =  (byte) message[2];
				hdr.byte4 =  (byte) message[3];
			}
			
			ParseMessage(msgType, localMessage ,delimiter);

		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Copies header, type and both pair lists entry by entry. IncludeHeader is not copied, so
		/// the clone keeps the default of true.
		/// </summary>
		public object Clone()
		{
			VspMessage newMessage 		= new VspMessage();
			newMessage.hdr.byte1		= this.hdr.byte1;
			newMessage.hdr.byte2		= this.hdr.byte2;
			newMessage.hdr.byte3		= this.hdr.byte3;
			newMessage.hdr.byte4		= this.hdr.byte4;
			newMessage.vspMsgTypes		= this.vspMsgTypes;
			newMessage.arrayMessages.Clear();
			
			foreach(string element in this.arrayMessages)
			{
				newMessage.arrayMessages.Add(element);
			}

			newMessage.arrayParameters.Clear();

			foreach(string element in this.arrayParameters)
			{
				newMessage.arrayParameters.Add(element);
			}

			return newMessage;
		}

        
		/// <summary>
		/// Merges the pairs of a valid vspMessage into this one and returns false, changing
		/// nothing, when vspMessage is invalid. A name with a non-empty value here is overwritten,
		/// including MSG_BEG and MSG_END. A name listed in concat, compared case-insensitively
		/// after trimming, has the incoming value appended to the existing one instead.
		/// </summary>
		public bool CombineMessages(VspMessage vspMessage, string[] concat)
		{
			bool success = false;
			if(vspMessage.IsValidMessage())
			{
				success = true;
				string name = "";
				string value = "";
				string tempValue = "";
				if(vspMessage.arrayMessages.Count >= 2)
				{
					int count = vspMessage.arrayMessages.Count;
					if(vspMessage.arrayMessages.Count % 2 > 0)
						count = vspMessage.arrayMessages.Count - 1;

					for(int i = 0; i < count;i+=2)
					{
						name = (string) vspMessage.arrayMessages[i];																	
						value = (string) vspMessage.arrayMessages[i+1];
						tempValue = this.GetMessageValue(name);

						//If the message needs to be appenede with other messages
						if(concat!= null)
						{

							foreach(string concatElement in concat)
							{

								if(name.ToLower().Trim() == concatElement.ToLower().Trim())
								{										
									if(!string.IsNullOrEmpty(tempValue))
									{
										// Keeps a single '~' at the joint: existing "a~" plus
										// incoming "~b" gives "a~b" rather than "a~~b".
										if(value.StartsWith("~") && tempValue.EndsWith("~"))
											tempValue = tempValue.Substring(0, tempValue.Length -1);

										value =  tempValue + value;
									}
									break;
								}
							}
						}

						// An empty existing value is treated like a missing name, so the pair goes
						// in through AddMessagePair, before MSG_END.
						if(string.IsNullOrEmpty(tempValue))
							this.AddMessagePair(name, value);
						else
							this.SetMessageValue(name, value);
					}
				}
			}
			return success;
		}		
		/// <summary>
		/// Requires at least six entries, since the count must be even and above four. The begin
		/// and end markers may carry different values: MSG_BEG|VSP … MSG_END|WAV passes.
		/// </summary>
		public bool IsValidMessage()
		{
			bool success = true;
			if(arrayMessages.Count <= 4) 
				success = false;

			if(arrayMessages.Count % 2 > 0)
				success = false;


			if(success)
			{
				// The nested ifs set false only when the first pair matches none of the three
				// accepted forms.
				if( (string) arrayMessages[0] != "MSG_BEG" ||	(string) arrayMessages[1] != "VSP")
					if( (string) arrayMessages[0] != "MSG_BEG" ||	(string) arrayMessages[1] != "Juniper")
						if( (string) arrayMessages[0] != "MSG_BEG" ||	(string) arrayMessages[1] != "WAV")
							success = false;

						
				if( (string) arrayMessages[arrayMessages.Count-2] != "MSG_END" ||
					(string) arrayMessages[arrayMessages.Count-1] != "VSP")
					if( (string) arrayMessages[arrayMessages.Count-2] != "MSG_END" ||
						(string) arrayMessages[arrayMessages.Count-1] != "Juniper")
						if( (string) arrayMessages[arrayMessages.Count-2] != "MSG_END" ||
							(string) arrayMessages[arrayMessages.Count-1] != "WAV")
							success = false;
			}
			return success;
		}
		/// <summary>
		/// Same count and MSG_BEG checks as IsValidMessage, but the last pair is not checked, for
		/// lists built with AddMessagePairNoOrder.
		/// </summary>
		public bool IsValidMessageAnyOrder()
		{
			bool success = true;
			if(arrayMessages.Count <= 4) 
				success = false;

			if(arrayMessages.Count % 2 > 0)
				success = false;


			if(success)
			{
				if( (string) arrayMessages[0] != "MSG_BEG" ||	(string) arrayMessages[1] != "VSP")
					if( (string) arrayMessages[0] != "MSG_BEG" ||	(string) arrayMessages[1] != "Juniper")
						if( (string) arrayMessages[0] != "MSG_BEG" ||	(string) arrayMessages[1] != "WAV")
							success = false;
			}
			return success;
		}

		/// <summary>
		/// After the structural check, a message with no EXT pair passes. One whose EXT differs
		/// from ext fails. When EXT matches and localMode is set, a non-zero header must equal one
		/// of this host's addresses as judged by LorritorHelper.CompareIpAddress. An all-zero
		/// header skips the address check.
		/// </summary>
		public bool IsValidMessage(string ext, bool localMode)
		{
			bool success = true;			 
			success = this.IsValidMessage();
			if(success){
				string hostName = Dns.GetHostName();

				//Compare VM extension
				if(success)
				{
					string valExt = "";
					if(this.GetMessageValue("EXT", out valExt))
					{
                        if (ext == valExt)
                        {
                            // The host lookup runs whenever EXT matches, before localMode is
                            // tested.
                            IPHostEntry ipEntry = Dns.GetHostEntry(hostName);
                            //Verify Source IP address
                            if (localMode)
                            {
                                if (hdr.byte1 != 0 || hdr.byte2 != 0 || hdr.byte3 != 0 || hdr.byte4 != 0)
                                {
                                    success = false;
                                    //Compare IP address in the Message vs. the true address.
                                    string valIP = String.Format("{0}.{1}.{2}.{3}", hdr.byte1, hdr.byte2, hdr.byte3, hdr.byte4);
                                    foreach (IPAddress ip in ipEntry.AddressList)
                                    {
                                        try
                                        {
                                            if (LorritorHelper.CompareIpAddress(valIP, ip.ToString()))
                                            {
                                                success = true;
                                                break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A comparison that throws is logged, and the next
                                            // host address is tried.
                                            Log.OutputError("Error processing IP Address" + ex.Message + " - " + ex.StackTrace);
                                        }
                                    }

                                    if (!success)
                                    {
                                        Log.OutputWarning(string.Format("Incorrect IP Address {0} for Extension {1}", valIP, ext));
                                    }
                                }
                            }
                            else
                                success = true;
                        }
                        else
                            success = false;
					}
					else
						success = true;
				}
			}
			return success;
		}

		#region "Helper Methods"

		/// <summary>
		/// True only when MSG_TYP is exactly one of the seven listed strings; the comparison is
		/// case-sensitive and a missing MSG_TYP gives false.
		/// </summary>
		public bool IsInstantMessagingType()
		{
			bool success = false;
			if(this.GetMessageValue("MSG_TYP")=="INFO")
				success = true;
			else if(this.GetMessageValue("MSG_TYP")=="QPHOTO")
				success = true;
			else if(this.GetMessageValue("MSG_TYP")=="PHOTO")
				success = true;
			else if(this.GetMessageValue("MSG_TYP")=="QUERY")
				success = true;
			else if(this.GetMessageValue("MSG_TYP")=="INVITE")
				success = true;
			else if(this.GetMessageValue("MSG_TYP")=="REPLY")
				success = true;
			else if(this.GetMessageValue("MSG_TYP")=="MSG")
				success = true;

			return success;
		}
		#endregion
		
		#region "Compare MsgTypes Methods
		public bool CompareMsgTypes(PassthroughMessageType type)
		{
			bool success = false;
			// The enum is compared by its integer as decimal text, so a member with value 7
			// matches MSG_TYP "7", not its name.
			success = this.GetMessageValue("MSG_TYP")== ((int) type).ToString();
			return success;
		}

		/// <summary>
		/// A null message gives false instead of throwing.
		/// </summary>
		public static bool CompareMsgTypes(VspMessage vspMessage, PassthroughMessageType type)
		{
			bool success = false;
			if(vspMessage != null)
				success = vspMessage.GetMessageValue("MSG_TYP")== ((int) type).ToString();
			return success;
		}
		#endregion

		/// <summary>
		/// pair is an index into the flat list, not a pair number, so callers pass 0, 2, 4 and so
		/// on. It returns false with empty outputs once the index is past the list.
		/// </summary>
		public bool GetMessagePair(int pair, out string name, out string value)
		{
			bool success = false;
			name = "";
			value = "";
			if(pair >= 0 && arrayMessages.Count >= pair + 1)
			{
				name = (string) arrayMessages[pair];
				value = (string) arrayMessages[pair + 1];
				success = true;
			}
			return success;

		}
		/// <summary>
		/// Clears only the message pairs; pending parameters and the header are kept.
		/// </summary>
		public void ResetMessages()
		{
			arrayMessages.Clear();
		}

		/// <summary>
		/// Trims both parts and drops the pair if the trimmed name is empty. When a MSG_END name
		/// exists, the pair goes before the last two entries. Example: [MSG_BEG,VSP,MSG_END,VSP]
		/// plus ("EXT","100") inserts at 2, then at 3, giving [MSG_BEG,VSP,EXT,100,MSG_END,VSP].
		/// </summary>
		public void AddMessagePair(string name, string value)
		{
			name = name.Trim();
			value = value.Trim();
			//Insert before MSG_END or at the end of message 
			string valMsgEnd;
			bool contmsgEnd = false;
			if(this.GetMessageValue("MSG_END",out valMsgEnd))
				contmsgEnd = true;
			
			if(name.Length > 0)
			{
				if(contmsgEnd)
				{
					// The position is counted from the end, not from where MSG_END sits, so this
					// holds MSG_END in place only while it is the final pair.
					arrayMessages.Insert(arrayMessages.Count - 2, name);	 
					arrayMessages.Insert(arrayMessages.Count - 2, value);					 
				}
				else
				{
					arrayMessages.Add(name);
					arrayMessages.Add(value);
				}

					
			}
		}

		/// <summary>
		/// Trims and drops empty names like AddMessagePair, but always appends, even after MSG_END.
		/// </summary>
		public void AddMessagePairNoOrder(string name, string value)
		{
			name = name.Trim();
			value = value.Trim();
			
			if(name.Length > 0)
			{
				arrayMessages.Add(name);
				arrayMessages.Add(value);
			}
		}

		/// <summary>
		/// Replaces all pairs with those parsed from message and returns IsValidMessage. Because
		/// pairs go through AddMessagePair, any text after MSG_END is placed before it. A trailing
		/// delimiter adds an empty last element that the odd-count rule drops:
		/// "MSG_BEG|VSP|MSG_END|VSP|" splits into five, and four are used.
		/// </summary>
		public bool ParseMessage(VspMsgType msgTypes, string message, char delimiter)
		{
			this.ResetMessages();
			vspMsgTypes = msgTypes;
			//'|' = 0x7c
			
			string[] elements = message.Split(delimiter);

			if(elements.Length >= 2)
			{
				
				int items = elements.Length;
				if(elements.Length % 2 > 0)
					items = elements.Length - 1;

				for(int i = 0; i < items ; i+=2)
				{
					this.AddMessagePair(elements[i], elements[i+1]);
				}
			}

			return this.IsValidMessage();
		}

		/// <summary>
		/// Returns the first pair whose name matches exactly, case-sensitively. value is "" when
		/// the name is absent.
		/// </summary>
		public bool GetMessageValue(string name, out string value)
		{
			bool success = false;
            value = "";
            if (arrayMessages.Count >= 2)
			{
                int count = arrayMessages.Count;
                if (arrayMessages.Count % 2 > 0)
                    count = arrayMessages.Count - 1;
				
				for(int i = 0; i < count ; i+=2)
				{
					if((string) arrayMessages[i]==name)
					{
						value = (string) arrayMessages[i+1];
						success = true;
						break;
					}
				}
			}
			return success;
		}
		/// <summary>
		/// Returns "" both for a missing name and for an empty value, so callers here treat the two
		/// alike.
		/// </summary>
		public string  GetMessageValue(string name)
		{
			string strValue = "";
			string retValue = "";
			
			if(GetMessageValue(name, out retValue))
			{
				strValue = retValue;
			}
			return strValue;
		}
		/// <summary>
		/// Changes only an existing pair, the first one with that name, and returns false without
		/// adding when the name is absent; the value is not trimmed.
		/// </summary>
		public bool SetMessageValue(string name, string value)
		{
			bool success = false;
			if( arrayMessages.Count >= 2)
			{
				int count = arrayMessages.Count;
				if(arrayMessages.Count % 2 > 0)
					count = arrayMessages.Count - 1;
				
				for(int i = 0; i < count ; i+=2)
				{
					if((string) arrayMessages[i]==name)
					{
						arrayMessages[i+1] = value;
						success = true;
						break;
					}
				}
			}
			return success;
		}
		/// <summary>
		/// Parameter counterparts of the message lookups, with the same first-match, case-sensitive
		/// rules, run on the parameter list.
		/// </summary>
		public bool GetParameterValue(string name, out string value)
		{
			bool success = false;
            value = "";
            if (arrayParameters.Count >= 2)
            {
                int count = arrayParameters.Count;
                if (arrayParameters.Count % 2 > 0)
                    count = arrayParameters.Count - 1;
                
                for(int i = 0; i < count ; i+=2)
                {
                    if((string) arrayParameters[i]==name)
                    {
                        value = (string) arrayParameters[i+1];
                        success = true;
                        break;
                    }
                }
            }
			return success;
		}

		public string  GetParameterValue(string name)
		{
			string strValue = "";
			string retValue = "";
			
			if(GetParameterValue(name, out retValue))
			{
				strValue = retValue;
			}
			return strValue;
		}
		public bool SetParameterValue(string name, string value)
		{
			bool success = false;
			if(arrayParameters.Count >= 2)
			{
				int count = arrayParameters.Count;
				if(arrayParameters.Count % 2 > 0)
					count = arrayParameters.Count - 1;
				
				for(int i = 0; i < count ; i+=2)
				{
					if((string) arrayParameters[i]==name)
					{
						arrayParameters[i+1] = value;
						success = true;
						break;
					}
				}
			}
			return success;
		}
		/// <summary>
		/// An odd-length array is ignored entirely, though clearExisting has already cleared the
		/// list. A null array adds nothing. The method returns false on every path.
		/// </summary>
		public bool AppendParameters(string[] parameters, bool clearExisting)
		{
			bool success = false;

			if(clearExisting)
				arrayParameters.Clear();

			if(parameters!=null)
			{
				//Parameters have to start on a pair (0,2,4,6,....)!
				if(parameters.GetLength(0) % 2 == 0)
				{
					for(int i = 0; i < parameters.GetLength(0) ; i++)
						arrayParameters.Add(parameters[i]);
				}

			}

			return success;
		}

		/// <summary>
		/// Runs only for an even parameter count. Each parameter either updates an existing message
		/// value or is inserted before MSG_END, and the list is then cleared. With an odd count,
		/// nothing is merged and the parameters stay.
		/// </summary>
		public void MergeParameters()
		{
			if(arrayParameters.Count > 0)
			{
				if(arrayParameters.Count % 2 == 0)
				{
					int i = 0;
					string valueFound="";
					while(i < arrayParameters.Count)
					{
						valueFound = GetMessageValue((string) arrayParameters[i]);
						if(string.IsNullOrEmpty(valueFound))
							AddMessagePair((string)arrayParameters[i],(string)arrayParameters[i+1]);
						else
							SetMessageValue((string)arrayParameters[i],(string)arrayParameters[i+1]);

						i += 2;
					}
					arrayParameters.Clear();

				}
			}
		}		


		/// <summary>
		/// Same merge as MergeParameters, but new names are appended at the end instead of before
		/// MSG_END.
		/// </summary>
		public void MergeParametersAnyOrder()
		{
			if(arrayParameters.Count > 0)
			{
				if(arrayParameters.Count % 2 == 0)
				{
					int i = 0;
					string valueFound="";
					while(i < arrayParameters.Count)
					{
						valueFound = GetMessageValue((string) arrayParameters[i]);
						if(string.IsNullOrEmpty(valueFound))
							AddMessagePairNoOrder((string)arrayParameters[i],(string)arrayParameters[i+1]);
						else
							SetMessageValue((string)arrayParameters[i],(string)arrayParameters[i+1]);

						i += 2;
					}
					arrayParameters.Clear();
				}
			}
		}	


		/// <summary>
		/// Writes each pair as name, delimiter, value, delimiter. Pending parameters are written
		/// before the final pair without being merged. Placeholders are then replaced. Example with
		/// no header and ext "100": MSG_BEG,VSP,EXT,[EXT],MSG_END,VSP gives
		/// "MSG_BEG|VSP|EXT|100|MSG_END|VSP|", trailing delimiter kept.
		/// </summary>
		public string GetFormattedMessage(char delimiter, string ext, string pwd, string ip, string localIP)
		{
			string message="";
            string value = "";
            string messageRet = "";
			int j = 0;
			
			
			if(this.includeHeader)
				messageRet = String.Format("{0}{1}{2}{3}{4}",
					(char) this.VspMessageHeader.byte1,
					(char) this.VspMessageHeader.byte2,
					(char) this.VspMessageHeader.byte3,
					(char) this.VspMessageHeader.byte4,
					(char) this.VspMsgType);

			while(this.GetMessagePair(j,out message,out value))
			{
				messageRet += message + delimiter + value + delimiter;
				j+=2;
				// j reaches Count-2 right after the second-to-last pair, so parameters fall before
				// MSG_END. A list of only two entries never reaches this point and writes no
				// parameters.
				if(j == this.arrayMessages.Count - 2) //Before MSG_END
				{
					if(arrayParameters.Count>0)
					{
						if(arrayParameters.Count % 2 == 0)
						{
							for(int i = 0; i < arrayParameters.Count; i+=2)
							{
								messageRet += (String) this.arrayParameters[i] + delimiter + (String) this.arrayParameters[i+1] + delimiter;
							}
						}
					}
				}

			}
			messageRet = messageRet.Replace("[EXT]",ext);
			messageRet = messageRet.Replace("[PWD]",pwd);
			messageRet = messageRet.Replace("[IP]",ip);
			messageRet = messageRet.Replace("[LOCALIP]",localIP);
			// With a header, only the end is trimmed, so a header byte such as 32, which becomes a
			// space, is kept at the front.
			messageRet = this.includeHeader ? messageRet.TrimEnd() : messageRet.Trim();

			// The password, when given, is masked before the text reaches the trace output.
			Trace.WriteLine(string.IsNullOrEmpty(pwd) ? messageRet : messageRet.Replace(pwd, "****"));

			return messageRet;
		}

		/// <summary>
		/// Big-endian join: (0x12, 0x34) gives 0x1234.
		/// </summary>
		private ushort ConvertBytesToShort(byte byte1, byte byte2)
		{
			ushort value = (ushort) ((byte1 << 8) + byte2);
			return value;
		}

		/// <summary>
		/// Returns 0 when the two bytes would run past the array.
		/// </summary>
		private static ushort ConvertBytesToShort(byte[] byMsg, int location)
		{
			ushort value = 0;
            if (location + 1 < byMsg.Length)
            {
                byte byValue1 = byMsg[location];
                byte byValue2 = byMsg[location+1];

                value = (ushort) ((byValue1 << 8) + byValue2);
            }
			return value;
		}

		/// <summary>
		/// Needs more than 24 bytes: a 20-byte MPX header of big-endian fields, the VSP header at
		/// bytes 20-23, the type at byte 24 and the body from byte 25. Returns bytes 16-17 when the
		/// parsed message is valid, else 0. A shorter buffer leaves the message unchanged and only
		/// validates the existing pairs.
		/// </summary>
		public ushort SetMpxBinaryMessage(byte[] byMsg)
		{
			ushort value = 0;
			ushort localIP = 0;
			

			if(byMsg.Length>24)
			{
				ushort mpxMsgType			= ConvertBytesToShort(byMsg,0);  //bytes 0 and 1
				ushort payLoad				= ConvertBytesToShort(byMsg,2);     //bytes 2 and 3
				ushort sequenceNum			= ConvertBytesToShort(byMsg,4);        //bytes 4 and 5
				ushort msgDestination		= ConvertBytesToShort(byMsg,6);    //bytes 6 and 7
				byte msgDestIP1				= byMsg[8];    //byte 8
				byte msgDestIP2				= byMsg[9];    //byte 9
				byte msgDestIP3				= byMsg[10];    //byte 10
				byte msgDestIP4				= byMsg[11];    //byte 11
				ushort msgSourceIP			= ConvertBytesToShort(byMsg,12);    //bytes 12 and 13
				ushort msgSourcePort		= ConvertBytesToShort(byMsg,14);    //bytes 14 and 15
				localIP				        = ConvertBytesToShort(byMsg,16);   //bytes 16 and 17
				ushort msgType				= ConvertBytesToShort(byMsg,18);    //bytes 18 and 19

                hdr.byte1 = byMsg[20];
                hdr.byte2 = byMsg[21];
                hdr.byte3 = byMsg[22];
                hdr.byte4 = byMsg[23];
                
				VspMsgType vspMsgType = VspMsgType.Unknown;

				vspMsgType = (VspMsgType) ((int) byMsg[24]);
													
				string vspMessage = "";
				// Each byte becomes the char with the same code, with no text decoding, unlike the
				// byte[] constructor.
				for(int i = 25; i < byMsg.Length; i++)
				{
					if(byMsg[i]==0)
						vspMessage += "|";	 // Encode '|'
					else
						vspMessage += (char) byMsg[i];
				}

				ParseMessage(vspMsgType,vspMessage,'|');
						
			}

			if(this.IsValidMessage())
				value = localIP;

			return value;
		}

		/// <summary>
		/// Returns {0xff} when the buffer has 20 bytes or fewer, or on any exception. Otherwise it
		/// copies the payload from byte 20, sized by bytes 18-19, and reports bytes 16-17 as the
		/// service.
		/// </summary>
		public static byte[] GetMessageFromMpxBinaryMessage(byte[] byMsg, out MpxServiceType serviceReturn)
		{
			//Default Message
			byte[] returnMessage = new byte[] {0xff}; //Default 0xff
			serviceReturn = MpxServiceType.Unknown;

			try
			{
		        
				ushort localIP = 0;

				if(byMsg.Length>20)
				{
					ushort mpxMsgType			= ConvertBytesToShort(byMsg,0);  //bytes 0 and 1
					ushort headerLength			= ConvertBytesToShort(byMsg,2);     //bytes 2 and 3
					ushort sequenceNum			= ConvertBytesToShort(byMsg,4);        //bytes 4 and 5
					ushort msgDestination		= ConvertBytesToShort(byMsg,6);    //bytes 6 and 7
					byte msgDestIP1				= byMsg[8];    //byte 8
					byte msgDestIP2				= byMsg[9];    //byte 9
					byte msgDestIP3				= byMsg[10];    //byte 10
					byte msgDestIP4				= byMsg[11];    //byte 11
					ushort msgSourceIP			= ConvertBytesToShort(byMsg,12);    //bytes 12 and 13
					ushort msgSourcePort		= ConvertBytesToShort(byMsg,14);    //bytes 14 and 15
					localIP				        = ConvertBytesToShort(byMsg,16);   //bytes 16 and 17
					ushort payLoad				= ConvertBytesToShort(byMsg,18);    //bytes 18 and 19

                    // The length comes from the header, not the buffer. With a payload of 10 and a
                    // 26-byte buffer, 6 bytes are copied and the last 4 stay zero; extra input
                    // beyond the payload is ignored.
                    returnMessage = new byte[payLoad];

                    Log.OutputDebug("Msg Length " + byMsg.Length.ToString());
                    Log.OutputDebug("PayLoad Length " + payLoad.ToString());

                    for (int i = 20; i < byMsg.Length && i - 20 < returnMessage.Length; i++)
                    {
                        returnMessage[i-20] = byMsg[i];
                    }
                    serviceReturn = (MpxServiceType)localIP;
						
				}
			}
			catch(Exception ex)
			{
				
				Log.OutputError("GetMessageFromMpxBinaryMessage " + ex.Message + " - " + ex.StackTrace);
			}
			return returnMessage;
		}

		/// <summary>
		/// Formats the message with toIP filling the [LOCALIP] placeholder, then prefixes a 20-byte
		/// big-endian header. The header holds the type, length 20, a fixed value, the sequence,
		/// toIP's four octets, the port, toExt, the service and the body length.
		/// </summary>
		public byte[] GetMpxBinaryMessage(ushort mpxMsgType, ushort sequence, ushort mpxPort, MpxServiceType service, string ext, string toExt, string pwd, string ip, string toIP)
		{
			string message = this.GetFormattedMessage('|',ext,pwd,ip,toIP);
			byte[] byMsg = new byte[message.Length + 20];

			ushort localExt = 0;
			// A toExt that does not parse leaves 0.
			ushort.TryParse(toExt,out localExt);
			// toIP needs at least four dot-separated parts. Any part that is not a byte value
			// becomes 0.
			string[] ipNums = toIP.Split('.');
			byte byNum;
			byte msgIP1 = 0, msgIP2 = 0, msgIP3 = 0 ,msgIP4 = 0 ;
			if(byte.TryParse(ipNums[0], out byNum)) msgIP1 = byNum;
			if(byte.TryParse(ipNums[1], out byNum)) msgIP2 = byNum;
			if(byte.TryParse(ipNums[2], out byNum)) msgIP3 = byNum;
			if(byte.TryParse(ipNums[3], out byNum)) msgIP4 = byNum;
			
			
			ushort ipOne = ConvertBytesToShort(msgIP1, msgIP2);
			ushort ipTwo = ConvertBytesToShort(msgIP3, msgIP4);

			SetBufferValue(byMsg,0,mpxMsgType);
			SetBufferValue(byMsg,2,20);   
			SetBufferValue(byMsg,4,43981); 
			SetBufferValue(byMsg,6,sequence);  
			SetBufferValue(byMsg,8,ipOne); 
			SetBufferValue(byMsg,10,ipTwo); 
			SetBufferValue(byMsg,12,mpxPort); 
			SetBufferValue(byMsg,14,localExt); 
			SetBufferValue(byMsg,16,(ushort) service); 
			SetBufferValue(byMsg,18,(ushort) message.Length);

            // '|' goes out as a zero byte. Other chars keep only their low eight bits, so the
            // buffer length matches message.Length plus 20.
            int j = 20;
            foreach  (char c in message)
            {
                if(c == '|')
                    byMsg[j] = 0;
                else
                    byMsg[j] = (byte) c;

                j++;
            }

			return byMsg;

		}
		/// <summary>
		/// Writes val big-endian into location and location+1; the caller keeps both inside the
		/// buffer.
		/// </summary>
		private static void SetBufferValue(byte[] im, int location, ushort val)
		{
			byte byVal1;
			byte byVal2;

			GetBytes((int) val, out byVal1, out byVal2);

			im[location] = byVal1;
			im[location + 1] = byVal2;
		}
		/// <summary>
		/// The cast to byte keeps the low eight bits after the shift: 0x1234 gives 0x12 then 0x34.
		/// </summary>
		private static void GetBytes(int val, out byte first, out byte second)
		{ 
			first = (byte)(val >> 8 & 0x0FFFF); 
			second = (byte)(val & 0x0FFFF); 
		}

		private static void GetBytes(short val, out byte first, out byte second)
		{ 
			first = (byte)(val >> 8 & 0x0FFFF); 
			second = (byte)(val & 0x0FFFF); 
		}

		/// <summary>
		/// Same text as GetFormattedMessage, with '|' sent as zero and no MPX header, which is the
		/// form the byte[] constructor reads back.
		/// </summary>
		public byte[] GetBinaryMessage(string ext, string pwd, string ip, string localIP)
		{

			string message = this.GetFormattedMessage('|',ext,pwd,ip,localIP);

			byte[] byMsg = new byte[message.Length];
			int j = 0;
			foreach  (char c in message)
			{
				if(c == '|') 
					byMsg[j] = 0;
				else
					byMsg[j] = (byte) c;
				j++;
			}

			return byMsg;
		}

		/// <summary>
		/// Pairs only: no header, no parameters, no placeholder replacement. Trim removes
		/// whitespace, not the trailing delimiter.
		/// </summary>
		public string GetMessageContent(char delimiter)		
		{
			string message="";
			string value = "";
            string messageRet = "";
            int j = 0;
			while(this.GetMessagePair(j,out message,out value))
			{

				messageRet += message + delimiter + value + delimiter;
				j+=2;
			}
			messageRet = messageRet.Trim();
			return messageRet;
		}

		public override string ToString()
		{
			return this.vspMsgTypes.ToString() + " - " + this.GetMessageContent('|');
		}

		/// <summary>
		/// Replaces only when both chars are non-zero, then trims whitespace in either case.
		/// </summary>
		public static string PreProcessMessage(string message,char prevChar, char replaceChar)
		{
			string msg = message;
			if(prevChar != 0 && replaceChar != 0)
				msg = msg.Replace(prevChar, replaceChar);
			msg = msg.Trim();
			return msg;
		}
        /// <summary>
        /// Skips the replacement when either string is empty, but still trims.
        /// </summary>
        public static string PreProcessMessage(string message, string prevString, string replaceString)
        {
            string msg = message;
            if (prevString != "" && replaceString != "")
                msg = msg.Replace(prevString, replaceString);
            msg = msg.Trim();
            return msg;
        }

        #endregion

        #region Properties
        public VspMsgHdr VspMessageHeader
        {
            get { return this.hdr;}
            set { this.hdr = value;}
        }

        public VspMsgType VspMsgType
        {
            get{ return this.vspMsgTypes;}
            set{ this.vspMsgTypes = value;}
        }

        public bool IncludeHeader
        {
            get { return this.includeHeader;}
            set { this.includeHeader = value;}
        }

        /// <summary>
        /// Serialized as a Messages element holding one Message string per list entry. The getter
        /// returns the live list, so changes through it affect this message directly.
        /// </summary>
        [XmlArray("Messages")]
        [XmlArrayItem("Message",typeof(string))]
        public ArrayList Messages
        {
            get{ return this.arrayMessages;}
        }

        #endregion

    }
}
