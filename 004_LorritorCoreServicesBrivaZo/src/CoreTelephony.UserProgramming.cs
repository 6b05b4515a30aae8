/*
 * Applies user-programming replies carried in a VspMessage to the station settings that
 * CoreTelephony holds. ProcessUserProgramming reads the FUNC field to pick a branch and splits the
 * '~'-separated DATA field, and some branches also read other named fields. Each branch writes the
 * values into its section of stationSettings. Most branches then queue a
 * StationProgrammingEventArgs on clientEventQ and signal clientEventQHandle so the consumer of
 * that queue picks up the change. The DSS branches can receive a key list over several messages,
 * so partial text is kept in phoneConsoleDSS and console1DSS to console4DSS between calls and is
 * parsed only when the final part arrives. ProcessUserSuccess handles the success reply for a
 * password change.
 */
using System;
using System.ServiceProcess;
using System.Timers;
using Lorritor.CoreServices.ElroZo;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

// registration utility consts

namespace Lorritor.CoreServices.BrivaZo
{
    public partial class CoreTelephony : ICoreTapiServer
    {
        /// <summary>
        /// Dispatches on FUNC, and every branch reads its values by fixed field position, so any
        /// change must keep the positions the sender uses. Values that fail to parse fall back to 0
        /// or false and the rest of the message is still applied. The one exception is the default
        /// recording in function "1", which keeps its earlier value. Only functions "1" and "3"
        /// call SaveStationSettings.
        /// </summary>
        private void ProcessUserProgramming(VspMessage vspMessage)
        {
            // user progrtamming
            string messageFunctionName = vspMessage.GetMessageValue("FUNC");
            Log.OutputDebug("Startup - UserProgrammingResponse - " + messageFunctionName);
        
            // caller 
            string data = vspMessage.GetMessageValue("DATA");

            // When DATA starts with '~', dataLines[0] is empty and the values begin at index 1,
            // which is why the fixed-position branches never read index 0; for example "~2~1~0~1"
            // splits into "", "2", "1", "0" and "1".
            string[] dataLines = data.Split('~');

            // message number, sequence and status for messages split into several parts
            string msgnum = vspMessage.GetMessageValue("MSGNUM");
            // The DSS branches use SEQUENCE and STATUS, or else MSGNUM "1" and "2", to tell a
            // first or middle part from the final one; the other branches ignore all three.
            string sequence = vspMessage.GetMessageValue("SEQUENCE");
            string status = vspMessage.GetMessageValue("STATUS");

            // Manage Greetings
            if (messageFunctionName == "1")
            {
                // Indices 1 to 4 are read, so five entries are needed. A shorter reply is ignored
                // as a whole, and the greeting settings and the saved file stay unchanged.
                if (dataLines.Length >= 5)
                {
                    // 1st is default greeting enum
                    int dfltGreetingInt = 0;

                    // If the field is not a number, DefaultRecording keeps its earlier value
                    // instead of dropping to 0. For example, "~2~1~0~1" gives recording 2 with
                    // greetings 1 and 3 on and greeting 2 off.
                    if (int.TryParse(dataLines[1], out dfltGreetingInt))
                    {
                        stationSettings.ManageGreetings.DefaultRecording = dfltGreetingInt;
                    }

                    //2nd is bool for greeting 1
                    if (dataLines[2] == "1")
                    {
                        // Only the exact text "1" turns a greeting on; any other value, including
                        // "T" or an empty field, turns it off.
                        stationSettings.ManageGreetings.Greeting1Active = true;
                    }
                    else
                    {
                        stationSettings.ManageGreetings.Greeting1Active = false;
                    }

                    //3rd is bool for greeting 2
                    if (dataLines[3] == "1")
                    {
                        stationSettings.ManageGreetings.Greeting2Active = true;
                    }
                    else
                    {
                        stationSettings.ManageGreetings.Greeting2Active = false;
                    }

                    //4th is bool for greeting 3
                    if (dataLines[4] == "1")
                    {
                        stationSettings.ManageGreetings.Greeting3Active = true;
                    }
                    else
                    {
                        stationSettings.ManageGreetings.Greeting3Active = false;
                    }

                    // update the core telephony DLL with changes
                    StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                    // The notification type tells the consumer which settings section the payload
                    // holds.
                    spea.InitializeMessage(PribeLorNotificationType.ManageGreeting, stationSettings.ManageGreetings);

                    // Enqueue comes before Set, so the thread woken by the handle finds the event
                    // already in the queue.
                    clientEventQ.Enqueue(spea);
                    clientEventQHandle.Set();

                    // save our settings
                    SaveStationSettings();
                }
            }
            else if (messageFunctionName == "2")
            {
                // first time get the DSS console setup to make sure it is not null
                if (lorritorSystemConfig == null)
                {
                    // With no system config there is no PhoneType for the consoles object, so the
                    // reply is dropped before any partial DSS text is buffered.
                    return;
                }

                // reset some count variables for splitting up the DSS console keys
                int i = 0;

                // single message
                if ((((string.IsNullOrEmpty(msgnum)) || (msgnum == "1")) && (string.IsNullOrEmpty(sequence))) || ((!string.IsNullOrEmpty(sequence)) && (sequence == "1")))
                {
                    // reset the dictionary for just in case
                    stationSettings.LorritorDSSConsoles = new LorritorDSSConsoles();
                    // This reset runs at the start of a load: either SEQUENCE is absent and MSGNUM
                    // is empty or "1", or SEQUENCE is "1". The fresh consoles object built just
                    // above takes its PhoneType from the config. The DSS1 to DSS4 branches later
                    // add their buttons to this object.
                    stationSettings.LorritorDSSConsoles.PhoneType = lorritorSystemConfig.PhoneType;

                    // All five buffers are cleared, so a new phone load also discards any console
                    // text still being collected.
                    phoneConsoleDSS = "";
                    console1DSS = "";
                    console2DSS = "";
                    console3DSS = "";
                    console4DSS = "";
                }

                // multiple message
                if ((!string.IsNullOrEmpty(sequence)) && (!string.IsNullOrEmpty(status)) && (status != "4"))
                {
                    // While STATUS is present and not "4", the message is an intermediate part.
                    // Its text is only buffered, with SEQUENCE "1" starting the buffer and later
                    // parts appending to it. Nothing is parsed or shown yet.
                    if (sequence == "1")
                    {
                        // Substring(1) drops each part's leading character, so joined parts keep
                        // one '~' between fields. For example, parts "~Park~101~" and "~Page~*102"
                        // join to "Park~101~Page~*102".
                        phoneConsoleDSS = data.Substring(1);  // remove first line char
                    }
                    else
                    {
                        phoneConsoleDSS += data.Substring(1);  // remove first line char
                    }
                }
                // single message
                else if (msgnum == "1")
                {
                    // A first part marked only by MSGNUM "1" is buffered the same way, and parsing
                    // waits for a part with MSGNUM "2".
                    phoneConsoleDSS = data.Substring(1);  // remove first line char
                }
                // multiple message
                else
                {
                    // if this is the last message for our DSS console keys, then supplement our dss lines with
                    // any code that was left over since are not complete
                    if ((msgnum == "2") || ((!string.IsNullOrEmpty(status)) && (status == "4")))
                    {
                        // The final part, marked by MSGNUM "2" or STATUS "4", completes the
                        // buffer, and the whole joined list is split once for parsing.
                        phoneConsoleDSS += data.Substring(1);  // remove first line char
                        // If the last-part test fails, the else below splits this one message's
                        // fields again without the leading '~', so the pairs line up.
                        dataLines = phoneConsoleDSS.Split('~');
                    }
                    else
                    {
                        // A message with no part markers carries its whole list and is parsed on
                        // its own. The leading '~' is removed only when present, so entry 0 is the
                        // first description either way.
                        dataLines = (data.StartsWith("~") ? data.Substring(1) : data).Split('~');
                    }

                    // the dss key and key type (feature or softkey) to set for each key
                    LorritorDssKeyType dssKeyType = LorritorDssKeyType.Unknown;
                    LorritorFeatureKeyType featureKey = LorritorFeatureKeyType.None;

                    // first time in the dss keys might be null
                    if (lorritorSystemConfig == null)
                    {
                        return;
                    }

                    // Entries come in description/key pairs with the description at the even
                    // index. The loop stops before Length - 1, so a trailing unpaired entry is
                    // skipped. "Park~101~Page~*102" gives (Park, 101) and (Page, *102), and
                    // "Park~101~Page" gives only the first key.
                    for (i = 0; i < dataLines.Length - 1; i += 2)
                    {
                        // get the key number and description
                        string key = dataLines[i + 1];
                        string description = dataLines[i];

                        string text = "";

                        // A key number beginning with '*' marks the key as secure, and the '*'
                        // stays in the key text passed to LorritorDSSKey.
                        bool secure = key.StartsWith("*");
                        // GetDssKeyType turns the description into the key type, feature key and
                        // display text that the constructor below receives.
                        bool getKeyType = GetDssKeyType(description, out dssKeyType, out featureKey, out text);

                        // create a new LorritorDSSKey and add to the phone's DSS buttons
                        LorritorDSSKey lorritorDssKey = new LorritorDSSKey(key, text, dssKeyType, featureKey, secure);

                        // loop here and look at the function / description to populate our LorritorDssKeyType
                        // so the dialog just nbas to test for not unknown
                        if (!string.IsNullOrEmpty(description))
                        {
                            // Settings stored earlier under the same description supply the key's
                            // UseDefault and TextColor, so these two values come from
                            // stationSettings rather than the reply. Only phone buttons get this
                            // lookup; the console branches skip it. An empty description is never
                            // looked up.
                            if (stationSettings.DssKeyDictionary.ContainsKey(description))
                            {
                                LorritorDSSKey storedKey = stationSettings.DssKeyDictionary[description];

                                if (storedKey != null)
                                {
                                    lorritorDssKey.UseDefault = storedKey.UseDefault;
                                    lorritorDssKey.TextColor = storedKey.TextColor;
                                }
                            }
                        }

                        // Keys are appended in reply order to the list created by the last reset.
                        // A message that ran no reset adds to whatever the list already held.
                        stationSettings.LorritorDSSConsoles.PhoneButtons.Add(lorritorDssKey);
                    }

                    // output our DSS lines to the debug file if needed
                    Log.OutputDebug("Phone Console " + data);


                    // only display the form if the DSS forms have not been opened
                    if (lorritorSystemConfig.Dss1 == false)
                    {
                        // signal that the phone DSS panel should be displayed
                        StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                        // The PhoneDSS event is queued only while the config's Dss1 is false. When
                        // it is true, the phone keys are still stored but this branch queues
                        // nothing.
                        spea.InitializeMessage(PribeLorNotificationType.PhoneDSS, stationSettings.LorritorDSSConsoles);

                        clientEventQ.Enqueue(spea);
                        clientEventQHandle.Set();
                    }
                }
            }
            else if (messageFunctionName == "DSS1")
            {
                // This is the same config guard as the phone branch. Console 1 never resets the
                // consoles object itself, so its keys join the object built by the last function
                // "2" reset.
                if (lorritorSystemConfig == null)
                {
                    return;
                }

                int i = 0;

                // multiple message
                if ((!string.IsNullOrEmpty(sequence)) && (!string.IsNullOrEmpty(status)) && (status != "4"))
                {
                    // Console 1 text collects in console1DSS under the same SEQUENCE, STATUS and
                    // MSGNUM rules as the phone console, including the Substring(1) joining of
                    // parts.
                    if (sequence == "1")
                    {
                        console1DSS = data.Substring(1);  // remove first line char
                    }
                    else
                    {
                        console1DSS += data.Substring(1);  // remove first line char
                    }
                }
                // single message
                else if (msgnum == "1")
                {
                    console1DSS = data.Substring(1);  // remove first line char
                }
                // multiple message
                else
                {
                    // last message, use the collected DSS lines
                    if ((msgnum == "2") || ((!string.IsNullOrEmpty(status)) && (status == "4")))
                    {
                        console1DSS += data.Substring(1);  // remove first line char
                        // The full console 1 list is split only once the final part has been
                        // appended.
                        dataLines = console1DSS.Split('~');
                    }
                    else
                    {
                        dataLines = (data.StartsWith("~") ? data.Substring(1) : data).Split('~');
                    }

                    LorritorDssKeyType dssKeyType = LorritorDssKeyType.Unknown;
                    LorritorFeatureKeyType featureKey = LorritorFeatureKeyType.None;

                    // If no consoles object exists yet, the parsed entries are dropped. Console
                    // keys get no stored UseDefault or TextColor lookup.
                    if (stationSettings.LorritorDSSConsoles != null)
                    {
                        for (i = 0; i < dataLines.Length - 1; i += 2)
                        {
                            // get the key number and description
                            string key = dataLines[i + 1];
                            string description = dataLines[i];
                            string text = "";

                            bool secure = key.StartsWith("*");
                            bool getKeyType = GetDssKeyType(description, out dssKeyType, out featureKey, out text);

                            // create a new LorritorDSSKey and add to the console's DSS buttons
                            LorritorDSSKey lorritorDssKey = new LorritorDSSKey(key, text, dssKeyType, featureKey, secure);
                            // Console 1 keys are appended in reply order, and this branch queues
                            // no event. The debug line after this block is written for every part,
                            // not just the final one.
                            stationSettings.LorritorDSSConsoles.Console1Buttons.Add(lorritorDssKey);
                        }
                    }
                }

                // output our DSS lines to the debug file if needed
                Log.OutputDebug("DSS Console 1 " + data);
            }
            else if (messageFunctionName == "DSS2")
            {
                // Same guard and buffering scheme as console 1, using console2DSS.
                if (lorritorSystemConfig == null)
                {
                    return;
                }

                int i = 0;

                // multiple message
                if ((!string.IsNullOrEmpty(sequence)) && (!string.IsNullOrEmpty(status)) && (status != "4"))
                {
                    if (sequence == "1")
                    {
                        // A SEQUENCE "1" part replaces any console 2 text left from an earlier
                        // load.
                        console2DSS = data.Substring(1);  // remove first line char
                    }
                    else
                    {
                        console2DSS += data.Substring(1);  // remove first line char
                    }
                }
                // single message
                else if (msgnum == "1")
                {
                    console2DSS = data.Substring(1);  // remove first line char
                }
                // multiple message
                else
                {
                    // last message, use the collected DSS lines
                    if ((msgnum == "2") || ((!string.IsNullOrEmpty(status)) && (status == "4")))
                    {
                        console2DSS += data.Substring(1);  // remove first line char
                        // The joined console 2 text is split on the final part, marked by MSGNUM
                        // "2" or STATUS "4".
                        dataLines = console2DSS.Split('~');
                    }
                    else
                    {
                        dataLines = (data.StartsWith("~") ? data.Substring(1) : data).Split('~');
                    }

                    LorritorDssKeyType dssKeyType = LorritorDssKeyType.Unknown;
                    LorritorFeatureKeyType featureKey = LorritorFeatureKeyType.None;

                    // Entries are dropped when no consoles object exists, as for console 1.
                    if (stationSettings.LorritorDSSConsoles != null)
                    {
                        for (i = 0; i < dataLines.Length - 1; i += 2)
                        {
                            // get the key number and description
                            string key = dataLines[i + 1];
                            string description = dataLines[i];
                            string text = "";

                            bool secure = key.StartsWith("*");
                            bool getKeyType = GetDssKeyType(description, out dssKeyType, out featureKey, out text);

                            // create a new LorritorDSSKey and add to the console's DSS buttons
                            LorritorDSSKey lorritorDssKey = new LorritorDSSKey(key, text, dssKeyType, featureKey, secure);
                            // Pairs are read the same way as the phone list: description at the
                            // even index, key after it, and a trailing single entry ignored.
                            stationSettings.LorritorDSSConsoles.Console2Buttons.Add(lorritorDssKey);
                        }
                    }

                    // output our DSS lines to the debug file if needed
                    Log.OutputDebug("DSS Console 2 " + data);

                    // Unlike consoles 1 and 3, console 2 queues a PhoneDSS event, but only while
                    // the config's Dss2 is false. Its debug line is written only when the list is
                    // parsed.
                    if ((stationSettings.LorritorDSSConsoles != null) && (lorritorSystemConfig.Dss2 == false))
                    {
                        // signal that the DSS panel should be displayed
                        StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                        spea.InitializeMessage(PribeLorNotificationType.PhoneDSS, stationSettings.LorritorDSSConsoles);

                        clientEventQ.Enqueue(spea);
                        clientEventQHandle.Set();
                    }
                }
            }
            else if (messageFunctionName == "DSS3")
            {
                // Same guard and buffering scheme, using console3DSS.
                if (lorritorSystemConfig == null)
                {
                    return;
                }

                int i = 0;

                // multiple message
                if ((!string.IsNullOrEmpty(sequence)) && (!string.IsNullOrEmpty(status)) && (status != "4"))
                {
                    if (sequence == "1")
                    {
                        console3DSS = data.Substring(1);  // remove first line char
                    }
                    else
                    {
                        console3DSS += data.Substring(1);  // remove first line char
                    }
                }
                // single message
                else if (msgnum == "1")
                {
                    console3DSS = data.Substring(1);  // remove first line char
                }
                // multiple message
                else
                {
                    // last message, use the collected DSS lines
                    if ((msgnum == "2") || ((!string.IsNullOrEmpty(status)) && (status == "4")))
                    {
                        console3DSS += data.Substring(1);  // remove first line char
                        // The joined console 3 text is split on the final part.
                        dataLines = console3DSS.Split('~');
                    }
                    else
                    {
                        dataLines = (data.StartsWith("~") ? data.Substring(1) : data).Split('~');
                    }

                    LorritorDssKeyType dssKeyType = LorritorDssKeyType.Unknown;
                    LorritorFeatureKeyType featureKey = LorritorFeatureKeyType.None;

                    // Entries are dropped when no consoles object exists.
                    if (stationSettings.LorritorDSSConsoles != null)
                    {
                        for (i = 0; i < dataLines.Length - 1; i += 2)
                        {
                            // get the key number and description
                            string key = dataLines[i + 1];
                            string description = dataLines[i];
                            string text = "";

                            bool secure = key.StartsWith("*");
                            bool getKeyType = GetDssKeyType(description, out dssKeyType, out featureKey, out text);

                            // create a new LorritorDSSKey and add to the console's DSS buttons
                            LorritorDSSKey lorritorDssKey = new LorritorDSSKey(key, text, dssKeyType, featureKey, secure);
                            // Console 3 keys are stored, but this branch queues no event.
                            stationSettings.LorritorDSSConsoles.Console3Buttons.Add(lorritorDssKey);
                        }
                    }
                }

                // output our DSS lines to the debug file if needed
                Log.OutputDebug("DSS Console 3 " + data);
            }
            else if (messageFunctionName == "DSS4")
            {
                // Same guard and buffering scheme, using console4DSS.
                if (lorritorSystemConfig == null)
                {
                    return;
                }

                int i = 0;

                // multiple message
                if ((!string.IsNullOrEmpty(sequence)) && (!string.IsNullOrEmpty(status)) && (status != "4"))
                {
                    if (sequence == "1")
                    {
                        console4DSS = data.Substring(1);  // remove first line char
                    }
                    else
                    {
                        console4DSS += data.Substring(1);  // remove first line char
                    }
                }
                // single message
                else if (msgnum == "1")
                {
                    console4DSS = data.Substring(1);  // remove first line char
                }
                // multiple message
                else
                {
                    // last message, use the collected DSS lines
                    if ((msgnum == "2") || ((!string.IsNullOrEmpty(status)) && (status == "4")))
                    {
                        console4DSS += data.Substring(1);  // remove first line char
                        // The joined console 4 text is split on the final part.
                        dataLines = console4DSS.Split('~');
                    }
                    else
                    {
                        dataLines = (data.StartsWith("~") ? data.Substring(1) : data).Split('~');
                    }

                    LorritorDssKeyType dssKeyType = LorritorDssKeyType.Unknown;
                    LorritorFeatureKeyType featureKey = LorritorFeatureKeyType.None;

                    // The event below sits inside this null check, so no event is queued when the
                    // consoles object is missing.
                    if (stationSettings.LorritorDSSConsoles != null)
                    {
                        for (i = 0; i < dataLines.Length - 1; i += 2)
                        {
                            // get the key number and description
                            string key = dataLines[i + 1];
                            string description = dataLines[i];
                            string text = "";

                            bool secure = key.StartsWith("*");
                            bool getKeyType = GetDssKeyType(description, out dssKeyType, out featureKey, out text);

                            // create a new LorritorDSSKey and add to the console's DSS buttons
                            LorritorDSSKey lorritorDssKey = new LorritorDSSKey(key, text, dssKeyType, featureKey, secure);
                            // Console 4 keys go into Console4Buttons in reply order.
                            stationSettings.LorritorDSSConsoles.Console4Buttons.Add(lorritorDssKey);
                        }

                        // signal that the DSS panel should be displayed
                        StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                        // Console 4 queues PhoneDSS whenever the consoles object exists, with no
                        // config flag check. The payload is the whole consoles object with every
                        // list filled so far.
                        spea.InitializeMessage(PribeLorNotificationType.PhoneDSS, stationSettings.LorritorDSSConsoles);

                        clientEventQ.Enqueue(spea);
                        clientEventQHandle.Set();
                    }
                }

                // output our DSS lines to the debug file if needed
                Log.OutputDebug("DSS Console 4 " + data);
            }
            else if (messageFunctionName == "3")
            {
                // OutsideDTPref is cleared before the length check, so a reply too short to apply
                // still turns it off while the other general settings stay as they were.
                stationSettings.GeneralStationSettings.OutsideDTPref = false;
                // we have to let user programming break out if the data will not be valid later
                if (dataLines.Length >= 8)
                {
                    // greeting reminder
                    int result = 0;
                    int returnInt = 0;

                    // Indices 1 to 7 are read, hence the check for eight entries. Field 3 is the
                    // greeting reminder; it is parsed here but assigned after the two flags below,
                    // and a non-number gives 0.
                    string greetingNumber = dataLines[3];

                    if (Int32.TryParse(greetingNumber, out returnInt))
                    {
                        result = returnInt;
                    }

                    // call waiting
                    if (dataLines[1] == "T")
                    {
                        // General station flags use "T" for true; any other text, empty included,
                        // gives false.
                        stationSettings.GeneralStationSettings.CallWaiting = true;
                    }
                    else
                    {
                        stationSettings.GeneralStationSettings.CallWaiting = false;
                    }

                    // back announce
                    if (dataLines[2] == "T")
                    {
                        stationSettings.GeneralStationSettings.BackAnnounce = true;
                    }
                    else
                    {
                        stationSettings.GeneralStationSettings.BackAnnounce = false;
                    }

                    // greeting reminder
                    stationSettings.GeneralStationSettings.GreetingReminder = result;

                    // headset
                    if (dataLines[4] == "T")
                    {
                        stationSettings.GeneralStationSettings.Headset = true;
                    }
                    else
                    {
                        stationSettings.GeneralStationSettings.Headset = false;
                    }

                    //outside dial tone pref
                    if (dataLines[5] == "1")
                    {
                        // Outside dial tone is the one field in this reply compared with "1"
                        // instead of "T".
                        stationSettings.GeneralStationSettings.OutsideDTPref = true;
                    }
                    else
                    {
                        stationSettings.GeneralStationSettings.OutsideDTPref = false;
                    }

                    // hands free
                    if (dataLines[6] == "T")
                    {
                        stationSettings.GeneralStationSettings.HandsFree = true;
                    }
                    else
                    {
                        stationSettings.GeneralStationSettings.HandsFree = false;
                    }

                    // message monitor
                    if (dataLines[7] == "T")
                    {
                        stationSettings.GeneralStationSettings.MessageMon = true;
                    }
                    else
                    {
                        stationSettings.GeneralStationSettings.MessageMon = false;
                    }

                    // update the core telephony DLL with changes
                    StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                    // The whole GeneralStationSettings section is sent, including the
                    // OutsideDTPref value set above.
                    spea.InitializeMessage(PribeLorNotificationType.GeneralStation, stationSettings.GeneralStationSettings);

                    clientEventQ.Enqueue(spea);
                    clientEventQHandle.Set();

                    // save our settings
                    SaveStationSettings();
                }
            }
            else if (messageFunctionName == "4")
            {
                // we have to let user programming break out if the data will not be valid later
                if (dataLines.Length >= 4)
                {
                    // station audibles
                    int result = 0;
                    int returnInt = 0;

                    // Field 1 is the audible type and field 2 is the ring volume, and each gives 0
                    // when it is not a number. A C# enum cast does not check the range, so any
                    // parsed audible number is stored as it is.
                    string tempStationAudible = dataLines[1];
                    string tempRingVol = dataLines[2];

                    // station audibles
                    if (Int32.TryParse(tempStationAudible, out returnInt))
                    {
                        result = returnInt;
                    }

                    stationSettings.StationAudibles.LorritorStationAudibleType = (LorritorStationAudibleType)result;

                    //ring vol
                    result = 0;

                    // result is reset to 0 first, so a bad ring volume gives 0 rather than the
                    // audible value parsed just before.
                    if (Int32.TryParse(tempRingVol, out returnInt))
                    {
                        result = returnInt;
                    }

                    stationSettings.StationAudibles.RingVolume = result;

                    // message ring
                    if (dataLines[3] == "T")
                    {
                        // Message ring is on only for the exact text "T".
                        stationSettings.StationAudibles.MessageRing = true;
                    }
                    else
                    {
                        stationSettings.StationAudibles.MessageRing = false;
                    }

                    // update the core telephony DLL with changes
                    StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                    // The audibles section is sent to the client but, unlike functions "1" and
                    // "3", is not saved.
                    spea.InitializeMessage(PribeLorNotificationType.StationAudibles, stationSettings.StationAudibles);

                    clientEventQ.Enqueue(spea);
                    clientEventQHandle.Set();

                    // do not save the settings all not passed even in the initial programming
                }
            }
            else if (messageFunctionName == "5")
            {
                int defaultInt = 0;

                // Index 2 is read with no length check. A reply with fewer than three fields
                // throws IndexOutOfRangeException.
                // The number is the security level set below. If it does not parse, the security
                // level becomes 0.
                Int32.TryParse(dataLines[2], out defaultInt);

                // If field 1 equals the encoded password already held in the extension settings,
                // the stored plain Password is reused. Otherwise field 1 is decoded with
                // ExtensionSettings.DecodePassword.
                if (CoreTelephonySettings.ExtensionSettings.EncodedPassword == dataLines[1])
                {
                    stationSettings.PasswordSecurity.Password = CoreTelephonySettings.ExtensionSettings.Password;
                }
                else
                {
                    stationSettings.PasswordSecurity.Password = ExtensionSettings.DecodePassword(dataLines[1]);
                }

                // The security level is a cast of field index 2 parsed above.
                stationSettings.PasswordSecurity.LorritorPasswordSecurityLevel = (LorritorPasswordSecurityLevel)defaultInt;
                // update the core telephony DLL with changes
                StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                // Password settings are sent to the client, and this branch does not save the
                // station settings.
                spea.InitializeMessage(PribeLorNotificationType.PasswordSecurity, stationSettings.PasswordSecurity);

                clientEventQ.Enqueue(spea);
                clientEventQHandle.Set();
            }
            else if (messageFunctionName == "6")
            {
                // message notification
                if (dataLines[1] == "0")
                {
                    // Field 1 picks the delivery option: "0" is call only, "1" page only, "2" call
                    // then page and "3" call and page. Any other text, empty included, gives None.
                    // Indices up to 6 are read with no length check, so the reply must split into
                    // at least seven entries.
                    stationSettings.MessageNotification.MessageDelieveryOption = LorritorMessageDelieveryOption.CallOnly;
                }
                else if (dataLines[1] == "1")
                {
                    stationSettings.MessageNotification.MessageDelieveryOption = LorritorMessageDelieveryOption.PageOnly;
                }
                else if (dataLines[1] == "2")
                {
                    stationSettings.MessageNotification.MessageDelieveryOption = LorritorMessageDelieveryOption.CallThenPage;
                }
                else if (dataLines[1] == "3")
                {
                    stationSettings.MessageNotification.MessageDelieveryOption = LorritorMessageDelieveryOption.CallAndPage;
                }
                else
                {
                    stationSettings.MessageNotification.MessageDelieveryOption = LorritorMessageDelieveryOption.None;
                }

                // message urgency used for all types
                if (dataLines[2] == "0")
                {
                    // The field is inverted: "0" means urgent messages only, and every other value
                    // means all messages.
                    stationSettings.MessageNotification.UrgentMessagesOnly = true;
                }
                else
                {
                    stationSettings.MessageNotification.UrgentMessagesOnly = false;
                }

                // message notification type
                stationSettings.MessageNotification.NotificationPhone = dataLines[3];
                // Phone and pager numbers are stored as received, with no trimming.
                stationSettings.MessageNotification.NotificationPager = dataLines[4];

                // twinning
                string twin = dataLines[5];

                // Twinning from field 5 is on only for the exact text "T"; the number check below
                // can still turn it off.
                if (string.IsNullOrEmpty(twin))
                {
                    stationSettings.MessageNotification.TwinningEnabled = false;
                }
                else if (twin == "T")
                {
                    stationSettings.MessageNotification.TwinningEnabled = true;
                }
                else
                {
                    stationSettings.MessageNotification.TwinningEnabled = false;
                }

                string twinningNumber = dataLines[6];

                // An empty twinning number overrides field 5 and clears the extension flag and
                // number, so twinning stays on only with "T" and a non-empty number.
                if (string.IsNullOrEmpty(twinningNumber))
                {
                    stationSettings.MessageNotification.TwinningEnabled = false;
                    stationSettings.MessageNotification.TwinningExtension = false;
                    stationSettings.MessageNotification.TwinningNumber = "";
                }
                else
                {
                    // A leading 'x' or 'X' marks an extension and is stripped. For example, "X205
                    // " gives TwinningExtension true and, after the Trim below, number "205".
                    if (twinningNumber[0].ToString().ToLower() == "x")
                    {
                        stationSettings.MessageNotification.TwinningExtension = true;
                        stationSettings.MessageNotification.TwinningNumber = twinningNumber.Substring(1);
                    }
                    else
                    {
                        stationSettings.MessageNotification.TwinningExtension = false;
                        stationSettings.MessageNotification.TwinningNumber = twinningNumber;
                    }

                    // remove the right part wnd lrft part of white space 
                    stationSettings.MessageNotification.TwinningNumber = stationSettings.MessageNotification.TwinningNumber.Trim();
                }

                // unified messages
                string profile = vspMessage.GetMessageValue("UNIFIED_MSG_PROFILE");
                // The profile comes from its own field with every '~' removed. MAIN or ALTERNATE
                // selects one address only when the system config exists and UnifiedMessaging is
                // on; otherwise neither address is used.
                profile = profile.Replace("~", "");

                if (profile == "MAIN" && lorritorSystemConfig != null && lorritorSystemConfig.UnifiedMessaging)
                {
                    stationSettings.MessageNotification.UseMainEmail = true;
                    stationSettings.MessageNotification.UseAlternateEmail = false;
                }
                else if (profile == "ALTERNATE" && lorritorSystemConfig != null && lorritorSystemConfig.UnifiedMessaging)
                {
                    stationSettings.MessageNotification.UseMainEmail = false;
                    stationSettings.MessageNotification.UseAlternateEmail = true;
                }
                else
                {
                    stationSettings.MessageNotification.UseMainEmail = false;
                    stationSettings.MessageNotification.UseAlternateEmail = false;
                }

                // main email
                string emailAddress = vspMessage.GetMessageValue("MAIN_EMAIL");
                // Each address is stored with every '~' removed, whether or not unified messaging
                // is on.
                emailAddress = emailAddress.Replace("~", "");
                stationSettings.MessageNotification.MainEmailAddress = emailAddress;

                // The attachment flag compares the raw field, so only the exact text "~T~" counts
                // as true.
                if (vspMessage.GetMessageValue("MAIN_EMAIL_ATT") == "~T~")
                {
                    stationSettings.MessageNotification.MainEmailAttachment = true;
                }
                else
                {
                    stationSettings.MessageNotification.MainEmailAttachment = false;
                }

                // alternate email
                emailAddress = vspMessage.GetMessageValue("ALT_EMAIL");
                emailAddress = emailAddress.Replace("~", "");
                stationSettings.MessageNotification.AlternateEmailAddress = emailAddress;

                if (vspMessage.GetMessageValue("ALT_EMAIL_ATT") == "~T~")
                {
                    stationSettings.MessageNotification.AlternateEmailAttachment = true;
                }
                else
                {
                    stationSettings.MessageNotification.AlternateEmailAttachment = false;
                }

                // update the core telephony DLL with changes
                StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                // The notification section is sent to the client but is not saved here.
                spea.InitializeMessage(PribeLorNotificationType.MessageNotification, stationSettings.MessageNotification);

                clientEventQ.Enqueue(spea);
                clientEventQHandle.Set();

                // do not save the settings, not full passed in initial programming mode
            }
            else if (messageFunctionName == "7")
            {
                // tag in/out & start/end times
                int defaultInt = 0;
                int greetingInt = 0;

                // TAG_IN is read by position, with field 1 as the greeting and field 4 as the
                // notification type. Index 4 is read with no check, so the field must split into
                // at least five entries.
                string tagIn = vspMessage.GetMessageValue("TAG_IN");
                string[] inSplit = tagIn.Split('~');
                string tagInGreeting = inSplit[1];
                string tagInNotificationType = inSplit[4];

                greetingInt = 0;

                if (Int32.TryParse(tagInGreeting, out defaultInt))
                {
                    greetingInt = defaultInt;
                }

                // A non-numeric tag-in greeting is stored as 0.
                stationSettings.PresenceManagement.TagInGreeting = greetingInt;

                // greetingInt is reset before each parse, so a failed parse gives 0 instead of the
                // previous field's value.
                greetingInt = 0;

                if (Int32.TryParse(tagInNotificationType, out defaultInt))
                {
                    greetingInt = defaultInt;
                }

                stationSettings.PresenceManagement.TagInNotificationType = (LorritorNotificationType)greetingInt;

                // TAG_OUT fields 1 to 4 are greeting, call-forward flag, forward phone and
                // notification type, also read with no length check.
                string tagOut = vspMessage.GetMessageValue("TAG_OUT");
                string[] outSplit = tagOut.Split('~');
                string tagOutGreeting = outSplit[1];
                string tagOutCallForward = outSplit[2];
                string tagOutPhone = outSplit[3];
                string tagOutNotificationType = outSplit[4];

                greetingInt = 0;

                if (Int32.TryParse(tagOutGreeting, out defaultInt))
                {
                    greetingInt = defaultInt;
                }

                stationSettings.PresenceManagement.TagOutGreeting = greetingInt;

                greetingInt = 0;

                if (Int32.TryParse(tagOutNotificationType, out defaultInt))
                {
                    greetingInt = defaultInt;
                }

                stationSettings.PresenceManagement.TagOutNotificationType = (LorritorNotificationType)greetingInt;

                // Call forward on tag-out is on only for the exact text "T".
                if (tagOutCallForward == "T")
                {
                    stationSettings.PresenceManagement.TagOutCallForward = true;
                }
                else
                {
                    stationSettings.PresenceManagement.TagOutCallForward = false;
                }

                // The forward phone is stored as received, even when forwarding is off.
                stationSettings.PresenceManagement.CallForwardPhone = tagOutPhone;

                // quiet hours
                string tempQuiet = vspMessage.GetMessageValue("START");
                // Empty entries are skipped, so the non-empty times fill StartQuiet from slot 0 in
                // order. For example, "~0800~~0900~" sets slot 0 to "0800" and slot 1 to "0900".
                // Slots after the last time keep their old values, and the number of times must
                // fit StartQuiet.
                string[] quietSplit = tempQuiet.Split('~');

                int i = 0;

                foreach (string quietTime in quietSplit)
                {
                    if (!string.IsNullOrEmpty(quietTime))
                    {
                        stationSettings.PresenceManagement.StartQuiet[i] = quietTime;
                        i++;
                    }
                }

                // END is handled the same way into EndQuiet, with i reset so it starts again at
                // slot 0.
                tempQuiet = vspMessage.GetMessageValue("END");
                quietSplit = tempQuiet.Split('~');

                i = 0;

                foreach (string quietTime in quietSplit)
                {
                    if (!string.IsNullOrEmpty(quietTime))
                    {
                        stationSettings.PresenceManagement.EndQuiet[i] = quietTime;
                        i++;
                    }
                }

                // name
                string newSetting = vspMessage.GetMessageValue("NAME");
                // These text settings are each stored with every '~' removed.
                newSetting = newSetting.Replace("~", "");
                stationSettings.PresenceManagement.Name = newSetting;

                // cell/bluetooth
                newSetting = vspMessage.GetMessageValue("BLUETOOTH_EXT");
                newSetting = newSetting.Replace("~", "");
                stationSettings.PresenceManagement.Ext = newSetting;

                newSetting = vspMessage.GetMessageValue("CELL_NAME");
                newSetting = newSetting.Replace("~", "");
                stationSettings.PresenceManagement.CellName = newSetting;

                newSetting = vspMessage.GetMessageValue("CELL_ADDR");
                newSetting = newSetting.Replace("~", "");
                stationSettings.PresenceManagement.CellAddr = newSetting;

                newSetting = vspMessage.GetMessageValue("CELL_PIN");
                newSetting = newSetting.Replace("~", "");
                stationSettings.PresenceManagement.CellPin = newSetting;

                newSetting = vspMessage.GetMessageValue("CELL_VM_FORWARD");
                newSetting = newSetting.Replace("~", "");

                // The '~' is removed before comparing, so both "~T~" and "T" turn the setting on.
                if (newSetting == "T")
                {
                    stationSettings.PresenceManagement.CellVMForward = true;
                }
                else
                {
                    stationSettings.PresenceManagement.CellVMForward = false;
                }

                newSetting = vspMessage.GetMessageValue("SHARED_CELL_LINE");
                newSetting = newSetting.Replace("~", "");

                if (newSetting == "T")
                {
                    stationSettings.PresenceManagement.SharedCellLine = true;
                }
                else
                {
                    stationSettings.PresenceManagement.SharedCellLine = false;
                }

                newSetting = vspMessage.GetMessageValue("AUTO_CONNECT");
                newSetting = newSetting.Replace("~", "");

                if (newSetting == "T")
                {
                    stationSettings.PresenceManagement.AutoConnect = true;
                }
                else
                {
                    stationSettings.PresenceManagement.AutoConnect = false;
                }

                // dtmf playback *
                newSetting = vspMessage.GetMessageValue("DTMF_PLAYBACK");
                newSetting = newSetting.Replace("~", "");

                if (newSetting == "T")
                {
                    stationSettings.PresenceManagement.DtmfPlayback = true;
                }
                else
                {
                    stationSettings.PresenceManagement.DtmfPlayback = false;
                }

                // ring tone
                int ringVol = 0;

                newSetting = vspMessage.GetMessageValue("RING_TONE");
                newSetting = newSetting.Replace("~", "");

                // A RING_TONE that is not a number gives ring tone type 0, and the number is cast
                // to LorritorStationAudibleType without a range check.
                if (Int32.TryParse(newSetting, out defaultInt))
                {
                    ringVol = defaultInt;
                }

                stationSettings.PresenceManagement.RingTone = (LorritorStationAudibleType)ringVol;

                // update the core telephony DLL with changes
                StationProgrammingEventArgs spea = new StationProgrammingEventArgs();
                // Presence settings are sent to the client and are not saved here.
                spea.InitializeMessage(PribeLorNotificationType.PresenceManagement, stationSettings.PresenceManagement);

                clientEventQ.Enqueue(spea);
                clientEventQHandle.Set();

                // do not save the settings, not full passed in initial programming mode
            }
            else if (messageFunctionName == "73")
            {
                // FindMeFollowMe is created on the first function "73" reply, and the current
                // schedule is loaded into it before the reply is added.
                if (findMeFollowMe == null)
                {
                    findMeFollowMe = new FindMeFollowMe();
                    LoadCurrentScheduleFindMeFollowMe();
                }

                // If the reply cannot be added to the current data item, the current schedule is
                // cleared. RefreshFindMeFollowMe runs in both cases.
                if (!findMeFollowMe.CurrentFindMeFollowMeDataItem.AddFromMessage(vspMessage))
                {
                    ClearCurrentScheduleFindMeFollowMe();
                }

                RefreshFindMeFollowMe();
            }
        }

        /// <summary>
        /// Handles the success reply for a user-programming change. Only FUNC "5" is acted on;
        /// other values are logged and ignored.
        /// </summary>
        public void ProcessUserSuccess(VspMessage vspMessage)
        {
            // user progrtamming
            string messageFunctionName = vspMessage.GetMessageValue("FUNC");

            // caller 
            string data = vspMessage.GetMessageValue("DATA");

            Log.OutputDebug("ProcessUserSuccess - UserProgrammingResponse - " + messageFunctionName);

            string[] dataLines = data.Split('~');

            if (messageFunctionName == "5")
            {
                // The PW field is decoded and stored in the extension settings before the
                // follow-up request is sent, so the settings hold the new password when the
                // refresh steps below run.
                string pw = vspMessage.GetMessageValue("PW");
                coreTelephonySettings.ExtensionSettings.Password = ExtensionSettings.DecodePassword(pw);

                // Sends a UserProgrammingRequest passthrough carrying FUNC "5" after the new
                // password is stored.
                SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "5" });

                // The system config, the core telephony dialog and the settings log are refreshed
                // in that order after the new password is in place.
                RefreshSystemConfig();
                UpdateCoreTelephonyDlg();
                LogCurrentSettings();
            }
        }
    }
}
