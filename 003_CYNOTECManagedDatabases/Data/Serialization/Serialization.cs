using System;
using System.Collections.Generic;
using CYNOTECManagedDatabases.Data;
using Newtonsoft.Json;

namespace CYNOTECManagedDatabases.Serialization
{
    public enum DatabaseType
    {
        Postgres,
        MySql,
        SqlClient,
        Sqlite
    }

    public enum DatabaseCommandRequestType
    {
        Connect,
        Test,
        CreateSchema,
        ResetSchema
    }

    /// <summary>The configuration the server applies; ConfigurationData is the serialized backend settings.</summary>
    public class DatabaseConfiguration
    {
        public bool IsEnabled { get; set; }

        public string ConfigurationData { get; set; }

        public string SystemId { get; set; }
    }

    public class AuditConfiguration
    {
        /// <summary>0 keeps records of any age.</summary>
        public int MaxDaysToKeep { get; set; }

        /// <summary>0 keeps any number of records.</summary>
        public long MaxRecordsToKeep { get; set; }

        public string ConnectionString { get; set; }

        public DatabaseType DatabaseType { get; set; }
    }

    /// <summary>An admin command run against the given configuration, apart from the live session.</summary>
    public class AuditCommandRequest
    {
        public DatabaseCommandRequestType RequestType { get; set; }

        public Guid RequestGuid { get; set; }

        public AuditConfiguration Configuration { get; set; }
    }

    /// <summary>Result 0 is success, -999 a reachable database with an invalid schema, else an HResult.</summary>
    public class CommandResponse
    {
        public Guid RequestGuid { get; set; }

        public int Result { get; set; }

        public string Message { get; set; }

        public string Log { get; set; }

        public Dictionary<string, object> Data { get; set; }
    }

    public class DatabaseInfo
    {
        public bool IsValid { get; set; }

        public string Name { get; set; }

        public string DbId { get; set; }

        public int DbVersion { get; set; }

        public int RequiredVersion { get; set; }
    }

    /// <summary>An audit record as the server keeps it; Id is the server's record id, Time a UTC OLE date.</summary>
    public class AuditRecord
    {
        public long Id { get; set; }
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

    public class AuditRecordFilter
    {
        public int Limit { get; set; }
    }

    /// <summary>The last record the external database holds for this system.</summary>
    public class AuditSyncInfo
    {
        public long RefId { get; set; }

        public double Time { get; set; }
    }

    public static class Serializer
    {
        public static string Serialize(object value) => JsonConvert.SerializeObject(value);

        public static T Deserialize<T>(string data) => JsonConvert.DeserializeObject<T>(data);
    }

    public static class Extensions
    {
        public static AuditSyncInfo ToAuditSyncInfo(this DbSyncInfo info) => new AuditSyncInfo { RefId = info.RefId, Time = info.Time };

        public static AuditQueryFilter ToAuditRecordFilter(this AuditRecordFilter filter) => new AuditQueryFilter { Limit = filter.Limit };

        public static ExternalAuditRecord ToExternalAuditRecord(this AuditRecord r) => new ExternalAuditRecord
        {
            RefId = r.Id, Time = r.Time, Class = r.Class, Subclass = r.Subclass, Event = r.Event, Severity = r.Severity,
            UserId = r.UserId, UserName = r.UserName, ResourceId1 = r.ResourceId1, ResourceTitle1 = r.ResourceTitle1,
            ResourceId2 = r.ResourceId2, ResourceTitle2 = r.ResourceTitle2, Text1 = r.Text1, Text2 = r.Text2, Text3 = r.Text3,
            Number1 = r.Number1, Number2 = r.Number2, Number3 = r.Number3, Date1 = r.Date1, Date2 = r.Date2, Date3 = r.Date3,
            ServerId = r.ServerId, ConnectionId = r.ConnectionId, ConnectionType = r.ConnectionType,
            RemoteAddress = r.RemoteAddress, Result = r.Result
        };

        public static AuditRecord ToAuditRecord(this ExternalAuditRecord r) => new AuditRecord
        {
            Id = r.RefId, Time = r.Time, Class = r.Class, Subclass = r.Subclass, Event = r.Event, Severity = r.Severity,
            UserId = r.UserId, UserName = r.UserName, ResourceId1 = r.ResourceId1, ResourceTitle1 = r.ResourceTitle1,
            ResourceId2 = r.ResourceId2, ResourceTitle2 = r.ResourceTitle2, Text1 = r.Text1, Text2 = r.Text2, Text3 = r.Text3,
            Number1 = r.Number1, Number2 = r.Number2, Number3 = r.Number3, Date1 = r.Date1, Date2 = r.Date2, Date3 = r.Date3,
            ServerId = r.ServerId, ConnectionId = r.ConnectionId, ConnectionType = r.ConnectionType,
            RemoteAddress = r.RemoteAddress, Result = r.Result
        };
    }
}
