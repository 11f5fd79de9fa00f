/*
 * Drives a request handler through JSON strings: each test builds the handler over its own
 * temporary folder and a config with a one-hour interval and two tables, sends requests through
 * Handle, and parses the replies. WriteRecords writes three transactions on two channels across
 * two hourly intervals, so query, schema, status and debug requests can be checked against known
 * contents. Handlers are disposed before the folder is reopened or deleted, so a second handler,
 * or the class's Dispose, meets closed files.
 */
using System;
using System.IO;
using System.Linq;
using IxriVex.Serialization;
using IxriVexHost;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.IxriVex
{
    /// <summary>
    /// The store's jobs, run through the example host on records written by the tests.
    /// </summary>
    public class IxriVexHostTests : IDisposable
    {
        /// <summary>
        /// The query request type identifier, put into each query's JSON as RequestType.
        /// </summary>
        private const string Query = QueryRequest.RequestTypeGuid;
        /// <summary>
        /// A fresh GUID in "N" form (32 hex digits, no dashes) gives each test its own folder,
        /// because xUnit builds a new class instance for every test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ixrivex-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Alias is the JSON property name in writes ("Plate", "Speed"), while Id is the name query
        /// conditions use as FieldId ("plate", "speed"); the four Record fields cover text, double,
        /// GUID and integer types, and RecordDetail gets one double.
        /// </summary>
        private readonly DbConfig _config = Serializer.Deserialize<DbConfig>(@"{""Interval"":""01:00:00"",""DbSchema"":{""Tables"":[
            {""Name"":""Record"",""Fields"":[{""Id"":""plate"",""Alias"":""Plate"",""DataType"":""Text""},{""Id"":""speed"",""Alias"":""Speed"",""DataType"":""Double""},
             {""Id"":""vehicle"",""Alias"":""Vehicle"",""DataType"":""Guid""},{""Id"":""lane"",""Alias"":""Lane"",""DataType"":""Integer""}]},
            {""Name"":""RecordDetail"",""Fields"":[{""Id"":""conf"",""Alias"":""Confidence"",""DataType"":""Double""}]}]}}");

        public void Dispose()
        {
            // A test may leave no folder behind; the recursive delete also removes the "labels"
            // subfolder and the database files.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Handle both takes and returns JSON text; parsing the reply lets assertions index into
        /// it.
        /// </summary>
        private static JObject Ask(RequestHandler host, string json) => JObject.Parse(host.Handle(json));

        private static void WriteRecords(RequestHandler host)
        {
            // Two records in the 10:00 interval (one written in three parts), one in the 11:00 one.
            Assert.Equal(1, (int)Ask(host, @"{""DataChannel"":""cam1"",""TransactionId"":""t1"",""Record"":{""StartTime"":""2024-05-01T10:15:00Z"",""Plate"":""AB123"",""Speed"":52.5,""Vehicle"":""11111111-1111-1111-1111-111111111111"",""Lane"":1},
                ""RecordDetail"":[{""Time"":""2024-05-01T10:15:01Z"",""Confidence"":0.9}]}")["DatabaseStatus"]);
            // Same channel and TransactionId as the first write, so this detail joins record t1;
            // the query test later finds both of t1's details on one record.
            Ask(host, @"{""DataChannel"":""cam1"",""TransactionId"":""t1"",""RecordDetail"":[{""Time"":""2024-05-01T10:15:02Z"",""Confidence"":0.95}]}");
            // This part only adds EndTime to t1; the query test reads 10:16 back from the merged
            // record.
            Ask(host, @"{""DataChannel"":""cam1"",""TransactionId"":""t1"",""Record"":{""EndTime"":""2024-05-01T10:16:00Z""}}");
            // The lowercase plate separates the case-sensitive match from the case-insensitive
            // contains condition, and its vehicle GUID is not in the list the filtered query uses.
            Ask(host, @"{""DataChannel"":""cam2"",""TransactionId"":""t2"",""Record"":{""StartTime"":""2024-05-01T10:40:00Z"",""EndTime"":""2024-05-01T10:41:00Z"",""Plate"":""ab777"",""Speed"":30,""Vehicle"":""33333333-3333-3333-3333-333333333333"",""Lane"":3}}");
            // The only record in the 11:00 interval, so the store ends up with a second hourly
            // file.
            Ask(host, @"{""DataChannel"":""cam2"",""TransactionId"":""t3"",""Record"":{""StartTime"":""2024-05-01T11:20:00Z"",""EndTime"":""2024-05-01T11:21:00Z"",""Plate"":""XY999"",""Speed"":80,""Vehicle"":""22222222-2222-2222-2222-222222222222"",""Lane"":2},
                ""RecordDetail"":[{""Time"":""2024-05-01T11:20:30Z"",""Confidence"":0.5}]}");
        }

        /// <summary>
        /// Record rows are arrays ordered like the table's effective fields: Id, data channel id,
        /// StartTime, EndTime, then Plate, so column 4 is the plate.
        /// </summary>
        private static string[] Plates(JObject response) =>
            response["DataChunks"].SelectMany(x => x["Data"]["Record"]).Select(x => (string)x[4]).ToArray();

        [Fact]
        public void WrittenRecordsAreQueriedAcrossBothFiles()
        {
            // The using declaration disposes the handler when the method ends, before the class's
            // Dispose deletes the folder.
            using var host = new RequestHandler(_folder, _config);
            WriteRecords(host);

            // TimeSortOrder 1 gives newest first here: XY999 at 11:20, ab777 at 10:40, AB123 at
            // 10:15.
            var all = Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":10,""RequestDetails"":true,""TimeSortOrder"":1}}");
            // One chunk per hourly file: 10:00 and 11:00.
            Assert.Equal(2, all["DataChunks"].Count());
            Assert.Equal(new[] { "XY999", "ab777", "AB123" }, Plates(all));
            // The last chunk is the 10:00 file and its last row is the oldest record, AB123;
            // column 3 is its EndTime and column 1 is channel 1, which is cam1.
            var first = (JArray)all["DataChunks"].Last["Data"]["Record"].Last;
            Assert.Equal("2024-05-01T10:16:00", first[3].Value<DateTime>().ToString("s"));
            Assert.Equal(1, (int)first[1]);
            // Column 3 of a detail row is Confidence; t1's two details come newest first, 0.95
            // from its second part, then 0.9.
            Assert.Equal(new[] { 0.95, 0.9 }, all["DataChunks"].Last["Data"]["RecordDetail"].Select(x => (double)x[3]));

            // Text (case-insensitive contains), numeric, date and GUID-list conditions together.
            var filtered = Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":10,""QueryRoot"":{{""NodeType"":0,""LogicalOperator"":0,""Operands"":[
                {{""NodeType"":1,""FieldId"":""plate"",""Operator"":1,""Value"":""AB""}},
                {{""NodeType"":5,""FieldId"":""speed"",""Operator"":5,""Value"":40}},
                {{""NodeType"":4,""FieldId"":""DD022F56-FF98-452A-851C-6D262EF2E0FD"",""Operator"":2,""Value"":""2024-05-01T12:00:00Z""}},
                {{""NodeType"":6,""FieldId"":""vehicle"",""Values"":[""11111111-1111-1111-1111-111111111111"",""22222222-2222-2222-2222-222222222222""]}}]}}}}");
            // AB123 is the only record that passes all four conditions: XY999's plate lacks "AB",
            // and ab777's vehicle is not in the GUID list.
            Assert.Equal(new[] { "AB123" }, Plates(filtered));

            // With CaseSensitive true the lowercase value finds ab777 but not AB123.
            var caseSensitive = Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":10,""QueryRoot"":{{""NodeType"":1,""FieldId"":""plate"",""Operator"":0,""Value"":""ab777"",""CaseSensitive"":true}}}}");
            Assert.Equal(new[] { "ab777" }, Plates(caseSensitive));

            // More records pass the lane condition than MaxCount 2 allows, so only the two newest
            // come back and IsCountExceeded is set.
            var limited = Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":2,""TimeSortOrder"":1,""QueryRoot"":{{""NodeType"":2,""FieldId"":""lane"",""Operator"":4,""Value"":0}}}}");
            Assert.Equal(new[] { "XY999", "ab777" }, Plates(limited));
            Assert.True((bool)limited["IsCountExceeded"]);
        }

        [Fact]
        public void DetailQueriesKeepMastersWithoutDetailsAndGiveEachDetailOnce()
        {
            using (var host = new RequestHandler(_folder, _config))
            {
                WriteRecords(host);

                // Both details of AB123 match the filter; with all details each comes once.
                var matching = Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":10,""RequestDetails"":true,""AllDetails"":true,""QueryRoot"":{{""NodeType"":5,""FieldId"":""conf"",""Operator"":5,""Value"":0.5}}}}");
                // Sorted because no time order is asked for; ab777 has no details, so the detail
                // condition cannot match it.
                Assert.Equal(new[] { "AB123", "XY999" }, Plates(matching).OrderBy(x => x));
                // Three values, each once: AB123's 0.9 and 0.95 both match, and with AllDetails
                // XY999's 0.5 comes along as well.
                Assert.Equal(new[] { 0.5, 0.9, 0.95 }, matching["DataChunks"].SelectMany(x => x["Data"]["RecordDetail"]).Select(x => (double)x[3]).OrderBy(x => x));
            }

            // A detail field kept in a reference table: a record without details is still found.
            var config = Serializer.Deserialize<DbConfig>(@"{""Interval"":""01:00:00"",""DbSchema"":{""Tables"":[{""Name"":""RecordDetail"",""Fields"":[{""Id"":""label"",""Alias"":""Label"",""DataType"":""Text"",""IsReference"":true}]}]}}");
            // A subfolder keeps this second store apart from the first, whose handler the using
            // block above has already disposed.
            using (var host = new RequestHandler(Path.Combine(_folder, "labels"), config))
            {
                Ask(host, @"{""DataChannel"":""cam1"",""TransactionId"":""t1"",""Record"":{""StartTime"":""2024-05-01T10:15:00Z"",""EndTime"":""2024-05-01T10:16:00Z""},""RecordDetail"":[{""Time"":""2024-05-01T10:15:01Z"",""Label"":""car""}]}");
                // t2 has no details at all.
                Ask(host, @"{""DataChannel"":""cam1"",""TransactionId"":""t2"",""Record"":{""StartTime"":""2024-05-01T10:40:00Z"",""EndTime"":""2024-05-01T10:41:00Z""}}");

                var all = Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":10,""RequestDetails"":true}}");
                // Both records come back although only t1 has a detail, so a master without
                // details is not dropped.
                Assert.Equal(2, all["DataChunks"].SelectMany(x => x["Data"]["Record"]).Count());
                // As with Confidence earlier, the first user field of a detail row sits at column
                // 3.
                Assert.Equal(new[] { "car" }, all["DataChunks"].SelectMany(x => x["Data"]["RecordDetail"]).Select(x => (string)x[3]));
            }
        }

        [Fact]
        public void SchemaStatusAndDebugDataDescribeTheStore()
        {
            using var host = new RequestHandler(_folder, _config);
            WriteRecords(host);

            var schema = Ask(host, $@"{{""RequestType"":""{SchemaRequest.RequestTypeGuid}""}}");
            var record = schema["DbSchema"]["Tables"].Single(x => (string)x["Name"] == "Record");
            // The effective Record table puts Id, an unaliased field, StartTime and EndTime before
            // the four configured fields, which keep their config order.
            Assert.Equal(new[] { "Id", null, "StartTime", "EndTime", "Plate", "Speed", "Vehicle", "Lane" }, record["Fields"].Select(x => (string)x["Alias"]));
            // The unaliased field at index 1 is the data channel id.
            Assert.Equal(DataSchema.MasterTable.DataChannelIdFieldId, (string)record["Fields"][1]["Id"]);

            var status = Ask(host, $@"{{""RequestType"":""{WriteStatusRequest.RequestTypeGuid}""}}");
            Assert.Equal(1, (int)status["DatabaseStatus"]);
            Assert.Equal(0, (int)status["WriteQueueSize"]);

            var debug = Ask(host, $@"{{""RequestType"":""{DebugStatusRequest.RequestTypeGuid}""}}")["Data"];
            // Three records (t1, t2, t3) and three details: two from t1 and one from t3.
            Assert.Equal(3, (long)debug["DatabaseInfo"]["RecordCount"]);
            Assert.Equal(3, (long)debug["DatabaseInfo"]["RecordDetailCount"]);
            // Each property value under DataChannels describes one stored file, with its interval
            // start, size and info.
            var files = debug["DataChannels"].Children<JProperty>().Select(x => x.Value).ToList();
            // ToUniversalTime keeps the comparison independent of the machine's time zone, and
            // sorting avoids relying on property order.
            Assert.Equal(new[] { "2024-05-01T11:00:00Z", "2024-05-01T10:00:00Z" }, files.Select(x => x["StartTimeUtc"].Value<DateTime>().ToUniversalTime().ToString("s") + "Z").OrderByDescending(x => x));
            Assert.All(files, x => Assert.True((long)x["FileSize"] > 0));
            Assert.All(files, x => Assert.True((long)x["Info"]["MemorySize"] > 0));
        }

        [Fact]
        public void EmptyRangeGivesNoData()
        {
            using var host = new RequestHandler(_folder, _config);
            WriteRecords(host);

            // The range lies years after every written record.
            var response = Ask(host, $@"{{""RequestType"":""{Query}"",""MinTime"":""2030-01-01T00:00:00Z"",""MaxTime"":""2030-01-02T00:00:00Z""}}");
            // An empty range still gets a normal query response, not an error.
            Assert.Equal(QueryResponse.ResponseTypeGuid, (string)response["ResponseType"]);
            Assert.Empty(response["DataChunks"]);
        }

        [Fact]
        public void ReopenedFolderFindsWhatWasWritten()
        {
            // Disposing the first handler closes its files before the same folder is opened again.
            using (var host = new RequestHandler(_folder, _config))
            {
                WriteRecords(host);
            }

            using (var host = new RequestHandler(_folder, _config))
            {
                // MinTime 10:30 leaves out AB123, which ends at 10:16; without a sort order the
                // two remaining records come back oldest first.
                var response = Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":10,""RequestDetails"":true,""MinTime"":""2024-05-01T10:30:00Z""}}");
                Assert.Equal(new[] { "ab777", "XY999" }, Plates(response));
                // cam2 is the second of the store's sorted channels.
                Assert.All(response["DataChunks"].SelectMany(x => x["Data"]["Record"]), x => Assert.Equal(2, (int)x[1]));

                // A new channel and a record with no EndTime, at 11:50, later than every other
                // record.
                Ask(host, @"{""DataChannel"":""cam3"",""TransactionId"":""t4"",""Record"":{""StartTime"":""2024-05-01T11:50:00Z"",""Plate"":""NEW1""}}");
                // MaxCount 1 with newest first returns NEW1, so a write made after reopening can
                // be queried at once.
                var later = Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":1,""TimeSortOrder"":1}}");
                Assert.Equal(new[] { "NEW1" }, Plates(later));
                Assert.Equal(3, Directory.GetFiles(_folder, "*.duckdb").Length);
            }
        }

        [Fact]
        public void UnreadableFileIsReportedAndLeftOut()
        {
            using (var host = new RequestHandler(_folder, _config))
            {
                WriteRecords(host);
            }
            // File names begin with the interval start, so this pattern picks the 10:00 file.
            var broken = Directory.GetFiles(_folder, "20240501T100000_*.duckdb").Single();
            // Plain text in place of the database makes that file unreadable when the folder is
            // opened again.
            File.WriteAllText(broken, "not a database");

            using (var host = new RequestHandler(_folder, _config))
            {
                // Only the 11:00 file's record is returned; the records of the broken file are
                // left out and the query still succeeds.
                Assert.Equal(new[] { "XY999" }, Plates(Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":10}}")));

                var errors = Ask(host, $@"{{""RequestType"":""{DebugStatusRequest.RequestTypeGuid}""}}")["Data"]["DatabaseErrors"];
                // The error text names the file that could not be read.
                Assert.Contains(Path.GetFileName(broken), (string)errors.Single()["ErrorText"]);
                // The unreadable file does not change the write status.
                Assert.Equal(1, (int)Ask(host, $@"{{""RequestType"":""{WriteStatusRequest.RequestTypeGuid}""}}")["DatabaseStatus"]);

                // A new write to that hour goes to a new file of the same interval.
                Ask(host, @"{""DataChannel"":""cam1"",""TransactionId"":""t5"",""Record"":{""StartTime"":""2024-05-01T10:05:00Z"",""Plate"":""CD1""}}");
                // CD1 in the new 10:00 file and XY999 are returned, oldest first.
                Assert.Equal(new[] { "CD1", "XY999" }, Plates(Ask(host, $@"{{""RequestType"":""{Query}"",""MaxCount"":10}}")));
                // Two 10:00 files now exist: the broken one, left in place, and the new one.
                Assert.Equal(2, Directory.GetFiles(_folder, "20240501T100000_*.duckdb").Length);
            }
        }

        [Fact]
        public void MalformedWriteIsRefused()
        {
            using var host = new RequestHandler(_folder, _config);

            // An array is valid JSON but not an object, and it is refused with this message.
            Assert.Equal("Unable to parse json", (string)Ask(host, "[1,2]")["Error"]);
            Assert.Equal("TransactionId missing", (string)Ask(host, @"{""DataChannel"":""cam1"",""Record"":{""StartTime"":""2024-05-01T10:15:00Z""}}")["Error"]);
            // An unparsable StartTime is refused; only the presence of an error is checked.
            Assert.NotNull(Ask(host, @"{""DataChannel"":""cam1"",""TransactionId"":""t9"",""Record"":{""StartTime"":""not a time""}}")["Error"]);
            Assert.NotNull(Ask(host, "{not json")["Error"]);
            // None of the refused writes remains waiting in the write queue.
            Assert.Equal(0, (int)Ask(host, $@"{{""RequestType"":""{WriteStatusRequest.RequestTypeGuid}""}}")["WriteQueueSize"]);
        }
    }
}
