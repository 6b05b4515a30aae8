/*
 * Sorts configured key codes into key kinds using the numbering plan and the definition lookups,
 * and handles bytes arriving on three sockets. The instant-message and add-in sockets only queue
 * each payload and signal a wait handle for whatever thread drains that queue. The TSP command
 * socket does more under a lock on the instance: it records a heartbeat, reconnects if needed,
 * decodes the bytes into a VspMessage, and then either runs an API command inline through
 * ProcessApiCommand or queues the message for the command consumer. Static properties expose
 * settings and messages that all instances share.
 */
using System;
using System.Threading;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Logging = Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.BrivaZo
{
    public partial class CoreTelephony : ICoreTapiServer
    {
        /// <summary>
        /// Returns true only for keys that stand for a line-like target: CO lines, extensions,
        /// departments, the mailbox kinds and system speed dials. Feature keys, LorritorLink keys
        /// and unclassified codes return false. keyType, featureKeyType and number are always
        /// assigned, so callers can read them even when the result is false. The branches are
        /// tested in order and the first match wins, so moving a branch can change how an existing
        /// code is classified.
        /// </summary>
        public bool GetDssKeyType( string codeValue, out LorritorDssKeyType keyType, out LorritorFeatureKeyType featureKeyType, out string number )
        {
            bool isLineKey = false;
            number = "";
            keyType = LorritorDssKeyType.Unknown;
            featureKeyType = LorritorFeatureKeyType.None;

            // With no numbering plan the defaults stand: Unknown, None, an empty number and false.
            if ( lorritorSystemConfig.NumberingPlan != null )
            {
                bool isMonitorKey = false;
                
                // codeValue must not be null, because Trim is called on it. An empty or all-blank
                // code skips every branch and keeps the defaults.
                codeValue = codeValue.Trim();
                int keyValue = 0;

                if ( codeValue.Length >= 1 )
                {
                    // A leading '*' marks a monitor key. number keeps the starred text, and the
                    // star is removed before any further matching. For example, "*123" is matched
                    // as "123".
                    if ( codeValue.StartsWith( "*" ) )
                    {
                        number = codeValue;
                        codeValue = codeValue.Substring( 1 );
                        isMonitorKey = true;
                    }

                    // Non-numeric codes get -1, so the exact numeric comparisons below do not
                    // match text codes such as "PZ1".
                    if ( !Int32.TryParse( codeValue, out keyValue ) )
                    {
                        keyValue = -1;
                    }

                    // The "PZ" test is case-sensitive, but the suffix comparison uses upper case.
                    // Any PZ code that is not listed below still becomes a FeatureKey, with
                    // featureKeyType left at None.
                    if ( codeValue.StartsWith( "PZ" ) )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        if ( codeValue.ToUpper() == "PZ0" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone0;
                        }
                        else if ( codeValue.ToUpper() == "PZ1" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone1;
                        }
                        else if ( codeValue.ToUpper() == "PZ2" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone2;
                        }
                        else if ( codeValue.ToUpper() == "PZ3" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone3;
                        }
                        else if ( codeValue.ToUpper() == "PZ4" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone4;
                        }
                        else if ( codeValue.ToUpper() == "PZ5" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone5;
                        }
                        else if ( codeValue.ToUpper() == "PZ6" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone6;
                        }
                        else if ( codeValue.ToUpper() == "PZ8" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone8;
                        }
                        else if ( codeValue.ToUpper() == "PZ9" )
                        {
                            featureKeyType = LorritorFeatureKeyType.PageZone9;
                        }
                    }
                    else if ( codeValue.StartsWith( lorritorSystemConfig.NumberingPlan.AcctCode.ToString() ) )
                    {
                        // number is the second piece after splitting on ':'. "<AcctCode>:1234:9"
                        // gives "1234". Without a colon, number keeps its earlier value, which is
                        // either "" or the starred code.
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.AcctCode;
                        string[] codes = codeValue.Split( new char[] { ':' } );
                        if ( codes.Length > 1 )
                        {
                            number = codes[1];
                        }
                    }
                    else if ( codeValue.StartsWith( lorritorSystemConfig.NumberingPlan.AcdAdmin.ToString() )
                             && coreTelephonyDefinitions.IsValidDepartment( codeValue.Substring( 3 ) ) )
                    {
                        // The department check looks at everything after the third character.
                        // number instead strips exactly as many characters as the AcdAdmin prefix
                        // has.
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.AcdAdmin;
                        number = codeValue.Substring( lorritorSystemConfig.NumberingPlan.AcdAdmin.ToString().Length );
                    }
                    else if ( codeValue.StartsWith( "5" ) 
                             && coreTelephonyDefinitions.IsValidDepartment( codeValue.Substring( 1 ) ) )
                    {
                        // This branch matches on the literal "5" but strips the length of
                        // LogOnAcdPrefix to get number. With a one-character prefix, "5200" would
                        // give number "200", provided "200" is a valid department.
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.AcdLogOnOff;
                        number = codeValue.Substring( lorritorSystemConfig.NumberingPlan.LogOnAcdPrefix.ToString().Length );
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.BackgroundAnnounce )
                    {
                        // From here on, most branches are exact matches of the whole parsed code
                        // against one numbering-plan value. They leave number as it was.
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.BackgroundAnnounce;
                    }
                    else if ( codeValue.StartsWith( lorritorSystemConfig.NumberingPlan.CallForward.ToString() ) )
                    {
                        // This is a prefix match, so anything after the CallForward value becomes
                        // number. For example, "<CallForward>300" gives "300".
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.CallForward;
                        number = codeValue.Substring( lorritorSystemConfig.NumberingPlan.CallForward.ToString().Length );
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.CallForwardNoAnswer )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.CallForwardNoAnswer;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.CallerId )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.CallerId;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.Conference )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.Conference;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.DoorUnlock )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.DoorUnlock;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.Headset )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.Headset;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.LoopKey )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.LoopKey;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.ManualDayNight )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.ManualDayNight;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.Monitor )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.Monitor;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.MuteDnd )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.MuteDnd;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.Overhead )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.OverHeadPage;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.OverrideRing )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.OverrideRing;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.PersonalGtg1 )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.PersonalGtg1;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.PersonalGtg2 )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.PersonalGtg2;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.PersonalGtg3 )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.PersonalGtg3;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.QuickPage )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.QuickPage;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.QuickSwitch )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.QuickSwitch;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.Redial )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.Redial;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.ServiceObserve )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.ServiceObserve;
                    }
                    else if ( codeValue.StartsWith( lorritorSystemConfig.NumberingPlan.VideoAdaptor.ToString() ) )
                    {
                        // This parses the same way as the account-code branch: the text after the
                        // first ':' becomes number.
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.VideoAdaptor;
                        string[] codes = codeValue.Split( new char[] { ':' } );
                        if ( codes.Length > 1 )
                        {
                            number = codes[1];
                        }
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.VirtualAnswer1 )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.VirtualAnswer1;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.VirtualAnswer2 )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.VirtualAnswer2;
                    }
                    else if ( keyValue == lorritorSystemConfig.NumberingPlan.Voicemail )
                    {
                        keyType = LorritorDssKeyType.FeatureKey;
                        featureKeyType = LorritorFeatureKeyType.Voicemail;
                    }
                    else if ( keyValue <= lorritorSystemConfig.NumberingPlan.CoLineEnd && keyValue >= lorritorSystemConfig.NumberingPlan.CoLineStart )
                    {
                        // Both ends of the range are inclusive. number is the code without any
                        // star.
                        keyType = LorritorDssKeyType.COLine;
                        number = codeValue;
                        isLineKey = true;
                    }
                    else
                    {
                        // Whatever the numbering plan does not claim is looked up in the
                        // definitions, one kind at a time. For each mailbox kind, the monitor form
                        // becomes the matching Virtual type, and number keeps the starred text.
                        if ( coreTelephonyDefinitions.IsValidExtension( codeValue ) )
                        {
                            // For example, "*123", where 123 is a valid extension, gives
                            // VirtualUserMailBox with number "*123" and a result of true.
                            if ( isMonitorKey )
                            {
                                keyType = LorritorDssKeyType.VirtualUserMailBox;
                            }
                            else
                            {
                                keyType = LorritorDssKeyType.Extension;
                                number = codeValue;
                            }
                            isLineKey = true;
                        }
                        else if ( coreTelephonyDefinitions.IsValidDepartment( codeValue ) )
                        {
                            // Departments have no monitor variant. A starred department code still
                            // gives Department, with the star removed from number.
                            keyType = LorritorDssKeyType.Department;
                            number = codeValue;
                            isLineKey = true;
                        }
                        else if ( coreTelephonyDefinitions.IsValidGuestInfoMailbox( codeValue ) )
                        {
                            if ( isMonitorKey )
                            {
                                keyType = LorritorDssKeyType.VirtualGuestMailBox;
                            }
                            else
                            {
                                keyType = LorritorDssKeyType.GuestInfoMailBox;
                                number = codeValue;
                            }
                            isLineKey = true;
                        }
                        else if ( coreTelephonyDefinitions.IsValidBroadcastMailbox( codeValue ) )
                        {
                            if ( isMonitorKey )
                            {
                                keyType = LorritorDssKeyType.VirtualBroadcastMailBox;
                            }
                            else
                            {
                                keyType = LorritorDssKeyType.BroadcastMailBox;
                                number = codeValue;
                            }
                            isLineKey = true;
                        }
                        else if ( coreTelephonyDefinitions.IsValidQaMailbox( codeValue ) )
                        {
                            if ( isMonitorKey )
                            {
                                keyType = LorritorDssKeyType.VirtualQAMailBox;
                            }
                            else
                            {
                                keyType = LorritorDssKeyType.QAMailBox;
                                number = codeValue;
                            }
                            isLineKey = true;
                        }
                        else if ( coreTelephonyDefinitions.IsValidGroupMailbox( codeValue ) )
                        {
                            if ( isMonitorKey )
                            {
                                keyType = LorritorDssKeyType.VirtualGroupsMailBox;
                            }
                            else
                            {
                                keyType = LorritorDssKeyType.GroupMailBox;
                                number = codeValue;
                            }
                            isLineKey = true;
                        }
                        else if ( coreTelephonyDefinitions.IsValidCascadeMailbox( codeValue ) )
                        {
                            if ( isMonitorKey )
                            {
                                keyType = LorritorDssKeyType.VirtualCascadeMailBox;
                            }
                            else
                            {
                                keyType = LorritorDssKeyType.CascadeMailbox;
                                number = codeValue;
                            }
                            isLineKey = true;
                        }
                        else if ( coreTelephonyDefinitions.IsValidSystemSpeedDial( codeValue ) )
                        {
                            // Speed dials also ignore the star. number is the unstarred code.
                            keyType = LorritorDssKeyType.SpeedDial;
                            number = codeValue;
                            isLineKey = true;
                        }
                        else if ( codeValue.StartsWith( lorritorSystemConfig.NumberingPlan.AcdAdmin.ToString() )
                                 && coreTelephonyDefinitions.IsValidDepartment( codeValue.Substring( 3 ) ) )
                        {
                            keyType = LorritorDssKeyType.FeatureKey;
                            featureKeyType = LorritorFeatureKeyType.AcdAdmin;
                            number = codeValue.Substring( lorritorSystemConfig.NumberingPlan.AcdAdmin.ToString().Length );
                        }
                        else if ( codeValue.StartsWith( "5" ) 
                                 && coreTelephonyDefinitions.IsValidDepartment( codeValue.Substring( 1 ) ) )
                        {
                            keyType = LorritorDssKeyType.FeatureKey;
                            featureKeyType = LorritorFeatureKeyType.AcdLogOnOff;
                            number = codeValue.Substring( lorritorSystemConfig.NumberingPlan.LogOnAcdPrefix.ToString().Length );
                        }
                        else if ( DialString.isLorritorLink( codeValue ) )
                        {
                            // LorritorLink keys return false even though they carry a number.
                            keyType = LorritorDssKeyType.LorritorLink;
                            number = codeValue;
                        }
                        else if ( codeValue.Trim().Length == 7 || codeValue.Trim().Length >= 10 )
                        {
                            // Codes of exactly 7 characters, or of 10 or more, are treated as
                            // LorritorLink numbers. Lengths 8 and 9 fall through to the feature
                            // range test.
                            keyType = LorritorDssKeyType.LorritorLink;
                            number = codeValue;
                        }
                        else if ( keyValue <= lorritorSystemConfig.NumberingPlan.FeatEnd && keyValue >= lorritorSystemConfig.NumberingPlan.FeatStart )
                        {
                            // Inside the feature range, only AcdAgentWrap gets a named feature
                            // type. Other values in the range stay None, and number is left
                            // unchanged.
                            keyType = LorritorDssKeyType.FeatureKey;
                            if ( keyValue == lorritorSystemConfig.NumberingPlan.AcdAgentWrap )
                            {
                                featureKeyType = LorritorFeatureKeyType.AcdAgentWrap;
                            }
                        }
                        else
                        {
                            // Any code not matched above becomes a LorritorLink with the code as
                            // its number.
                            keyType = LorritorDssKeyType.LorritorLink;
                            number = codeValue;
                        }
                    }
                }
            }

            // isLineKey was set only in the CO line branch and in the definition-lookup branches
            // for extensions, departments, mailboxes and speed dials.
            return isLineKey;
        }

        /// <summary>
        /// These static properties read and write static fields, so every CoreTelephony instance
        /// sees the same values.
        /// </summary>
        public static ushort MpxSequence
        {
            get { return mpxSequence; }
            set { mpxSequence = value; }
        }

        public static CoreTelephonySettings CoreTelephonySettings
        {
            get { return coreTelephonySettings; }
            set { coreTelephonySettings = value; }
        }

        public static StationSettings StationSettings
        {
            get { return stationSettings; }
            set { stationSettings = value; }
        }

        /// <summary>
        /// Attaching a dialog refreshes its extension settings and starts statusTimer. Setting null
        /// stops the timer, so the timer runs only while a dialog is attached. statusTimer must
        /// already exist before this setter is used.
        /// </summary>
        public CoreTelephonyDlg CoreTelephonyDlg
        {
            get { return coreTelephonyDlg; }
            set
            {
                coreTelephonyDlg = value;
                if ( coreTelephonyDlg != null )
                {
                    coreTelephonyDlg.UpdateExtensionSettings();
                    statusTimer.Enabled = true;
                }
                else
                {
                    statusTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// This is read-only here. The message is created and filled elsewhere in the class.
        /// </summary>
        public static VspMessage VspDynamicListMessage
        {
            get { return vspDynamicListMessage; }
        }

        public static VspMessage VspMpxMessage
        {
            get { return vspMpxMessage; }
        }

        /// <summary>
        /// The shown code only stores and returns this flag. It is shared by all instances.
        /// </summary>
        public static bool ShuttingDown
        {
            get { return shuttingDown; }
            set { shuttingDown = value; }
        }

        /// <summary>
        /// The payload is enqueued before the handle is signalled, so a consumer that wakes up
        /// always finds at least this item.
        /// </summary>
        private void rcvInstantMessageSocket_OnReceiveMessage( byte[] message )
        {
            Logging.Log.OutputDebug( "rcvInstantMessageSocket_OnReceiveMessage" );
            instantMessageReceiveQ.Enqueue( message );
            instantMessageReceiveQHandle.Set();
        }

        /// <summary>
        /// This follows the same enqueue-then-signal order, for the VM list command queue.
        /// </summary>
        private void rcvAddInPortSocket_OnReceiveMessage( byte[] message )
        {
            Logging.Log.OutputDebug( "rcvAddInPortSocket_OnReceiveMessage" );
            vmListCommandSynchQ.Enqueue( message );
            vmListCommandQHandle.Set();
        }

        /// <summary>
        /// This handler runs under a lock on this instance, so TSP messages are handled one at a
        /// time. Any message counts as a heartbeat, even one that fails to parse. The lock is
        /// released at the end, also when an exception is thrown in between.
        /// </summary>
        private void rcvCommandSocketTSP_OnReceiveMessage( byte[] message )
        {
            Monitor.Enter( this );
            try
            {

            coreTelephonySettings.LastTSPHeartBeatReceived = DateTime.Now;
            coreTelephonySettings.ReceivingTSPHeartBeat = true;

            Logging.Log.OutputDebug( "rcvCommandSocketTSP_OnReceiveMessage" );

            // A reconnect is attempted first. Decoding and dispatch happen only while
            // connectedSwitch is true; otherwise the message only counted as a heartbeat.
            if ( !IsConnected() )
            {
                Connect();
            }

            if ( connectedSwitch )
            {
                VspMessage vspMessage = null;
                VspMsgType msgType = VspMsgType.Passthrough;

                // Messages of four bytes or fewer have no type byte. They get no further handling.
                if ( message.Length > 4 )
                {
                    // The fifth byte is the message type.
                    msgType = (VspMsgType)message[4];
                    System.Text.UTF7Encoding encoding = new System.Text.UTF7Encoding();
                    string msg = encoding.GetString( message );
                    // A UTF-7 decode can return fewer characters than there are bytes, for example
                    // when a '+' starts an encoded run. In that case the ASCII decode is used
                    // instead, which gives one character per byte.
                    if ( msg.Length != message.Length )
                    {
                        System.Text.ASCIIEncoding encoding2 = new System.Text.ASCIIEncoding();
                        msg = encoding2.GetString( message );
                        Logging.Log.OutputInfo("Using ASCIIEncoding");
                    }

                    // The VspMessage is built before the Replace below. Strings are immutable, so
                    // the message keeps its '\0' separators and only the logged copy shows '|'.
                    vspMessage = new VspMessage( msgType, msg, '\0' );
                    msg = msg.Replace( '\0', '|' );

                    Logging.Log.OutputDebug( "NSP Message Data - " + msg );

                    if ( vspMessage.IsValidMessage() )
                    {
                        if ( vspMessage.VspMsgType == VspMsgType.HeartBeat )
                        {
                            Logging.Log.OutputDebug( "Heartbeat Message From TSP - " + vspMessage.ToString() );
                            // A valid heartbeat refreshes the timestamp again, even though it was
                            // already set on entry.
                            coreTelephonySettings.LastTSPHeartBeatReceived = DateTime.Now;
                            coreTelephonySettings.ReceivingTSPHeartBeat = true;
                        }
                        else
                        {
                            // Messages that carry an API_TYP value are handled inline. All others
                            // go to the command queue.
                            string apiType = vspMessage.GetMessageValue( "API_TYP" );

                            if ( !string.IsNullOrEmpty( apiType ) )
                            {
                                // This still runs under the instance lock, so API commands never
                                // overlap with another TSP message.
                                ProcessApiCommand( vspMessage );
                            }
                            else
                            {
                                // The message is queued before the handle is signalled, so the
                                // command consumer finds it as soon as it wakes.
                                commandQ.Enqueue( vspMessage );
                                commandQHandle.Set();
                            }
                        }
                    }
                    else
                    {
                        Logging.Log.OutputWarning( "Invalid Message for - " + vspMessage.ToString() );
                    }

                }
            }
            }
            finally
            {
                Monitor.Exit( this );
            }
        }

        /// <summary>
        /// Maps an API_TYP value to a passthrough message or a key-press code. It is called from
        /// the TSP receive handler while the instance lock is held. An unknown API_TYP, or an
        /// unknown sub-value for HOLD, does nothing.
        /// </summary>
        private void ProcessApiCommand( VspMessage vspMessage )
        {
            string apiType = vspMessage.GetMessageValue( "API_TYP" );

            // HOLD with COMMAND "0" sets tspUnholdCall before sending the HoldingCalls
            // passthrough. COMMAND "1" sends key code "19~".
            if ( apiType == "HOLD" )
            {
                string func = vspMessage.GetMessageValue( "COMMAND" );
                if ( func == "0" )
                {
                    tspUnholdCall = true;
                    SendPassthroughMessage( PassthroughMessageType.HoldingCalls, null );
                }
                else if ( func == "1" )
                {
                    DoKeyPressCode( "19~" );
                }
            }
            else if ( apiType == "TRANSFER" )
            {
                // SUPERVISED "1" sends BLIND as DISABLED. Any other value, including a missing
                // one, leaves BLIND as ENABLED.
                string xferDest = vspMessage.GetMessageValue( "NUMBER" );
                string sup = vspMessage.GetMessageValue( "SUPERVISED" );
                string blind = "ENABLED";
                if ( sup == "1" )
                {
                    blind = "DISABLED";
                }

                // A destination longer than 4 characters is sent as an outside number, and
                // anything shorter as an extension. A missing NUMBER reads as empty, so it goes as an
                // extension.
                if ( xferDest.Length > 4 )
                {
                    SendPassthroughMessage( PassthroughMessageType.Transfer, "BLIND", blind, "XFER_NUM", xferDest );
                }
                else
                {
                    SendPassthroughMessage( PassthroughMessageType.Transfer, "BLIND", blind, "XFER_EXT", xferDest );
                }
            }
            else if ( apiType == "TRANSFER_END" )
            {
                // Only COMPLETE "1" sends "28~". Any other value, including a missing one, sends
                // "29~".
                string act = vspMessage.GetMessageValue( "COMPLETE" );
                if ( act == "1" )
                {
                    DoKeyPressCode( "28~" );
                }
                else
                {
                    DoKeyPressCode( "29~" );
                }
            }
            else if ( apiType == "ADD_CONF" )
            {
                // During a connected call or a conference, the number is added as a conference
                // party. With neither, the same number is dialed as a plain dial string.
                string num = vspMessage.GetMessageValue( "NUMBER" );
                if ( connected || conference )
                {
                    SendPassthroughMessage( PassthroughMessageType.ConfAdd, "CONF_NM", num );
                }
                else
                {
                    SendPassthroughMessage( PassthroughMessageType.DialString, "DIAL_ST", num );
                }
            }
            else if ( apiType == "JOIN_CONF" )
            {
                // JOIN "1" sends "27~". Anything else sends "29~", the same code that TRANSFER_END
                // sends when the transfer is not completed.
                string join = vspMessage.GetMessageValue( "JOIN" );
                if ( join == "1" )
                {
                    DoKeyPressCode( "27~" );
                }
                else
                {
                    DoKeyPressCode( "29~" );
                }
            }
        }
    }
}
