// Stand-in for DevExpress.Xpf.Charts (DevExpress WPF charts, not served): the chart control and the
// scale, work-time and legend types that 012 sets. It draws nothing; a real chart renderer is not rebuilt.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Charts
{
    public enum DateTimeMeasureUnit { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }

    public enum DateTimeGridAlignment { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }

    [Flags]
    public enum Weekday
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }

    public enum PrintSizeMode { None, Stretch, Zoom }

    public class ChartPrintOptions
    {
        public PrintSizeMode SizeMode { get; set; }
    }

    public class LineStyle : DependencyObject
    {
        public double Thickness { get; set; } = 1.0;
        public DashStyle DashStyle { get; set; }
    }

    public class TimeInterval
    {
        public int StartHour { get; set; }
        public int StartMinute { get; set; }
        public int StartSecond { get; set; }
        public int EndHour { get; set; }
        public int EndMinute { get; set; }
        public int EndSecond { get; set; }
    }

    public class WorkTimeRule
    {
        public Weekday Weekdays { get; set; }
        public List<TimeInterval> WorkIntervals { get; } = new List<TimeInterval>();
    }

    public class WorkdaysOptions
    {
        public Weekday Workdays { get; set; }
    }

    /// <summary>The scale of a date-time axis, limited to work days and work time when set.</summary>
    public class ManualDateTimeScaleOptions : DependencyObject
    {
        public bool WorkdaysOnly { get; set; }
        public WorkdaysOptions WorkdaysOptions { get; set; }
        public bool WorkTimeOnly { get; set; }
        public List<WorkTimeRule> WorkTimeRules { get; } = new List<WorkTimeRule>();
    }

    public class SeriesPoint
    {
        public string Argument { get; set; }
        public double Value { get; set; }
        public SolidColorBrush Brush { get; set; }
        public object Tag { get; set; }
    }

    public class Series : DependencyObject
    {
        public List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
    }

    public class Diagram : DependencyObject
    {
        public List<Series> Series { get; } = new List<Series>();
    }

    public class CustomLegendItem : DependencyObject
    {
        public Brush MarkerBrush { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public DataTemplate MarkerTemplate { get; set; }
    }

    public class CustomLegendItemCollection : ObservableCollection<CustomLegendItem>
    {
        public void AddRange(IEnumerable<CustomLegendItem> items)
        {
            foreach (var item in items)
                Add(item);
        }
    }

    public class Legend : DependencyObject
    {
        public CustomLegendItemCollection CustomItems { get; } = new CustomLegendItemCollection();
        public bool Visible { get; set; } = true;
    }

    public class ChartControl : Control, IPrintableControl
    {
        public static readonly RoutedEvent BoundDataChangedEvent =
            EventManager.RegisterRoutedEvent("BoundDataChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ChartControl));

        public event RoutedEventHandler BoundDataChanged
        {
            add => AddHandler(BoundDataChangedEvent, value);
            remove => RemoveHandler(BoundDataChangedEvent, value);
        }

        public ChartPrintOptions PrintOptions { get; set; }
        public Diagram Diagram { get; set; } = new Diagram();
        public Legend Legend { get; set; } = new Legend();
        public List<Color> Palette { get; } = new List<Color> { Colors.SteelBlue, Colors.Orange, Colors.SeaGreen, Colors.IndianRed, Colors.MediumPurple };
    }
}
