// Stand-in for SQL Server: turns the T-SQL forms part 010 sends into PostgreSQL.
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    internal static class TSql
    {
        private static readonly (Regex Pattern, string Replacement)[] Rewrites =
        {
            (new Regex(@"\bBIGINT\s+IDENTITY(\s*\(\s*\d+\s*,\s*\d+\s*\))?", RegexOptions.IgnoreCase), "BIGSERIAL"),
            (new Regex(@"\bUNIQUEIDENTIFIER\b", RegexOptions.IgnoreCase), "UUID"),
            (new Regex(@"\bNVARCHAR\b", RegexOptions.IgnoreCase), "VARCHAR"),
            (new Regex(@"\bFLOAT\b", RegexOptions.IgnoreCase), "DOUBLE PRECISION"),
            (new Regex(@"\(\s*NOLOCK\s*\)", RegexOptions.IgnoreCase), ""),
            // A column list that ends in a comma, which SQL Server accepts.
            (new Regex(@",(\s*)\)"), "$1)"),
            // SQL Server's default collation compares without case.
            (new Regex(@"\bLIKE\b", RegexOptions.IgnoreCase), "ILIKE"),
            // READ_COMMITTED_SNAPSHOT: PostgreSQL's read committed reads a snapshot per statement.
            (new Regex(@"SELECT\s+is_read_committed_snapshot_on\s+FROM\s+sys\.databases\s+WHERE\s+name\s*=\s*(@\w+)", RegexOptions.IgnoreCase),
                "SELECT CASE WHEN current_setting('default_transaction_isolation') = 'read committed' THEN 1 ELSE 0 END FROM pg_database WHERE datname = $1")
        };

        private static readonly Regex Top = new Regex(@"\bTOP\s*(?:\(\s*(\d+)\s*\)|(\d+))", RegexOptions.IgnoreCase);

        public static string ToPostgres(string sql)
        {
            foreach (var (pattern, replacement) in Rewrites)
            {
                sql = pattern.Replace(sql, replacement);
            }

            // TOP n leaves its SELECT, and LIMIT n goes to the end of that SELECT: before the
            // parenthesis that closes its subquery, the statement's semicolon or the end.
            for (var match = Top.Match(sql); match.Success; match = Top.Match(sql))
            {
                var limit = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
                var text = new StringBuilder(sql).Remove(match.Index, match.Length);
                var end = match.Index;
                for (var depth = 0; end < text.Length; end++)
                {
                    var c = text[end];
                    if (c == '(')
                        depth++;
                    else if (c == ')' && depth-- == 0 || c == ';' && depth == 0)
                        break;
                }

                sql = text.Insert(end, $" LIMIT {limit} ").ToString();
            }

            return sql;
        }
    }
}
