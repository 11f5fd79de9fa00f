/*
 * Adapts the shared audit repository to SQL Server syntax. It supplies TOP(n) in place of a limit
 * clause, a SELECT that reads with the NOLOCK table hint, and a DELETE that picks its rows through
 * a common table expression. It also sets a chunk size of 10,000. The explicit interface members
 * pass straight through to the base class.
 */
using System.Collections.Generic;
using Dapper;
using System.Data.Common;
using System.Dynamic;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.SqlClient
{
    public class SqlClientAuditRepository : AuditRepository, IAuditRepository, IRepository
    {
        protected override string GetLimitClause(int count)
        {
            // A count of zero or less gives null, so the interpolated select gets no row cap.
            if (count <= 0)
            {
                return null;
            }

            return $"TOP({count})";
        }

        protected override string GetSelectSql(string what, string from, string where = null,
            string orderBy = null, string limit = null)
        {
            // TOP must come before the column list, so limit is placed right after SELECT. For
            // example, limit "TOP(5)", what "Id" and from "AUDITLOG" give "SELECT TOP(5) Id FROM
            // AUDITLOG (NOLOCK)", with a null where and orderBy turning into empty text.
            return
                $"SELECT {limit} {what} FROM {from} (NOLOCK) {where} {orderBy}";
        }

        protected override string GetDeleteSql(string from, string where = null, string orderBy = null,
            string limit = null, string what = null)
        {
            var selection = GetSelectSql(what, from, where, orderBy, limit);
            // The CTE chooses the rows, using the limit and order, and the DELETE removes the rows
            // whose value is in that choice. For the IN test to work, `what` must name a single
            // column, such as Id.
            return $@"WITH F_{from} AS ({selection}) DELETE FROM {from} WHERE {what} IN (SELECT {what} FROM F_{from})";
        }

        public override int GetChunkSize()
        {
            return 10_000;
        }

        IList<ExternalAuditRecord> IAuditRepository.GetAuditRecords(AuditQueryFilter auditQueryFilter, DbConnection connection, DbTransaction transaction)
        {
            return base.GetAuditRecords(auditQueryFilter, connection, transaction);
        }

        DbSyncInfo IAuditRepository.GetDbSyncInfo(string systemId, DbConnection connection, DbTransaction transaction)
        {
            return base.GetDbSyncInfo(systemId, connection, transaction);
        }

        void IAuditRepository.UpdateDbSyncInfo(DbSyncInfo dbSyncInfo, DbConnection connection, DbTransaction transaction)
        {
            base.UpdateDbSyncInfo(dbSyncInfo, connection, transaction);
        }

        IList<DbDetails> IRepository.GetDbDetails(DbConnection connection, DbTransaction transaction)
        {
            return base.GetDbDetails(connection, transaction);
        }
    }
}
