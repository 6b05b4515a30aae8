/*
 * Builds and holds two in-memory catalogs for a telephony client: outgoing message templates keyed
 * by VspMsgType, and dynamic-list templates keyed by DynamicListType. LoadDictionaries fills both
 * from fixed definitions. The message templates embed the running application's three-part version
 * and a shortened operating-system description, while bracketed tokens such as [EXT] and [PWD]
 * stay as literal text that this class never replaces. Each list template fixes a format, a tilde
 * separator and an ordered schema of named, typed columns with defaults. The lookup methods scan
 * the rows held inside those templates' dynamic lists to test whether a value is known, so
 * LoadDictionaries has to run before any lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.SQLite;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;

namespace Lorritor.CoreServices.BrivaZo
{
    public class CoreTelephonyDefinitions : object
    {
        private ArrayList vspMessages = new ArrayList();
        /// <summary>
        /// Message templates, one per VspMsgType. LoadDictionaries clears and refills this
        /// dictionary, so entries exist only after that call and each key appears once.
        /// </summary>
        private Dictionary<VspMsgType, VspMessage> vspMessageDictionary = new Dictionary<VspMsgType, VspMessage>();

        private ArrayList dynamicListTemplates = new ArrayList();
        /// <summary>
        /// List templates keyed by each template's own DynamicListType. Every lookup below reads
        /// from here, but the rows those lookups scan live inside each template's DynamicList, not
        /// in this dictionary itself.
        /// </summary>
        private Dictionary<DynamicListType, DynamicListTemplate> dynamicListDictionary = new Dictionary<DynamicListType, DynamicListTemplate>();

        /// <summary>
        /// Leaves both dictionaries empty. A lookup made before LoadDictionaries throws
        /// KeyNotFoundException from the dictionary indexer, because the list type it asks for is
        /// not yet present.
        /// </summary>
        public CoreTelephonyDefinitions()
        {
        }

        /// <summary>
        /// Rebuilds both catalogs from fixed definitions. Each dictionary is cleared just before
        /// its entries are added, so the method can run again without Dictionary.Add throwing on a
        /// key already present. The replaced templates, and any rows they held, are no longer
        /// reachable through this class after a second call.
        /// </summary>
        public void LoadDictionaries()
        {
            this.vspMessageDictionary.Clear();

            // application version
            string original = System.Reflection.Assembly.GetEntryAssembly().ToString();
            // Assembly.ToString gives the full display name, for example "App, Version=a.b.c.d,
            // Culture=neutral, PublicKeyToken=null". The first '=' is the one after Version, so
            // the text kept from index + 1 onward begins with the version number.
            int index = original.IndexOf('=');
            // The index > 0 test skips the cut when IndexOf returns -1 because no '=' exists, and
            // also when the name begins with '='. In both cases the whole display name goes on to
            // the steps below.
            if (index > 0 && index < original.Length)
            {
                original = original.Substring(index + 1);
            }
            // Removes only this exact suffix, leaving "a.b.c.d". A name with another culture or a
            // real public key token keeps its tail, but that tail follows the third dot, so it
            // never reaches appVersion.
            original = original.Replace(", Culture=neutral, PublicKeyToken=null", "");

            string[] versionParts = original.Split('.');

            // Falls back to the whole remaining text when there are fewer than three dot-separated
            // parts; for example, "a.b" stays as it is.
            string appVersion = original;
            if (versionParts.Length >= 3)
            {
                // Keeps major.minor.build and drops the revision: "a.b.c.d" splits into four parts
                // and becomes "a.b.c".
                appVersion = versionParts[0] + "." + versionParts[1] + "." + versionParts[2];
            }

            // os version
            OperatingSystem osInfo = System.Environment.OSVersion;

            string[] osVersionParts = osInfo.Version.ToString().Split('.');
            string version = osInfo.Version.ToString();
            // Version.ToString prints two to four parts. Only a four-part value is cut to three,
            // so "a.b.c.d" becomes "a.b.c", while "a.b" or "a.b.c" is kept whole.
            if (osVersionParts.Length > 3)
            {
                version = osVersionParts[0] + "." + osVersionParts[1] + "." + osVersionParts[2];
            }

            string servicePack = "";
            // A null or empty ServicePack leaves servicePack empty, and the service-pack suffix is
            // then left out of the text below.
            if (!string.IsNullOrEmpty(osInfo.ServicePack))
            {
                // Shortens the label so that "Service Pack 2" becomes "SP 2", which leaves more
                // room under the 24-character cap applied below.
                servicePack = osInfo.ServicePack.Replace("Service Pack", "SP");
            }

            string osVersion = "";

            if (!string.IsNullOrEmpty(servicePack))
            {
                // Platform is an enum, so concatenation writes its member name, giving text such
                // as "Win32NT a.b.c SP 2" with single spaces between the parts.
                osVersion = osInfo.Platform + " " + version + " " + servicePack;
            }
            else
            {
                osVersion = osInfo.Platform + " " + version;
            }

            // Caps the text at 24 characters. Substring keeps the start, so a 30-character result
            // loses its last 6 characters, which are usually part of the service-pack label or the
            // build number.
            if (osVersion.Length > 24)
            {
                osVersion = osVersion.Substring(0, 24);
            }

            // register
            VspMessage registerMessageRequest = new VspMessage(VspMsgType.HeartBeat);
            // Unlike the other message templates, this one is completed at load time: VER_WIN and
            // VER_VIP receive the values computed above. Every other pair is either a fixed flag
            // or a bracketed token.
            registerMessageRequest.AddMessagePair("MSG_BEG", "VSP");
            registerMessageRequest.AddMessagePair("MSG_TYP", "5050");
            registerMessageRequest.AddMessagePair("EXT", "[EXT]");
            registerMessageRequest.AddMessagePair("PW", "[PWD]");
            registerMessageRequest.AddMessagePair("CALLCTL", "TRUE");
            registerMessageRequest.AddMessagePair("OPCON", "FALSE");
            registerMessageRequest.AddMessagePair("PROTMPX", "FALSE");
            registerMessageRequest.AddMessagePair("VIEWER", "TRUE");
            registerMessageRequest.AddMessagePair("END_TYP", "VIP");
            // osVersion is at most 24 characters here, while appVersion has no length cap.
            registerMessageRequest.AddMessagePair("VER_WIN", osVersion);
            registerMessageRequest.AddMessagePair("VER_OLK", "N/A");
            registerMessageRequest.AddMessagePair("VER_VIP", appVersion);
            registerMessageRequest.AddMessagePair("MSG_END", "VSP");
            // Dictionary.Add throws ArgumentException on a repeated key, so each VspMsgType holds
            // exactly one template. A second template under the same type here would abort the
            // rest of the load.
            this.vspMessageDictionary.Add(VspMsgType.HeartBeat, registerMessageRequest);

            // map start
            VspMessage mapStartMessageRequest = new VspMessage(VspMsgType.DynamicListRequest);
            // This template has no MSG_TYP pair. List name, separator, count and checksum are all
            // bracketed tokens, so it fixes the layout of the message and none of its values.
            mapStartMessageRequest.AddMessagePair("MSG_BEG", "VSP");
            mapStartMessageRequest.AddMessagePair("EXT", "[EXT]");
            mapStartMessageRequest.AddMessagePair("PW", "[PWD]");
            mapStartMessageRequest.AddMessagePair("LIST", "[LIST]");
            mapStartMessageRequest.AddMessagePair("SEP", "[SEP]");
            mapStartMessageRequest.AddMessagePair("COUNT", "[COUNT]");
            mapStartMessageRequest.AddMessagePair("CKSUM", "[CKSUM]");
            mapStartMessageRequest.AddMessagePair("MSG_END", "VSP");
            this.vspMessageDictionary.Add(VspMsgType.DynamicListRequest, mapStartMessageRequest);

            // 5151
            VspMessage shutDownMessageRequestResponse = new VspMessage(VspMsgType.Passthrough);
            shutDownMessageRequestResponse.AddMessagePair("MSG_BEG", "VSP");
            // MSG_TYP is itself a token here, so this one Passthrough template fixes no message
            // type of its own.
            shutDownMessageRequestResponse.AddMessagePair("MSG_TYP", "[MSG_TYP]");
            shutDownMessageRequestResponse.AddMessagePair("EXT", "[EXT]");
            shutDownMessageRequestResponse.AddMessagePair("PW", "[PWD]");
            shutDownMessageRequestResponse.AddMessagePair("MSG_END", "VSP");
            this.vspMessageDictionary.Add(VspMsgType.Passthrough, shutDownMessageRequestResponse);

            // 5656
            VspMessage upgradeMessageRequestResponse = new VspMessage(VspMsgType.EndpointRegister);
            upgradeMessageRequestResponse.AddMessagePair("MSG_BEG", "VSP");
            upgradeMessageRequestResponse.AddMessagePair("MSG_TYP", "5656");
            upgradeMessageRequestResponse.AddMessagePair("EXT", "[EXT]");
            upgradeMessageRequestResponse.AddMessagePair("TYPE", "VIP");
            // VER is a token rather than the appVersion computed above, so this template does not
            // carry the local version the way the HeartBeat template does.
            upgradeMessageRequestResponse.AddMessagePair("VER", "[VERSION]");
            upgradeMessageRequestResponse.AddMessagePair("PW", "[PWD]");
            upgradeMessageRequestResponse.AddMessagePair("MSG_END", "VSP");
            this.vspMessageDictionary.Add(VspMsgType.EndpointRegister, upgradeMessageRequestResponse);

            // phone audio volume control
            VspMessage phoneVolumeControlRequest = new VspMessage(VspMsgType.MpxVmcService);
            // Unlike the templates above, this one uses a different MSG_BEG/MSG_END marker pair.
            // Like the Passthrough template, it leaves MSG_TYP as a token.
            phoneVolumeControlRequest.AddMessagePair("MSG_BEG", "Juniper");
            phoneVolumeControlRequest.AddMessagePair("MSG_TYP", "[MSG_TYP]");
            phoneVolumeControlRequest.AddMessagePair("EXT", "[EXT]");
            phoneVolumeControlRequest.AddMessagePair("PW", "[PWD]");
            phoneVolumeControlRequest.AddMessagePair("MSG_END", "Juniper");
            this.vspMessageDictionary.Add(VspMsgType.MpxVmcService, phoneVolumeControlRequest);

            // wave file dynamic list
            VspMessage waveFileList = new VspMessage(VspMsgType.WaveBlock);
            // This is the only message template without EXT and PW pairs. It carries just its
            // begin and end markers and a type token.
            waveFileList.AddMessagePair("MSG_BEG", "WAV");
            waveFileList.AddMessagePair("MSG_TYP", "[MSG_TYP]");
            waveFileList.AddMessagePair("MSG_END", "WAV");
            this.vspMessageDictionary.Add(VspMsgType.WaveBlock, waveFileList);

            // Cleared only here, after the message templates are built. An exception while reading
            // versions above therefore leaves this catalog as it was, though the message catalog
            // is already emptied by then.
            this.dynamicListDictionary.Clear();

            // extensions
            DynamicListTemplate extensionDynamicList = new DynamicListTemplate(DynamicListType.ExtensionList);
            // Every list template follows the same steps. It is created for a DynamicListType,
            // then given a format and the "~" separator, then given columns in order, each with a
            // name, a data type and a default value. The template's own DynamicListType becomes
            // its dictionary key.
            extensionDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            extensionDynamicList.DynamicList.Seperator = "~";
            extensionDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            extensionDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            // PORT is the only Long column in this template and defaults to "0". Defaults are
            // written as strings for every column, whatever its data type.
            extensionDynamicList.DynamicList.Schema.Add(new DynamicListSchema("PORT", DynamicListDataType.Long, "0"));
            // EXTENSION is the column that IsValidExtension compares against.
            this.dynamicListDictionary.Add(extensionDynamicList.DynamicListType, extensionDynamicList);

            // departments
            DynamicListTemplate departmentDynamicList = new DynamicListTemplate(DynamicListType.DepartmentList);
            departmentDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            departmentDynamicList.DynamicList.Seperator = "~";
            // IsValidDepartment matches on this DEPARTMENT column.
            departmentDynamicList.DynamicList.Schema.Add(new DynamicListSchema("DEPARTMENT", DynamicListDataType.String, ""));
            departmentDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            departmentDynamicList.DynamicList.Schema.Add(new DynamicListSchema("TYPE", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(departmentDynamicList.DynamicListType, departmentDynamicList);

            // guest infos
            DynamicListTemplate guestInfoDynamicList = new DynamicListTemplate(DynamicListType.GuestInfoMBList);
            guestInfoDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            guestInfoDynamicList.DynamicList.Seperator = "~";
            // IsValidGuestInfoMailbox compares against this EXTENSION column, since this template
            // has no MAILBOX column.
            guestInfoDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            guestInfoDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(guestInfoDynamicList.DynamicListType, guestInfoDynamicList);

            // qas
            DynamicListTemplate qaDynamicList = new DynamicListTemplate(DynamicListType.QAMailboxList);
            qaDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            qaDynamicList.DynamicList.Seperator = "~";
            // IsValidQaMailbox compares against this EXTENSION column.
            qaDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            qaDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(qaDynamicList.DynamicListType, qaDynamicList);

            // system speed dials
            DynamicListTemplate systemSpeedDialDynamicList = new DynamicListTemplate(DynamicListType.SpeedDialList);
            systemSpeedDialDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            systemSpeedDialDynamicList.DynamicList.Seperator = "~";
            // LOCATION, not NUMBER, is the column IsValidSystemSpeedDial compares against.
            systemSpeedDialDynamicList.DynamicList.Schema.Add(new DynamicListSchema("LOCATION", DynamicListDataType.String, ""));
            systemSpeedDialDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            // The TelephoneNumber column defaults to ten zero digits, written as a string.
            systemSpeedDialDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NUMBER", DynamicListDataType.TelephoneNumber, "0000000000"));
            this.dynamicListDictionary.Add(systemSpeedDialDynamicList.DynamicListType, systemSpeedDialDynamicList);

            // cti apps
            DynamicListTemplate ctiAppsDynamicList = new DynamicListTemplate(DynamicListType.COLineList);
            ctiAppsDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            ctiAppsDynamicList.DynamicList.Seperator = "~";
            ctiAppsDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            ctiAppsDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(ctiAppsDynamicList.DynamicListType, ctiAppsDynamicList);

            // notifications
            DynamicListTemplate notificationsDynamicList = new DynamicListTemplate(DynamicListType.RemoteCabinetList);
            notificationsDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            notificationsDynamicList.DynamicList.Seperator = "~";
            notificationsDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            notificationsDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(notificationsDynamicList.DynamicListType, notificationsDynamicList);

            // paging
            DynamicListTemplate pagingDynamicList = new DynamicListTemplate(DynamicListType.TenantList);
            pagingDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            pagingDynamicList.DynamicList.Seperator = "~";
            pagingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            pagingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(pagingDynamicList.DynamicListType, pagingDynamicList);

            // aimed at
            DynamicListTemplate aimedAtDynamicList = new DynamicListTemplate(DynamicListType.TextMessagingIPList);
            aimedAtDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            aimedAtDynamicList.DynamicList.Seperator = "~";
            aimedAtDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            // This is the only IPAddress-typed column in the catalog. The IP columns of the other
            // templates are plain String.
            aimedAtDynamicList.DynamicList.Schema.Add(new DynamicListSchema("IP", DynamicListDataType.IPAddress, "127.0.0.0"));
            this.dynamicListDictionary.Add(aimedAtDynamicList.DynamicListType, aimedAtDynamicList);

            // reports
            DynamicListTemplate reportsDynamicList = new DynamicListTemplate(DynamicListType.AgentsList);
            reportsDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            reportsDynamicList.DynamicList.Seperator = "~";
            reportsDynamicList.DynamicList.Schema.Add(new DynamicListSchema("DEPARTMENT", DynamicListDataType.String, ""));
            // AGENTS is typed StringArray, unlike the single-valued String columns around it.
            reportsDynamicList.DynamicList.Schema.Add(new DynamicListSchema("AGENTS", DynamicListDataType.StringArray, ""));
            this.dynamicListDictionary.Add(reportsDynamicList.DynamicListType, reportsDynamicList);

            // reports admin
            DynamicListTemplate reportsAdminDynamicList = new DynamicListTemplate(DynamicListType.AgentsLoggedInList);
            reportsAdminDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            reportsAdminDynamicList.DynamicList.Seperator = "~";
            reportsAdminDynamicList.DynamicList.Schema.Add(new DynamicListSchema("DEPARTMENT", DynamicListDataType.String, ""));
            reportsAdminDynamicList.DynamicList.Schema.Add(new DynamicListSchema("AGENTS", DynamicListDataType.StringArray, ""));
            this.dynamicListDictionary.Add(reportsAdminDynamicList.DynamicListType, reportsAdminDynamicList);

            // reports employee
            DynamicListTemplate reportsEmployeeDynamicList = new DynamicListTemplate(DynamicListType.ACDManagersList);
            reportsEmployeeDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            reportsEmployeeDynamicList.DynamicList.Seperator = "~";
            reportsEmployeeDynamicList.DynamicList.Schema.Add(new DynamicListSchema("MANAGER", DynamicListDataType.String, ""));
            reportsEmployeeDynamicList.DynamicList.Schema.Add(new DynamicListSchema("DEPARTMENTS", DynamicListDataType.StringArray, ""));
            this.dynamicListDictionary.Add(reportsEmployeeDynamicList.DynamicListType, reportsEmployeeDynamicList);

            // real time data
            DynamicListTemplate realTimeDataDynamicList = new DynamicListTemplate(DynamicListType.ACDStatsList);
            realTimeDataDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            realTimeDataDynamicList.DynamicList.Seperator = "~";
            // This template has eleven columns, all typed String, which makes it the widest schema
            // in the catalog. Column names are kept exactly as written because rows are read by
            // these names.
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("DEPARTMENT", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("WAIT", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("QUEUE", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("AGENTS", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("ACDCALLS", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("PBXCALLS", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("SERVICELEVEL", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("ANWSERED", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("ABONDONED", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("AVGQUEUE", DynamicListDataType.String, ""));
            realTimeDataDynamicList.DynamicList.Schema.Add(new DynamicListSchema("UNKNOWN", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(realTimeDataDynamicList.DynamicListType, realTimeDataDynamicList);

            // voicemail
            DynamicListTemplate voicemailDynamicList = new DynamicListTemplate(DynamicListType.ServiceObserveList);
            voicemailDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            voicemailDynamicList.DynamicList.Seperator = "~";
            voicemailDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            voicemailDynamicList.DynamicList.Schema.Add(new DynamicListSchema("AGENTS", DynamicListDataType.StringArray, ""));
            this.dynamicListDictionary.Add(voicemailDynamicList.DynamicListType, voicemailDynamicList);

            // directory
            DynamicListTemplate directoryDynamicList = new DynamicListTemplate(DynamicListType.AbbreviatedDialingList);
            directoryDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            directoryDynamicList.DynamicList.Seperator = "~";
            directoryDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            // NUMBER is a plain String here, whereas the speed-dial template types its NUMBER
            // column as TelephoneNumber.
            directoryDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NUMBER", DynamicListDataType.String, ""));
            directoryDynamicList.DynamicList.Schema.Add(new DynamicListSchema("UNKNOWN", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(directoryDynamicList.DynamicListType, directoryDynamicList);

            // trunk groups
            DynamicListTemplate trunkGroupListDynamicList = new DynamicListTemplate(DynamicListType.CellularMgmtList);
            trunkGroupListDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            trunkGroupListDynamicList.DynamicList.Seperator = "~";
            trunkGroupListDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            trunkGroupListDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            trunkGroupListDynamicList.DynamicList.Schema.Add(new DynamicListSchema("PORT", DynamicListDataType.String, ""));
            trunkGroupListDynamicList.DynamicList.Schema.Add(new DynamicListSchema("SHAREDTRUNK", DynamicListDataType.String, ""));
            trunkGroupListDynamicList.DynamicList.Schema.Add(new DynamicListSchema("VIRTUALTRUNK", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(trunkGroupListDynamicList.DynamicListType, trunkGroupListDynamicList);

            // voip numberings
            DynamicListTemplate voipNumberingDynamicList = new DynamicListTemplate(DynamicListType.VideoAdapterList);
            // Enhanced format is used only by this template and the AscCardInfoList template;
            // every other list uses Standard.
            voipNumberingDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Enhanced;
            voipNumberingDynamicList.DynamicList.Seperator = "~";
            voipNumberingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            voipNumberingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
            voipNumberingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("MAC", DynamicListDataType.String, ""));
            voipNumberingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("IP", DynamicListDataType.String, ""));
            voipNumberingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("PORT", DynamicListDataType.String, ""));
            voipNumberingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("RFID", DynamicListDataType.String, ""));
            voipNumberingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("TYPE", DynamicListDataType.String, ""));
            voipNumberingDynamicList.DynamicList.Schema.Add(new DynamicListSchema("PW", DynamicListDataType.String, ""));
            this.dynamicListDictionary.Add(voipNumberingDynamicList.DynamicListType, voipNumberingDynamicList);

            // services
            DynamicListTemplate servicesDynamicList = new DynamicListTemplate(DynamicListType.AscCardInfoList);
            // This is the second of the two Enhanced-format templates; its MEDIA column is the one
            // StringArray field.
            servicesDynamicList.DynamicList.DynamicListFormat = DynamicListFormat.Enhanced;
            servicesDynamicList.DynamicList.Seperator = "~";
            servicesDynamicList.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
            servicesDynamicList.DynamicList.Schema.Add(new DynamicListSchema("IP", DynamicListDataType.String, ""));
            servicesDynamicList.DynamicList.Schema.Add(new DynamicListSchema("PW", DynamicListDataType.String, ""));
            servicesDynamicList.DynamicList.Schema.Add(new DynamicListSchema("MEDIA", DynamicListDataType.StringArray, ""));
            this.dynamicListDictionary.Add(servicesDynamicList.DynamicListType, servicesDynamicList);

            // VMGROUP, guest info/5-0-2, VMBROAD, guest info/5-0-4
            DynamicListTemplate broadcastMailboxList = new DynamicListTemplate(DynamicListType.GroupMailBoxList);
            broadcastMailboxList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            broadcastMailboxList.DynamicList.Seperator = "~";
            // GroupMailBoxList holds both broadcast and group mailboxes. IsValidBroadcastMailbox
            // and IsValidGroupMailbox tell them apart by the NAME prefix of each row rather than
            // by separate lists.
            broadcastMailboxList.DynamicList.Schema.Add(new DynamicListSchema("MAILBOX", DynamicListDataType.String, ""));
            // The two group-list lookups read this NAME value from a row as a string and test its
            // prefix.
            broadcastMailboxList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.StringArray, ""));
            this.dynamicListDictionary.Add(broadcastMailboxList.DynamicListType, broadcastMailboxList);

            // VMCASCADE, guest info/7-0-4-8
            DynamicListTemplate cascadeMailboxList = new DynamicListTemplate(DynamicListType.CascadeMemberList);
            cascadeMailboxList.DynamicList.DynamicListFormat = DynamicListFormat.Standard;
            cascadeMailboxList.DynamicList.Seperator = "~";
            // IsValidCascadeMailbox compares against this MAILBOX column.
            cascadeMailboxList.DynamicList.Schema.Add(new DynamicListSchema("MAILBOX", DynamicListDataType.String, ""));
            cascadeMailboxList.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.StringArray, ""));
            this.dynamicListDictionary.Add(cascadeMailboxList.DynamicListType, cascadeMailboxList);
        }

        #region Lookups
        /// <summary>
        /// Scans every row of the extension list and returns true on the first row whose EXTENSION
        /// field equals the argument. An empty list, or a value that no row holds, gives false. The
        /// row dictionary's keys are not used for the match, so the cost grows with the number of
        /// rows.
        /// </summary>
        public bool IsValidExtension(string extension)
        {
            // Throws KeyNotFoundException if LoadDictionaries has not run, because the outer
            // dictionary then has no ExtensionList entry.
            Dictionary<string, DynamicListRow> dl = this.DynamicListDictionary[DynamicListType.ExtensionList].DynamicList.DynamicListDataDictionary;
            foreach (DynamicListRow row in dl.Values)
            {
                // The comparison uses == and requires an exact match: " 101" or "0101" does not
                // equal "101".
                if (row.DynamicListRowDataDictionary["EXTENSION"] == extension)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same scan as IsValidExtension, but over the department list's DEPARTMENT
        /// column, and returns false for an empty list.
        /// </summary>
        public bool IsValidDepartment(string department)
        {
            Dictionary<string, DynamicListRow> dl = this.DynamicListDictionary[DynamicListType.DepartmentList].DynamicList.DynamicListDataDictionary;
            foreach (DynamicListRow row in dl.Values)
            {
                if (row.DynamicListRowDataDictionary["DEPARTMENT"] == department)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Guest-info mailboxes are matched on the EXTENSION column of the GuestInfoMBList rows.
        /// </summary>
        public bool IsValidGuestInfoMailbox(string guestInfoMailbox)
        {
            Dictionary<string, DynamicListRow> dl = this.DynamicListDictionary[DynamicListType.GuestInfoMBList].DynamicList.DynamicListDataDictionary;
            foreach (DynamicListRow row in dl.Values)
            {
                if (row.DynamicListRowDataDictionary["EXTENSION"] == guestInfoMailbox)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both conditions must hold on the same row. A mailbox listed with a NAME such as "GROUP
        /// 1" fails here even though its number exists, while "BROADCAST 1" passes. StartsWith with
        /// a single string argument compares using the current culture.
        /// </summary>
        public bool IsValidBroadcastMailbox(string broadcastMailbox)
        {
            Dictionary<string, DynamicListRow> dl = this.DynamicListDictionary[DynamicListType.GroupMailBoxList].DynamicList.DynamicListDataDictionary;
            foreach (DynamicListRow row in dl.Values)
            {
                if (row.DynamicListRowDataDictionary["MAILBOX"] == broadcastMailbox && row.DynamicListRowDataDictionary["NAME"].StartsWith("BROAD"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors IsValidBroadcastMailbox over the same list but accepts only rows whose NAME
        /// begins with "GROUP". The same mailbox number can therefore pass one check and fail the
        /// other.
        /// </summary>
        public bool IsValidGroupMailbox(string groupMailbox)
        {
            Dictionary<string, DynamicListRow> dl = this.DynamicListDictionary[DynamicListType.GroupMailBoxList].DynamicList.DynamicListDataDictionary;
            foreach (DynamicListRow row in dl.Values)
            {
                if (row.DynamicListRowDataDictionary["MAILBOX"] == groupMailbox && row.DynamicListRowDataDictionary["NAME"].StartsWith("GROUP"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches the argument against the QA list's EXTENSION column and returns false for an
        /// empty list.
        /// </summary>
        public bool IsValidQaMailbox(string qaMailbox)
        {
            Dictionary<string, DynamicListRow> dl = this.DynamicListDictionary[DynamicListType.QAMailboxList].DynamicList.DynamicListDataDictionary;
            foreach (DynamicListRow row in dl.Values)
            {
                if (row.DynamicListRowDataDictionary["EXTENSION"] == qaMailbox)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches on MAILBOX alone, with no NAME prefix test, unlike the two GroupMailBoxList
        /// checks above.
        /// </summary>
        public bool IsValidCascadeMailbox(string cascadeMailbox)
        {
            Dictionary<string, DynamicListRow> dl = this.DynamicListDictionary[DynamicListType.CascadeMemberList].DynamicList.DynamicListDataDictionary;
            foreach (DynamicListRow row in dl.Values)
            {
                if (row.DynamicListRowDataDictionary["MAILBOX"] == cascadeMailbox)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches on the LOCATION column. A value equal to some row's NUMBER but to no LOCATION
        /// returns false.
        /// </summary>
        public bool IsValidSystemSpeedDial(string systemSpeedDial)
        {
            Dictionary<string, DynamicListRow> dl = this.DynamicListDictionary[DynamicListType.SpeedDialList].DynamicList.DynamicListDataDictionary;
            foreach (DynamicListRow row in dl.Values)
            {
                if (row.DynamicListRowDataDictionary["LOCATION"] == systemSpeedDial)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// XmlIgnore leaves this catalog out of XmlSerializer output. An instance created by
        /// deserialization starts with the empty dictionary set by the field initializer, so
        /// LoadDictionaries must be called again.
        /// </summary>
        [XmlIgnore]
        public Dictionary<VspMsgType, VspMessage> VspMessageDictionary
        {
            // Returns the live dictionary rather than a copy, so changes a caller makes are seen
            // by this instance.
            get { return this.vspMessageDictionary; }
        }

        [XmlIgnore]
        public Dictionary<DynamicListType, DynamicListTemplate> DynamicListDictionary
        {
            // Every lookup above reads through this property, so templates a caller adds, removes
            // or replaces here change what those lookups report.
            get { return this.dynamicListDictionary; }
        }
        #endregion
    }
}
