using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace CYNOTECManagedDatabases.Data
{
    /// <summary>One row of DBDETAILS: which database this is and its schema version.</summary>
    [Table("DBDETAILS")]
    public class DbDetails
    {
        public string DbId { get; set; }

        public int DbVersion { get; set; }
    }

    /// <summary>One row of DbSequences (NumericValue) or DbValues (TextValue).</summary>
    public class DbValueRecord
    {
        public string Field { get; set; }

        public long NumericValue { get; set; }

        public string TextValue { get; set; }
    }

    /// <summary>One row of DBSYNCINFO: the last audit record a system has written.</summary>
    [Table("DBSYNCINFO")]
    public class DbSyncInfo
    {
        public string SystemId { get; set; }

        public long RefId { get; set; }

        public double Time { get; set; }
    }

    /// <summary>One row of AUDITLOG. Id is the table's own identity; RefId is the server's record id.</summary>
    [Table("AUDITLOG")]
    public class ExternalAuditRecord
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }
        public long RefId { get; set; }
        public double Time { get; set; }
        public int Class { get; set; }
        public int Subclass { get; set; }
        public int Event { get; set; }
        public int Severity { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int ResourceId1 { get; set; }
        public string ResourceTitle1 { get; set; }
        public int ResourceId2 { get; set; }
        public string ResourceTitle2 { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public int Number1 { get; set; }
        public int Number2 { get; set; }
        public int Number3 { get; set; }
        public double Date1 { get; set; }
        public double Date2 { get; set; }
        public double Date3 { get; set; }
        public int ServerId { get; set; }
        public int ConnectionId { get; set; }
        public int ConnectionType { get; set; }
        public string RemoteAddress { get; set; }
        public int Result { get; set; }
    }

    public class AuditQueryFilter
    {
        /// <summary>0 or less reads every record.</summary>
        public int Limit { get; set; }
    }

    [Flags]
    public enum VAHistoryRecordType
    {
        None = 0,
        Default = None,
        VAHistoryRecordTypeUnknown = None,
        LicensePlate = 1,
        Face = 2
    }

    /// <summary>One row of Records (channel kept in the row) with the assets joined to it.</summary>
    [Table("Records")]
    public class VAHistoryRecord
    {
        public long Id { get; set; }
        public string Value { get; set; }
        public string NormValue { get; set; }
        public string Attributes { get; set; }
        public double Time { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double W { get; set; }
        public double H { get; set; }
        public Guid ChannelUid { get; set; }
        public string ChannelTitle { get; set; }
        public int RecordType { get; set; }

        [NotMapped]
        public List<VAHistoryAsset> Assets { get; set; } = new List<VAHistoryAsset>();
    }

    /// <summary>One row of VAHistoryAssets: a tag on a record.</summary>
    [Table("VAHistoryAssets")]
    public class VAHistoryAsset
    {
        public long VAHistoryRecord_Id { get; set; }
        public string Tag { get; set; }
        public int Color { get; set; }
        public Guid Uid { get; set; }
    }

    /// <summary>One row of Records where the channel is a row of Channels.</summary>
    [Table("Records")]
    public class Record
    {
        public long Id { get; set; }
        public string Value { get; set; }
        public string NormValue { get; set; }
        public string Attributes { get; set; }
        public double Time { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double W { get; set; }
        public double H { get; set; }
        public long ChannelId { get; set; }
    }

    /// <summary>One row of RecordTags: a row of Tags on a record.</summary>
    [Table("RecordTags")]
    public class RecordTag
    {
        public long RecordId { get; set; }
        public long TagId { get; set; }
    }

    public class VAHistoryQueryFilter
    {
        public enum AttrMode
        {
            And = 0,
            AttrModeAnd = And,
            Or = 1,
            AttrModeOr = Or
        }

        /// <summary>Asset (tag) uids; a record matches when it carries any of them.</summary>
        public Guid[] Tags { get; set; }

        public Guid[] Channels { get; set; }

        /// <summary>Exclusive lower time bound; 0 means none.</summary>
        public double From { get; set; }

        /// <summary>Exclusive upper time bound; 0 means none.</summary>
        public double Till { get; set; }

        /// <summary>Part of the value to look for.</summary>
        public string Name { get; set; }

        /// <summary>Part of the normalized value to look for; wins over Name.</summary>
        public string NameNorm { get; set; }

        public VAHistoryRecordType RecordType { get; set; }

        /// <summary>Words to look for in Attributes, joined by AttributesMode.</summary>
        public List<string> AttributesList { get; set; }

        public AttrMode AttributesMode { get; set; }

        /// <summary>0 or less returns every matching record.</summary>
        public int Limit { get; set; }

        public bool HasAttributes => AttributesList?.Count > 0;

        public string SearchName() => ToPattern(Name);

        public string SearchNameNorm() => ToPattern(NameNorm);

        public VAHistoryQueryFilter Clone()
        {
            var clone = (VAHistoryQueryFilter)MemberwiseClone();
            clone.Tags = Tags?.ToArray();
            clone.Channels = Channels?.ToArray();
            clone.AttributesList = AttributesList?.ToList();
            return clone;
        }

        private static string ToPattern(string text) => string.IsNullOrWhiteSpace(text) ? null : $"%{text.Trim()}%";
    }

    public class VAStoredChannelInfo
    {
        public Guid ChannelGuid { get; set; }

        public VAHistoryRecordType RecordTypes { get; set; }
    }

    public class VAStoredChannelsResponse
    {
        public List<VAStoredChannelInfo> ChannelInfos { get; set; }

        public Guid InstanceUid { get; set; }
    }
}
