/*
 * Turns a chart MeasureUnit into the DevExpress DateTimeMeasureUnit and the bar width used for bar
 * series, reading both from one static table. The table's unit is one step finer than the chosen
 * one: Minute maps to Second, Hour to Minute, and Day, Week and Month all map to Hour.
 * GetMeasureData is public and static, so BarsChartMeasureUnitToBarWidthConverter reads the width
 * from the same row this converter reads the unit from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using DevExpress.Xpf.Charts;

namespace ManagedReports.Charts
{    
    public class BarsChartMeasureUnitConverter : IValueConverter
    {
        private readonly static Dictionary<MeasureUnit, MeasureData> MeasureDataDictinary = new Dictionary<MeasureUnit, MeasureData>()
        {            
            {MeasureUnit.Minute, new MeasureData(DateTimeMeasureUnit.Second, 52.0)},
            {MeasureUnit.Hour, new MeasureData(DateTimeMeasureUnit.Minute, 52.0)},
            {MeasureUnit.Day, new MeasureData(DateTimeMeasureUnit.Hour, 23.0)},
            {MeasureUnit.Week, new MeasureData(DateTimeMeasureUnit.Hour, 156.0)},
            {MeasureUnit.Month, new MeasureData(DateTimeMeasureUnit.Hour, 624.0)}
        };
        /// <summary>
        /// Rows are shared static instances with public mutable fields, so assigning to a field
        /// changes what every later lookup returns.
        /// </summary>
        public class MeasureData
        {
            public DateTimeMeasureUnit MeasureUnit;
            public double BarWidth;
            public MeasureData(DateTimeMeasureUnit measureUnit, double barWidth)
            {
                MeasureUnit = measureUnit;
                BarWidth = barWidth;
            }
        }

        /// <summary>
        /// Null returns the row that enumerates first, which is Minute's. Any value whose runtime
        /// type is not exactly MeasureUnit throws, so a boxed int with the same number is rejected.
        /// </summary>
        public static MeasureData GetMeasureData(object measureUnit)
        {
            if (measureUnit == null)
            {
                return MeasureDataDictinary.Values.First();
            }
            if (measureUnit.GetType() != typeof(MeasureUnit))
            {
                throw new ArgumentException();
            }
            return MeasureDataDictinary[(MeasureUnit)measureUnit];
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(DateTimeMeasureUnit))
            {
                throw new ArgumentException();
            }
            return GetMeasureData(value).MeasureUnit;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
