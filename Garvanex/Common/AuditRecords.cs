/*
 * Lists the detail fields of an audit record that carry a value. One static table gives each field
 * its key, display name, a test for presence and a way to format it. FormatNames and FormatValues
 * walk that same table with the same tests, so for one record they return the same keys, and a
 * caller can pair each name with its value by key. Resource and date text is left to the caller's
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AuditData;

namespace Garvanex.Data.AuditRecords
{
    /// <summary>What an audit record formatter can't know by itself: how resources and dates read.</summary>
    public interface IAuditRecordFormatterHelper
    {
        string FormatResource(int resourceId, string title);

        string FormatDate(double date);
    }

    /// <summary>
    /// Names and formats the detail fields of an audit record (its numbered resource, text, number
    /// and date fields) that hold a value, keyed by field name, in field order.
    /// </summary>
    public class AuditRecordFormatter
    {
        /// <summary>
        /// A number or date counts as absent when it is zero, and a text when it is null or empty,
        /// so a real zero is never listed. A resource counts as present if either its id or its
        /// title is set, so id 0 with a title is still shown.
        /// </summary>
        private static readonly (string Key, string Name, Func<AuditRecord, bool> HasValue, Func<AuditRecord, IAuditRecordFormatterHelper, string> Format)[] Fields =
        {
            ("ResourceId1", "Resource 1", r => r.ResourceId1 != 0 || r.ResourceTitle1 != null, (r, h) => h.FormatResource(r.ResourceId1, r.ResourceTitle1)),
            ("ResourceId2", "Resource 2", r => r.ResourceId2 != 0 || r.ResourceTitle2 != null, (r, h) => h.FormatResource(r.ResourceId2, r.ResourceTitle2)),
            ("Text1", "Text 1", r => !string.IsNullOrEmpty(r.Text1), (r, h) => r.Text1),
            ("Text2", "Text 2", r => !string.IsNullOrEmpty(r.Text2), (r, h) => r.Text2),
            ("Text3", "Text 3", r => !string.IsNullOrEmpty(r.Text3), (r, h) => r.Text3),
            ("Number1", "Number 1", r => r.Number1 != 0, (r, h) => r.Number1.ToString(CultureInfo.CurrentCulture)),
            ("Number2", "Number 2", r => r.Number2 != 0, (r, h) => r.Number2.ToString(CultureInfo.CurrentCulture)),
            ("Number3", "Number 3", r => r.Number3 != 0, (r, h) => r.Number3.ToString(CultureInfo.CurrentCulture)),
            ("Date1", "Date 1", r => r.Date1 != 0, (r, h) => h.FormatDate(r.Date1)),
            ("Date2", "Date 2", r => r.Date2 != 0, (r, h) => h.FormatDate(r.Date2)),
            ("Date3", "Date 3", r => r.Date3 != 0, (r, h) => h.FormatDate(r.Date3)),
        };

        public static AuditRecordFormatter Default { get; } = new AuditRecordFormatter();

        public Dictionary<string, string> FormatNames(AuditRecord record)
        {
            var names = new Dictionary<string, string>();
            foreach (var field in Fields)
            {
                if (field.HasValue(record))
                    names.Add(field.Key, field.Name);
            }
            return names;
        }

        public Dictionary<string, string> FormatValues(AuditRecord record, IAuditRecordFormatterHelper helper)
        {
            var values = new Dictionary<string, string>();
            foreach (var field in Fields)
            {
                if (field.HasValue(record))
                    values.Add(field.Key, field.Format(record, helper));
            }
            return values;
        }
    }
}
