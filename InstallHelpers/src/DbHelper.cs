using System;
using System.Data.SQLite;

namespace InstallHelpers
{
    /// <summary>Reads the schema version and the server identity of the server's SQLite configuration databases,
    /// opened read-only.</summary>
    public static class DbHelper
    {
        /// <summary>DBDetails.DbVersion; throws when the database or the value cannot be read.</summary>
        public static int GetDbVersion(string path)
        {
            return ReadInt(path, "SELECT DbVersion FROM DBDetails");
        }

        /// <summary>ServerConfiguration.ResourceId: 0 for a configuration no server has taken yet (clean); throws
        /// when it cannot be read.</summary>
        public static int IsDbClean(string path)
        {
            return ReadInt(path, "SELECT ResourceId FROM ServerConfiguration");
        }

        private static int ReadInt(string path, string sql)
        {
            using (var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path, ReadOnly = true, FailIfMissing = true }.ToString()))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                {
                    var value = command.ExecuteScalar();
                    if (value == null || value is DBNull)
                        throw new InvalidOperationException("No value for '" + sql + "' in " + path);
                    return Convert.ToInt32(value);
                }
            }
        }
    }
}
