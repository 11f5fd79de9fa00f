/*
 * Serves IAuditRepository and IRepository through explicit implementations. Each one passes its
 * filter, connection and transaction unchanged to the inherited AuditRepository method of the same
 * name.
 */
using System.Collections.Generic;
using System.Data.Common;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Sqlite
{
    public class SqliteRepositoryAudit : AuditRepository, IAuditRepository, IRepository
    {
        public SqliteRepositoryAudit()
        {
        }

        /// <summary>
        /// An explicit interface member cannot be called by its simple name, so this call binds to
        /// the inherited method and does not recurse.
        /// </summary>
        IList<ExternalAuditRecord> IAuditRepository.GetAuditRecords(AuditQueryFilter auditQueryFilter, DbConnection connection, DbTransaction transaction)
        {
            return GetAuditRecords(auditQueryFilter, connection, transaction);
        }

        DbSyncInfo IAuditRepository.GetDbSyncInfo(string systemId, DbConnection connection, DbTransaction transaction)
        {
            return GetDbSyncInfo(systemId, connection, transaction);
        }

        void IAuditRepository.UpdateDbSyncInfo(DbSyncInfo dbSyncInfo, DbConnection connection, DbTransaction transaction)
        {
            UpdateDbSyncInfo(dbSyncInfo, connection, transaction);
        }

        IList<DbDetails> IRepository.GetDbDetails(DbConnection connection, DbTransaction transaction)
        {
            return GetDbDetails(connection, transaction);
        }
    }
}
