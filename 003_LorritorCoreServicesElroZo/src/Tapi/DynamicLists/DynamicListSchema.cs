using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    /// <summary>
    /// One column of a dynamic list: its field name, data type and default value.
    /// </summary>
    [Serializable]
    public class DynamicListSchema
    {
        private string fieldName = "";
        private DynamicListDataType dataType = DynamicListDataType.String;
        private string defaultValue = "";

        public DynamicListSchema()
        {
        }

        public DynamicListSchema(string fieldName, DynamicListDataType dataType, string defaultValue)
        {
            this.fieldName = fieldName;
            this.dataType = dataType;
            this.defaultValue = defaultValue;
        }

        public string FieldName
        {
            get { return this.fieldName; }
            set { this.fieldName = value; }
        }

        public DynamicListDataType DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }

        public string DefaultValue
        {
            get { return this.defaultValue; }
            set { this.defaultValue = value; }
        }
    }
}
