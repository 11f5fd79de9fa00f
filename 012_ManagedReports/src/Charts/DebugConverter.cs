/*
 * Returns the bound value unchanged, ignoring target type, parameter and culture, and refuses
 * ConvertBack, so it works only in one-way bindings.
 */
using System;
using System.Windows.Data;

namespace ManagedReports.Charts
{
    public class DebugConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
