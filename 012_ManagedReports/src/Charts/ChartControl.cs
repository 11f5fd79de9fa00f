/*
 * Declares the chart kinds and time units the reports use, plus a templated WPF control that only
 * holds chart settings as dependency properties. The control has no change callbacks and no
 * drawing code. Its default style, found through the key set in the static constructor, binds
 * these properties, and the converters in this namespace turn MeasureUnit into DevExpress axis
 * units, bar widths and label formats. StartTime, EndTime, WorkingDays and WorkingTime are
 * registered as attached properties but are read and written through instance wrappers like the
 * rest.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel.DataAnnotations;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Charts;
using CYNOTECManagedReports.Properties;

// ChartControl's default style is in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace ManagedReports.Charts
{
    public enum ChartType
    {
        None,
        Lines,
        Bars,
        StackedBars,
        BarsMultiple,
        BarsSummed,
        Pie
    }

    /// <summary>
    /// Declaration order runs from Minute to Month, and each Display attribute names a resource key
    /// so UI lists can show a localized label. The converters' lookup tables follow the same order,
    /// so their null fallback is Minute, not the control's default of Hour.
    /// </summary>
    public enum MeasureUnit
    {
        [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Minute")]
        Minute,
        [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Hour")]
        Hour,
        [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Day")]
        Day,
        [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Week")]
        Week,
        [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Month")]
        Month
    }

    public class ChartControl : Control
    {
        /// <summary>
        /// These FrameworkPropertyMetadata instances carry only a default value and no flags, so
        /// changing a value does not by itself re-measure or re-render the control; only bindings
        /// in the template react.
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(ChartType), typeof(ChartControl), new FrameworkPropertyMetadata(ChartType.None));
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(String), typeof(ChartControl), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(String), typeof(ChartControl), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty MeasureUnitProperty = DependencyProperty.Register("MeasureUnit", typeof(MeasureUnit), typeof(ChartControl), new FrameworkPropertyMetadata(MeasureUnit.Hour));
        /// <summary>
        /// Typed as Object, so any collection or single object can be bound; the control itself
        /// never reads or validates it.
        /// </summary>
        public static readonly DependencyProperty SeriesItemsSourceProperty = DependencyProperty.Register("SeriesItemsSource", typeof(Object), typeof(ChartControl), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Both default to DateTime.MinValue, which is how an unset range appears to bindings;
        /// nothing checks that EndTime comes after StartTime.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty = DependencyProperty.RegisterAttached("StartTime", typeof(DateTime), typeof(ChartControl), new UIPropertyMetadata(DateTime.MinValue));
        public static readonly DependencyProperty EndTimeProperty = DependencyProperty.RegisterAttached("EndTime", typeof(DateTime), typeof(ChartControl), new UIPropertyMetadata(DateTime.MinValue));
        
        /// <summary>
        /// Null by default. These have the same names and types as WorkTimeRuleHelper's attached
        /// properties, but they are separate properties owned by ChartControl with no change
        /// callback, so setting them here changes no scale options by itself.
        /// </summary>
        public static readonly DependencyProperty WorkingDaysProperty = DependencyProperty.RegisterAttached("WorkingDays", typeof(IEnumerable<DayOfWeek>), typeof(ChartControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty WorkingTimeProperty = DependencyProperty.RegisterAttached("WorkingTime", typeof(Tuple<TimeSpan, TimeSpan>), typeof(ChartControl), new UIPropertyMetadata(null));
        
        public static readonly DependencyProperty GridMeasureUnitProperty = DependencyProperty.Register("GridMeasureUnit", typeof(MeasureUnit), typeof(ChartControl), new FrameworkPropertyMetadata(MeasureUnit.Hour));
        /// <summary>
        /// GridSpacing is an int defaulting to 1 and is not range-checked, so zero or negative
        /// values reach whatever binds to it.
        /// </summary>
        public static readonly DependencyProperty GridSpacingProperty = DependencyProperty.Register("GridSpacing", typeof(int), typeof(ChartControl), new FrameworkPropertyMetadata(1));
        /// <summary>
        /// The registered name string must match the wrapper's name exactly, since XAML and
        /// bindings resolve the property by that string.
        /// </summary>
        public static readonly DependencyProperty AxisForgroundProperty = DependencyProperty.Register("AxisForground", typeof(Brush), typeof(ChartControl), new FrameworkPropertyMetadata(Brushes.White));
        public static readonly DependencyProperty AxisLabelForegroundProperty = DependencyProperty.Register("AxisLabelForeground", typeof(Brush), typeof(ChartControl), new FrameworkPropertyMetadata(Brushes.White));
        public static readonly DependencyProperty ShowLabelsProperty = DependencyProperty.Register("ShowLabels", typeof(Boolean), typeof(ChartControl), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty LabelFontSizeProperty = DependencyProperty.Register("LabelFontSize", typeof(double), typeof(ChartControl), new FrameworkPropertyMetadata(8.0));

        /// <summary>
        /// Overrides DefaultStyleKey so WPF looks up a default style keyed by ChartControl instead
        /// of Control's; without it the control would get no template.
        /// </summary>
        static ChartControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ChartControl), new FrameworkPropertyMetadata(typeof(ChartControl)));
        }

        public ChartType ChartType
        {
            get { return (ChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        public String Title
        {
            get { return (String)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public String Description
        {
            get { return (String)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// MeasureUnit is not range-checked beyond its enum type, so an integer cast outside Minute
        /// to Month passes the converters' type checks and then throws KeyNotFoundException at
        /// their dictionary lookups.
        /// </summary>
        public MeasureUnit MeasureUnit
        {
            get { return (MeasureUnit)GetValue(MeasureUnitProperty); }
            set { SetValue(MeasureUnitProperty, value); }
        }

        public Object SeriesItemsSource
        {
            get { return GetValue(SeriesItemsSourceProperty); }
            set { SetValue(SeriesItemsSourceProperty, value); }
        }

        public IEnumerable<DayOfWeek> WorkingDays
        {
            get { return (IEnumerable<DayOfWeek>)GetValue(WorkingDaysProperty); }
            set { SetValue(WorkingDaysProperty, value); }
        }

        /// <summary>
        /// Item1 is the start and Item2 the end of the daily window, matching how
        /// WorkTimeRuleHelper reads its own tuple.
        /// </summary>
        public Tuple<TimeSpan, TimeSpan> WorkingTime
        {
            get { return (Tuple<TimeSpan, TimeSpan>)GetValue(WorkingTimeProperty); }
            set { SetValue(WorkingTimeProperty, value); }
        }

        public DateTime StartTime
        {
            get { return (DateTime)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }

        public DateTime EndTime
        {
            get { return (DateTime)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }

        public MeasureUnit GridMeasureUnit
        {
            get { return (MeasureUnit)GetValue(GridMeasureUnitProperty); }
            set { SetValue(GridMeasureUnitProperty, value); }
        }

        public int GridSpacing
        {
            get { return (int)GetValue(GridSpacingProperty); }
            set { SetValue(GridSpacingProperty, value); }
        }

        public Brush AxisForground
        {
            get { return (Brush)GetValue(AxisForgroundProperty); }
            set { SetValue(AxisForgroundProperty, value); }
        }

        public Brush AxisLabelForeground
        {
            get { return (Brush)GetValue(AxisLabelForegroundProperty); }
            set { SetValue(AxisLabelForegroundProperty, value); }
        }

        public bool ShowLabels
        {
            get { return (Boolean)GetValue(ShowLabelsProperty); }
            set { SetValue(ShowLabelsProperty, value); }
        }

        public double LabelFontSize
        {
            get { return (double)GetValue(LabelFontSizeProperty); }
            set { SetValue(LabelFontSizeProperty, value); }
        }
    }
}
