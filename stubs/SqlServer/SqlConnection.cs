// Stand-in for System.Data.SqlClient (SQL Server can't run here): SqlConnection opens the PostgreSQL
// server named by the SQL Server connection string (Server=host[,port]; port 5432 unless given) and
// runs the T-SQL it is sent through TSql.ToPostgres. Only the members part 010 and Dapper use.
using System.Data.Common;
using Npgsql;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        private readonly NpgsqlConnection _connection;

        private string _connectionString;

        public SqlConnection(string connectionString)
        {
            _connection = new NpgsqlConnection();
            ConnectionString = connectionString;
        }

        internal NpgsqlConnection Postgres => _connection;

        public override string ConnectionString
        {
            // Gives back the string exactly as it was set, password included, even after Open;
            // SqlClient drops the password once the connection opens unless Persist Security Info
            // is true.
            get => _connectionString;
            set
            {
                _connectionString = value;
                _connection.ConnectionString = ToPostgres(value);
            }
        }

        public override string Database => _connection.Database;

        public override string DataSource => _connection.DataSource;

        public override string ServerVersion => _connection.ServerVersion;

        public override ConnectionState State => _connection.State;

        public override void Open() => _connection.Open();

        public override void Close() => _connection.Close();

        public override void ChangeDatabase(string databaseName) => _connection.ChangeDatabase(databaseName);

        public override DataTable GetSchema(string collectionName) => _connection.GetSchema(collectionName);

        /// <summary>Snapshot isolation is refused, as in a database whose ALLOW_SNAPSHOT_ISOLATION is off (SQL Server's default).</summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (isolationLevel == IsolationLevel.Snapshot)
                throw new InvalidOperationException($"Snapshot isolation transaction failed accessing database '{Database}' because snapshot isolation is not allowed in this database. Use ALTER DATABASE to allow snapshot isolation.");
            return new SqlTransaction(this, _connection.BeginTransaction(isolationLevel), isolationLevel);
        }

        protected override DbCommand CreateDbCommand() => new SqlCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _connection.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>The SQL Server keywords 010's connection strings use, as Npgsql's.</summary>
        private static string ToPostgres(string connectionString)
        {
            var source = new DbConnectionStringBuilder { ConnectionString = connectionString ?? "" };
            var target = new NpgsqlConnectionStringBuilder();

            foreach (string key in source.Keys)
            {
                var value = Convert.ToString(source[key]);
                // Any keyword not matched below is dropped without error. Settings SqlClient
                // honours, such as Integrated Security or Encrypt, have no effect here, and a
                // keyword SqlClient would reject as unknown is accepted.
                switch (key.ToLowerInvariant())
                {
                    case "server":
                    case "data source":
                    case "address":
                    case "addr":
                        var server = value.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase) ? value.Substring(4) : value;
                        var comma = server.IndexOf(',');
                        // A named instance after a backslash stays part of the host name, whereas
                        // SqlClient resolves it as an instance.
                        target.Host = comma < 0 ? server : server.Substring(0, comma);
                        if (comma >= 0)
                            target.Port = int.Parse(server.Substring(comma + 1).Trim());
                        break;
                    case "database":
                    case "initial catalog":
                        target.Database = value;
                        break;
                    case "user id":
                    case "uid":
                    case "user":
                        target.Username = value;
                        break;
                    case "password":
                    case "pwd":
                        target.Password = value;
                        break;
                    case "connect timeout":
                    case "connection timeout":
                    case "timeout":
                        target.Timeout = int.Parse(value);
                        break;
                    case "pooling":
                        target.Pooling = bool.Parse(value);
                        break;
                }
            }

            return target.ConnectionString;
        }
    }

    public sealed class SqlTransaction : DbTransaction
    {
        private readonly SqlConnection _connection;

        private readonly IsolationLevel _isolationLevel;

        internal SqlTransaction(SqlConnection connection, NpgsqlTransaction transaction, IsolationLevel isolationLevel)
        {
            _connection = connection;
            Postgres = transaction;
            _isolationLevel = isolationLevel;
        }

        internal NpgsqlTransaction Postgres { get; }

        public override IsolationLevel IsolationLevel => _isolationLevel;

        protected override DbConnection DbConnection => _connection;

        public override void Commit() => Postgres.Commit();

        public override void Rollback() => Postgres.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Postgres.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlClientFactory : DbProviderFactory
    {
        public static readonly SqlClientFactory Instance = new SqlClientFactory();

        public override DbConnection CreateConnection() => new SqlConnection(null);

        public override DbCommand CreateCommand() => new SqlCommand();

        public override DbParameter CreateParameter() => new SqlParameter();
    }
}
