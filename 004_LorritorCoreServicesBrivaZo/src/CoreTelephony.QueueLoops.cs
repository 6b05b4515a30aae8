/*
 * Runs the background consumer loops of the telephony core, one per work queue; each loop runs
 * while runInBackground is true, drains its queue, then waits on its handle until signalled or
 * until DATABASE_RETRY_PERIOD_MILLISECONDS passes. Inbound loops decode raw byte buffers into
 * VspMessage objects and route them. Instant messages for this extension go to clients, voicemail
 * and call-log traffic is offered to the call manager's handlers in turn, and ACD events are
 * inserted into a SQL Server table with periodic archiving. Outbound loops stamp the station's
 * extension and encoded password onto queued messages and send them. Dial requests pass through
 * PreProcessDialMessage, which rewrites dial strings and assigns call IDs from the persisted call
 * sequence; GetCoLineGroup and GetCallParameters split a dial string into CO line group, link
 * prefix and cleaned dial characters.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
using Lorritor.CoreServices.BrivaZo.Sockets;
using Lorritor.Shared.Code;

using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data.OleDb;

#endregion Using

namespace Lorritor.CoreServices.BrivaZo
{
    public partial class CoreTelephony : Lorritor.CoreServices.ElroZo.ClientServer.ICoreTapiServer
    {
        #region Queue Loops
        /// <summary>
        /// Forwards queued transfer messages to SendNspXferCommand. If a send throws, the error is
        /// logged, the pass ends, and the items still queued wait for the next wake.
        /// </summary>
        private void vmXferQueueLoop()
        {
            // Service infinite loop
            while (runInBackground)
            {
                if (vmXferQ.Count >= 1)
                {
                    try
                    {
                        Lorritor.CoreServices.ElroZo.Tapi.VspMessage vspMessageData = null;

                        // Everything present is drained before sleeping, so items queued while the
                        // thread waited all go out in one pass.
                        while (vmXferSynchQ.Count > 0)
                        {
                            vspMessageData = (Lorritor.CoreServices.ElroZo.Tapi.VspMessage)vmXferSynchQ.Dequeue();
                            SendNspXferCommand(vspMessageData);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("vmXferQueueLoop - " + ex.Message);
                    }
                }
                // Blocks until the handle is signalled or the retry period elapses, so the queue
                // is rechecked at least once per period even when no signal arrives.
                vmXferQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            // Reached only after runInBackground turns false, so the handle is closed exactly
            // once, when the loop exits.
            vmXferQHandle.Close();
        }

        /// <summary>
        /// Decodes received instant-message buffers and keeps only those addressed to this
        /// station's extension. Valid ones go to SendVspMessageToClients; messages for other
        /// extensions are dropped without any log line.
        /// </summary>
        private void InstantMessageReceiveQueueLoop()
        {
            // Service infinite loop
            while (runInBackground)
            {
                if (instantMessageReceiveQ.Count >= 1)
                {
                    try
                    {
                        byte[] vmData = null;

                        // Items enqueued while this inner loop runs are taken in the same pass,
                        // because the count is rechecked on every iteration.
                        while (instantMessageReceiveSynchQ.Count > 0)
                        {
                            vmData = (byte[])instantMessageReceiveSynchQ.Dequeue();

                            // Both encodings read the same bytes. The variable named utf8 holds
                            // ASCII, which maps each byte to one char, while UTF-7 can fold a '+'
                            // shift sequence into fewer chars than bytes.
                            Encoding utf7 = Encoding.UTF7;
                            Encoding utf8 = Encoding.ASCII;

                            string stringMessage = "";

                            string testStringMessage = utf7.GetString(vmData);

                            string unicodeStringMessage = utf7.GetString(vmData);

                            // A photo payload is split off. The text up to one character past the
                            // last delimiter comes from the UTF-7 decoding, and the tail after it
                            // comes from the ASCII decoding, so the photo bytes are not read as
                            // UTF-7 shift sequences.
                            if (unicodeStringMessage.Contains("\0PHOTODATA"))
                            {
                                string utfStringMessage = utf8.GetString(vmData);
                                string photoData = "";
                                int lastDelimiterIndex = unicodeStringMessage.LastIndexOf("\0PHOTODATA");
                                // Example: for the UTF-7 text "A\0PHOTODATA\0xyz", the 10-char
                                // delimiter starts at index 1, so the tail starts at 1 + 10 + 1 =
                                // 12 and is "xyz", and stringMessage keeps the first 12 chars. The
                                // +1 skips one separator char; a buffer that ends exactly at the
                                // delimiter makes Substring throw, and the outer catch logs that.
                                photoData = unicodeStringMessage.Substring(lastDelimiterIndex + ("\0PHOTODATA").Length + 1);
                                stringMessage = unicodeStringMessage.Substring(0, unicodeStringMessage.Length - (photoData.Length));

                                // Now look for the next part of the message
                                lastDelimiterIndex = utfStringMessage.LastIndexOf("\0PHOTODATA");
                                // The tail is located again in the ASCII text because the two
                                // decodings can differ in length before the delimiter, so an index
                                // taken from the UTF-7 text would not line up with it.
                                photoData = utfStringMessage.Substring(lastDelimiterIndex + ("\0PHOTODATA").Length + 1);

                                stringMessage += photoData;
                            }
                            else
                            {
                                stringMessage = unicodeStringMessage;
                            }

                            // Parsed with '\0' as the field separator. The '|' replacement below
                            // only changes the string used in log lines, not this parsed message.
                            VspMessage vspMessageData = new VspMessage(VspMsgType.Passthrough, stringMessage, '\0');

                            // check if this is for me
                            string targetExtension = vspMessageData.GetMessageValue(VspArg.EXT);

                            // Only a message whose EXT field equals this station's extension is
                            // delivered; anything else falls through silently.
                            if (targetExtension == coreTelephonySettings.ExtensionSettings.Extension)
                            {
                                // replace the NULL delimiters with |

                                stringMessage = stringMessage.Replace('\0', '|');

                                // Valid messages are logged at debug level and sent to clients;
                                // invalid ones produce only a warning.
                                if (vspMessageData.IsValidMessageAnyOrder())
                                {
                                    Log.OutputDebug("Instant Message Data - " + stringMessage);
                                    SendVspMessageToClients(vspMessageData);
                                }
                                else
                                {
                                    try
                                    {
                                        Log.OutputWarning("Invalid Message - " + stringMessage);
                                    }
                                    catch
                                    {

                                    }
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Even a failure to log the error is swallowed, so the exception cannot
                        // escape the loop and end the thread method.
                        try
                        {
                            Log.OutputError("instantMessageQueueLoop - " + ex.Message);
                        }
                        catch
                        {

                        }
                    }
                }
                instantMessageReceiveQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            instantMessageReceiveQHandle.Close();
        }

        /// <summary>
        /// Decodes voicemail and call-log service buffers and offers each valid message to the call
        /// manager's handlers in a fixed order. The first handler that returns true claims the
        /// message, so one accepted by ProcessCallLog never reaches the event, voicemail or MPX
        /// voicemail checks.
        /// </summary>
        private void vmListCommandQueueLoop()
        {
            // Service infinite loop
            while (runInBackground)
            {
                if (vmListCommandQ.Count >= 1)
                {
                    try
                    {
                        byte[] vmData = null;

                        while (vmListCommandSynchQ.Count > 0)
                        {
                            vmData = (byte[])vmListCommandSynchQ.Dequeue();

                            Encoding utf7 = Encoding.UTF7;
                            // Build the string from the received byte stream;

                            string stringVspMessage = utf7.GetString(vmData);

                            // UTF-7 decoding turns a '+' shift sequence into fewer chars than
                            // bytes, so a length mismatch means the buffer held such a sequence.
                            // It is then decoded again as ASCII, where every byte yields exactly
                            // one char.
                            if (stringVspMessage.Length != vmData.Length)
                            {
                                // Use the ASCII encoding
                                Encoding utf8 = Encoding.ASCII;

                                stringVspMessage = utf8.GetString(vmData);
                                Log.OutputInfo("Using ASCIIEncoding");
                            }

                            // Parsed before the '|' replacement, which only alters the local
                            // string and leaves this message unchanged.
                            VspMessage vspMessageData = new VspMessage(VspMsgType.MpxVmcService, stringVspMessage, '\0');

                            // replace the NULL delimiters with |

                            stringVspMessage = stringVspMessage.Replace('\0', '|');

                            // check the message string
                            if (vspMessageData.IsValidMessage())
                            {
                                if (callManager.ProcessCallLog(vspMessageData))
                                {
                                    // The row joins callLogList before SaveCallLogRow writes it
                                    // through the SQLite connection. If saving throws, the row
                                    // stays in the list, RefreshCallLog is skipped and the outer
                                    // catch logs the error.
                                    LorritorCallLogRow callLogRow = new LorritorCallLogRow(vspMessageData);

                                    callLogList.Items.Add(callLogRow);

                                    SaveCallLogRow(sqlLiteConnection, callLogRow);

                                    RefreshCallLog();
                                }
                                else if (callManager.ProcessCpEvent(vspMessageData))
                                {
                                    SendVspMessageToClients(vspMessageData);
                                }
                                else if (callManager.ProcessVoiceMail(vspMessageData))
                                {
                                    // The voicemail view is refreshed only once
                                    // IsVoiceMailComplete returns true; items accepted before that
                                    // update the call manager's list without a refresh.
                                    if (callManager.IsVoiceMailComplete())
                                    {
                                        Log.OutputDebug("Total Valid VM - " + callManager.VoiceMailList.VoiceMailListDataDictionary.Count.ToString());
                                        RefreshVoiceMail(false);
                                    }
                                }
                                else if (callManager.ProcessMpxVoiceMail(vspMessageData))
                                {
                                    SendVspMessageToClients(vspMessageData);
                                }
                                else
                                {
                                    Log.OutputWarning("Invalid VM Message - " + vspMessageData.ToString());
                                }
                            }
                            else
                            {
                                Log.OutputWarning("Invalid Message - " + vspMessageData.ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("vmListCommandQueueLoop - " + ex.Message);
                    }
                }
                vmListCommandQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            vmListCommandQHandle.Close();
        }

        /// <summary>
        /// Decodes ACD event buffers. When this station may write the ACD database, each accepted
        /// event is inserted into the Events table, and old logon events are archived at most every
        /// four hours.
        /// </summary>
        private void acdEventQueueLoop()
        {
            // Service infinite loop
            while (runInBackground)
            {
                if (acdEventQ.Count >= 1)
                {
                    try
                    {
                        byte[] acdEventData = null;

                        while (acdEventSynchQ.Count > 0)
                        {
                            acdEventData = (byte[])acdEventSynchQ.Dequeue();

                            Encoding utf7 = Encoding.UTF7;
                            // Build the string from the received byte stream;

                            string stringVspMessage = utf7.GetString(acdEventData);

                            if (stringVspMessage.Length != acdEventData.Length)
                            {
                                // Use the ASCII encoding
                                Encoding utf8 = Encoding.ASCII;

                                stringVspMessage = utf8.GetString(acdEventData);
                                Log.OutputInfo("Using ASCIIEncoding");
                            }

                            VspMessage eventMessage = new VspMessage(VspMsgType.AcdEvent, stringVspMessage, '\0');

                            // check the message string
                            if (eventMessage.IsValidMessage())
                            {
                                // Every field is read before validation. EventType reaches the
                                // insert only after parsing as an integer, and DeptName only after
                                // a non-blank test, so these two are the only values inserted
                                // without an empty-string fallback.
                                string EventType = eventMessage.GetMessageValue(VspArg.EVENTTYP);
                                string EventDate = eventMessage.GetMessageValue(VspArg.EVTDT);
                                string CallSeq = eventMessage.GetMessageValue(VspArg.CALLSEQ);
                                string Duration = eventMessage.GetMessageValue(VspArg.DURATION);
                                string IsAcd = eventMessage.GetMessageValue(VspArg.ISACDCALL);
                                string Ext = eventMessage.GetMessageValue(VspArg.EXT);
                                string Agent = eventMessage.GetMessageValue(VspArg.AGTNAME);
                                string DeptNum = eventMessage.GetMessageValue(VspArg.DEPT);
                                string DeptName = eventMessage.GetMessageValue(VspArg.DPTNAME);
                                string coPort = eventMessage.GetMessageValue(VspArg.COPORT);
                                string coLineName = eventMessage.GetMessageValue(VspArg.CONAME);
                                string cidNum = eventMessage.GetMessageValue(VspArg.CIDNUM);
                                string cidName = eventMessage.GetMessageValue(VspArg.CIDNAME);


                                int eventTypeValue = 0;
                                // EVENTTYP must parse as an integer; otherwise the else branch at
                                // the end of this block logs the warning.
                                if (int.TryParse(EventType, out eventTypeValue))
                                {
                                    // Two enum ranges are accepted: Unknown through
                                    // AcdAgentWrapEndEvent, and AcdExclusiveHoldStartEvent through
                                    // AcdExclusiveHoldEndEvent. An integer outside both ranges is
                                    // dropped without a log line.
                                    if (((eventTypeValue >= (int)LorritorAcdEventType.Unknown) && (eventTypeValue <= (int)LorritorAcdEventType.AcdAgentWrapEndEvent)) ||
                                        ((eventTypeValue >= (int)LorritorAcdEventType.AcdExclusiveHoldStartEvent) && (eventTypeValue <= (int)LorritorAcdEventType.AcdExclusiveHoldEndEvent)))
                                    {
                                        // Events with a blank department are skipped; a missing
                                        // one reads as blank.
                                        if (!string.IsNullOrEmpty(DeptName.Trim()))
                                        {
                                            Log.OutputInfo("ACD Event - " + eventMessage.ToString());

                                            // The event type is derived a second time, from the
                                            // string, and the write conditions below test this
                                            // value, not eventTypeValue.
                                            LorritorAcdEventType evType = AcdEventArg.GetEventTypeFromString(EventType);

                                            // A write needs database ownership (from the system
                                            // config or forced by ProcessAsDatabaseOwner) and a
                                            // configured ACD location. The event type must also
                                            // not be Unknown or one of the three overflow events.
                                            // An event that fails any of these tests takes the
                                            // diagnostic branch.
                                            if ((lorritorSystemConfig.IsDatabaseOwner || coreTelephonySettings.ProcessAsDatabaseOwner) &&
                                                (!string.IsNullOrEmpty(coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation)) &&
                                                 (evType != LorritorAcdEventType.Unknown) &&
                                                 (evType != LorritorAcdEventType.BUSY_OVERFLOW_EVENT) &&
                                                 (evType != LorritorAcdEventType.NOANSWER_OVERFLOW_EVENT) &&
                                                 (evType != LorritorAcdEventType.HOLD_TIMER_OVERFLOW_EVENT))
                                            {
                                                // The connection is kept open across events. It is
                                                // rebuilt only when it is absent, closed or broken,
                                                // or when the configured location differs from the
                                                // one it was opened for, so a settings change takes
                                                // effect on the next event.
                                                if ((loaderSqlConnection == null) ||
                                                    (loaderSqlConnection.State == System.Data.ConnectionState.Closed) ||
                                                    (loaderSqlConnection.State == System.Data.ConnectionState.Broken) ||
                                                    (lastACDConnection != coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation))
                                                {
                                                    // release last connection
                                                    if (loaderSqlConnection != null)
                                                        loaderSqlConnection.Close();
                                                    loaderSqlConnection = null;

                                                    lastACDConnection = coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation;

                                                    if (!string.IsNullOrEmpty(lastACDConnection))
                                                    {
                                                        // create a new one
                                                        string connectionOleDbStr = String.Format("server={0}\\ESIACD;Trusted_Connection=no;database=ESIACD;user=esidb;password=PASSWORD_PLACEHOLDER", lastACDConnection);

                                                        // The configured location is placed in the
                                                        // connection string as the server host.
                                                        loaderSqlConnection = new SqlConnection(connectionOleDbStr);
                                                        // If Open throws, the exception goes to the outer
                                                        // catch, and the unopened connection is left Closed,
                                                        // so the next event tries to open it again.
                                                        loaderSqlConnection.Open();
                                                    }
                                                }

                                                if (loaderSqlConnection != null)
                                                {
                                                    // Message values are passed as parameters rather
                                                    // than spliced into the SQL text. @EventType fills
                                                    // both EventTypeID and DerivedEventTypeID, and
                                                    // EventID is always sent as 0.
                                                    string sqlString = "INSERT INTO Events(EventID, EventTypeID, DerivedEventTypeID, Created, Duration, CallSeqNum, IsACD, ExtNum, Agent, DeptNum, DeptName, COLineNum, COLineName, CIDNum, CIDName) VALUES (0, @EventType, @EventType, @EventDate, @Duration, @CallSeq, @IsAcd, @Ext, @Agent, @DeptNum, @DeptName, @CoPort, @CoLineName, @CidNum, @CidName)";

                                                    SqlCommand sqlCom = null;
                                                    sqlCom = new SqlCommand();
                                                    sqlCom.Connection = loaderSqlConnection;
                                                    sqlCom.CommandText = sqlString;
                                                    sqlCom.Parameters.AddWithValue("@EventType", EventType);
                                                    sqlCom.Parameters.AddWithValue("@EventDate", EventDate ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@Duration", Duration ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@CallSeq", CallSeq ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@IsAcd", IsAcd ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@Ext", Ext ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@Agent", Agent ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@DeptNum", DeptNum ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@DeptName", DeptName);
                                                    sqlCom.Parameters.AddWithValue("@CoPort", coPort ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@CoLineName", coLineName ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@CidNum", cidNum ?? string.Empty);
                                                    sqlCom.Parameters.AddWithValue("@CidName", cidName ?? string.Empty);
                                                    // If the insert throws, the pass ends before
                                                    // archiving. The archive step therefore runs only
                                                    // after a successful insert, and never while no
                                                    // events arrive.
                                                    sqlCom.ExecuteNonQuery();

                                                    // archive every 4 hours

                                                    TimeSpan archiveSpan = new TimeSpan(4, 0, 0);

                                                    // Example: with acdArchiveTimeStamp at 08:00 the
                                                    // expiry is 12:00, so the first event inserted after
                                                    // 12:00 runs the archive.
                                                    DateTime timeStampExpire = acdArchiveTimeStamp + archiveSpan;

                                                    if (DateTime.Now > timeStampExpire)
                                                    {
                                                        bool archiveCopied = false;
                                                        // insert string
                                                        try
                                                        {
                                                            // In T-SQL datetime arithmetic, getDate() - 5 means
                                                            // five days ago, so rows created more than five days
                                                            // earlier are copied.
                                                            sqlCom.CommandText = "insert into ESIACD.dbo.logonEventsArchive select * from ESIACD.dbo.logOnEvents where created < getDate() - 5";
                                                            sqlCom.ExecuteNonQuery();
                                                            archiveCopied = true;
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Log.OutputError("Error insert logonEventsArchive - " + ex.Message);
                                                        }

                                                        // delete string
                                                        if (archiveCopied)
                                                        try
                                                        {
                                                            // The delete runs in its own try, and only after
                                                            // the copy has succeeded.
                                                            sqlCom.CommandText = "delete from ESIACD.dbo.logOnEvents where created < getDate() - 5;";
                                                            sqlCom.ExecuteNonQuery();
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Log.OutputError("Error delete logOnEvents - " + ex.Message);
                                                        }

                                                        // The timestamp advances whether or not the copy and
                                                        // delete succeeded, so a failed archive is not tried
                                                        // again for another four hours.
                                                        this.acdArchiveTimeStamp = DateTime.Now;
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // do some diagnostics
                                                if (coreTelephonySettings == null)
                                                    Log.OutputWarning("!!!Diagnostic!!! (1) : coreTelephonySettings is null");
                                                else if (coreTelephonySettings.ExtensionSettings == null)
                                                    Log.OutputWarning("!!!Diagnostic!!! (2): ExtensionSettings is null");
                                                else if (coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation == null)
                                                    Log.OutputWarning("!!!Diagnostic!!! (3): AcdDatabaseLocation is null");
                                                else
                                                    Log.OutputWarning("!!!Diagnostic!!! (4): coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation is: " + coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation);


                                                // The diagnostic chain above logs the first null
                                                // link in the settings path, or the location itself.
                                                // These two warnings name specific blocking reasons;
                                                // a missing ownership or an overflow event type
                                                // shows only in the diagnostic line.
                                                if (string.IsNullOrEmpty(coreTelephonySettings.ExtensionSettings.AcdDatabaseLocation))
                                                {
                                                    Log.OutputWarning("ACD Database Location not available");
                                                }

                                                if (evType == LorritorAcdEventType.Unknown)
                                                {
                                                    Log.OutputWarning("Invalid Event Type - " + eventMessage.ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // This else belongs to the integer parse, so it is reached
                                    // when EVENTTYP is not a number, whatever the department
                                    // holds.
                                    Log.OutputWarning("acdEventQueueLoop Invalid Message - No Dept - " + eventMessage.ToString());
                                }
                            }
                            else
                            {
                                Log.OutputWarning("Invalid Message for - " + eventMessage.ToString());
                            }

                        }
                    }

                    catch (Exception ex)
                    {
                        // Clearing discards the events still queued behind the one that failed, so
                        // they are never attempted, unlike in the other loops, where they wait for
                        // the next pass.
                        acdEventSynchQ.Clear();
                        Log.OutputError("acdEventQueueLoop - " + ex.Message);
                    }
                }
                acdEventQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            acdEventQHandle.Close();
        }

        /// <summary>
        /// Maps a dialled CO-line prefix to its group code string, and any prefix not listed,
        /// including an empty one, yields "0". Both "7" and "71" give "4"; for example "72" gives
        /// "8" and "5" gives "0".
        /// </summary>
        private string GetCoLineGroup(string prefix)
        {
            string returnSiteColin = "0";

            if (prefix == "9")
            {
                returnSiteColin = "1";
            }
            else if (prefix == "8")
            {
                returnSiteColin = "2";
            }
            else if (prefix == "7")
            {
                returnSiteColin = "4";
            }
            else if (prefix == "71")
            {
                returnSiteColin = "4";
            }
            else if (prefix == "72")
            {
                returnSiteColin = "8";
            }
            else if (prefix == "73")
            {
                returnSiteColin = "10";
            }
            else if (prefix == "74")
            {
                returnSiteColin = "20";
            }
            else if (prefix == "75")
            {
                returnSiteColin = "40";
            }
            else if (prefix == "76")
            {
                returnSiteColin = "80";
            }

            return returnSiteColin;
        }

        /// <summary>
        /// Walks the dial string once, stripping at most one leading prefix, converting a few dial
        /// symbols and dropping the rest. Returns true only if at least one digit made it into
        /// newDialString. coLine stays "0" and lorritorLink stays empty when no prefix matches.
        /// </summary>
        private bool GetCallParameters(string dialString, out string newDialString, out string coLine, out string lorritorLink)
        {
            bool foundNumeric = false;

            int indexDial = 0;

            bool numericString = LorritorHelper.IsNumeric(dialString);

            coLine = "0";

            newDialString = "";

            lorritorLink = "";

            while (indexDial < dialString.Length)
            {
                char dialChar = dialString[indexDial];

                if (LorritorHelper.IsNumeric(dialChar))
                {
                    if (indexDial == 0)
                    {

                        bool foundDialPrefix = false;

                        // Prefix stripping is tried only at index 0 for strings of three or more
                        // characters, and CO-line prefixes only when OutsideDTPref is false. The
                        // first matching entry in coLines wins, so order matters: if "7" comes
                        // before "71", "715551" is read with prefix "7".
                        if ((dialString.Length >= 3) && (stationSettings.GeneralStationSettings.OutsideDTPref == false))
                        {
                            // check if it starts with co line
                            foreach (string coPrefix in coLines)
                            {
                                string dialStartString = dialString.Substring(0, coPrefix.Length);
                                if (coPrefix == dialStartString)
                                {
                                    // do not include the dial prefixes

                                    coLine = GetCoLineGroup(coPrefix);

                                    // Advancing by the prefix length and then using continue skips
                                    // the indexDial++ below, so the next char read is the first
                                    // one after the prefix. indexDial is then nonzero, so no
                                    // second prefix is stripped.
                                    indexDial += coPrefix.Length;

                                    foundDialPrefix = true;

                                    break;
                                }
                            }

                            if (foundDialPrefix)
                            {
                                continue;
                            }
                        }

                        // Link prefixes are checked only for strings of 3 to 6 characters, and
                        // only when no CO-line prefix matched.
                        if ((dialString.Length <= 6) && (dialString.Length >= 3))
                        {
                            // check if it starts with esilink prefix
                            foreach (string lorritorLinkPrefix in lorritorLinks)
                            {
                                string dialStartString = dialString.Substring(0, lorritorLinkPrefix.Length);

                                if (dialStartString == lorritorLinkPrefix)
                                {
                                    lorritorLink = lorritorLinkPrefix;

                                    indexDial += lorritorLinkPrefix.Length;

                                    foundDialPrefix = true;

                                    break;
                                }
                            }

                            if (foundDialPrefix)
                            {
                                continue;
                            }
                        }
                    }

                    // include the dial character
                    newDialString += dialChar;
                    foundNumeric = true;
                }
                else
                {
                    // p, P, F, # and * are kept, a comma becomes the pause P, and +, - and any
                    // other character are dropped, with none of them setting foundNumeric.
                    // Example: "9,555-1234" with "9" in coLines and OutsideDTPref false gives
                    // coLine "1" and newDialString "P5551234".
                    switch (dialChar)
                    {
                        case 'p':
                        case 'P':
                            newDialString += dialChar;
                            break;
                        case 'F':
                            newDialString += 'F';
                            break;

                        case ',':
                            newDialString += 'P';
                            break;
                        // DTMF DIAL CHARACTERS
                        case '#':
                            newDialString += '#';
                            break;
                        case '*':
                            newDialString += '*';
                            break;
                        case '+':

                            break;
                        case '-':
                            break;
                        default:
                            break;
                    }

                }
                indexDial++;
            }
            return foundNumeric;
        }


        /// <summary>
        /// Turns a dial-string request into a dial request, gives every dial request a call ID, and
        /// returns the same message after changing it. The two checks run in sequence, so a message
        /// rewritten to Dial by the first block also receives a CALL_ID in the second.
        /// </summary>
        private VspMessage PreProcessDialMessage(VspMessage vspMessage)
        {
            if (vspMessage.CompareMsgTypes(PassthroughMessageType.DialString))
            {
                string newDialString = "";
                string lineAccessCode = "";

                string dialString = vspMessage.GetMessageValue(VspArg.DIAL_ST);

                // When GetDialNumber succeeds, DIAL_ST is replaced, MSG_TYP becomes Dial and the
                // line access code is appended as LAC. On failure the message keeps its
                // dial-string type.
                if (ElroZoTapi.GetDialNumber(dialString, ref newDialString, ref lineAccessCode))
                {
                    vspMessage.SetMessageValue(VspArg.DIAL_ST, newDialString);
                    // replace or add the message tag
                    vspMessage.SetMessageValue(VspArg.MSG_TYP, ((int)PassthroughMessageType.Dial).ToString());
                    vspMessage.AppendParameters(new string[] { "LAC", lineAccessCode }, false);
                }
            }

            if (vspMessage.CompareMsgTypes(PassthroughMessageType.Dial))
            {
                // Now do an update of the call_id

                stationSettings.CallSequence += 1;

                int callIdValue = 0;

                int extensionValue = 0;

                int extValue = 0;

                if (int.TryParse(CoreTelephonySettings.ExtensionSettings.Extension, out extValue))
                {
                    extensionValue = extValue;
                }

                // The ID is CALL_ID_VSP_ORIGINATOR + CALL_ID_EXT_MULTIPLIER * extension +
                // sequence; for extension 205 and sequence 7 it is CALL_ID_VSP_ORIGINATOR + 205 *
                // CALL_ID_EXT_MULTIPLIER + 7. A non-numeric extension leaves extValue at 0,
                // because TryParse sets its output to 0 on failure.
                callIdValue = CALL_ID_VSP_ORIGINATOR + (CALL_ID_EXT_MULTIPLIER * extValue) + stationSettings.CallSequence;

                vspMessage.AppendParameters(new string[] { "CALL_ID", callIdValue.ToString() }, false);

                // The sequence is incremented before it is used. It is reset to 1 once it reaches
                // CALL_ID_EXT_MULTIPLIER, after the ID for that value has already been built.
                if (stationSettings.CallSequence >= CALL_ID_EXT_MULTIPLIER)
                {
                    stationSettings.CallSequence = 1;
                }

                // The updated sequence is saved on every dial request, not only when it resets.
                SaveStationSettings();
            }

            return vspMessage;
        }

        /// <summary>
        /// Sends queued MPX messages through rcvStatusPortSocketMpx to mpxEndPoint after stamping
        /// this station's extension and encoded password, whatever the service type. Only
        /// VSP-service messages get dial preprocessing.
        /// </summary>
        private void mpxQueueLoop()
        {
            bool callSequenceUpdated = false;

            // Service infinite loop
            while (runInBackground)
            {
                if (mpxQ.Count >= 1)
                {
                    try
                    {
                        Lorritor.CoreServices.ElroZo.Tapi.MpxVspMessage vspMessageData = null;

                        while (mpxSynchQ.Count > 0)
                        {
                            vspMessageData = (Lorritor.CoreServices.ElroZo.Tapi.MpxVspMessage)mpxSynchQ.Dequeue();

                            if (vspMessageData.ServiceType == MpxServiceType.VMC)
                            {
                                vspMessageData.Message.SetMessageValue(VspArg.EXT, CoreTelephonySettings.ExtensionSettings.Extension);
                                vspMessageData.Message.SetMessageValue(VspArg.PW, CoreTelephonySettings.ExtensionSettings.EncodedPassword);
                            }
                            else
                            {
                                vspMessageData.Message.SetMessageValue(VspArg.EXT, CoreTelephonySettings.ExtensionSettings.Extension);
                                vspMessageData.Message.SetMessageValue(VspArg.PW, CoreTelephonySettings.ExtensionSettings.EncodedPassword);
                            }

                            if (vspMessageData.ServiceType == MpxServiceType.VSP)
                            {
                                vspMessageData.Message = PreProcessDialMessage(vspMessageData.Message);
                            }

                            rcvStatusPortSocketMpx.SendMessageMpx(1,
                                                                 vspMessageData.Message,
                                                                 vspMessageData.ServiceType,
                                                                 CoreTelephonySettings.ExtensionSettings.Extension,
                                                                 "",
                                                                 mpxEndPoint,
                                                                 "0.0.0.0");

                        }
                        // Runs once per pass after the whole batch is sent, and is skipped when
                        // any send in the pass throws, because the catch follows it.
                        callSequenceUpdated = ProcessSequentialQueue();
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("mpxQueueLoop - " + ex.Message);
                    }
                }
                mpxQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            mpxQHandle.Close();
        }

        /// <summary>
        /// Sends queued commands with SendNspCommand. The extension and password set by the
        /// producer are overwritten with this station's values before dial preprocessing, so every
        /// command goes out under the local extension.
        /// </summary>
        private void CommandQueueLoop()
        {
            bool callSequenceUpdated = false;

            // Service infinite loop
            while (runInBackground)
            {
                if (commandQ.Count >= 1)
                {
                    try
                    {
                        Lorritor.CoreServices.ElroZo.Tapi.VspMessage vspMessageData = null;

                        while (commandSynchQ.Count > 0)
                        {
                            vspMessageData = (Lorritor.CoreServices.ElroZo.Tapi.VspMessage)commandSynchQ.Dequeue();
                            // Lock on the user name and password.
                            vspMessageData.SetMessageValue(VspArg.EXT, CoreTelephonySettings.ExtensionSettings.Extension);
                            vspMessageData.SetMessageValue(VspArg.PW, CoreTelephonySettings.ExtensionSettings.EncodedPassword);

                            vspMessageData = PreProcessDialMessage(vspMessageData);

                            SendNspCommand(vspMessageData);

                        }
                        // As in mpxQueueLoop, this runs once after the drain and is skipped if a
                        // send throws.
                        callSequenceUpdated = ProcessSequentialQueue();
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("CommandQueueLoop - " + ex.Message);
                    }
                }
                commandQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            commandQHandle.Close();
        }

        /// <summary>
        /// Sends outgoing instant messages with SendTextCommand after stamping the station's
        /// extension and password. Unlike the command loops, it does no dial preprocessing and does
        /// not call ProcessSequentialQueue.
        /// </summary>
        private void InstantMessageSendQueueLoop()
        {
            // Service infinite loop
            while (runInBackground)
            {
                if (instantMessageSendQ.Count >= 1)
                {
                    try
                    {
                        Lorritor.CoreServices.ElroZo.Tapi.VspMessage vspMessageData = null;

                        while (instantMessageSendSynchQ.Count > 0)
                        {
                            vspMessageData = (Lorritor.CoreServices.ElroZo.Tapi.VspMessage)instantMessageSendSynchQ.Dequeue();
                            // Lock in the extension and password.
                            vspMessageData.SetMessageValue(VspArg.EXT, CoreTelephonySettings.ExtensionSettings.Extension);
                            vspMessageData.SetMessageValue(VspArg.PW, CoreTelephonySettings.ExtensionSettings.EncodedPassword);

                            vspMessageData.MergeParameters();

                            SendTextCommand(vspMessageData);

                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputError("InstantMessageSendQueueLoop - " + ex.Message);
                    }
                }
                instantMessageSendQHandle.WaitOne(DATABASE_RETRY_PERIOD_MILLISECONDS);
            }
            instantMessageSendQHandle.Close();
        }

        #endregion Queue Loops
    }
}
