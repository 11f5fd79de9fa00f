/*
 * Binds a MeasureUnit to the bar width stored in BarsChartMeasureUnitConverter's table, so the
 * width and the axis unit come from the same row. Only double targets are accepted, and null
 * yields the fallback row's width of 52.
 */
using System;
using System.Windows.Data;
using DevExpress.Xpf.Charts;

namespace ManagedReports.Charts
{
    public class BarsChartMeasureUnitToBarWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(double))
            {
                throw new ArgumentException();
            }
            return BarsChartMeasureUnitConverter.GetMeasureData(value).BarWidth;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
