/*
 * Maps a chart MeasureUnit to either a DevExpress DateTimeMeasureUnit or a DateTimeGridAlignment,
 * choosing the table by the binding's target type. Unlike BarsChartMeasureUnitConverter, each unit
 * maps to its same-named DevExpress value, so Day gives Day. Both the public Convert and the
 * generic helper throw ArgumentException for input they cannot map, and ConvertBack is
 * unsupported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using DevExpress.Xpf.Charts;

namespace ManagedReports.Charts
{
    public class MeasureUnitConverter : IValueConverter
    {
        private static readonly Dictionary<MeasureUnit, DateTimeMeasureUnit> DateTimeMeasureUnits  = new Dictionary<MeasureUnit, DateTimeMeasureUnit>()
        {            
            {MeasureUnit.Minute, DateTimeMeasureUnit.Minute},
            {MeasureUnit.Hour, DateTimeMeasureUnit.Hour},
            {MeasureUnit.Day, DateTimeMeasureUnit.Day},
            {MeasureUnit.Week, DateTimeMeasureUnit.Week},
            {MeasureUnit.Month, DateTimeMeasureUnit.Month}
        };
        
        private static readonly Dictionary<MeasureUnit, DateTimeGridAlignment> DateTimeGridAlignments = new Dictionary<MeasureUnit, DateTimeGridAlignment>()
        {            
            {MeasureUnit.Minute, DateTimeGridAlignment.Minute},
            {MeasureUnit.Hour, DateTimeGridAlignment.Hour},
            {MeasureUnit.Day, DateTimeGridAlignment.Day},
            {MeasureUnit.Week, DateTimeGridAlignment.Week},
            {MeasureUnit.Month, DateTimeGridAlignment.Month}
        };
        
        /// <summary>
        /// The target type selects the table. Any other target throws, including object or a
        /// nullable form of either enum.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(DateTimeMeasureUnit))
            {
                return Convert(value, DateTimeMeasureUnits);
            }
            if (targetType == typeof(DateTimeGridAlignment))
            {
                return Convert(value, DateTimeGridAlignments);
            }
            throw new ArgumentException();
        }

        /// <summary>
        /// Lookup shared by both tables. Null returns the first-enumerated row, which is Minute's.
        /// A value whose runtime type is not exactly MeasureUnit throws ArgumentException, and an
        /// out-of-range MeasureUnit throws KeyNotFoundException from the indexer.
        /// </summary>
        private static T Convert<T>(object value, Dictionary<MeasureUnit, T> resultDictionary)
        {
            if (value == null)
            {
                return resultDictionary.Values.First();
            }
            if (value.GetType() != typeof(MeasureUnit))
            {
                throw new ArgumentException();
            }
            return resultDictionary[(MeasureUnit)value];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
