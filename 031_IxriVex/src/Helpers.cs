/*
 * Converts size text into a number and turns write requests into a WriteRequest whose field values
 * are typed by the table schema. A request can arrive as an already built WriteRequest or as JSON.
 * Both CreateWriteRequest overloads put the caller's data channel on the master record and resolve
 * fields through the DbSchemaLookup. The object overload matches each incoming key in FieldLookup
 * and drops unknown or unconvertible values via TryConvert. The JSON overload walks the schema's
 * own fields, finds master and detail sections by table alias or name, and converts with Read. It
 * routes start, end and time values by fixed field ids instead of storing them in Fields.
 */
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Linq;
using IxriVex.Serialization;

namespace IxriVex
{
    public static class Helpers
    {
        #region Private Fields

        /// <summary>
        /// Used only for trace messages about fields that are skipped during conversion.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Tries suffixes in a fixed order and returns 0 when nothing parses. Example: "388.0 KiB"
        /// gives 388 × 1024 = 397312, and "2 MB" gives 2000000. Null text throws at the first
        /// EndsWith call.
        /// </summary>
        public static double ParseSize(string text)
        {
            // DuckDB 1.x writes binary units, e.g. "388.0 KiB".
            var binaryUnits = new[] { "KiB", "MiB", "GiB", "TiB", "PiB" };
            // Index i scales by 1024^(i+1), so the array order KiB…PiB must match the exponent.
            // Each suffix is three characters long, hence Length - 3. The default float style
            // allows the trailing space left in "388.0 ".
            for (var i = 0; i < binaryUnits.Length; i++)
            {
                if (text.EndsWith(binaryUnits[i]) && double.TryParse(text.Substring(0, text.Length - 3), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var resultBinary))
                {
                    return resultBinary * Math.Pow(1024, i + 1);
                }
            }

            // Decimal units scale by powers of 1000, so "1.5 KB" gives 1500. These branches and
            // the fallbacks below parse with the current culture, unlike the binary branch above,
            // which uses InvariantCulture.
            if (text.EndsWith("KB") && double.TryParse(text.Substring(0, text.Length - 2), out var resultKilobyte))
            {
                return resultKilobyte * 1000.0;
            }

            if (text.EndsWith("MB") && double.TryParse(text.Substring(0, text.Length - 2), out var resultMegabyte))
            {
                return resultMegabyte * 1000000.0;
            }

            if (text.EndsWith("GB") && double.TryParse(text.Substring(0, text.Length - 2), out var resultGigabyte))
            {
                return resultGigabyte * 1000000000.0;
            }

            if (text.EndsWith("TB") && double.TryParse(text.Substring(0, text.Length - 2), out var resultTerabyte))
            {
                return resultTerabyte * 1000000000000.0;
            }

            if (text.EndsWith("PB") && double.TryParse(text.Substring(0, text.Length - 2), out var resultPetabyte))
            {
                return resultPetabyte * 1000000000000000.0;
            }

            // "512 bytes" leaves "512 " after the suffix is cut, which the default number style
            // accepts, giving 512.
            if (text.EndsWith("bytes") && double.TryParse(text.Substring(0, text.Length - "bytes".Length), out var resultBytes))
            {
                return resultBytes;
            }

            // A bare number with no unit is returned unchanged as a byte count.
            if (double.TryParse(text, out double resultPlain))
            {
                return resultPlain;
            }

            // Cuts one trailing character and returns the rest unscaled, so "512B" gives 512. The
            // Length guard keeps Substring from getting a negative length on empty text.
            if (text.Length >= 1 && double.TryParse(text.Substring(0, text.Length - 1), out double resultBytes2))
            {
                return resultBytes2;
            }

            // Reached only when cutting one character fails and cutting two succeeds. Example:
            // "1.5EB" fails as "1.5E" but parses as "1.5", giving 1.5e18. Any two-character suffix
            // not matched earlier gets this factor.
            if (text.Length >= 2 && double.TryParse(text.Substring(0, text.Length - 2), out double resultExabyte))
            {
                return resultExabyte * 1000000000000000000.0;
            }

            // Empty or unparsable text ends here, and callers can't tell this result from a real
            // zero.
            return 0.0;
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Builds a new request instead of editing the input. It copies TransactionId and the
        /// master's start and end times, sets DataChannel to the given channel, and converts field
        /// values through the schema's FieldLookup.
        /// </summary>
        internal static WriteRequest CreateWriteRequest(WriteRequest request, string dataChannel, DbSchemaLookup schemaLookup)
        {
            var result = new WriteRequest() { TransactionId = request.TransactionId };
            if (request.MasterRecord != null)
            {
                result.MasterRecord = new MasterRecord()
                {
                    DataChannel = dataChannel,
                    StartTime = request.MasterRecord.StartTime,
                    EndTime = request.MasterRecord.EndTime,
                };
                if (request.MasterRecord.Fields != null)
                {
                    ParseFields(request.MasterRecord.Fields, result.MasterRecord.Fields, schemaLookup.FieldLookup);
                }
            }
            // Detail records are copied only when the schema has a detail table. Without one,
            // DetailRecords isn't assigned, even if the input carried detail rows.
            if (schemaLookup.DetailTableLookup?.DbTable != null && request.DetailRecords != null)
            {
                result.DetailRecords = [];
                foreach (var item in request.DetailRecords)
                {
                    var detailRecord = new DetailRecord()
                    {
                        Time = item.Time,
                    };
                    if (item.Fields != null)
                    {
                        ParseFields(item.Fields, detailRecord.Fields, schemaLookup.FieldLookup);
                    }
                    result.DetailRecords.Add(detailRecord);
                }
            }
            return result;

            // Keeps a field only if its key is in fieldLookup and TryConvert accepts its value;
            // anything else is logged at trace level and skipped. Keys are copied as given, while
            // the JSON overload keys by field.Id. Add throws if the target already holds a key.
            static void ParseFields(System.Collections.Generic.IDictionary<string, object> sourceFields, System.Collections.Generic.IDictionary<string, object> targetFields, System.Collections.Generic.IReadOnlyDictionary<string, DbField> fieldLookup)
            {
                foreach (var sourceField in sourceFields)
                {
                    if (!fieldLookup.TryGetValue(sourceField.Key, out var dbField))
                    {
                        // The lambda form lets NLog build the message only when trace logging is
                        // enabled.
                        Logger.Trace(() => $"Field {sourceField.Key} not found");
                        continue;
                    }
                    if (!TryConvert(sourceField.Value, dbField.DataType, out object untypedValue))
                    {
                        Logger.Trace(() => $"Failed to parse field {sourceField.Key} ({dbField.DataType} {dbField.Alias}) {sourceField.Value}");
                        continue;
                    }
                    targetFields.Add(sourceField.Key, untypedValue);
                }
            }
        }

        /// <summary>
        /// Expects a top-level JSON object holding TransactionId, a master section and an optional
        /// detail array. Section names, property names and TransactionId are all matched
        /// case-insensitively.
        /// </summary>
        internal static WriteRequest CreateWriteRequest(string json, string dataChannel, DbSchemaLookup schemaLookup)
        {
            // A root that isn't an object, such as an array or a plain value, throws here.
            // Malformed JSON already throws inside JToken.Parse.
            if (JToken.Parse(json) is not JObject jobject)
            {
                throw new TimeSeriesDbException("Unable to parse json");
            }
            var request = new WriteRequest();
            // A missing TransactionId leaves it null.
            request.TransactionId = jobject.GetValue(nameof(request.TransactionId), StringComparison.OrdinalIgnoreCase)?.Value<string>();
            // MasterTableLookup is used without a null check, unlike DetailTableLookup below.
            var masterTable = schemaLookup.MasterTableLookup.DbTable;
            // The section is looked up by the table's Alias first and by its Name only when the
            // Alias isn't found.
            if ((jobject.GetValue(masterTable.Alias, StringComparison.OrdinalIgnoreCase) ?? jobject.GetValue(masterTable.Name, StringComparison.OrdinalIgnoreCase)) is JToken masterJson)
            {
                MasterRecord masterRecord = new() { DataChannel = dataChannel };
                if (masterJson.Value<JObject>() is JObject masterJobject)
                {
                    // Indexes properties case-insensitively so they match Alias or Id regardless
                    // of case. Two properties whose names differ only by case make ToDictionary
                    // throw.
                    var masterProperties = masterJobject?.Properties().ToDictionary(x => x.Name, x => x.Value, StringComparer.OrdinalIgnoreCase);
                    // Iterates the schema's fields, not the JSON, so properties with no matching
                    // field are ignored. Each field is looked up by Alias, then by Id.
                    foreach (var field in schemaLookup.MasterTableLookup.DbTable.Fields)
                    {
                        // The field with this id fills StartTime instead of Fields.
                        if (field.Id == "DD022F56-FF98-452A-851C-6D262EF2E0FD")
                        {
                            // An explicit JSON null is still a JToken, so it sets StartTime to
                            // null rather than leaving it untouched.
                            if ((masterProperties.GetValueOrDefault(field.Alias) ?? masterProperties.GetValueOrDefault(field.Id)) is JToken masterStartTimeValue)
                            {
                                masterRecord.StartTime = masterStartTimeValue.ToObject<DateTime?>();
                            }
                            continue;
                        }
                        // The field with this id fills EndTime, handled the same way as the start
                        // time above.
                        if (field.Id == "49B2AA60-714B-4F1C-B476-3F60861A065D")
                        {
                            if ((masterProperties.GetValueOrDefault(field.Alias) ?? masterProperties.GetValueOrDefault(field.Id)) is JToken masterEndTimeValue)
                            {
                                masterRecord.EndTime = masterEndTimeValue.ToObject<DateTime?>();
                            }
                            continue;
                        }
                        // Any other system field is skipped; only the fixed ids above are read
                        // from the system fields.
                        if (field.IsSystem)
                        {
                            continue;
                        }
                        if ((masterProperties.GetValueOrDefault(field.Alias) ?? masterProperties.GetValueOrDefault(field.Id)) is JToken masterFieldValue)
                        {
                            // Read returns null for a JSON null, and that value is not stored.
                            // Read throws on an unlisted DataType, and ToObject throws on a value
                            // it can't convert, such as "abc" for Int32. Either case aborts the
                            // whole request, unlike the skip in the object overload.
                            object converted = Read(masterFieldValue, field.DataType);
                            if (converted != null)
                            {
                                // Stored under field.Id, not under the alias used in the JSON.
                                masterRecord.Fields.Add(field.Id, converted);
                            }
                        }
                    }
                }
                request.MasterRecord = masterRecord;
            }
            // With no detail table in the schema, only the master section is parsed.
            var detailTable = schemaLookup.DetailTableLookup?.DbTable;
            if (detailTable == null)
            {
                return request;
            }
            // A missing detail section returns the request with DetailRecords unassigned.
            if ((jobject.GetValue(detailTable.Alias, StringComparison.OrdinalIgnoreCase) ?? jobject.GetValue(detailTable.Name, StringComparison.OrdinalIgnoreCase)) is not JToken detailJson)
            {
                return request;
            }
            var jarray = detailJson.Value<JArray>();
            var detailJobjects = jarray?.Values<JObject>();
            if (detailJobjects != null)
            {
                var detailRecords = new System.Collections.Generic.List<DetailRecord>();
                foreach (var detailJobject in detailJobjects)
                {
                    var detailRecord = new DetailRecord();
                    // Detail rows are matched like the master: case-insensitive names, Alias
                    // before Id.
                    var detailProperties = detailJobject?.Properties().ToDictionary(x => x.Name, x => x.Value, StringComparer.OrdinalIgnoreCase);
                    foreach (var field in detailTable.Fields)
                    {
                        // The field with this id fills the record's Time; other system fields are
                        // skipped below.
                        if (field.Id == "21D6E5F4-9E8A-441B-99A8-02A9891FAAFA")
                        {
                            if ((detailProperties.GetValueOrDefault(field.Alias) ?? detailProperties.GetValueOrDefault(field.Id)) is JToken detailTimeValue)
                            {
                                // Time is a non-nullable DateTime, so a row without this property
                                // keeps default(DateTime).
                                detailRecord.Time = detailTimeValue.ToObject<DateTime>();
                            }
                            continue;
                        }
                        if (field.IsSystem)
                        {
                            continue;
                        }
                        if ((detailProperties.GetValueOrDefault(field.Alias) ?? detailProperties.GetValueOrDefault(field.Id)) is JToken detailFieldValue)
                        {
                            object converted = Read(detailFieldValue, field.DataType);
                            if (converted != null)
                            {
                                detailRecord.Fields.Add(field.Id, converted);
                            }
                        }
                    }
                    // Every array element produces a record, even one where no field matched.
                    detailRecords.Add(detailRecord);
                }
                request.DetailRecords = detailRecords;
            }
            return request;
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Converts a token to nullable CLR types, so a JSON null becomes null. Any DataType not
        /// listed throws ArgumentOutOfRangeException.
        /// </summary>
        private static object Read(JToken value, DataType dataType)
        {
            switch (dataType)
            {
                case DataType.String:
                    return value.ToObject<string>();

                case DataType.DateTime:
                    return value.ToObject<DateTime?>();

                case DataType.Int32:
                    return value.ToObject<int?>();

                case DataType.Int64:
                    return value.ToObject<long?>();

                case DataType.Double:
                    return value.ToObject<double?>();

                case DataType.Guid:
                    return value.ToObject<Guid?>();

                default:
                    throw new ArgumentOutOfRangeException(nameof(dataType), dataType, null);
            }
        }

        /// <summary>
        /// Converts values already in object form. A value of the exact type passes through, a
        /// string is parsed with the current culture, and another IConvertible goes through its To…
        /// method with exceptions swallowed. On failure it returns false and sets converted to
        /// null.
        /// </summary>
        private static bool TryConvert(object value, DataType dataType, out object converted)
        {
            switch (dataType)
            {
                case DataType.String:
                    if (value is string)
                    {
                        converted = value;
                        return true;
                    }
                    // The String case never fails. A non-string value is stringified, and null
                    // yields a null value that ParseFields still adds.
                    converted = value?.ToString();
                    return true;

                case DataType.DateTime:
                    if (value is DateTime)
                    {
                        converted = value;
                        return true;
                    }
                    if (value is string strValue && System.DateTime.TryParse(strValue, out var dateTime))
                    {
                        converted = dateTime;
                        return true;
                    }
                    if (value is IConvertible convertibleDate)
                    {
                        try
                        {
                            // Numbers throw InvalidCastException here, which is caught, so a long
                            // or double can't become a DateTime.
                            converted = convertibleDate.ToDateTime(null);
                            return true;
                        }
                        catch { }
                    }
                    break;

                case DataType.Int32:
                    if (value is int)
                    {
                        converted = value;
                        return true;
                    }
                    if (value is string strInt && int.TryParse(strInt, out int intValue))
                    {
                        converted = intValue;
                        return true;
                    }
                    if (value is IConvertible convertibleInt)
                    {
                        try
                        {
                            // Example: 5L gives 5, while 3000000000L overflows, and the caught
                            // exception yields false. A double is rounded half to even, so 2.5
                            // gives 2 and 3.5 gives 4.
                            converted = convertibleInt.ToInt32(null);
                            return true;
                        }
                        catch { }
                    }
                    break;

                case DataType.Int64:
                    if (value is long)
                    {
                        converted = value;
                        return true;
                    }
                    if (value is string strLong && long.TryParse(strLong, out long longValue))
                    {
                        converted = longValue;
                        return true;
                    }
                    if (value is IConvertible convertibleLong)
                    {
                        try
                        {
                            // Double and decimal values are rounded half to even here as well, and
                            // out-of-range values fail the same way.
                            converted = convertibleLong.ToInt64(null);
                            return true;
                        }
                        catch { }
                    }
                    break;

                case DataType.Double:
                    if (value is double)
                    {
                        converted = value;
                        return true;
                    }
                    if (value is string strDouble && double.TryParse(strDouble, out double doubleValue))
                    {
                        converted = doubleValue;
                        return true;
                    }
                    if (value is IConvertible convertibleDouble)
                    {
                        try
                        {
                            // Accepts any numeric IConvertible, such as int or long. A bool
                            // becomes 1 or 0.
                            converted = convertibleDouble.ToDouble(null);
                            return true;
                        }
                        catch { }
                    }
                    break;

                case DataType.Guid:
                    // Guid has no IConvertible path; only an actual Guid or a string that
                    // Guid.TryParse accepts succeeds.
                    if (value is Guid)
                    {
                        converted = value;
                        return true;
                    }
                    if (value is string strGuid && System.Guid.TryParse(strGuid, out var guidValue))
                    {
                        converted = guidValue;
                        return true;
                    }
                    break;
            }
            // Failed DataTime, Int32, Int64, Double and Guid conversions and any unlisted DataType
            // end here.
            converted = null;
            return false;
        }

        #endregion Private Methods
    }
}
