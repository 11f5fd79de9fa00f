using System.Collections.Generic;
using AuditData;
using CentralServer.Audit;

namespace AuditData
{
    /// <summary>
    /// One record of the central server's audit database. Timestamp is a UTC OLE Automation date;
    /// ConnectionType 0 marks an event of the server itself, any other value a user connection.
    /// The numbered fields carry the event's details.
    /// </summary>
    public class AuditRecord
    {
        public long Id { get; set; }
        public double Timestamp { get; set; }
        public int EventId { get; set; }
        public int ServerResourceId { get; set; }
        public string UserName { get; set; }
        public int ConnectionType { get; set; }
        public string RemoteAddress { get; set; }
        public int Result { get; set; }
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
    }

    /// <summary>
    /// The central server's audit event ids. Their names are defined by the central server, which is
    /// not in this repository, so an id formats as its number.
    /// </summary>
    public enum EventType
    {
    }

    /// <summary>
    /// The kinds of user connection an audit record names (AuditRecord.ConnectionType). Defined by the
    /// central server, so a kind formats as its number.
    /// </summary>
    public enum UserConnectionTypes
    {
    }
}

namespace CentralServer.Audit
{
    public enum SourceDatabase
    {
        Primary
    }

    public enum AuditRecordsOrder
    {
        AscendingTimestamp
    }

    /// <summary>
    /// Which records to read: of the given event types, either in the DateFrom..DateTo range (OLE
    /// Automation dates, UTC) or with an id of at least MinId.
    /// </summary>
    public class AuditRecordsFilter
    {
        public AuditRecordsOrder OrderBy { get; set; }
        public List<int> Events { get; set; }
        public double DateFrom { get; set; }
        public double DateTo { get; set; }
        public long MinId { get; set; }
    }

    /// <summary>AddLastId asks for the id of the newest record in the database in the response.</summary>
    public class AuditRecordsRequest
    {
        public SourceDatabase Source { get; set; }
        public AuditRecordsFilter Filter { get; set; }
        public bool AddLastId { get; set; }
    }

    /// <summary>Records is null when no record matched.</summary>
    public class AuditRecordsResponse
    {
        public long LastId { get; set; }
        public List<AuditRecord> Records { get; set; }
    }
}

namespace AuditDb
{
    /// <summary>The central server's audit database, as it hands it to the services it hosts.</summary>
    public interface IAuditDb
    {
        void GetAuditRecords(AuditRecordsRequest request, out AuditRecordsResponse response);
    }
}
