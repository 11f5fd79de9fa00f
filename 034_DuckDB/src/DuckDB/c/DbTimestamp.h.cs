/*
 * Turns a native microsecond timestamp into a DateTime by adding it to a fixed Unix-epoch anchor.
 */
using System;
using DuckDB.Native;

namespace DuckDB.c
{
    internal class TimestampConverter
    {
        private static System.DateTime g_Anchor;

        public unsafe static System.DateTime ToDateTime(DbTimestamp* t)
        {
            // One microsecond is ten 100-ns ticks: 1,000,000 µs becomes 10,000,000 ticks, one
            // second, giving 1970-01-01 00:00:01.
            System.TimeSpan value = System.TimeSpan.FromTicks(*(long*)t * 10L);
            return TimestampConverter.g_Anchor + value;
        }

        static TimestampConverter()
        {
            // The anchor has DateTimeKind.Unspecified, so results carry no time zone.
            System.DateTime value = new System.DateTime(1970, 1, 1);
            TimestampConverter.g_Anchor = value;
        }
    }
}
