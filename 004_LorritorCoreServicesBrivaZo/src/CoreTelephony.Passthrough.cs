/*
 * Dispatches passthrough messages from the phone system by message type and then forwards each one
 * that is not held back to all clients. Multi-part VspStartResponse and ConfStatus messages are
 * put back together across calls by buffering parts in the vspMessageStartup and
 * vspMessageConference fields according to their STATUS value. A complete start response rebuilds
 * the system configuration, copies its addresses and ports into the extension settings, and queues
 * two MPX requests on vmCommandQ. CO range and CO line group responses update shared fields that
 * the configuration reads. DialDigits and DoKeyPressCode turn digits into KeyPress passthroughs.
 */
using System;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.ClientServer;

namespace Lorritor.CoreServices.BrivaZo
{
    public partial class CoreTelephony : ICoreTapiServer
    {
        // Process pass through commands
        private void ProcessPassthrough(VspMessage vspMessage)
        {
            if (vspMessage.CompareMsgTypes(PassthroughMessageType.VspStartResponse))
            {
                string sequence = vspMessage.GetMessageValue("SEQUENCE");
                string status = vspMessage.GetMessageValue("STATUS");
                // When SEQUENCE or STATUS is missing, no reassembly happens and the message is
                // handled as a complete start response.
                if ((!String.IsNullOrEmpty(sequence)) && (!String.IsNullOrEmpty(status)))
                {
                    // Status 1 is the first part: it is buffered and the method returns, so
                    // clients do not see partial messages.
                    if (status == "1")
                    {
                        vspMessageStartup = vspMessage;
                        return;
                    }
                    if (status == "2")
                    {
                        // Status 2 is a middle part appended to the buffer; if combining fails the
                        // buffer is dropped, so a later status 4 part is then handled on its own.
                        if ((vspMessageStartup != null) && (!vspMessageStartup.CombineMessages(vspMessage, null)))
                        {
                            vspMessageStartup = null;
                        }
                        return;
                    }
                    // Status 4 is the last part; with no buffered first part, or with any other
                    // status value, the message falls through and is used as it is.
                    if ((status == "4") && (vspMessageStartup != null))
                    {
                        if (!vspMessageStartup.CombineMessages(vspMessage, null))
                        {
                            vspMessageStartup = null;
                            return;
                        }
                        // The combined message replaces the incoming one, so both the
                        // configuration and the clients receive the whole start response.
                        vspMessage = vspMessageStartup;
                        vspMessageStartup = null;
                    }
                }

                // build local system configuration from a new VspStart message
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug("Startup - VspStartResponse");
                lorritorSystemConfig = new SystemConfig(vspMessage);
                // Copies the values parsed by SystemConfig into the shared extension settings read
                // elsewhere in CoreTelephony.
                CoreTelephonySettings.ExtensionSettings.PcPhone = lorritorSystemConfig.PcPhone;
                CoreTelephonySettings.ExtensionSettings.PcMacAddress = lorritorSystemConfig.PcMacAddress;
                CoreTelephonySettings.ExtensionSettings.LocalAddress = lorritorSystemConfig.LocalAddress;
                CoreTelephonySettings.ExtensionSettings.SourcePort = lorritorSystemConfig.SourcePort;
                CoreTelephonySettings.ExtensionSettings.KsuAddress = lorritorSystemConfig.KsuAddress;
                CoreTelephonySettings.ExtensionSettings.KsuPublicAddress = lorritorSystemConfig.KsuPublicAddress;
                CoreTelephonySettings.ExtensionSettings.DestPort = lorritorSystemConfig.DestPort;
                CoreTelephonySettings.ExtensionSettings.PcPhoneExtension = lorritorSystemConfig.PcPhoneExtension;
                CoreTelephonySettings.IsDatabaseOwner = lorritorSystemConfig.IsDatabaseOwner;

                // send MPX Notification Request
                VspMessage vspMpxNotificationRequest = (VspMessage)vspMpxMessage.Clone();
                vspMpxNotificationRequest.IncludeHeader = false;
                vspMpxNotificationRequest.SetMessageValue("MSG_TYP", ((int)PassthroughMessageType.MpxNotificationRequest).ToString());
                // Parameters are passed as alternating name and value entries, here CMD, IP, MODE
                // and EMAIL with their values.
                vspMpxNotificationRequest.AppendParameters(new string[] { "CMD", "Config", "IP", "[LOCALIP]", "MODE", coreTelephonySettings.ExtensionSettings.NotificationMode.ToString(), "EMAIL", coreTelephonySettings.ExtensionSettings.NotificationRemoteEmail }, true);
                vmCommandQ.Enqueue(vspMpxNotificationRequest);
                // The request is enqueued before the handle is signalled, so the waiting consumer
                // finds it in the queue when it wakes.
                vmCommandQHandle.Set();

                // send MPX Register Provider
                VspMessage vspMpxRegisterProvider = (VspMessage)vspMpxMessage.Clone();
                vspMpxRegisterProvider.IncludeHeader = false;
                vspMpxRegisterProvider.SetMessageValue("MSG_TYP", ((int)PassthroughMessageType.MpxRegisterProvider).ToString());
                vspMpxRegisterProvider.AppendParameters(new string[] { "IP", "[LOCALIP]" }, true);
                vmCommandQ.Enqueue(vspMpxRegisterProvider);
                vmCommandQHandle.Set();

                // ProcessAsDatabaseOwner is cleared when this node owns the database or the
                // configuration's VipType is anything other than VcsFollower.
                if (coreTelephonySettings.IsDatabaseOwner || ((lorritorSystemConfig != null) && (lorritorSystemConfig.VipType != VipTypes.VcsFollower)))
                {
                    coreTelephonySettings.ProcessAsDatabaseOwner = false;
                }

                try
                {
                    if (lorritorSystemConfig.NumberingPlan != null)
                    {
                        // Applies the CO range saved by an earlier RespCoRange message; if that
                        // message arrives later, its own branch applies the range instead.
                        lorritorSystemConfig.NumberingPlan.CoLineStart = this.firstCOLine;
                        lorritorSystemConfig.NumberingPlan.CoLineEnd = this.lastCOLine;
                    }
                    // Errors thrown while applying the range or refreshing are logged and the
                    // start response is still forwarded to clients.
                    RefreshSystemConfig();
                }
                catch (Exception exception)
                {
                    Log.OutputError("ProcessPassthrough - SystemConfig error - " + exception.Message);
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.ConfStatus))
            {
                string sequence = vspMessage.GetMessageValue("SEQUENCE");
                string status = vspMessage.GetMessageValue("STATUS");
                if ((!String.IsNullOrEmpty(sequence)) && (!String.IsNullOrEmpty(status)))
                {
                    if (status == "1")
                    {
                        vspMessageConference = vspMessage;
                        return;
                    }
                    else if (status == "2")
                    {
                        // Same buffering as for the start response, but CombineMessages is also
                        // given the "CONF_ST" name list.
                        if ((vspMessageConference != null) && (!vspMessageConference.CombineMessages(vspMessage, new string[] { "CONF_ST" })))
                        {
                            vspMessageConference = null;
                        }
                        return;
                    }
                    else if ((status == "4") && (vspMessageConference != null))
                    {
                        if (!vspMessageConference.CombineMessages(vspMessage, new string[] { "CONF_ST" }))
                        {
                            vspMessageConference = null;
                            return;
                        }
                        vspMessage = vspMessageConference;
                        vspMessageConference = null;
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.UserProgrammingResponse))
            {
                ProcessUserProgramming( vspMessage );
            }
            else if ( vspMessage.CompareMsgTypes( PassthroughMessageType.UserProgramSuccess ) )
            {
                ProcessUserSuccess( vspMessage );
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.CoLineGroupResponse))
            {
                try
                {
                    Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug("Startup - CoLineGroupResponse");
                    // The list is cleared first so it holds only the groups from the latest
                    // response; if reading or splitting DATA throws, the error is logged and the
                    // list stays empty.
                    coLines.Clear();
                    string data = vspMessage.GetMessageValue("DATA");
                    // Entries are separated by '~' and empty ones are skipped, so "12~15~" adds
                    // "12" and "15".
                    string[] strings = data.Split('~');
                    foreach (string stringCOLine in strings)
                    {
                        if (!string.IsNullOrEmpty(stringCOLine))
                        {
                            coLines.Add(stringCOLine);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.OutputError("ProcessPassthrough - CoLineGroupResponse error - " + exception.Message);
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.RespCoRange))
            {
                // get the first and last CO lines
                string firstCO = vspMessage.GetMessageValue("FIRST_CO");
                string lastCO = vspMessage.GetMessageValue("LAST_CO");
                // Both fields are reset first, so if either value fails to parse the range stays
                // at 0 to 0.
                firstCOLine = 0;
                lastCOLine = 0;
                int first = 0;
                int last = 0;
                if (int.TryParse(firstCO, out first))
                {
                    if (int.TryParse(lastCO, out last))
                    {
                        firstCOLine = first;
                        lastCOLine = last;
                        // The numbering plan is updated right away only when a configuration
                        // already exists; otherwise the start response applies the range later.
                        if (lorritorSystemConfig != null)
                        {
                            if (lorritorSystemConfig.NumberingPlan != null)
                            {
                                lorritorSystemConfig.NumberingPlan.CoLineStart = this.firstCOLine;
                                lorritorSystemConfig.NumberingPlan.CoLineEnd = this.lastCOLine;
                            }
                        }
                    }
                }
            }
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.HoldingCallsRsp))
            {
                // unhold a call if one is exclusively held
                if (tspUnholdCall)
                {
                    HoldingCallsEventArgs holdingCallsEventArgs = new HoldingCallsEventArgs();
                    // Only when an unhold was requested through tspUnholdCall are held calls
                    // checked, and only the first exclusively held call is picked up before the
                    // loop stops.
                    if (holdingCallsEventArgs.InitializeMessage(vspMessage))
                    {
                        foreach (HeldCall heldCall in holdingCallsEventArgs.HeldCallList)
                        {
                            if (heldCall.ExclusiveHold)
                            {
                                // DTMF press the RLS DIG
                                DoKeyPressCode("19~");
                                // DTMF press the held party
                                DialDigits(heldCall.Port);
                                break;
                            }
                        }
                    }
                }
                // The flag is cleared even when no held call was found or the message could not be
                // read, so one request triggers at most one unhold attempt.
                tspUnholdCall = false;
            }

            // just send the message back to all clients
            SendVspMessageToClients(vspMessage);
        }

        // send a series of Digit Press VSP passthroughs
        public void DialDigits(string digits)
        {
            // Builds one '~'-terminated key code per digit, with '0' sent as code 10; for example
            // "105" becomes "1~10~5~". Characters that IsNumeric rejects are skipped.
            string digitPressList = "";
            foreach (char digit in digits)
            {
                if (LorritorHelper.IsNumeric(digit))
                {
                    if (digit == '0')
                    {
                        digitPressList += "10";
                    }
                    else
                    {
                        digitPressList += digit;
                    }

                    digitPressList += '~';
                }
            }

            // A string with no numeric characters sends nothing.
            if (digitPressList.Length > 0)
            {
                DoKeyPressCode(digitPressList);
            }
        }

        // send a DTMF digit press VSP passthrough
        public void DoKeyPressCode(string keyCode)
        {
            try
            {
                // A failed send is logged and not rethrown, so callers such as the unhold path
                // carry on.
                SendPassthroughMessage(PassthroughMessageType.KeyPress, new string[] { "KEY_COD", keyCode });
            }
            catch (Exception e)
            {
                ElroZo.Logging.Log.OutputError("SendPassthroughMessage Failed " + e.Message);
            }
        }
    }
}
