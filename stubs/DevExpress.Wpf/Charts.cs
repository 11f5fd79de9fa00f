// Stand-in for DevExpress.Xpf.Charts (DevExpress WPF charts, not served): the chart control and the
// scale, work-time and legend types that 012 sets, and the diagrams, series, axis and titles that 012's chart
// template declares. It draws nothing; a real chart renderer is not rebuilt.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Printing;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]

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
        public static readonly DependencyProperty MeasureUnitProperty =
            DependencyProperty.Register(nameof(MeasureUnit), typeof(DateTimeMeasureUnit), typeof(ManualDateTimeScaleOptions), new PropertyMetadata(DateTimeMeasureUnit.Day));
        public static readonly DependencyProperty GridAlignmentProperty =
            DependencyProperty.Register(nameof(GridAlignment), typeof(DateTimeGridAlignment), typeof(ManualDateTimeScaleOptions), new PropertyMetadata(DateTimeGridAlignment.Day));
        public static readonly DependencyProperty GridSpacingProperty =
            DependencyProperty.Register(nameof(GridSpacing), typeof(double), typeof(ManualDateTimeScaleOptions), new PropertyMetadata(1.0));

        public DateTimeMeasureUnit MeasureUnit { get => (DateTimeMeasureUnit)GetValue(MeasureUnitProperty); set => SetValue(MeasureUnitProperty, value); }
        public DateTimeGridAlignment GridAlignment { get => (DateTimeGridAlignment)GetValue(GridAlignmentProperty); set => SetValue(GridAlignmentProperty, value); }
        public double GridSpacing { get => (double)GetValue(GridSpacingProperty); set => SetValue(GridSpacingProperty, value); }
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

    /// <summary>A series: its points and what it is bound to (DataSource, the argument and value members); the
    /// stand-in makes no points from the binding, as it has no renderer.</summary>
    public class Series : Control
    {
        public static readonly DependencyProperty DisplayNameProperty =
            DependencyProperty.Register(nameof(DisplayName), typeof(string), typeof(Series), new PropertyMetadata(null));
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register(nameof(DataSource), typeof(object), typeof(Series), new PropertyMetadata(null));
        public static readonly DependencyProperty LabelsVisibilityProperty =
            DependencyProperty.Register(nameof(LabelsVisibility), typeof(bool), typeof(Series), new PropertyMetadata(false));

        public List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
        public string DisplayName { get => (string)GetValue(DisplayNameProperty); set => SetValue(DisplayNameProperty, value); }
        public object DataSource { get => GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public string ArgumentDataMember { get; set; }
        public string ValueDataMember { get; set; }
        public bool LabelsVisibility { get => (bool)GetValue(LabelsVisibilityProperty); set => SetValue(LabelsVisibilityProperty, value); }
    }

    public class LineSeries2D : Series
    {
        public static readonly DependencyProperty LineStyleProperty =
            DependencyProperty.Register(nameof(LineStyle), typeof(LineStyle), typeof(LineSeries2D), new PropertyMetadata(null));

        public LineStyle LineStyle { get => (LineStyle)GetValue(LineStyleProperty); set => SetValue(LineStyleProperty, value); }
    }

    public class BarSideBySideSeries2D : Series
    {
        public static readonly DependencyProperty BarWidthProperty =
            DependencyProperty.Register(nameof(BarWidth), typeof(double), typeof(BarSideBySideSeries2D), new PropertyMetadata(0.6));

        public double BarWidth { get => (double)GetValue(BarWidthProperty); set => SetValue(BarWidthProperty, value); }
    }

    public class PieSeries2D : Series
    {
    }

    /// <summary>A chart's diagram: its series, and the items and template that series are made from (the stand-in
    /// makes none, as it has no renderer).</summary>
    public class Diagram : Control
    {
        public static readonly DependencyProperty SeriesItemsSourceProperty =
            DependencyProperty.Register(nameof(SeriesItemsSource), typeof(object), typeof(Diagram), new PropertyMetadata(null));

        public List<Series> Series { get; } = new List<Series>();
        public object SeriesItemsSource { get => GetValue(SeriesItemsSourceProperty); set => SetValue(SeriesItemsSourceProperty, value); }
        public DataTemplate SeriesItemTemplate { get; set; }
    }

    public class SimpleDiagram2D : Diagram
    {
    }

    public class XYDiagram2D : Diagram
    {
        public AxisX2D AxisX { get; set; }
    }

    public class Range : DependencyObject
    {
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(nameof(MinValue), typeof(object), typeof(Range), new PropertyMetadata(null));
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(nameof(MaxValue), typeof(object), typeof(Range), new PropertyMetadata(null));

        public object MinValue { get => GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }
        public object MaxValue { get => GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
    }

    public class AxisLabel : Control
    {
        public static readonly DependencyProperty TextPatternProperty =
            DependencyProperty.Register(nameof(TextPattern), typeof(string), typeof(AxisLabel), new PropertyMetadata(null));

        public string TextPattern { get => (string)GetValue(TextPatternProperty); set => SetValue(TextPatternProperty, value); }
    }

    public class AxisX2D : Control
    {
        public Range WholeRange { get; set; }
        public ManualDateTimeScaleOptions DateTimeScaleOptions { get; set; }
        public AxisLabel Label { get; set; }
    }

    public class Title : ContentControl
    {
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

        /// <summary>
        /// Nothing in this stub raises BoundDataChanged, because series build no points from their
        /// data, so handlers added here never run; the DevExpress chart raises it after its bound
        /// data changes.
        /// </summary>
        public event RoutedEventHandler BoundDataChanged
        {
            add => AddHandler(BoundDataChangedEvent, value);
            remove => RemoveHandler(BoundDataChangedEvent, value);
        }

        public ChartPrintOptions PrintOptions { get; set; }
        public Diagram Diagram { get; set; } = new Diagram();
        public Legend Legend { get; set; } = new Legend();
        public List<Title> Titles { get; } = new List<Title>();
        public List<Color> Palette { get; } = new List<Color> { Colors.SteelBlue, Colors.Orange, Colors.SeaGreen, Colors.IndianRed, Colors.MediumPurple };
    }
}
