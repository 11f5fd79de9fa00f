using System.Collections.Generic;
using CYNOTECManagedDatabases.Serialization;

namespace CYNOTECManagedDatabases
{
    /// <summary>
    /// What the server calls on the audit database plug-in.
    /// </summary>
    public interface IAuditDatabase
    {
        void SetConfiguration(DatabaseConfiguration config);

        string TestConfiguration(string data);

        AuditSyncInfo GetLastSyncInfo();

        void InsertRecords(List<AuditRecord> records);

        List<AuditRecord> GetRecords(AuditRecordFilter auditRecordFilter, out bool isLimitExceeded);

        void Terminate();
    }

    /// <summary>
    /// Implemented by the server: told when the database connects, and when it fails or disconnects.
    /// </summary>
    public interface IDatabaseEventHandler
    {
        void OnConnectionStateChanged(bool isConnected, string message);
    }
}
