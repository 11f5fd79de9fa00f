// Stand-in for System.Data.SqlClient: SqlCommand runs its T-SQL on the PostgreSQL connection of its
// SqlConnection after TSql.ToPostgres has rewritten it; parameters go over as Npgsql parameters.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Npgsql;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : DbCommand
    {
        private readonly SqlParameterCollection _parameters = new SqlParameterCollection();

        private NpgsqlCommand _running;

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection { get; set; }

        protected override DbTransaction DbTransaction { get; set; }

        protected override DbParameterCollection DbParameterCollection => _parameters;

        protected override DbParameter CreateDbParameter() => new SqlParameter();

        public override void Cancel() => _running?.Cancel();

        /// <summary>
        /// Does nothing in this stub, whereas SqlClient's Prepare checks the command and prepares
        /// it on the server, throwing if the connection is not open.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            using (var command = ToPostgres())
                return command.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (var command = ToPostgres())
                return command.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ToPostgres().ExecuteReader(behavior);
        }

        private NpgsqlCommand ToPostgres()
        {
            var connection = (SqlConnection)DbConnection ?? throw new InvalidOperationException("Connection property has not been initialized.");

            var command = new NpgsqlCommand(TSql.ToPostgres(CommandText), connection.Postgres, ((SqlTransaction)DbTransaction)?.Postgres)
            {
                CommandTimeout = CommandTimeout
            };

            foreach (SqlParameter parameter in _parameters)
            {
                // Only the name and value go over, and DbType, Size and Direction are dropped, so
                // an output or return-value parameter gets no value back after execution, unlike
                // SqlClient.
                command.Parameters.Add(new NpgsqlParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
            }

            return _running = command;
        }
    }

    public sealed class SqlParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType() => DbType = DbType.String;
    }

    public sealed class SqlParameterCollection : DbParameterCollection
    {
        private readonly List<SqlParameter> _items = new List<SqlParameter>();

        public override int Count => _items.Count;

        public override object SyncRoot => _items;

        public override int Add(object value)
        {
            _items.Add((SqlParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
                Add(value);
        }

        public override void Clear() => _items.Clear();

        public override bool Contains(object value) => _items.Contains(value);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);

        public override IEnumerator GetEnumerator() => _items.GetEnumerator();

        public override int IndexOf(object value) => _items.IndexOf((SqlParameter)value);

        public override int IndexOf(string parameterName) => _items.FindIndex(x => Normalize(x.ParameterName) == Normalize(parameterName));

        public override void Insert(int index, object value) => _items.Insert(index, (SqlParameter)value);

        public override void Remove(object value) => _items.Remove((SqlParameter)value);

        public override void RemoveAt(int index) => _items.RemoveAt(index);

        public override void RemoveAt(string parameterName) => RemoveAt(IndexOf(parameterName));

        protected override DbParameter GetParameter(int index) => _items[index];

        protected override DbParameter GetParameter(string parameterName) => _items[IndexOf(parameterName)];

        protected override void SetParameter(int index, DbParameter value) => _items[index] = (SqlParameter)value;

        protected override void SetParameter(string parameterName, DbParameter value) => _items[IndexOf(parameterName)] = (SqlParameter)value;

        private static string Normalize(string name) => name?.TrimStart('@').ToLowerInvariant();
    }
}
