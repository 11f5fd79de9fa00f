using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using IxriVex.DuckDb;
using IxriVex.Serialization;
using NLog;

namespace IxriVex
{
    /// <summary>
    /// The database of one data file: the Record and RecordDetail tables, a reference table per
    /// reference field (Id, Value) and the DbValue table holding the file's id, its start time
    /// and its stored schema. Stored user fields get generated column names (F1, F2, ...).
    /// </summary>
    public class DbFileDatabase : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly Regex GeneratedColumnName = new Regex("^F([0-9]+)$", RegexOptions.IgnoreCase);

        private readonly DbFile _file;
        private readonly DuckDbDatabase _database;
        private readonly DuckDbConnection _connection;
        private readonly Dictionary<string, Dictionary<string, long>> _references = new Dictionary<string, Dictionary<string, long>>();
        private DbSchema _schema;
        private DbSchema _appliedSchema;
        private TimeSeriesDbSchemaHelper _schemaHelper;
        private DbQueryBuilder _queryBuilder;
        private long _nextRecordId;
        private long _nextDetailId;

        public DbFileDatabase(DbFile file)
        {
            _file = file;
            _database = new DuckDbDatabase(file.Path);
            try
            {
                _connection = _database.CreateConnection();
                _connection.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS DbValue (ValueId TEXT PRIMARY KEY, ValueText TEXT)");

                var values = _connection.QueryList("SELECT ValueId, ValueText FROM DbValue").ToDictionary(x => (string)x[0], x => (string)x[1]);
                if (!values.TryGetValue(DbValue.Fields.DatabaseUid, out var databaseUid))
                {
                    SetValue(DbValue.Fields.DatabaseUid, file.DatabaseFileId);
                    SetValue(DbValue.Fields.StartTime, file.StartTime.ToString("o"));
                }
                else if (!string.Equals(databaseUid, file.DatabaseFileId, StringComparison.OrdinalIgnoreCase))
                {
                    throw new TimeSeriesDbException($"The file belongs to database {databaseUid}, not {file.DatabaseFileId}");
                }

                if (values.TryGetValue(DbValue.Fields.DbSchema, out var schemaJson))
                {
                    LoadSchema(Serializer.Deserialize<DbSchema>(schemaJson));
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            _connection?.Dispose();
            _database.Dispose();
        }

        public Dictionary<string, long> GetRecordCounts()
        {
            var result = new Dictionary<string, long>();
            if (_schema != null)
            {
                result[DbSchema.MasterTable.TableName] = _connection.ExecuteScalar<long>($"SELECT count(*) FROM {DbSchema.MasterTable.TableName}");
                result[DbSchema.DetailTable.TableName] = _connection.ExecuteScalar<long>($"SELECT count(*) FROM {DbSchema.DetailTable.TableName}");
            }
            return result;
        }

        public DbSize QueryDbSize()
        {
            return _connection.QueryDbSize();
        }

        /// <summary>
        /// Adds the tables and the columns of the fields that this file does not store yet. The
        /// schema is the configured one over the default master and detail tables.
        /// </summary>
        public void SetSchema(DbSchema schema)
        {
            if (ReferenceEquals(schema, _appliedSchema))
            {
                return;
            }

            var target = DbSchema.Merge(DbSchema.GetDefaultEffectiveSchema(), schema);
            var stored = _schema?.Clone() ?? new DbSchema();
            var statements = new List<string>();

            foreach (var tableName in new[] { DbSchema.MasterTable.TableName, DbSchema.DetailTable.TableName })
            {
                var targetTable = target.Tables.First(x => string.Equals(x.Name, tableName, StringComparison.OrdinalIgnoreCase));
                var table = stored.Tables.FirstOrDefault(x => string.Equals(x.Name, tableName, StringComparison.OrdinalIgnoreCase));
                var isNewTable = table == null;
                if (isNewTable)
                {
                    table = new DbTable { Name = tableName, Alias = targetTable.Alias, DisplayName = targetTable.DisplayName };
                    stored.Tables.Add(table);
                }

                var settings = new TimeSeriesDbTableSettings
                {
                    FieldSequence = table.Fields.Select(x => GeneratedColumnName.Match(x.ColumnName ?? "")).Where(x => x.Success).Select(x => int.Parse(x.Groups[1].Value)).DefaultIfEmpty(0).Max()
                };
                var columns = new List<string>();
                var tableStatements = new List<string>();

                foreach (var field in targetTable.Fields)
                {
                    if (table.Fields.Any(x => string.Equals(x.Id, field.Id, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }

                    var storedField = field.Clone();
                    storedField.TableName = tableName;
                    if (!storedField.IsSystem || string.IsNullOrWhiteSpace(storedField.ColumnName))
                    {
                        storedField.ColumnName = settings.GenerateColumnName();
                    }
                    table.Fields.Add(storedField);

                    var column = storedField.IsReference
                        ? $"{storedField.ColumnName}_Id BIGINT"
                        : $"{storedField.ColumnName} {storedField.DataType.ToDuckDbDataType()}";
                    if (isNewTable)
                    {
                        columns.Add(column);
                    }
                    else
                    {
                        tableStatements.Add($"ALTER TABLE {tableName} ADD COLUMN {column}");
                    }

                    if (storedField.IsReference)
                    {
                        tableStatements.Add($"CREATE TABLE IF NOT EXISTS {TimeSeriesDbSchemaHelper.GetReferenceTableName(tableName, storedField.ColumnName)} (Id BIGINT, Value TEXT)");
                    }
                }

                if (isNewTable)
                {
                    statements.Add($"CREATE TABLE {tableName} ({string.Join(", ", columns)})");
                }
                statements.AddRange(tableStatements);
            }

            if (statements.Count > 0)
            {
                using (var transaction = _connection.BeginTransaction())
                {
                    foreach (var statement in statements)
                    {
                        _connection.ExecuteNonQuery(statement);
                    }
                    SetValue(DbValue.Fields.DbSchema, Serializer.Serialize(stored));
                    transaction.Commit();
                }
                LoadSchema(stored);
            }

            _appliedSchema = schema;
        }

        /// <summary>
        /// Writes the requests in one database transaction. A request whose transaction is not
        /// open here opens it with a new master record when it carries a start time; later ones
        /// update that record and add their detail records; an end time closes it. The open
        /// transactions are handed back only when everything was committed.
        /// </summary>
        public void Write(List<WriteRequest> requests, ref Dictionary<string, long> transactions)
        {
            if (_schema == null)
            {
                throw new TimeSeriesDbException("The file has no schema");
            }

            var openTransactions = transactions != null ? new Dictionary<string, long>(transactions) : new Dictionary<string, long>();
            var nextRecordId = _nextRecordId;
            var nextDetailId = _nextDetailId;
            var records = 0;
            var details = 0;

            try
            {
                using (var transaction = _connection.BeginTransaction())
                {
                    foreach (var request in requests)
                    {
                        var transactionId = request.TransactionId ?? "";
                        var masterRecord = request.MasterRecord;

                        if (!openTransactions.TryGetValue(transactionId, out var recordId))
                        {
                            if (masterRecord?.StartTime == null)
                            {
                                Logger.Warn($"Transaction {transactionId} not started");
                                continue;
                            }

                            recordId = nextRecordId++;
                            Insert(_schemaHelper.MasterTable, GetMasterValues(recordId, masterRecord, true));
                            openTransactions[transactionId] = recordId;
                            records++;
                        }
                        else if (masterRecord != null)
                        {
                            Update(_schemaHelper.MasterTable, recordId, GetMasterValues(recordId, masterRecord, false));
                        }

                        foreach (var detailRecord in request.DetailRecords ?? new List<DetailRecord>())
                        {
                            Insert(_schemaHelper.DetailTable, GetDetailValues(nextDetailId++, recordId, detailRecord));
                            details++;
                        }

                        if (masterRecord?.EndTime != null)
                        {
                            openTransactions.Remove(transactionId);
                        }
                    }

                    transaction.Commit();
                }
            }
            catch
            {
                // Reference ids handed out in the rolled back transaction are gone again.
                _references.Clear();
                throw;
            }

            _nextRecordId = nextRecordId;
            _nextDetailId = nextDetailId;
            transactions = openTransactions;

            var counts = new Dictionary<string, long>(_file.RecordCounts ?? new Dictionary<string, long>());
            counts[DbSchema.MasterTable.TableName] = counts.GetValueOrDefault(DbSchema.MasterTable.TableName) + records;
            counts[DbSchema.DetailTable.TableName] = counts.GetValueOrDefault(DbSchema.DetailTable.TableName) + details;
            _file.RecordCounts = counts;
        }

        public TimeSeriesDbQueryResponse Query(TimeSeriesDbQueryRequest request)
        {
            if (_queryBuilder == null)
            {
                return new TimeSeriesDbQueryResponse();
            }

            var query = _queryBuilder.GetQuery(request, request.SchemaLookup);
            var rows = _connection.QueryList(query.Sql, query.Parameters).ToList();

            return new TimeSeriesDbQueryResponse
            {
                DbCount = 1,
                IntervalCount = 1,
                Query = query,
                Rows = rows,
                RowCount = rows.Count
            };
        }

        private void LoadSchema(DbSchema schema)
        {
            _schema = schema;
            _schemaHelper = new TimeSeriesDbSchemaHelper(schema);
            _queryBuilder = new DbQueryBuilder(_schemaHelper);
            _references.Clear();
            _nextRecordId = _connection.ExecuteScalar<long>($"SELECT coalesce(max(Id), 0) + 1 FROM {DbSchema.MasterTable.TableName}");
            _nextDetailId = _connection.ExecuteScalar<long>($"SELECT coalesce(max(Id), 0) + 1 FROM {DbSchema.DetailTable.TableName}");
        }

        private void SetValue(string valueId, string valueText)
        {
            _connection.ExecuteNonQuery("INSERT OR REPLACE INTO DbValue VALUES (?1, ?2)", new object[] { valueId, valueText });
        }

        private List<(DbField field, object value)> GetMasterValues(long recordId, MasterRecord masterRecord, bool isNew)
        {
            var values = new List<(DbField, object)>();
            foreach (var field in _schemaHelper.MasterTable.Fields)
            {
                switch (field.Id)
                {
                    case DbSchema.MasterTable.IdFieldId:
                        if (isNew)
                            values.Add((field, recordId));
                        break;
                    case DbSchema.MasterTable.DataChannelFieldId:
                        if (isNew || masterRecord.DataChannel != null)
                            values.Add((field, masterRecord.DataChannel));
                        break;
                    case DbSchema.MasterTable.StartTimeFieldId:
                        if (isNew || masterRecord.StartTime != null)
                            values.Add((field, masterRecord.StartTime));
                        break;
                    case DbSchema.MasterTable.EndTimeFieldId:
                        if (isNew || masterRecord.EndTime != null)
                            values.Add((field, masterRecord.EndTime));
                        break;
                    default:
                        if (masterRecord.Fields != null && masterRecord.Fields.TryGetValue(field.Id, out var value))
                            values.Add((field, value));
                        break;
                }
            }
            return values;
        }

        private List<(DbField field, object value)> GetDetailValues(long detailId, long recordId, DetailRecord detailRecord)
        {
            var values = new List<(DbField, object)>();
            foreach (var field in _schemaHelper.DetailTable.Fields)
            {
                switch (field.Id)
                {
                    case DbSchema.DetailTable.IdFieldId:
                        values.Add((field, detailId));
                        break;
                    case DbSchema.DetailTable.MasterRecordIdFieldId:
                        values.Add((field, recordId));
                        break;
                    case DbSchema.DetailTable.TimeFieldId:
                        values.Add((field, detailRecord.Time));
                        break;
                    default:
                        if (detailRecord.Fields != null && detailRecord.Fields.TryGetValue(field.Id, out var value))
                            values.Add((field, value));
                        break;
                }
            }
            return values;
        }

        private void Insert(DbTable table, List<(DbField field, object value)> values)
        {
            var columns = values.Select(x => GetColumnName(x.field));
            var parameters = values.Select(x => GetColumnValue(table, x.field, x.value)).ToArray();
            var placeholders = Enumerable.Range(1, parameters.Length).Select(x => $"?{x}");
            _connection.ExecuteNonQuery($"INSERT INTO {table.Name} ({string.Join(", ", columns)}) VALUES ({string.Join(", ", placeholders)})", parameters);
        }

        private void Update(DbTable table, long id, List<(DbField field, object value)> values)
        {
            if (values.Count == 0)
            {
                return;
            }

            var assignments = values.Select((x, i) => $"{GetColumnName(x.field)} = ?{i + 1}");
            var parameters = values.Select(x => GetColumnValue(table, x.field, x.value)).Append(id).ToArray();
            _connection.ExecuteNonQuery($"UPDATE {table.Name} SET {string.Join(", ", assignments)} WHERE Id = ?{parameters.Length}", parameters);
        }

        private static string GetColumnName(DbField field)
        {
            return field.IsReference ? $"{field.ColumnName}_Id" : field.ColumnName;
        }

        /// <summary>
        /// A reference field stores the id of its text in the reference table, adding the text
        /// when it is new.
        /// </summary>
        private object GetColumnValue(DbTable table, DbField field, object value)
        {
            if (!field.IsReference || value == null)
            {
                return value;
            }

            var referenceTable = TimeSeriesDbSchemaHelper.GetReferenceTableName(table.Name, field.ColumnName);
            var ids = _references.GetOrCreate(referenceTable, () => _connection.QueryList($"SELECT Id, Value FROM {referenceTable}")
                .ToDictionary(x => (string)x[1], x => (long)x[0]));

            var text = value.ToString();
            if (!ids.TryGetValue(text, out var id))
            {
                id = ids.Count == 0 ? 1 : ids.Values.Max() + 1;
                _connection.ExecuteNonQuery($"INSERT INTO {referenceTable} VALUES (?1, ?2)", new object[] { id, text });
                ids[text] = id;
            }
            return id;
        }
    }
}
