/*
 * Limits pie label width to 30% of a bound double, so 600 gives 180. Any non-double input,
 * including null or a boxed int, yields the fixed 180. ConvertBack is unsupported.
 */
using System;
using System.Windows.Data;

namespace ManagedReports.Charts
{
    public class PieLabelMaxWidthConverter : IValueConverter
    {
        private const double DefaultMaxWidth = 180.0;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is double)
            {
                return (double)value * 0.3;
            }
            return DefaultMaxWidth;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
