/*
 * Client-side schema model: a version plus a list of tables, whose fields carry only an id, a
 * type, a display name, an alias and a system flag. The nested constant classes name the built-in
 * master and detail tables and their fixed field ids. GetDataChannelIdField builds the data
 * channel field with an integer type.
 */
using System;
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    public class DataSchema
    {
        public int Version { get; set; }
        
        public List<DataTable> Tables { get; } = new List<DataTable>();

        /// <summary>
        /// Returns a new instance on each call, so a caller can set its DisplayName without
        /// changing other copies; its Id equals MasterTable.DataChannelIdFieldId.
        /// </summary>
        public static DataField GetDataChannelIdField()
        {
            return new DataField
            {
                DataType = DataType.Integer,
                Id = "E7772AC3-80B3-445A-A1B8-B19CDA5BE389",
                IsSystem = true
            };
        }

        public static class DetailTable
        {
            public const string TableName = "RecordDetail";
            public const string TimeFieldId = "21D6E5F4-9E8A-441B-99A8-02A9891FAAFA";
            public const string IdFieldId = "05BBA2EE-556B-4AF5-86EB-76B3F9DA3583";
            public const string MasterRecordIdFieldId = "9F7DE4C4-8471-4CD2-A914-BFE534130C14";
        }

        public static class MasterTable
        {
            public const string TableName = "Record";
            public const string IdFieldId = "A6A606EB-17DD-479C-9234-939A5E747615";
            public const string StartTimeFieldId = "DD022F56-FF98-452A-851C-6D262EF2E0FD";
            public const string EndTimeFieldId = "49B2AA60-714B-4F1C-B476-3F60861A065D";
            public const string DataChannelIdFieldId = "E7772AC3-80B3-445A-A1B8-B19CDA5BE389";
        }
    }
    public class DataField
    {
        public string Id { get; set; }
        public DataType DataType { get; set; }
        public string DisplayName { get; set; }
        public string Alias { get; set; }
        public bool IsSystem { get; set; }
    }
}
