using System;
using System.Collections;
using System.Globalization;
using CYNOTEC.Shared;
using DuckDB.NET.Data;
using IxriVex.DatabaseEngine.Infrastructure;
using ValueType = IxriVex.DatabaseEngine.Infrastructure.ValueType;

namespace DuckDB
{
    internal unsafe partial class ResultSet
    {
        private readonly string m_error;

        private readonly string[] m_names;

        private readonly ValueType[] m_types;

        /// <summary>
        /// Changed rows of an INSERT, UPDATE or DELETE; -1 for a result read from the reader.
        /// </summary>
        private readonly long m_count = -1;

        private object[] m_row;

        private bool m_countRead;

        public ResultSet(DuckDBDataReader reader)
        {
            m_nativeResultSet = new ResultSetHandle();
            m_nativeResultSet.Attach(reader);

            m_names = new string[reader.FieldCount];
            m_types = new ValueType[reader.FieldCount];
            for (var i = 0; i < reader.FieldCount; i++)
            {
                m_names[i] = reader.GetName(i);
                m_types[i] = ToValueType(reader.GetFieldType(i));
            }
        }

        /// <summary>
        /// The result of a statement that changed rows: one row with their "Count".
        /// </summary>
        public ResultSet(long count)
        {
            m_nativeResultSet = new ResultSetHandle();
            m_names = new[] { "Count" };
            m_types = new[] { ValueType.Int64 };
            m_count = count;
        }

        public ResultSet(string error)
        {
            m_nativeResultSet = new ResultSetHandle();
            m_error = error;
            m_names = Array.Empty<string>();
            m_types = Array.Empty<ValueType>();
        }

        public virtual int GetColumnCount() => m_names.Length;

        public virtual bool Read()
        {
            m_row = null;
            if (m_error != null)
            {
                return false;
            }

            if (m_count >= 0)
            {
                if (m_countRead)
                {
                    return false;
                }
                m_countRead = true;
                m_row = new object[] { m_count };
                return true;
            }

            var reader = m_nativeResultSet.Value;
            if (!reader.Read())
            {
                return false;
            }

            m_row = new object[reader.FieldCount];
            for (var i = 0; i < m_row.Length; i++)
            {
                m_row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
            }
            return true;
        }

        public virtual object[] ReadRow()
        {
            return Read() ? m_row : null;
        }

        public virtual int? GetIntValue(int col) => m_row[col] == null ? null : Convert.ToInt32(m_row[col], CultureInfo.InvariantCulture);

        public virtual long? GetLongValue(int col) => m_row[col] == null ? null : Convert.ToInt64(m_row[col], CultureInfo.InvariantCulture);

        public virtual double? GetDoubleValue(int col) => m_row[col] == null ? null : Convert.ToDouble(m_row[col], CultureInfo.InvariantCulture);

        public virtual string GetStringValue(int col) => m_row[col] as string ?? Convert.ToString(m_row[col], CultureInfo.InvariantCulture);

        public virtual string GetValueAsString(int col) => m_row[col] == null ? "NULL" : Convert.ToString(m_row[col], CultureInfo.InvariantCulture);

        public virtual bool IsSucceeded() => m_error == null;

        public virtual string GetError() => m_error;

        public virtual string[] GetFieldNames() => m_names;

        public virtual ValueType[] GetFieldTypes() => m_types;

        private static ValueType ToValueType(Type type)
        {
            if (type == typeof(int) || type == typeof(short) || type == typeof(sbyte) || type == typeof(byte) || type == typeof(ushort))
                return ValueType.Int32;
            if (type == typeof(long) || type == typeof(uint) || type == typeof(ulong))
                return ValueType.Int64;
            if (type == typeof(double))
                return ValueType.Double;
            if (type == typeof(decimal))
                return ValueType.Decimal;
            if (type == typeof(float))
                return ValueType.Float;
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset))
                return ValueType.DateTime;
            if (type == typeof(Guid))
                return ValueType.Guid;
            if (typeof(IDictionary).IsAssignableFrom(type))
                return ValueType.Struct;
            if (type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type))
                return ValueType.Array;
            return ValueType.String;
        }
    }
}
