/*
 * Adapts the shared audit repository to PostgreSQL. It overrides only how delete statements are
 * built. Its explicit interface implementations forward unchanged to the base-class methods for
 * audit records, sync info and database details.
 */
using System.Collections.Generic;
using System.Data.Common;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Postgres
{
    public class PostgresAuditRepository : AuditRepository, IAuditRepository
    {
        protected override string GetDeleteSql(string from, string where = null, string orderBy = null, string limit = null, string what = null)
        {
            var select = GetSelectSql(what, from, where, orderBy, limit);
            // PostgreSQL's DELETE accepts no ORDER BY or LIMIT, so the full SELECT goes into a CTE
            // and rows are deleted by matching the column named in what. For example, from
            // AUDITLOG with what Id gives WITH F_AUDITLOG AS (...) DELETE FROM AUDITLOG WHERE Id
            // IN (SELECT Id FROM F_AUDITLOG). The what argument must name a column.
            return $"WITH F_{from} AS ({select}) DELETE FROM {from} WHERE {what} IN (SELECT {what} FROM F_{from})";
        }
        #region refactoring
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
        #endregion
    }
}
