/*
 * Turns station-programming objects from clients into tilde-separated passthrough requests, and
 * turns list and port replies from the phone system into client events.
 * UpdateStationProgrammingData picks a branch by the exact runtime type of the data. Most branches
 * send a SendUserProgrammingRequest carrying the new values under a FUNC code, then a
 * UserProgrammingRequest with the same FUNC code, and some also store values in stationSettings
 * and save them. DSS key lists go through ProcessDssKeyUpdate, which splits them into messages and
 * refills stationSettings.DssKeyDictionary. ProcessDynamicLists feeds list replies into their
 * templates, queues a copy of each finished list on clientEventQ, and on MessageSeq "4" or "5"
 * rebuilds stationStatus and lorritorLinks. ProcessStationsStatus then updates that stationStatus
 * from port updates and queues it for clients.
 */
#region Using Directives

using System;
using System.Timers;
using System.ServiceProcess;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Configuration.Install;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Security.Cryptography;

using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Logging;

#region Shared Assemblies
using Lorritor.Shared.Code;
#endregion

#endregion

namespace Lorritor.CoreServices.BrivaZo {
	#region CoreTelephony
	public partial class CoreTelephony : ICoreTapiServer  {
        #region UpdateStationProgrammingData()
        /// <summary>
        /// Matches with GetType() ==, so only the exact types listed are handled; a subclass of any
        /// of them, or any other type, falls through every branch and nothing is sent. A null
        /// argument throws on GetType().
        /// </summary>
        public void UpdateStationProgrammingData(Lorritor.CoreServices.ElroZo.Tapi.StationProgramming.StationProgrammingBase data) {
			if (data.GetType() == typeof(Lorritor.CoreServices.ElroZo.Tapi.StationProgramming.ManageGreetings)) {
				ManageGreetings manageGreetings = (ManageGreetings)data;
                // Greeting names are kept only in stationSettings and saved before anything is
                // sent; they are not part of the FUNC 1 payload.
                stationSettings.ManageGreetings.Greeting1Name = manageGreetings.Greeting1Name;
                stationSettings.ManageGreetings.Greeting2Name = manageGreetings.Greeting2Name;
                stationSettings.ManageGreetings.Greeting3Name = manageGreetings.Greeting3Name;
				SaveStationSettings();
				// Payload is DefaultRecording then three active flags, with no trailing tilde:
				// DefaultRecording 2 with only greeting 1 active gives "2~True~False~False".
				String ssData = manageGreetings.DefaultRecording.ToString();
				ssData += "~";
				if (manageGreetings.Greeting1Active) {
					ssData += "True";
				} else {
					ssData += "False";
				}
				ssData += "~";
				if (manageGreetings.Greeting2Active) {
					ssData += "True";
				} else {
					ssData += "False";
				}
				ssData += "~";
				if (manageGreetings.Greeting3Active) {
					ssData += "True";
				} else {
					ssData += "False";
				}

				SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest,"FUNC","1","DATA",ssData);
				SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, "FUNC", "1");
			} else if (data.GetType() == typeof(Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSConsoles)) {
				Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSConsoles consoles = (Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSConsoles)data;

                // Starts empty on each update and is refilled only by the console branch of
                // ProcessDssKeyUpdate; phone buttons sent under FUNC 2 add no entries.
                stationSettings.DssKeyDictionary = new SerializableDictionary<string, Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSKey>();
				ProcessDssKeyUpdate(consoles.PhoneButtons, "2");
                // Consoles 1 and 2 need Dss1, consoles 3 and 4 need both Dss1 and Dss2; with no
                // lorritorSystemConfig only the phone buttons are sent.
                if (lorritorSystemConfig != null && lorritorSystemConfig.Dss1) {
                    ProcessDssKeyUpdate(consoles.Console1Buttons, "DSS1");
                    ProcessDssKeyUpdate(consoles.Console2Buttons, "DSS2");
                }
                if (lorritorSystemConfig != null && (lorritorSystemConfig.Dss1 && lorritorSystemConfig.Dss2)) {
                    ProcessDssKeyUpdate(consoles.Console3Buttons, "DSS3");
                    ProcessDssKeyUpdate(consoles.Console4Buttons, "DSS4");
                }
				// Runs after every console has been processed, so the refresh sees the refilled
				// DssKeyDictionary; the settings are saved last.
				RefreshDssKeys(true);

				SaveStationSettings();
			} else if (data.GetType() == typeof(GeneralStationSettings)) {
				GeneralStationSettings generalStationSettings = (GeneralStationSettings)data;
                // Only ReminderType is kept in stationSettings; the other values go out in the
                // payload, and the settings are saved after both messages.
                stationSettings.GeneralStationSettings.ReminderType = generalStationSettings.ReminderType;
				// Six fields, each followed by a tilde: every flag true with GreetingReminder 3
				// gives "T~T~3~1~T~T~". OutsideDTPref is sent as 1 or 0 where the other flags use
				// T or F.
				String ssData = "";
				ssData += generalStationSettings.CallWaiting ? "T~" : "F~";
				ssData += generalStationSettings.BackAnnounce ? "T~" : "F~";
				ssData += generalStationSettings.GreetingReminder.ToString() + "~";
				ssData += generalStationSettings.OutsideDTPref ? "1~" : "0~";
				ssData += generalStationSettings.HandsFree ? "T~" : "F~";
				ssData += generalStationSettings.MessageMon ? "T~" : "F~";

				SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest,"FUNC","3","DATA",ssData);
				SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, "FUNC", "3");


				SaveStationSettings();
			} else if (data.GetType() == typeof(StationAudibles)) {
				StationAudibles stationAudibles = (StationAudibles)data;

                String ssData = "";
				// The audible type goes out as its enum integer; this branch saves nothing to
				// stationSettings.
				ssData += ((int)stationAudibles.LorritorStationAudibleType).ToString() + "~";
				ssData += stationAudibles.RingVolume.ToString() + "~";
				ssData += stationAudibles.MessageRing ? "T~" : "F~";

				SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", "4", "DATA", ssData);
				SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, "FUNC", "4");
			} else if (data.GetType() == typeof(PasswordSecurity)) {
				PasswordSecurity passwordSecurity = (PasswordSecurity)data;
				String ssData = "";
				// The password goes out only in the form ExtensionSettings.EncodePassword returns,
				// then the security level as its enum integer, each field ending in a tilde.
				ssData = ExtensionSettings.EncodePassword(passwordSecurity.Password);
				ssData += "~";
				ssData += (int)passwordSecurity.LorritorPasswordSecurityLevel;
				ssData += "~";
				SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", "5", "DATA", ssData);
				SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, "FUNC", "5");
			} else if (data.GetType() == typeof(MessageNotification)) {
				MessageNotification messageNotification = (MessageNotification)data;
				String ssData = "";
				// Trace: option 1, UrgentMessagesOnly true, phone "555", empty pager, twinning on,
				// number "200" marked as an extension gives "1~0~555~~T~X 200~".
				// UrgentMessagesOnly true is sent as "0", false as "1".
				ssData = ((int)messageNotification.MessageDelieveryOption).ToString();
				ssData += "~"+(messageNotification.UrgentMessagesOnly ? "0" : "1");
				ssData += "~"+ messageNotification.NotificationPhone;
				ssData += "~"+ messageNotification.NotificationPager;
				ssData += "~" + (messageNotification.TwinningEnabled ? "T~" : "F~");
				// With no twinning number a tilde is added in place of the number and the one
				// below follows it, so the data ends "~T~~~" instead of "~T~200~".
				if (String.IsNullOrEmpty(messageNotification.TwinningNumber)) {
					ssData += "~";
				} else {
					ssData += messageNotification.TwinningExtension ? "X "+messageNotification.TwinningNumber : messageNotification.TwinningNumber;
				}
				ssData += "~";
                // Each email parameter is its own passthrough field framed by a leading and
                // trailing tilde, such as "~MAIN~" or "~T~".
                String unifiedMessageProfile = "~~";
                String mainEmail = "~~";
                String mainEmailAttachment = "~~";
                String alternateEmailAddress = "~~";
                String alternateEmailAttachment = "~~";
                // With unified messaging off, every email field is sent as the empty "~~". Reads
                // lorritorSystemConfig without the null check used for the DSS consoles.
                if (lorritorSystemConfig.UnifiedMessaging) {
                    if (messageNotification.UseMainEmail) {
                        unifiedMessageProfile = "~MAIN~";
                    } else {
                        unifiedMessageProfile = "~ALTERNATE~";
                    }
                    mainEmail = "~" + messageNotification.MainEmailAddress + "~";
                    mainEmailAttachment = (messageNotification.MainEmailAttachment ? "~T~" : "~F~");
                    alternateEmailAddress = "~" + messageNotification.AlternateEmailAddress + "~";
                    alternateEmailAttachment = (messageNotification.AlternateEmailAttachment ? "~T~" : "~F~");
                }
				SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", "6", "DATA", ssData,
                                       "UNIFIED_MSG_PROFILE",unifiedMessageProfile,
                                       "MAIN_EMAIL",mainEmail,
                                       "MAIN_EMAIL_ATT", mainEmailAttachment,
                                       "ALT_EMAIL", alternateEmailAddress,
                                       "ALT_EMAIL_ATT", alternateEmailAttachment);
				SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, "FUNC", "6");
			} else if (data.GetType() == typeof(PresenceManagement)) {
				PresenceManagement presenceManagement = (PresenceManagement)data;
				// TAG_IN always carries F in its second field; only the greeting and notification
				// type come from the data: greeting "G" with type 2 gives "~G~F~~2~".
				String tagIn = "";

				tagIn = "~";
				tagIn += presenceManagement.TagInGreeting;
				tagIn += "~F~";
				tagIn += "~";
				tagIn += ((int)presenceManagement.TagInNotificationType).ToString();
				tagIn += "~";

				// TAG_OUT has the same layout with the call-forward flag and phone filled in:
				// "~G~T~5551~2~".
				String tagOut = "~";
				tagOut += presenceManagement.TagOutGreeting;
				tagOut += presenceManagement.TagOutCallForward ? "~T~" : "~F~";
				tagOut += presenceManagement.CallForwardPhone;
				tagOut += "~";
				tagOut += ((int)presenceManagement.TagOutNotificationType).ToString();
				tagOut += "~";

				// Quiet times are joined as "~a~b~"; an empty list leaves just "~".
				String startQuiet = "~";
				foreach (String quiet in presenceManagement.StartQuiet) {
					startQuiet += quiet + "~";
				}
				String endQuiet = "~";
				foreach (String quiet in presenceManagement.EndQuiet) {
					endQuiet += quiet + "~";
				}

				// Each remaining field is framed as "~value~", matching the framing of the other
				// FUNC 7 parameters.
				String cellPin = "~"+presenceManagement.CellPin+"~";
				String cellVMForward = presenceManagement.CellVMForward ? "~T~" : "~F~";
				String sharedCellLine = presenceManagement.SharedCellLine ? "~T~" : "~F~";
				String autoConnect = presenceManagement.AutoConnect ? "~T~" : "~F~";
				String dtmfPlayback = presenceManagement.DtmfPlayback ? "~T~" : "~F~";
				String ringTone = "~" + ((int)presenceManagement.RingTone).ToString() + "~";

                // FUNC 7 has no DATA field; every part of the presence settings goes as a
                // separately named parameter.
                SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", "7", "TAG_IN", tagIn,
                                       "TAG_OUT", tagOut,
                                       "START", startQuiet,
                                       "END", endQuiet,
                                       "CELL_PIN", cellPin,
                                       "CELL_VM_FORWARD", cellVMForward,
                                       "SHARED_CELL_LINE", sharedCellLine,
                                       "AUTO_CONNECT", autoConnect,
                                       "DTMF_PLAYBACK", dtmfPlayback,
                                       "RING_TONE", ringTone);
				SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, "FUNC", "7");
			} else if (data.GetType() == typeof(FindMeFollowMe)) {
                // Kept in the findMeFollowMe field, so the last data sent stays with the class
                // after this call.
                findMeFollowMe = (FindMeFollowMe)data;
                // Type None clears the current schedule and sends five blank entries, each
                // "~~~~~~", under FUNC 73.
                if (findMeFollowMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType == FindMeFollowMeType.None) {
                    ClearCurrentScheduleFindMeFollowMe();
                    SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", "73",
                                             "ENTRY1", "~~~~~~",
                                             "ENTRY2", "~~~~~~",
                                             "ENTRY3", "~~~~~~",
                                             "ENTRY4", "~~~~~~",
                                             "ENTRY5", "~~~~~~");
                    SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, "FUNC", "73");

                    
                } else {
                    // A Schedule clears the current schedule before the entry count is checked, so
                    // it is cleared even when nothing is sent below.
                    if (findMeFollowMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType == FindMeFollowMeType.Schedule) {
                        ClearCurrentScheduleFindMeFollowMe();
                    }
                    // Exactly five data items are required; with any other count no FUNC 73
                    // message goes out. Each item renders its own entry string through
                    // GetEntryValue.
                    if (findMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems.Count == 5) {
                        FindMeFollowMeDataItem item1 = (FindMeFollowMeDataItem)findMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems[0];
                        FindMeFollowMeDataItem item2 = (FindMeFollowMeDataItem)findMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems[1];
                        FindMeFollowMeDataItem item3 = (FindMeFollowMeDataItem)findMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems[2];
                        FindMeFollowMeDataItem item4 = (FindMeFollowMeDataItem)findMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems[3];
                        FindMeFollowMeDataItem item5 = (FindMeFollowMeDataItem)findMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems[4];
                        String Entry1 = item1.GetEntryValue();
                        String Entry2 = item2.GetEntryValue();
                        String Entry3 = item3.GetEntryValue();
                        String Entry4 = item4.GetEntryValue();
                        String Entry5 = item5.GetEntryValue();
                        Log.OutputInfo("Sending Schedule");
                        Log.OutputInfo(Entry1);
                        Log.OutputInfo(Entry2);
                        Log.OutputInfo(Entry3);
                        Log.OutputInfo(Entry4);
                        Log.OutputInfo(Entry5);
                        SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", "73",
                                               "ENTRY1", Entry1,
                                               "ENTRY2", Entry2,
                                               "ENTRY3", Entry3,
                                               "ENTRY4", Entry4,
                                               "ENTRY5", Entry5);
                        // A CurrentSchedule is saved between the two messages, after its entries
                        // have been sent.
                        if (findMeFollowMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType == FindMeFollowMeType.CurrentSchedule) {
                            SaveCurrentScheduleFindMeFollowMe();
                        }
                        SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, "FUNC", "73");
                    }
                }
			}
		}
		#endregion
		#region ProcessDynamicLists()
		/// <summary>
		/// Runs for each list reply. Any exception is logged in one line and the rest of the method
		/// is skipped for that message, so a failure while building the event also skips the
		/// startup rebuild below.
		/// </summary>
		private void ProcessDynamicLists(VspMessage vspMessage) {
			try {
				// The template keeps state across messages: ProcessDynamicListMessage takes in
				// this message's rows and IsComplete reports when the list is finished, and only
				// then is a client event raised.
				DynamicListType listType = DynamicListTemplate.GetMessageDynamicListType(vspMessage);

				DynamicListTemplate template = coreTelephonyDefinitions.DynamicListDictionary[listType];
				if (template != null) {
					template.ProcessDynamicListMessage(vspMessage);
					if (template.IsComplete()) {
						DynamicListEventArg nlea = new DynamicListEventArg();
						// a copy of the list as it is now: the template's own list is cleared and filled
						// again by the next reply, which may come before the event goes out to the clients
						nlea.DynamicList = new DynamicList();
						nlea.DynamicList.DynamicListType = template.DynamicList.DynamicListType;
						nlea.DynamicList.DynamicListFormat = template.DynamicList.DynamicListFormat;
						nlea.DynamicList.Seperator = template.DynamicList.Seperator;
						nlea.DynamicList.Schema = template.DynamicList.Schema;
						foreach (KeyValuePair<string, DynamicListRow> row in template.DynamicList.DynamicListDataDictionary) {
							nlea.DynamicList.DynamicListDataDictionary[row.Key] = row.Value;
						}

						int ExtensionStart = 9999;
						int ExtensionEnd = -9999;
						if (template.DynamicList.DynamicListType == DynamicListType.ExtensionList) {
							if (lorritorSystemConfig.NumberingPlan != null) {
								foreach (String rowKey in template.DynamicList.DynamicListDataDictionary.Keys) {
									DynamicListRow row = template.DynamicList.DynamicListDataDictionary[rowKey];
									String extNum = row.DynamicListRowDataDictionary["EXTENSION"];
									int num = 0;
									if (Int32.TryParse(extNum, out num)) {
										if (num < ExtensionStart) ExtensionStart = num;
										if (num > ExtensionEnd) ExtensionEnd = num;
									}
								}
							}
						} else if (template.DynamicList.DynamicListType == DynamicListType.RemoteCabinetList) {
							// A remote cabinet list replaces DialString.LorritorLinksList with
							// each row's extension, clearing it first so links from an earlier
							// list do not remain.
							DialString.LorritorLinksList.Clear();
							foreach (String rowKey in template.DynamicList.DynamicListDataDictionary.Keys) {
								DynamicListRow row = template.DynamicList.DynamicListDataDictionary[rowKey];
								RemoteCabinetDynamicListRow remoteCabinetDynamicListRow = new RemoteCabinetDynamicListRow(row);
								Lorritor.CoreServices.ElroZo.Tapi.DialString.LorritorLinksList.Add(remoteCabinetDynamicListRow.Extension);
							}
						}

						// Enqueue then Set, the same pair used for station status events below.
						clientEventQ.Enqueue(nlea);
						clientEventQHandle.Set();

						Log.OutputInfo("Update Dynamic List - " + listType);
					}
				}

				// Runs whether or not the list is complete. On MessageSeq "4" or "5" stationStatus
				// is replaced by a new StationsStatus built from the template's current rows, and
				// ExtensionsRefreshed is set for ProcessStationsStatus to read and clear.
				if (listType == DynamicListType.ExtensionList) {
					if (template.MessageSeq == "4" || template.MessageSeq == "5") {
						Log.OutputDebug("Startup - Processing Dynamic List " + listType.ToString());
						stationStatus = new StationsStatus();
						foreach (String rowKey in template.DynamicList.DynamicListDataDictionary.Keys) {
							DynamicListRow row = template.DynamicList.DynamicListDataDictionary[rowKey];
							Station station = new Station(row);
							stationStatus.AddStation(station); ;
						}
						stationStatus.ExtensionsRefreshed = true;
					} 
				} 
				
				// Same sequence test for remote cabinets; each row's EXTENSION value goes into
				// lorritorLinks.
				if (listType == DynamicListType.RemoteCabinetList ) {
					if (template.MessageSeq == "4" || template.MessageSeq == "5") {
						Log.OutputDebug("Startup - Dynamic List " + listType.ToString());

						// lorritorLinks is replaced, not merged, on those sequence values.
						lorritorLinks.Clear();

                        if (template.MessageSeq == "4" || template.MessageSeq == "5") {
                            foreach (String rowKey in template.DynamicList.DynamicListDataDictionary.Keys) {
                                DynamicListRow row = template.DynamicList.DynamicListDataDictionary[rowKey];
                                String ext = row.DynamicListRowDataDictionary["EXTENSION"];
                                lorritorLinks.Add(ext);
                            }
                        }
					} 
				} 

			} catch (Exception ex) {
				Log.OutputError("ProcessDynamicLists error - " + ex.Message);
			}
		}
		#endregion
		#region ProcessDssKeyUpdate()
		/// <summary>
		/// Two layouts chosen by func. Func "2" packs keys DEFAULT_ROW_COUNT per message, trims and
		/// cuts each code and name, and sends numbered SEQUENCE messages; any other func splits up
		/// to 48 keys into two messages and records each key in DssKeyDictionary. A null or empty
		/// list sends nothing.
		/// </summary>
		private void ProcessDssKeyUpdate(ArrayList dssKeys, String func) {
			// Number of keys per phone-button message; DATABASE_RETRY_COUNT is also the name
			// length limit below.
			int DEFAULT_ROW_COUNT = DATABASE_RETRY_COUNT;

			ArrayList rows = new ArrayList();
			ArrayList firstBtns = new ArrayList();

			if (dssKeys != null && dssKeys.Count > 0) {
				if (func == "2") {
					int g = 0;
					int z = 0;
					String codeValue = "";
					String name = "";
					String row = "";
					foreach (Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSKey lorritorDSSKey in dssKeys) {
						codeValue = lorritorDSSKey.GenerateCodeValue().Trim();
						name = lorritorDSSKey.Name.Trim();
						// A blank code value or name is sent as a single space instead of an empty
						// string.
						if (String.IsNullOrEmpty(codeValue)) {
							codeValue = " ";
						}
						if (String.IsNullOrEmpty(name)) {
							name = " ";
						}
						// The code value is cut to 24 characters and the name to
						// DATABASE_RETRY_COUNT characters.
						row = row + (codeValue.Length > 24 ? codeValue.Substring(0,24) : codeValue) + "~" + (name.Length > DATABASE_RETRY_COUNT ? name.Substring(0, DATABASE_RETRY_COUNT) : name) + "~";

						z++;
						g++;
						// Closes a full row; z + 1 is the number of the first button in the next
						// row. With DATABASE_RETRY_COUNT at 10 and 25 keys: rows of 10, 10 and 5
						// keys, firstBtns 11, 21, 26.
						if (g >= DEFAULT_ROW_COUNT) {
							rows.Add(row);
							firstBtns.Add((z + 1).ToString());
							row = "";
							g = 0;
						}
					}
					// Leftover keys form a last, shorter row.
					if (!String.IsNullOrEmpty(row)) {
						firstBtns.Add((z + 1).ToString());
						rows.Add(row);
					}

					// FIRST_BTN starts at 1 and then takes the value recorded for the previous
					// row, giving 1, 11, 21 in that example. STATUS is 1 for the first message, 2
					// for middle ones, 4 for the last; a single row gets 4 because the last-row
					// test comes first.
					String firstBtn = "1";
					int i = 1;
					if (firstBtns.Count == rows.Count) {
						foreach (String row_Number in rows) {
							Trace.WriteLine("Count " + firstBtn + " - " + row_Number);
							if (rows.Count == i) {
								SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", func, "DATA", row_Number, "FIRST_BTN", firstBtn, "SEQUENCE", i.ToString(), "STATUS", "4");
							} else if (i == 1) {
								SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", func, "DATA", row_Number, "FIRST_BTN", firstBtn, "SEQUENCE", i.ToString(), "STATUS", "1");
							} else {
								SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", func, "DATA", row_Number, "FIRST_BTN", firstBtn, "SEQUENCE", i.ToString(), "STATUS", "2");
							}
							firstBtn = (String)firstBtns[i - 1];
							i++;

							// Waits 100 ms between messages on the calling thread, so a long
							// button list delays the return of UpdateStationProgrammingData.
							System.Threading.Thread.Sleep(100);

						}
					}
				} else {
					if (dssKeys != null && dssKeys.Count > 0) {
						String console1 = "";
						String console2 = "";
						String codeValue = "";

						int rowCount = 0;
						// Keys 0 to 15 go to the first message and 16 to 47 to the second; the
						// loop stops after 48 keys. Unlike the phone layout, values are neither
						// trimmed nor cut here.
						int consoleSize = 16;
						if (func == "2") {
							consoleSize = 24;
						}
						foreach (Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSKey lorritorDSSKey in dssKeys) {
							if (rowCount >= 0 && rowCount < consoleSize) {
								console1 += lorritorDSSKey.GenerateCodeValue() + "~" + lorritorDSSKey.Name + "~";
							} else if (rowCount >= consoleSize && rowCount < 48) {
								console2 += lorritorDSSKey.GenerateCodeValue() + "~" + lorritorDSSKey.Name + "~";

							}
							// The dictionary key is the trimmed CodeValue, not the generated code;
							// keys with an empty code are skipped, and for a duplicate code the
							// first clone added stays, across every console of one update, since
							// only the caller resets the dictionary.
							codeValue = lorritorDSSKey.CodeValue.Trim();

							if (!String.IsNullOrEmpty(codeValue)) {
								if (!stationSettings.DssKeyDictionary.ContainsKey(codeValue)) {
									Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSKey lorritorDSSKeyClone = (Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSKey)lorritorDSSKey.Clone();
									stationSettings.DssKeyDictionary.Add(codeValue, lorritorDSSKeyClone);
								}
							}
							rowCount++;
							if (rowCount >= 48) break;
						}

						// Both messages are sent even when the second part is empty.
						SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", func, "DATA", console1, "MSGNUM", "1");
						SendPassthroughMessage(PassthroughMessageType.SendUserProgrammingRequest, "FUNC", func, "DATA", console2, "MSGNUM", "2");
					}
				}

			}
		}
		#endregion
		#region ProcessStationsStatus()
		/// <summary>
		/// Port status is handled only when stationStatus exists and something needs it: non-TSP
		/// clients connected, heartbeat kept active, or this instance owns or acts as database
		/// owner.
		/// </summary>
		private void ProcessStationsStatus(PortStatusUpdate portStatusUpdate) {
			try {
				if (stationStatus != null && (AreNonTSPClientsConnected() || CoreTelephonySettings.KeepHeartbeatActive || CoreTelephonySettings.IsDatabaseOwner || coreTelephonySettings.ProcessAsDatabaseOwner)) {
					// Joins the four octets with dots and a trailing space; only updates that
					// LorritorHelper.CompareIpAddress matches to NspPrivateIPAddress are applied,
					// others are logged and ignored.
					String ip = String.Format("{0}.{1}.{2}.{3} ",portStatusUpdate.ip1,portStatusUpdate.ip2,portStatusUpdate.ip3,portStatusUpdate.ip4);
					if (LorritorHelper.CompareIpAddress(ip, coreTelephonySettings.ExtensionSettings.NspPrivateIPAddress)) {
						stationStatus.IpAddress = ip;
						stationStatus.CoLines = (int)portStatusUpdate.coLines;
						stationStatus.Extensions = (int)portStatusUpdate.extensions;
						StationStatusEventArg nlea = new StationStatusEventArg();
						nlea.StationStatus = stationStatus;

						// The event is queued whether Update reports a change or not; Update is
						// still called so stationStatus takes in the new port list.
						if (stationStatus.Update(portStatusUpdate.ports) || stationStatus.ExtensionsRefreshed) {
							clientEventQ.Enqueue(nlea);
							clientEventQHandle.Set();
						} else {
							clientEventQ.Enqueue(nlea);
							clientEventQHandle.Set();
						}
						// Cleared after each applied update, so the flag set by a new extension
						// list in ProcessDynamicLists covers only the next one.
						stationStatus.ExtensionsRefreshed = false;

						Log.OutputInfo("Processing - " + portStatusUpdate.ToString());
					} else {
						Log.OutputInfo("Ignoring - " + portStatusUpdate.ToString());
					}
				}
			} catch (Exception ex) {
				Log.OutputError("ProcessStationsStatus error - " + ex.Message);
			}
		}
		#endregion
	}
	#endregion
}
