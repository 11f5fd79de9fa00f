/*
 * Picks the DevExpress argument display pattern for a MeasureUnit, where {A:...} formats the point
 * argument with a standard .NET date format: T (long time) for Minute and Hour, d (short date) for
 * Day and Week, and y (year-month) for Month. Null yields an empty string. There is no type check;
 * the value is simply unboxed to MeasureUnit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using DevExpress.Xpf.Charts;

namespace ManagedReports.Charts
{
    public class MeasureUnitToArgumentDisplayFormatConverter : IValueConverter
    {
        private static readonly Dictionary<MeasureUnit, string> Formats = new Dictionary<MeasureUnit, string>()
        {
            {MeasureUnit.Minute, "{A:T}"},
            {MeasureUnit.Hour, "{A:T}"},
            {MeasureUnit.Day, "{A:d}"},
            {MeasureUnit.Week, "{A:d}"},
            {MeasureUnit.Month, "{A:y}"}
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return Formats[(MeasureUnit)value];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }      
    }
}
