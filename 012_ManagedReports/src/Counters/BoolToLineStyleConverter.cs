/*
 * Turns a boolean binding value into the configured DevExpress chart LineStyle, and gives null for
 * false or any input that is not a boolean.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Charts;

namespace ManagedReports.Counters
{
	public class BoolToLineStyleConverter : IValueConverter
	{
		public LineStyle LineStyle { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool && (bool)value ? LineStyle : null;
		}
		
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
