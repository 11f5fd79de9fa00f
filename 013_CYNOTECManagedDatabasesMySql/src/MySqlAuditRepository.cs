/*
 * Adapts the shared AuditRepository logic to MySQL. It fixes the chunk size at 1000 and exposes
 * the base class's query and update methods through explicit IAuditRepository and IRepository
 * implementations. Each of these implementations forwards its arguments unchanged.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Dynamic;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.MySql
{
    public class MySqlAuditRepository : AuditRepository, IAuditRepository
    {
        public override int GetChunkSize()
        {
            return 1000;
        }
        
        /// <summary>
        /// Explicit interface members are callable only through an IAuditRepository or IRepository
        /// reference; each one simply passes its filter, connection and transaction on to the
        /// inherited method.
        /// </summary>
        IList<ExternalAuditRecord> IAuditRepository.GetAuditRecords(AuditQueryFilter auditQueryFilter,
            DbConnection connection, DbTransaction transaction)
        {
            return GetAuditRecords(auditQueryFilter, connection, transaction);
        }

        DbSyncInfo IAuditRepository.GetDbSyncInfo(string systemId, DbConnection connection,
            DbTransaction transaction)
        {
            return GetDbSyncInfo(systemId, connection, transaction);
        }

        void IAuditRepository.UpdateDbSyncInfo(DbSyncInfo dbSyncInfo, DbConnection connection,
            DbTransaction transaction)
        {
            UpdateDbSyncInfo(dbSyncInfo, connection, transaction);
        }

        IList<DbDetails> IRepository.GetDbDetails(DbConnection connection, DbTransaction transaction)
        {
            return GetDbDetails(connection, transaction);
        }
    }
}
