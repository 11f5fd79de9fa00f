using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using IxriVex;
using IxriVex.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxriVexHost
{
    /// <summary>
    /// Example host: does the part of the server that feeds a TimeSeriesDb. It opens the store on
    /// a folder and answers one JSON text at a time: a Request of IxriVex.Serialization gets its
    /// Response; a write ({"DataChannel": ..., "TransactionId": ..., "Record": {...},
    /// "RecordDetail": [...]}) is queued and answered with the write status; a failure gives
    /// {"Error": "..."}. Before a read it waits (at most 10 s) until the queued writes are stored.
    /// </summary>
    public sealed class RequestHandler : IDisposable
    {
        private static readonly TimeSpan WriteWait = TimeSpan.FromSeconds(10);

        private readonly TimeSeriesDb _db;
        private readonly DbSchema _schema;
        private readonly DbSchemaLookup _schemaLookup;
        private readonly HashSet<string> _openTransactions = new HashSet<string>();
        private readonly HashSet<string> _writtenChannels = new HashSet<string>();
        private long _queuedUpdates;

        public RequestHandler(string folder, DbConfig config)
        {
            _schema = DbSchema.Merge(DbSchema.GetDefaultEffectiveSchema(), config.DbSchema ?? new DbSchema());
            _schema.Validate();
            _schemaLookup = new DbSchemaLookup(_schema);

            _db = new TimeSeriesDb(config.Interval, folder);
            _db.SetConfig(new TimeSeriesDbConfig { Schema = _schema, Interval = config.Interval });
            _db.Start();
            WaitForWrites();
        }

        /// <summary>
        /// The store drops what is still queued when it stops, so the queued writes go first.
        /// </summary>
        public void Dispose()
        {
            WaitForWrites();
            _db.Dispose();
        }

        public string Handle(string json)
        {
            try
            {
                var token = JToken.Parse(json);
                if (token is JObject jobject && jobject.ContainsKey("RequestType"))
                {
                    return Serializer.Serialize(Answer(Serializer.Deserialize<Request>(json)));
                }
                return Serializer.Serialize(Write(json, token));
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new { Error = ex.Message });
            }
        }

        private Response Answer(Request request)
        {
            WaitForWrites();
            switch (request)
            {
                case SchemaRequest _:
                    return new SchemaResponse { DbSchema = _schema.ToDataSchema() };
                case QueryRequest queryRequest:
                    return Query(queryRequest);
                case WriteStatusRequest _:
                    return GetWriteStatus();
                case DebugStatusRequest _:
                    return new DebugStatusResponse { Data = _db.GetStatusData() };
                default:
                    throw new NotSupportedException($"Request type {request.RequestType} is not answered by the store");
            }
        }

        private QueryResponse Query(QueryRequest queryRequest)
        {
            // The store's channels are numbered in their sorted order; the response carries the
            // numbers in the DataChannel column.
            var dataChannels = (_db.GetDataChannels() ?? new SortedSet<string>())
                .Select((name, index) => (name, index))
                .ToDictionary(x => x.name, x => x.index + 1);

            var response = new QueryResponse { Schema = _schema.ToDataSchema() };
            var progress = new Progress(x =>
            {
                response.DataChunks.AddRange(x.QueryResponse.DataChunks);
                response.IsCountExceeded |= x.QueryResponse.IsCountExceeded;
            });

            var request = new TimeSeriesDbQueryRequest
            {
                QueryRequest = queryRequest,
                DataChannels = dataChannels,
                SchemaLookup = _schemaLookup,
                CancellationTokenSource = new CancellationTokenSource(TimeSpan.FromMinutes(1))
            };
            _db.QueryAsync(request, progress).WaitSync();
            return response;
        }

        private WriteStatusResponse GetWriteStatus()
        {
            return new WriteStatusResponse
            {
                DatabaseStatus = _db.GetDatabaseErrors().Any(x => x.IsCritical) ? 0 : 1,
                WriteQueueSize = _db.GetQueueCount(),
                WriteQueueMaxSize = _db.QueueLimit
            };
        }

        private WriteStatusResponse Write(string json, JToken token)
        {
            var dataChannel = (token as JObject)?.Value<string>("DataChannel");
            var request = Helpers.CreateWriteRequest(json, dataChannel, _schemaLookup);
            if (string.IsNullOrEmpty(request.TransactionId))
            {
                throw new TimeSeriesDbException("TransactionId missing");
            }
            if (request.MasterRecord != null && string.IsNullOrEmpty(dataChannel))
            {
                throw new TimeSeriesDbException("DataChannel missing");
            }

            _db.Write(request);

            // The store routes a write only into a transaction that a start time has opened.
            if (_openTransactions.Contains(request.TransactionId) || request.MasterRecord?.StartTime != null)
            {
                _openTransactions.Add(request.TransactionId);
                _queuedUpdates += (request.MasterRecord != null ? 1 : 0) + (request.DetailRecords?.Count ?? 0);
                if (request.MasterRecord != null)
                {
                    _writtenChannels.Add(dataChannel);
                }
            }
            if (request.MasterRecord?.EndTime != null)
            {
                _openTransactions.Remove(request.TransactionId);
            }

            return GetWriteStatus();
        }

        /// <summary>
        /// Waits until the store has started, written every routed update and knows every
        /// written channel. A write session counts its updates before it records the file's
        /// sizes, so the write is done only once no session holds a file.
        /// </summary>
        private void WaitForWrites()
        {
            var stopwatch = Stopwatch.StartNew();
            while (stopwatch.Elapsed < WriteWait)
            {
                var channels = _db.GetDataChannels();
                var files = _db.GetFileManager().GetDbFiles();
                var updates = files.Sum(x => x.UpdateCount);
                if (channels != null && _writtenChannels.IsSubsetOf(channels) && _db.GetQueueCount() == 0 && updates >= _queuedUpdates && files.All(x => x.ReferenceCount == 0))
                {
                    return;
                }
                Thread.Sleep(10);
            }
        }

        private sealed class Progress : IProgress<TimeSeriesDbQueryProgress>
        {
            private readonly Action<TimeSeriesDbQueryProgress> _report;

            public Progress(Action<TimeSeriesDbQueryProgress> report)
            {
                _report = report;
            }

            public void Report(TimeSeriesDbQueryProgress value) => _report(value);
        }
    }
}
