using System;
using System.Collections.Generic;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;

namespace Lorritor.CoreServices.BrivaZo
{
    /// <summary>
    /// Requests one dynamic list from the switch and assembles its reply, which may come in several
    /// DynamicListResponse messages, into a DynamicList.
    /// </summary>
    /// <remarks>
    /// A reply message carries LIST (the list type number), STATUS and one DATA pair per record.
    /// STATUS "1" is the first part, "2" a middle part, "4" the last part and "5" a reply in one
    /// message; "1" and "5" start the list afresh. A record holds the fields of the schema in order,
    /// each followed by the list's separator ("~"); a List field takes the rest of the record, its
    /// items joined with '|'. An empty field gets the schema's default. Rows are keyed by their
    /// first field.
    /// </remarks>
    public class DynamicListTemplate
    {
        private DynamicList dynamicList = new DynamicList();
        private string messageSeq = "";

        public DynamicListTemplate(DynamicListType dynamicListType)
        {
            dynamicList.DynamicListType = dynamicListType;
        }

        /// <summary>
        /// The list type a reply message is for, or Unknown when LIST is missing or not a number.
        /// </summary>
        public static DynamicListType GetMessageDynamicListType(VspMessage vspMessage)
        {
            DynamicListType listType = DynamicListType.Unknown;
            int listNumber = 0;
            if (int.TryParse(vspMessage.GetMessageValue("LIST"), out listNumber))
            {
                listType = (DynamicListType)listNumber;
            }
            return listType;
        }

        /// <summary>
        /// Adds the records of one reply message to the list.
        /// </summary>
        public void ProcessDynamicListMessage(VspMessage vspMessage)
        {
            string status = vspMessage.GetMessageValue("STATUS");
            if (status == "1" || status == "5")
            {
                dynamicList.DynamicListDataDictionary.Clear();
            }
            messageSeq = status;

            for (int i = 0; i + 1 < vspMessage.Messages.Count; i += 2)
            {
                if ((string)vspMessage.Messages[i] == "DATA")
                {
                    AddRecord((string)vspMessage.Messages[i + 1]);
                }
            }
        }

        private void AddRecord(string record)
        {
            if (string.IsNullOrEmpty(record) || dynamicList.Schema.Count == 0)
            {
                return;
            }

            string[] fields = record.Split(new string[] { dynamicList.Seperator }, StringSplitOptions.None);
            int fieldCount = fields.Length;
            // The separator that ends the last field leaves one empty item behind.
            if (record.EndsWith(dynamicList.Seperator))
            {
                fieldCount--;
            }

            DynamicListRow row = new DynamicListRow();
            for (int i = 0; i < dynamicList.Schema.Count; i++)
            {
                DynamicListSchema schema = (DynamicListSchema)dynamicList.Schema[i];
                string value = "";
                if (schema.DataType == DynamicListDataType.StringArray)
                {
                    if (i < fieldCount)
                    {
                        value = string.Join("|", fields, i, fieldCount - i);
                    }
                }
                else if (i < fieldCount)
                {
                    value = fields[i].Trim();
                }

                if (string.IsNullOrEmpty(value))
                {
                    value = schema.DefaultValue;
                }
                row.DynamicListRowDataDictionary[schema.FieldName] = value;
            }

            DynamicListSchema keySchema = (DynamicListSchema)dynamicList.Schema[0];
            dynamicList.DynamicListDataDictionary[row.DynamicListRowDataDictionary[keySchema.FieldName]] = row;
        }

        /// <summary>
        /// True once the last part of a reply has been added.
        /// </summary>
        public bool IsComplete()
        {
            return (messageSeq == "4" || messageSeq == "5");
        }

        /// <summary>
        /// Asks the switch for the list again; the rows held stay until the reply starts.
        /// </summary>
        public void Refresh()
        {
            VspMessage request = (VspMessage)CoreTelephony.VspDynamicListMessage.Clone();
            request.SetMessageValue("LIST", ((int)dynamicList.DynamicListType).ToString());
            request.SetMessageValue("SEP", dynamicList.Seperator);
            request.SetMessageValue("COUNT", dynamicList.DynamicListDataDictionary.Count.ToString());
            request.SetMessageValue("CKSUM", "0");
            CoreTelephony.QueueVspMessage(request);
            Log.OutputDebug("Request Dynamic List - " + dynamicList.DynamicListType.ToString());
        }

        /// <summary>
        /// Drops the rows held and asks the switch for the whole list.
        /// </summary>
        public void RefreshAll()
        {
            dynamicList.DynamicListDataDictionary.Clear();
            messageSeq = "";
            Refresh();
        }

        public DynamicList DynamicList
        {
            get { return dynamicList; }
        }

        public DynamicListType DynamicListType
        {
            get { return dynamicList.DynamicListType; }
        }

        /// <summary>
        /// STATUS of the last reply message added.
        /// </summary>
        public string MessageSeq
        {
            get { return messageSeq; }
        }
    }
}
