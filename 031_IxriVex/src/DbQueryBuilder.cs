/*
 * Translates a time-series query request into one parameterized SQL string, its ordered parameter
 * values and its result column list. GetQuery first turns the request's time bounds and channel
 * list into a condition, then walks the query tree recursively. Each node handler appends its
 * values to one shared parameter list and returns a fragment with ?N placeholders. The two
 * conditions are ANDed, join clauses are built from the schema's reference fields, and one of
 * several CTE or plain SELECT shapes is chosen by whether detail rows are requested or filtered
 * on. Values must be appended in the same order their placeholders are written, which the single
 * traversal keeps.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using IxriVex.Serialization;

namespace IxriVex
{
    public class DbQueryBuilder
    {
        /// <summary>
        /// Prefix of every placeholder; AddParameter appends the 1-based position after it, giving
        /// ?1, ?2 and so on.
        /// </summary>
        private const string _parameterSymbol = "?";

        /// <summary>
        /// Supplies column names, the field map that resolves node field ids, and the master and
        /// detail tables whose reference fields become joins.
        /// </summary>
        private readonly TimeSeriesDbSchemaHelper _schema;

        public DbQueryBuilder(TimeSeriesDbSchemaHelper schemaHelper)
        {
            _schema = schemaHelper;
        }

        /// <summary>
        /// Builds the SQL, parameters and result columns for one request. An explicit sortOrder
        /// overrides the request's TimeSortOrder for the inner ordering. When that override is
        /// Ascending while the request says Descending, the result is wrapped once more and
        /// re-sorted descending by column position.
        /// </summary>
        public Query GetQuery(
            TimeSeriesDbQueryRequest request,
            DbSchemaLookup schemaLookup,
            SortOrder? sortOrder = null)
        {
            // Shared by every fragment builder below. Properties are processed before the query
            // tree, so their values take the lowest placeholder numbers; e.g. with only MinTime
            // set, that bound becomes ?1 and the first tree value ?2.
            var parameters = new List<object>();

            // Process the query request defined properties and get back a text query string
            var propertiesQueryString = ProcessRequestProperties(request, parameters);

            // Process the query if it wasn't null
            var queryString = request.QueryRequest.QueryRoot != null ?
                ProcessNode(
                    request.QueryRequest.QueryRoot,
                    parameters)
                : null;

            // Always and the query request properties by default
            var queryWithParameters = JoinConditions(
                    new[] { propertiesQueryString, queryString },
                    LogicalOperator.And) ??
                "true";

            // The override wins over the request's order; anything other than Descending gives
            // ASC.
            var orderByClause = (sortOrder ?? request.QueryRequest.TimeSortOrder) == SortOrder.Descending ? "DESC" : "ASC";

            // Fetches one row past MaxCount, e.g. 100 gives LIMIT 101. int.MaxValue stays as is
            // because adding one would overflow, and a zero or negative count gives LIMIT 1.
            var selectLimit = request.QueryRequest.MaxCount > 0
                ? request.QueryRequest.MaxCount < int.MaxValue
                    ? request.QueryRequest.MaxCount + 1
                    : request.QueryRequest.MaxCount
                : 1;

            // Master columns come first, then detail columns when requested; this order fixes the
            // column positions used in the select list and in the re-sort below.
            var resultFields = GetResultFields(request.QueryRequest, schemaLookup);
            var fieldLookup = GetSelectFields(resultFields);
            // Only a lookup with a detail table counts as complex, and only then can detail fields
            // be filtered on or joined.
            bool isComplexQuery = schemaLookup.DetailTableLookup != null;
            // True only when the query tree names at least one id or alias found in the detail
            // table's field map; it selects the branch that joins RecordDetail inside the CTE.
            bool hasReferencedDetailFields = isComplexQuery && GetReferencedFields(request.QueryRequest.QueryRoot!).Any(x => schemaLookup.DetailTableLookup?.Fields.ContainsKey(x) ?? false);

            var stdJoinsA = new List<string>();
            // Each master reference field joins its lookup table through the column named after it
            // plus _Id. Being INNER, it drops a master row that has no match.
            foreach (var refField in _schema.MasterTable.Fields.Where(x => x.IsReference))
            {
                // The reference table name is built from the table and column names and is used
                // both as the join target and as the qualifier of its Id.
                stdJoinsA.Add($"INNER JOIN {TimeSeriesDbSchemaHelper.GetReferenceTableName(_schema.MasterTable.Name, refField.ColumnName)} ON mt.{refField.ColumnName}_Id={TimeSeriesDbSchemaHelper.GetReferenceTableName(_schema.MasterTable.Name, refField.ColumnName)}.Id");
            }

            var stdJoinsB = new List<string>();
            // When details are requested with a detail filter, detail lookup joins are INNER so
            // rows without a reference drop out; otherwise LEFT keeps masters with no details.
            var joinType = request.QueryRequest.RequestDetails && hasReferencedDetailFields ? "INNER" : "LEFT";
            
            foreach (var refField in _schema.DetailTable.Fields.Where(x => x.IsReference))
            {
                // Same join shape as the master joins, but on the detail alias dt.
                stdJoinsB.Add($"{joinType} JOIN {TimeSeriesDbSchemaHelper.GetReferenceTableName(_schema.DetailTable.Name, refField.ColumnName)} ON dt.{refField.ColumnName}_Id={TimeSeriesDbSchemaHelper.GetReferenceTableName(_schema.DetailTable.Name, refField.ColumnName)}.Id");
            }

            // With no reference fields these strings are empty and simply drop out of the SQL.
            string stdJoinStringA = string.Join(" ", stdJoinsA);
            string stdJoinStringB = string.Join(" ", stdJoinsB);
            string query;
            // Three query shapes follow: detail-filtered, details requested without a detail
            // filter, and master-only.
            if (hasReferencedDetailFields)
            {
                // Create a CTE because we need information from the Record to find the detail
                var joinClause = string.Join(" ", new string[] { stdJoinStringA, stdJoinStringB });

                if (request.QueryRequest.RequestDetails)
                {
                    // With AllDetails, the CTE first picks a limited set of distinct master ids
                    // having a matching detail. The outer select then returns every joined detail
                    // row of those masters in time order, without the filter, still capped by the
                    // same LIMIT.
                    if (request.QueryRequest.AllDetails)
                    {
                        query = $"WITH RecordIds (Id) AS (SELECT DISTINCT mt.Id FROM RecordDetail dt INNER JOIN Record mt on dt.RecordId = mt.Id {joinClause} WHERE {queryWithParameters} order by mt.StartTime {orderByClause}, dt.Time {orderByClause} LIMIT {selectLimit}) " +
                                $"SELECT {fieldLookup} FROM RecordDetail dt inner join Record mt on dt.RecordId = mt.Id {joinClause} inner join RecordIds on mt.Id=RecordIds.Id order by mt.StartTime {orderByClause}, dt.Time {orderByClause} LIMIT {selectLimit}";
                    }
                    else
                    {
                        // Without AllDetails, only detail rows that themselves match the filter
                        // are returned, and the LIMIT counts detail rows rather than masters.
                        query = $"SELECT {fieldLookup} FROM RecordDetail dt INNER JOIN Record mt on dt.RecordId = mt.Id {joinClause} WHERE {queryWithParameters} order by mt.StartTime {orderByClause}, dt.Time {orderByClause}  LIMIT {selectLimit}";
                    }
                }
                else
                {
                    // Details filter the masters but are not returned: the CTE collects matching
                    // master ids and the outer select reads master columns with master joins only.
                    query = $"WITH RecordIds (Id) AS (SELECT DISTINCT mt.Id FROM RecordDetail dt INNER JOIN Record mt on dt.RecordId = mt.Id {joinClause} WHERE {queryWithParameters} order by mt.StartTime {orderByClause} LIMIT {selectLimit}) " +
                                $"SELECT {fieldLookup} FROM Record mt inner join RecordIds on mt.Id=RecordIds.Id {stdJoinStringA} order by mt.StartTime {orderByClause} LIMIT {selectLimit}";
                }
            }
            else if (isComplexQuery && request.QueryRequest.RequestDetails)
            {
                // No detail filter, so the CTE limits master ids using master columns alone.
                // Details are attached with a LEFT JOIN so masters without details still appear,
                // and the outer LIMIT caps the joined rows again.
                query = $"WITH RecordIds (Id) AS (SELECT DISTINCT mt.Id FROM Record mt {stdJoinStringA} WHERE {queryWithParameters} order by mt.StartTime {orderByClause} LIMIT {selectLimit}) " +
                        $"SELECT {fieldLookup} FROM Record mt inner join RecordIds on RecordIds.Id=mt.Id left join RecordDetail dt on mt.Id = dt.RecordId {stdJoinStringA} {stdJoinStringB} order by mt.StartTime  {orderByClause}, dt.Time {orderByClause} LIMIT {selectLimit}";
            }
            else
            {
                // Create a CTE because we may use the mt for filtering and then need the data before applying the limit
                query = $"WITH RecordIds (Id) AS (SELECT DISTINCT mt.Id FROM Record mt {stdJoinStringA} WHERE {queryWithParameters} order by mt.StartTime {orderByClause} LIMIT {selectLimit}) " +
                        $"SELECT {fieldLookup} FROM Record mt inner join RecordIds on mt.Id=RecordIds.Id {stdJoinStringA} order by mt.StartTime {orderByClause} LIMIT {selectLimit}";
            }

            // Wrap in another select to sort properly
            if (sortOrder == SortOrder.Ascending && request.QueryRequest.TimeSortOrder == SortOrder.Descending)
            {
                // Create another sorting variables to reverse
                var detailDateIndex = resultFields.FindIndex(x => string.Equals(x.Id, "DD022F56-FF98-452A-851C-6D262EF2E0FD", StringComparison.OrdinalIgnoreCase));
                var detailTimeIndex = resultFields.FindIndex(x => string.Equals(x.Id, "21D6E5F4-9E8A-441B-99A8-02A9891FAAFA", StringComparison.OrdinalIgnoreCase));
                // FindIndex gives 0-based positions, while ordering by ordinal in SQL is 1-based,
                // so each found index is shifted by one; e.g. indices 2 and 7 give "3 DESC,8
                // DESC". Ids absent from the result columns return -1 and are skipped.
                var indices = string.Join(",", new[] { detailDateIndex, detailTimeIndex }.Where(x => x >= 0).Select(x => string.Format("{0} DESC", x + 1)));
                // When neither field is among the result columns, the query keeps its inner
                // ascending order.
                if (!string.IsNullOrEmpty(indices))
                {
                    query = $"SELECT * FROM ({query}) ORDER BY {indices}";
                }                
            }

            // ResultTable lists fields in the same order as the selected columns, so row positions
            // map back to fields.
            return new Query()
            {
                Sql = query,
                Parameters = parameters.ToArray(),
                ResultTable = resultFields
            };
        }

        /// <summary>
        /// Collects the id of every FieldNode in the tree, each once. The set uses the default
        /// ordinal comparer, so ids differing only in case count as different.
        /// </summary>
        public HashSet<string> GetReferencedFields(Node node)
        {
            var fields = new HashSet<string>();
            GetReferencedFields(node, fields);
            return fields;
        }

        /// <summary>
        /// Returns a new list, so adding to it never changes the tables. The detail table's fields
        /// are added only when details are requested and a detail table exists.
        /// </summary>
        internal static List<DbField> GetResultFields(QueryRequest request, DbSchemaLookup schemaLookup)
        {
            var fields = new List<DbField>();
            foreach (var f in schemaLookup.MasterTableLookup.DbTable.Fields)
            {
                fields.Add(f);
            }

            if (request.RequestDetails && schemaLookup.DetailTableLookup?.DbTable is { } detailDbTable)
            {
                foreach (var f in detailDbTable.Fields)
                {
                    fields.Add(f);
                }
            }

            return fields;
        }

        /// <summary>
        /// Used by JoinConditions so a joined group stays one unit when nested inside another
        /// operator.
        /// </summary>
        private string AddBrackets(string sql)
        {
            return $"({sql})";
        }

        /// <summary>
        /// Appends the value and returns its placeholder. The number is the list count after
        /// adding, so the first value becomes ?1 and the third ?3.
        /// </summary>
        private string AddParameter(List<object> parameters, object parameter)
        {
            parameters.Add(parameter);
            return $"{_parameterSymbol}{parameters.Count}";
        }

        /// <summary>
        /// Escapes LIKE wildcards with a backslash and reports whether anything changed.
        /// Backslashes are doubled first, so the ones added for % and _ are not doubled again. For
        /// example, a_b% becomes a\_b\% with true, while plain text comes back unchanged with
        /// false.
        /// </summary>
        private bool Escape(string text, out string escapedText)
        {
            var result = false;
            escapedText = text;
            if (escapedText.Contains("\\"))
            {
                escapedText = escapedText.Replace("\\", "\\\\");
                result = true;
            }
            if (escapedText.Contains("%"))
            {
                escapedText = escapedText.Replace("%", "\\%");
                result = true;
            }
            if (escapedText.Contains("_"))
            {
                escapedText = escapedText.Replace("_", "\\_");
                result = true;
            }
            return result;
        }

        private string GetEscapeClause()
        {
            return "ESCAPE '\\'";
        }

        /// <summary>
        /// The escaped flag adds the ESCAPE clause so the backslashes produced by Escape take
        /// effect; case-insensitive matching switches LIKE to ILIKE.
        /// </summary>
        private string GetLikeClause(string field, string param, bool caseSensitive, bool escaped)
        {
            var escapeClause = escaped ? GetEscapeClause() : "";

            string result;
            if (caseSensitive)
            {
                result = $"{field} LIKE {param} {escapeClause}";
            }
            else
            {
                result = $"{field} ILIKE {param} {escapeClause}";
            }

            return result;
        }

        /// <summary>
        /// Recurses through groups. A group with null or no operands adds nothing, and node kinds
        /// other than groups and FieldNode are ignored.
        /// </summary>
        private void GetReferencedFields(Node node, HashSet<string> fields)
        {
            switch (node)
            {
                case GroupNode groupNode:
                    {
                        if (groupNode.Operands?.Count is { } count && count > 0)
                        {
                            foreach (var operand in groupNode.Operands)
                            {
                                GetReferencedFields(operand, fields);
                            }
                        }

                        break;
                    }
                case FieldNode fieldNode:
                    fields.Add(fieldNode.FieldId);
                    break;
            }
        }

        /// <summary>
        /// Maps each field id to its column name. An id the schema cannot resolve yields NULL, so
        /// the column count and positions still match the result field list.
        /// </summary>
        private string GetSelectFields(List<DbField> table)
        {
            var fields = new List<string>();
            foreach (var field in table)
            {
                fields.Add(_schema.TryGetFieldName(field.Id, out var columnName) ? columnName : "NULL");
            }

            return string.Join(",", fields);
        }

        /// <summary>
        /// Only And and Or are supported; any other value throws.
        /// </summary>
        private string GetSql(LogicalOperator @operator)
        {
            switch (@operator)
            {
                case LogicalOperator.And:
                    return "AND";
                case LogicalOperator.Or:
                    return "OR";
                default:
                    throw new ArgumentOutOfRangeException(nameof(@operator), @operator, null);
            }
        }

        /// <summary>
        /// Null and empty fragments are dropped first, so a group whose operands all return null
        /// collapses to null instead of empty brackets. For example, ["a=?1", null, "b=?2"] with
        /// And gives (a=?1 AND b=?2).
        /// </summary>
        private string? JoinConditions(IEnumerable<string> conditions, LogicalOperator @operator)
        {
            var validConditions = conditions.Where(x => !string.IsNullOrEmpty(x));

            var queryString = string.Join($" {GetSql(@operator)} ", validConditions);

            // Return null if invalid
            if (string.IsNullOrEmpty(queryString))
            {
                return null;
            }

            // Return the condition with brackets
            return AddBrackets(queryString);
        }

        /// <summary>
        /// An unknown field id yields the literal false, so the condition matches no rows instead
        /// of throwing. IsNull and IsNotNull add no parameter, while every other operator adds
        /// exactly one.
        /// </summary>
        private string ProcessDateTimeNode(DateTimeNode node, List<object> parameters)
        {
            if (!_schema.Fields.TryGetValue(node.FieldId, out var dbField))
            {
                return "false";
            }

            var fieldName = _schema.GetFieldName(dbField.Id);
            switch (node.Operator)
            {
                case DateTimeOperator.Equal:
                    return $"{fieldName} = {AddParameter(parameters, node.Value)}";
                case DateTimeOperator.LessThan:
                    return $"{fieldName} < {AddParameter(parameters, node.Value)}";
                case DateTimeOperator.GreaterThan:
                    return $"{fieldName} > {AddParameter(parameters, node.Value)}";
                case DateTimeOperator.LessThanOrEqual:
                    return $"{fieldName} <= {AddParameter(parameters, node.Value)}";
                case DateTimeOperator.GreaterThanOrEqual:
                    return $"{fieldName} >= {AddParameter(parameters, node.Value)}";
                case DateTimeOperator.NotEqual:
                    return $"{fieldName} != {AddParameter(parameters, node.Value)}";
                case DateTimeOperator.IsNull:
                    return $"{fieldName} IS NULL";
                case DateTimeOperator.IsNotNull:
                    return $"{fieldName} IS NOT NULL";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Same operator mapping as the date and time node, applied to double values.
        /// </summary>
        private string ProcessDoubleNode(DoubleNode node, List<object> parameters)
        {
            if (!_schema.Fields.TryGetValue(node.FieldId, out var dbField))
            {
                return "false";
            }

            var fieldName = _schema.GetFieldName(dbField.Id);
            switch (node.Operator)
            {
                case NumericOperator.Equal:
                    return $"{fieldName} = {AddParameter(parameters, node.Value)}";
                case NumericOperator.LessThan:
                    return $"{fieldName} < {AddParameter(parameters, node.Value)}";
                case NumericOperator.GreaterThan:
                    return $"{fieldName} > {AddParameter(parameters, node.Value)}";
                case NumericOperator.LessThanOrEqual:
                    return $"{fieldName} <= {AddParameter(parameters, node.Value)}";
                case NumericOperator.GreaterThanOrEqual:
                    return $"{fieldName} >= {AddParameter(parameters, node.Value)}";
                case NumericOperator.NotEqual:
                    return $"{fieldName} != {AddParameter(parameters, node.Value)}";
                case NumericOperator.IsNull:
                    return $"{fieldName} IS NULL";
                case NumericOperator.IsNotNull:
                    return $"{fieldName} IS NOT NULL";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A null or empty operand list gives null, which the caller's JoinConditions drops.
        /// Operands are processed in order, so their parameters are numbered in tree order.
        /// </summary>
        private string? ProcessGroupNode(GroupNode node, List<object> parameters)
        {
            if (!(node.Operands?.Count > 0))
            {
                return null;
            }

            // Iterate over and process each operand
            var operands = new List<string>();
            foreach (var operand in node.Operands)
            {
                var operandResult = ProcessNode(operand, parameters);
                operands.Add(operandResult);
            }

            // Join the operands by brackets wrapped in
            // the join operator e.g.
            // (?1 AND ?2 AND (?3 OR ?4))
            return JoinConditions(operands, node.LogicalOperator);
        }

        /// <summary>
        /// The field check runs before the empty check, so an unknown field gives false even with
        /// no values. A known field with no values gives null and is dropped. Each value gets its
        /// own placeholder, e.g. three ids after two earlier values give IN (?3,?4,?5).
        /// </summary>
        private string? ProcessGuidListNode(GuidListNode node, List<object> parameters)
        {
            if (!_schema.Fields.TryGetValue(node.FieldId, out var dbField))
            {
                return "false";
            }

            var fieldName = _schema.GetFieldName(dbField.Id);
            if (!(node.Values?.Count > 0))
            {
                return null;
            }

            var valueStrings = new List<string>();
            foreach (var val in node.Values)
            {
                var valueString = AddParameter(parameters, val);
                valueStrings.Add(valueString);
            }

            var joinedValues = string.Join(",", valueStrings);
            return $"{fieldName} IN ({joinedValues})";
        }

        /// <summary>
        /// Same operator mapping as the other numeric nodes, for integer values.
        /// </summary>
        private string ProcessIntegerNode(IntegerNode node, List<object> parameters)
        {
            if (!_schema.Fields.TryGetValue(node.FieldId, out var dbField))
            {
                return "false";
            }

            var fieldName = _schema.GetFieldName(dbField.Id);

            switch (node.Operator)
            {
                case NumericOperator.Equal:
                    return $"{fieldName} = {AddParameter(parameters, node.Value)}";
                case NumericOperator.LessThan:
                    return $"{fieldName} < {AddParameter(parameters, node.Value)}";
                case NumericOperator.GreaterThan:
                    return $"{fieldName} > {AddParameter(parameters, node.Value)}";
                case NumericOperator.LessThanOrEqual:
                    return $"{fieldName} <= {AddParameter(parameters, node.Value)}";
                case NumericOperator.GreaterThanOrEqual:
                    return $"{fieldName} >= {AddParameter(parameters, node.Value)}";
                case NumericOperator.NotEqual:
                    return $"{fieldName} != {AddParameter(parameters, node.Value)}";
                case NumericOperator.IsNull:
                    return $"{fieldName} IS NULL";
                case NumericOperator.IsNotNull:
                    return $"{fieldName} IS NOT NULL";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Same operator mapping as the other numeric nodes, for long values.
        /// </summary>
        private string ProcessLongNode(LongNode node, List<object> parameters)
        {
            if (!_schema.Fields.TryGetValue(node.FieldId, out var dbField))
            {
                return "false";
            }

            var fieldName = _schema.GetFieldName(dbField.Id);
            switch (node.Operator)
            {
                case NumericOperator.Equal:
                    return $"{fieldName} = {AddParameter(parameters, node.Value)}";
                case NumericOperator.LessThan:
                    return $"{fieldName} < {AddParameter(parameters, node.Value)}";
                case NumericOperator.GreaterThan:
                    return $"{fieldName} > {AddParameter(parameters, node.Value)}";
                case NumericOperator.LessThanOrEqual:
                    return $"{fieldName} <= {AddParameter(parameters, node.Value)}";
                case NumericOperator.GreaterThanOrEqual:
                    return $"{fieldName} >= {AddParameter(parameters, node.Value)}";
                case NumericOperator.NotEqual:
                    return $"{fieldName} != {AddParameter(parameters, node.Value)}";
                case NumericOperator.IsNull:
                    return $"{fieldName} IS NULL";
                case NumericOperator.IsNotNull:
                    return $"{fieldName} IS NOT NULL";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Dispatches on the concrete node type, and an unknown type throws. Only the group and
        /// list handlers can return null.
        /// </summary>
        private string? ProcessNode(Node node, List<object> parameters)
        {
            switch (node)
            {
                // Group
                case GroupNode groupNode:
                    return ProcessGroupNode(groupNode, parameters);
                case TextNode textNode:
                    return ProcessTextNode(textNode, parameters);
                case DateTimeNode dateTimeNode:
                    return ProcessDateTimeNode(dateTimeNode, parameters);
                case IntegerNode integerNode:
                    return ProcessIntegerNode(integerNode, parameters);
                case LongNode longNode:
                    return ProcessLongNode(longNode, parameters);
                case DoubleNode doubleNode:
                    return ProcessDoubleNode(doubleNode, parameters);
                case GuidListNode guidListNode:
                    return ProcessGuidListNode(guidListNode, parameters);
                case TextListNode textListNode:
                    return ProcessTextListNode(textListNode, parameters);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Wraps the request's MinTime, MaxTime and channel keys into an And group and reuses the
        /// normal node processing. MinTime is inclusive and MaxTime exclusive on the same field id.
        /// With none set the group is empty and the result is null.
        /// </summary>
        private string? ProcessRequestProperties(TimeSeriesDbQueryRequest request, List<object> parameters)
        {
            var groupProperties = new GroupNode()
            {
                LogicalOperator = LogicalOperator.And
            };

            if (request.MinTime != null)
            {
                var requestLimitMin = new DateTimeNode()
                {
                    FieldId = "DD022F56-FF98-452A-851C-6D262EF2E0FD",
                    Operator = DateTimeOperator.GreaterThanOrEqual,
                    Value = request.MinTime.Value
                };

                groupProperties.Operands.Add(requestLimitMin);
            }

            if (request.MaxTime != null)
            {
                var requestLimitMax = new DateTimeNode()
                {
                    FieldId = "DD022F56-FF98-452A-851C-6D262EF2E0FD",
                    Operator = DateTimeOperator.LessThan,
                    Value = request.MaxTime.Value
                };

                groupProperties.Operands.Add(requestLimitMax);
            }

            // Channels are matched by the keys of the DataChannels map.
            if (request.DataChannels.Count > 0)
            {
                var channels = new TextListNode()
                {
                    FieldId = "F56C317C-3F74-40CC-95EA-68E4784E3F58",
                    Values = request.DataChannels.Keys.ToList()
                };

                groupProperties.Operands.Add(channels);
            }

            return ProcessNode(groupProperties, parameters);
        }

        /// <summary>
        /// Same field-then-empty checks and IN list as the Guid list node, for string values.
        /// </summary>
        private string? ProcessTextListNode(TextListNode node, List<object> parameters)
        {
            if (!_schema.Fields.TryGetValue(node.FieldId, out var dbField))
            {
                return "false";
            }

            var fieldName = _schema.GetFieldName(dbField.Id);
            if (!(node.Values?.Count > 0))
            {
                return null;
            }

            var valueStrings = new List<string>();
            foreach (var val in node.Values)
            {
                var valueString = AddParameter(parameters, val);
                valueStrings.Add(valueString);
            }

            var joinedValues = string.Join(",", valueStrings);
            return $"{fieldName} IN ({joinedValues})";
        }

        /// <summary>
        /// Builds a text comparison; the value is always passed as a parameter, never inlined.
        /// </summary>
        private string ProcessTextNode(TextNode node, List<object> parameters)
        {
            if (!_schema.Fields.TryGetValue(node.FieldId, out var dbField))
            {
                return "false";
            }

            var fieldName = _schema.GetFieldName(dbField.Id);
            switch (node.Operator)
            {
                case TextOperator.Equal:
                    if (node.CaseSensitive)
                    {
                        var valueString = AddParameter(parameters, node.Value);
                        return $"{fieldName} = {valueString}";
                    }
                    else
                    {
                        var valueString = AddParameter(parameters, node.Value);
                        // COLLATE NOCASE on the column makes the equality ignore case.
                        return $"{fieldName} COLLATE NOCASE = {valueString}";
                    }
                case TextOperator.Contains:
                    if (node.CaseSensitive)
                    {
                        var valueString = AddParameter(parameters, node.Value);
                        // instr returns the 1-based position of the value or 0, so >0 means
                        // contained. No wildcards are involved, so % and _ in the value need no
                        // escaping.
                        return $"instr({fieldName}, {valueString})>0";
                    }
                    else
                    {
                        var valueString = AddParameter(parameters, node.Value);
                        // Upper-casing both sides makes the containment test ignore case.
                        return $"instr(upper({fieldName}), upper({valueString}))>0";
                    }
                case TextOperator.IsNull:
                    return $"{fieldName} IS NULL";
                case TextOperator.IsNotNull:
                    return $"{fieldName} IS NOT NULL";
            }

            // Reached only by operators not handled above.
            throw new ArgumentOutOfRangeException();
        }
    }
}
