/*
 * Turns a list of counters and a report configuration into chart-ready data: series of
 * time-stamped values, axis bounds, grid spacing, label size, and title and description text. The
 * constructor works on a new configuration instance. It builds the title and filter text first,
 * then hands off to Initialize2D for bar and line charts or Initialize1D for pie charts, and
 * finally sizes labels from the resulting axis. Both initializers draw points through
 * ConstructSeriesCollection, whose optional callback lets them aggregate per value. Initialize2D
 * also rewrites StartTime, EndTime, the time filter and the day set to fit the chosen unit. The
 * summary view model is built lazily on first access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using System.Windows.Media;
using CSM.Common;
using CSM.Common.Extensions;
using Clt;
using Clt.Localization;
using Clt.Serialization.ExternalServices;
using Clt.VcaCounters;
using Ralsavel.Diagnostics;
using ManagedReports.Charts;
using CYNOTECManagedReports.Properties;

namespace ManagedReports.Counters
{
  public class ReportViewModel : NotifyPropertyChanged
  {
    #region Settings

    /// <summary>
    /// Upper bound on grid marks along a line chart's time axis; the grid search in Initialize2D
    /// takes the first spacing whose mark count does not exceed this.
    /// </summary>
    private static readonly int MaximalGridMarks = 50;

    /// <summary>
    /// Candidate line-chart grid steps, ordered from finest to coarsest. The search skips entries
    /// finer than the report's unit and ends on the last entry, one month, when none fits. Example:
    /// a one-day plot at minute resolution gives 1440 marks at spacing 1, 288 at 5, 96 at 15 and 48
    /// at 30, so a 30-minute grid is chosen.
    /// </summary>
    private static readonly List<Tuple<MeasureUnit, int>> GridOptions =
        new List<Tuple<MeasureUnit, int>>
        {
          new Tuple<MeasureUnit, int>(MeasureUnit.Minute, 1),
          new Tuple<MeasureUnit, int>(MeasureUnit.Minute, 5),
          new Tuple<MeasureUnit, int>(MeasureUnit.Minute, 15),
          new Tuple<MeasureUnit, int>(MeasureUnit.Minute, 30),
          new Tuple<MeasureUnit, int>(MeasureUnit.Hour, 1),
          new Tuple<MeasureUnit, int>(MeasureUnit.Hour, 6),
          new Tuple<MeasureUnit, int>(MeasureUnit.Hour, 12),
          new Tuple<MeasureUnit, int>(MeasureUnit.Day, 1),
          new Tuple<MeasureUnit, int>(MeasureUnit.Week, 1),
          new Tuple<MeasureUnit, int>(MeasureUnit.Month, 1)
        };

    /// <summary>
    /// Pairs of approximate tick count and font size, ordered by count. The chosen size belongs to
    /// the last entry whose count does not exceed the ticks: 0 to 7 ticks give 14, 8 to 23 give 12,
    /// exactly 24 gives 10, and 25 or more give 8.
    /// </summary>
    private static readonly List<Tuple<int, double>> LabelFontSizes = new List<Tuple<int, double>>
    {
        new Tuple<int, double>(0, 14.0),
        new Tuple<int, double>(8, 12.0),
        new Tuple<int, double>(24, 10.0),
        new Tuple<int, double>(25, 8.0),
    };

    #endregion


    /// <summary>
    /// Wraps a grouping key so pie series can be sorted: DateTime keys order chronologically, and
    /// any other key by ordinal comparison of its text.
    /// </summary>
    private class SeriesTag : IComparable, IComparable<SeriesTag>
    {
      private readonly object _key;


      public SeriesTag( object key )
      {
        // A null key is rejected because ToString and CompareTo dereference it without further
        // checks.
        if( key == null ) {
          throw new ArgumentNullException();
        }
        _key = key;
      }


      public object Key => _key;


      public override string ToString()
      {
        // Date keys are rendered with the current culture's general date and time format; other
        // keys use their own ToString.
        if( _key is DateTime dateTime ) {
          return dateTime.ToString( System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat );
        }
        return _key.ToString();
      }

      #region IComparable

      public int CompareTo( object obj )
      {
        if( obj == null ) {
          throw new ArgumentNullException();
        }
        // Only exact SeriesTag instances are accepted; a derived or foreign object gets
        // ArgumentException.
        if( obj.GetType() != typeof( SeriesTag ) ) {
          throw new ArgumentException();
        }
        return CompareTo( ( SeriesTag )obj );
      }


      public int CompareTo( SeriesTag other )
      {
        if( other == null ) {
          throw new ArgumentNullException();
        }
        // A DateTime key defers to DateTime.CompareTo(object), which throws ArgumentException
        // unless the other key is also a DateTime, so sorting tags with mixed key kinds can throw.
        if( _key is DateTime dateTime ) {
          return dateTime.CompareTo( other._key );
        }
        // Non-date keys compare ordinally by text against the other tag's ToString, which for a
        // date key is its culture-formatted string.
        return string.Compare( _key.ToString(), other.ToString(), StringComparison.Ordinal );
      }

      #endregion

    }


    /// <summary>
    /// Requires startDate not after endDate and at least one selected weekday. The weekday
    /// requirement also guarantees that the weekday search in Initialize2D's day case finds a
    /// match.
    /// </summary>
    public ReportViewModel( List<Counter> counters, ReportConfiguration configuration, DateTime startDate, DateTime endDate )
    {
      if( startDate > endDate ) {
        throw new ArgumentException();
      }
      if( configuration.Days.Count == 0 ) {
        throw new ArgumentException();
      }
      // Later steps assign TimeInterval and Days on Configuration, and those assignments land on
      // this new instance rather than on the argument object.
      Configuration = new ReportConfiguration( configuration );
      // A sum series needs at least two counters; with fewer there is nothing to add up.
      if( counters.Count < 2 ) {
        Configuration.Sum = false;
      }
      if( Configuration.TimeInterval != null ) {
        // Normalizes the daily window by dropping seconds and whole days, so an end of 1.00:00
        // (24:00) becomes 00:00, which the rest of the code reads as midnight at the end of the
        // day.
        Configuration.TimeInterval = new Tuple<TimeSpan, TimeSpan>(
            RemoveDays( FloorToMinutes( Configuration.TimeInterval.Item1 ) ),
            RemoveDays( FloorToMinutes( Configuration.TimeInterval.Item2 ) )
            );
      }

      Title         = FormatTitle( startDate, endDate );
      // Starts empty because Initialize1D's by-time case may set it to the list of used counters,
      // and the filter text is appended after that below.
      Description   = string.Empty;
      // Computed before initialization, so the description reflects the filter as configured, even
      // though Initialize2D may later clear TimeInterval or reset Days to all seven.
      var descriptionAppendix = FormatFilter();

      StartTime     = startDate;
      EndTime       = endDate;
      GridSpacing   = 1;
      ShowLabels    = Configuration.ShowLabels;

      switch( Configuration.ReportType ) {
        case ReportType.Bars:
        case ReportType.Lines:
          Initialize2D( counters );
          break;
        case ReportType.Pie:
          Initialize1D( counters );
          break;
        default:
          throw new NotImplementedException();
      }

      // Runs after initialization because the tick estimate depends on the adjusted StartTime,
      // EndTime, Days and SeriesCollection.
      UpdateLabelFontSize();

      if( !string.IsNullOrEmpty( descriptionAppendix ) ) {
        if( !string.IsNullOrEmpty( Description ) ) {
          Description += "\n";
        }
        Description   += descriptionAppendix;
      }
    }


    /// <summary>
    /// The working copy that Initialize2D adjusts; readers see the adjusted time filter and day
    /// set, not the values passed in.
    /// </summary>
    public ReportConfiguration Configuration { get; private set; }

    public ChartType ChartType { get; private set; }

    public string Title { get; private set; }

    public string Description { get; private set; }

    public List<CounterSeries> SeriesCollection { get; private set; }

    public DateTime StartTime { get; private set; }

    public DateTime EndTime { get; private set; }

    /// <summary>
    /// Unit and step of the line-chart grid; for bars they equal the report unit and 1.
    /// </summary>
    public MeasureUnit GridMeasureUnit { get; private set; }

    public int GridSpacing { get; private set; }

    public bool ShowLabels { get; private set; }

    public double LabelFontSize { get; private set; }

    #region Summary

    private SummaryViewModel _summaryViewModel;


    /// <summary>
    /// Built on first access from SeriesCollection and then cached; throws NotImplementedException
    /// for unsupported chart and grouping combinations.
    /// </summary>
    public SummaryViewModel Summary => _summaryViewModel ?? ( _summaryViewModel = ConstructSummaryViewModel() );

    #endregion


    #region Legacy code to support PDF report

    /// <summary>
    /// Valid only for tags created with DateTime keys, as in the pie chart's by-time grouping; a
    /// tag wrapping a series throws InvalidCastException.
    /// </summary>
    internal static DateTime GetTimeFromSeriesTag( object tag ) => ( DateTime )( ( SeriesTag )tag ).Key;

    #endregion

    #region Formatting

    /// <summary>
    /// The title is the start date, plus the end date when the range spans more than one calendar
    /// day. In parentheses follows the custom title or, without one, the unit (or the grouping mode
    /// when grouping by counters) and the value meaning.
    /// </summary>
    private string FormatTitle( DateTime startDate, DateTime endDate )
    {
      var title = new StringBuilder();

      title.Append( startDate.ToShortDateString() );
      if( startDate.Date != endDate.Date ) {
        title.AppendFormat( " - {0}", endDate.ToShortDateString() );
      }

      var customTitle = Configuration.CustomTitle;
      if( string.IsNullOrEmpty( customTitle ) ) {
        var titleComponents = new List<string>();
        if( Configuration.GroupingMode != GroupingMode.ByCounters ) {
          titleComponents.Add( Configuration.MeasureUnit.GetDisplayName() );
        }
        else {
          titleComponents.Add( Configuration.GroupingMode.GetDisplayName() );
        }
        titleComponents.Add( Configuration.ValueMeaning.GetDisplayName() );
        customTitle     = titleComponents.ElementsToString();
      }
      title.AppendFormat( " ({0})", customTitle );

      return title.ToString();
    }


    /// <summary>
    /// Adds the time of day to a fixed date so the culture's short-time pattern can format it; a
    /// full day (24:00) rolls over to the next date and prints as midnight.
    /// </summary>
    private static string FormatTime( TimeSpan time ) =>
        ( new DateTime( 2000, 1, 1 ) + time ).ToString( System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern );


    private static string FormatInterval( TimeSpan since, TimeSpan till ) => $"{FormatTime( since )} - {FormatTime( till )}";


    /// <summary>
    /// Joins up to three lines, each present only when relevant: the selected weekdays, the daily
    /// time window and any custom filter text.
    /// </summary>
    private string FormatFilter()
    {
      var filter = string.Empty;

      // Seven selected days means no weekday restriction; otherwise the days are listed in
      // DateTimeUtils week order, not set order.
      if( Configuration.Days.Count != 7 ) {
        filter  +=
            string.Format( Resources.STR_ReportViewModel_DaysFilterFormat,
                           DateTimeUtils.GetWeek()
                                        .Where( day => Configuration.Days.Contains( day ) )
                                        .Select( day => day.GetDayName() )
                                        .ElementsToString() );
      }

      // Equal start and end denote the whole day, so no time line is shown.
      if( Configuration.TimeInterval != null && Configuration.TimeInterval.Item1 != Configuration.TimeInterval.Item2 ) {
        if( !string.IsNullOrEmpty( filter ) ) {
          filter        += "\n";
        }

        filter  += $"{Resources.STR_ReportViewModel_TimeFilter} ";
        // An end of 00:00 is midnight at the end of the day, so 22:00 to 00:00 prints as one
        // range. A start after a non-midnight end wraps: 22:00 to 06:00 prints as 00:00 - 06:00,
        // 22:00 - 00:00, since 24:00 formats as midnight.
        if( Configuration.TimeInterval.Item1 < Configuration.TimeInterval.Item2 || Configuration.TimeInterval.Item2 == TimeSpan.Zero ) {
          filter        += FormatInterval( Configuration.TimeInterval.Item1, Configuration.TimeInterval.Item2 );
        }
        else {
          filter        += $"{FormatInterval( TimeSpan.Zero, Configuration.TimeInterval.Item2 )}, " +
                  $"{FormatInterval( Configuration.TimeInterval.Item1, TimeSpan.FromDays( 1.0 ) )}";
        }
      }

      if( !string.IsNullOrEmpty( Configuration.CustomFilterDescriptions ) ) {
        if( !string.IsNullOrEmpty( filter ) ) {
          filter        += "\n";
        }
        filter  += Configuration.CustomFilterDescriptions;
      }

      return filter;
    }

    #endregion

    #region Values

    /// <summary>
    /// Reduces a stored value to one integer according to the configured meaning; Relative is the
    /// change across the interval.
    /// </summary>
    private int GetCounterValue( Value value )
    {
      switch( Configuration.ValueMeaning ) {
        case ValueMeaning.Absolute:
          return value.EndValue;
        case ValueMeaning.Relative:
          return value.EndValue - value.StartValue;
        case ValueMeaning.Average:
          // Adds 0.5 and then truncates, so non-negative averages round half up: 3.5 becomes 4 and
          // 3.49 becomes 3.
          return (int) ( value.AverageValue + 0.5 );
        case ValueMeaning.Minimum:
          return value.MinValue;
        case ValueMeaning.Maximum:
          return value.MaxValue;
        default:
          throw new NotImplementedException();
      }
    }


    /// <summary>
    /// Month intervals end via AddMonths because months vary in length; other units add a fixed
    /// length.
    /// </summary>
    private TimeInterval GetCounterValueInterval( Value value ) =>
        Configuration.MeasureUnit == MeasureUnit.Month
            ? new TimeInterval( value.IntervalTime, value.IntervalTime.AddMonths( 1 ) )
            : new TimeInterval( value.IntervalTime, value.IntervalTime + Configuration.MeasureUnit.GetLength() );

    #endregion

    private DateTime GetActualTime( TimeInterval interval )
    {
      // Minute points, and hour points of line reports, are stamped at the end of their interval, and coarser units at the start.
      if( Configuration.MeasureUnit > ( Configuration.ReportType == ReportType.Lines ? MeasureUnit.Hour : MeasureUnit.Minute ) ) {
        return interval.FirstTime;
      }
      return interval.LastTime;
    }


    /// <summary>
    /// Returns null when the counter has no color string or the string cannot be parsed, so a bad
    /// color does not throw here.
    /// </summary>
    private Color? GetCounterSeriesColor( Counter counter )
    {
      if( string.IsNullOrEmpty( counter.Color ) ) {
        return null;
      }
      if( !ExternalServiceColorParser.TryParse( counter.Color, out var color ) ) {
        return null;
      }
      return color;
    }


    /// <summary>
    /// Creates one series per counter in input order, including counters that failed or have no
    /// data; these get a suffix in their title and no values. firstInterval returns the earliest
    /// value interval across all counters, or the MaxValue sentinel when no counter had values.
    /// processAction sees each produced point together with its raw value, which is how callers
    /// aggregate.
    /// </summary>
    private List<CounterSeries> ConstructSeriesCollection( IEnumerable<Counter> counters, out TimeInterval firstInterval,
                                                           Action<CounterSeries, CounterValue, Value> processAction = null )
    {
      var seriesCollection = new List<CounterSeries>();
      firstInterval = new TimeInterval( DateTime.MaxValue, DateTime.MaxValue );
      foreach( var counter in counters ) {
        var series = new CounterSeries
        {
            Title = counter.Name,
            Color = GetCounterSeriesColor( counter )
        };
        if( counter.VisualStyle == VcaCounterVisualStyle.Outlined ) {
          series.IsHatched = true;
        }
        seriesCollection.Add( series );

        // A counter whose Tag holds an exception shows that exception's message in its title
        // instead of values.
        if( counter.Tag is Exception ex ) {
          series.Title  += FormatError( string.Format( "{0}: {1}", Resources.STR_ReportViewModel_Error, ex.Message ) );
        }
        else if( counter.Values.Count == 0 ) {
          series.Title  += FormatError( Resources.STR_ReportViewModel_NoData );
        }
        else {
          // Points are added in ascending Interval order, whatever order the counter stores them
          // in.
          foreach( var value in counter.Values.OrderBy( value => value.Interval ) ) {
            var interval        = GetCounterValueInterval( value );
            var actualTime      = GetActualTime( interval );
            // Bars are placed at the middle of their interval, so an hour bar from 10:00 to 11:00
            // sits at 10:30; lines use the stamped actual time.
            var time            = Configuration.ReportType == ReportType.Bars
                ? interval.FirstTime + interval.Length.Divide( 2.0 )
                : actualTime;

            // Every interval is asserted to share the first one's length; the sentinel check skips
            // the comparison until a first interval exists.
            Trace.Assert(
                firstInterval.FirstTime == DateTime.MaxValue || firstInterval.Length == interval.Length );
            if( interval.FirstTime < firstInterval.FirstTime ) {
              firstInterval = interval;
            }

            var counterValue        = new CounterValue
            {
                Time        = time,
                ActualTime  = actualTime,
                Value       = GetCounterValue( value )
            };
            series.Values.Add( counterValue );

            processAction?.Invoke( series, counterValue, value );
          }
        }
      }

      return seriesCollection;
    }


    /// <summary>
    /// Overload for callers that do not need the earliest interval.
    /// </summary>
    private List<CounterSeries> ConstructSeriesCollection( IEnumerable<Counter> counters, Action<CounterSeries, CounterValue, Value> processAction = null )
    {
      return ConstructSeriesCollection( counters, out TimeInterval _, processAction );
    }

    #region Initialization - 1D charts
    /// <summary>
    /// Maps a time to the start of its bucket for pie grouping. For weeks it steps back to the
    /// culture's first weekday. With Monday first, a Wednesday goes back 2 days. A Sunday gives 0 -
    /// 1 = -1, corrected to 6, so it goes back 6 days.
    /// </summary>
    private DateTime GetByTimeGroupingKey( DateTime time )
    {
      switch( Configuration.MeasureUnit ) {
        case MeasureUnit.Minute:
          return new DateTime( time.Year, time.Month, time.Day, time.Hour, time.Minute, 0 );
        case MeasureUnit.Hour:
          return new DateTime( time.Year, time.Month, time.Day, time.Hour, 0, 0 );
        case MeasureUnit.Day:
          return new DateTime( time.Year, time.Month, time.Day, time.Hour, 0, 0 );
        case MeasureUnit.Week:
          time          = new DateTime( time.Year, time.Month, time.Day, 0, 0, 0 );
          var daysSinceWeekStart = (int) time.DayOfWeek - (int) System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
          if( daysSinceWeekStart < 0 ) {
            daysSinceWeekStart   += 7;
          }
          return time.AddDays( -daysSinceWeekStart );
        case MeasureUnit.Month:
          return new DateTime( time.Year, time.Month, 1, 0, 0, 0 );
        default:
          throw new InvalidOperationException();
      }
    }

    private void Initialize1D( List<Counter> counters )
    {
      ChartType = ChartType.Pie;

      switch( Configuration.GroupingMode ) {
        case GroupingMode.ByCounters:
          // One slice per counter: each non-empty series holds at most one value, which becomes
          // the slice value, and the tag wraps the series itself.
          SeriesCollection      = ConstructSeriesCollection( counters );
          foreach( var series in SeriesCollection ) {
            series.Tag          = new SeriesTag( series );

            if( series.Values.Count != 0 ) {
              Trace.Assert( series.Values.Count == 1 );
              series.Value      = series.Values[0].Value;
            }
          }
          break;
        case GroupingMode.ByTime:
          var seriesDictionary = new Dictionary<object, CounterSeries>();
          // Only the callback output is used here. Every point from every counter is added into
          // the bucket for its time, so the slices are time buckets summed across counters. The
          // per-counter series this call returns, including any error titles, are discarded.
          ConstructSeriesCollection( counters, ( _, counterValue, _ ) =>
          {
            var key = GetByTimeGroupingKey( counterValue.Time );
            var series = seriesDictionary.TryGetOrNull( key );
            if( series == null ) {
              series    = new CounterSeries
              {
                  Tag = new SeriesTag( key )
              };
              seriesDictionary[key] = series;
            }
            series.Value        += counterValue.Value;
          } );
          // Buckets sort by their DateTime tags, which gives chronological slices.
          SeriesCollection      = seriesDictionary.Values.OrderBy( s => s.Tag ).ToList();
          Description = string.Format( Resources.STR_ReportViewModel_UsedCountersFormat,
                                       counters.Select( counter => counter.Name ).ElementsToString() );
          break;
        case GroupingMode.None:
          // Pie charts need a grouping, so None is rejected.
          throw new ArgumentException();
        default:
          throw new NotImplementedException();
      }
    }
    #endregion

    #region Initialization - 2D charts

    /// <summary>
    /// Builds series for bars or lines and optionally adds a sum series. It then fits the axis
    /// range, the time filter and the day set to the report unit, and picks the grid.
    /// </summary>
    private void Initialize2D( List<Counter> counters )
    {
      var canBeSummed           = Configuration.ReportType == ReportType.Bars;
      var addSumSeries          = canBeSummed && Configuration.Sum;
      var sumValues             = addSumSeries ? new SortedDictionary<int, Dictionary<CounterSeries, CounterValue>>() : null;
      // Collects each point under its raw Interval number so the sum can be computed per interval
      // in ascending order; a series may contribute only once per interval.
      var processAction         = sumValues == null ? null : new Action<CounterSeries, CounterValue, Value>( ( series, value, cltValue ) =>
      {
        if( !sumValues.TryGetValue( cltValue.Interval, out var values ) ) {
          sumValues[cltValue.Interval]  = values    = new Dictionary<CounterSeries, CounterValue>();
        }
        Trace.Assert( !values.ContainsKey( series ) );
        values[series]          = value;
      } );

      var seriesCollection      = ConstructSeriesCollection( counters, out var firstInterval, processAction );
      if( sumValues != null ) {
        var sumSeries           = new CounterSeries
        {
            Title       = Resources.STR_ReportViewModel_Sum,
            Color       = System.Windows.Media.Colors.DodgerBlue,
            IsHatched   = true
        };

        Dictionary<CounterSeries, CounterValue> lastValues = null;
        // A series missing from an interval contributes its value from the previous interval, and
        // because carried values are written back into the dictionary they bridge several gaps.
        // Example: A=5 and B=3 give 8; if the next interval has only A=6, B's 3 is carried and the
        // sum is 9. Nothing is carried into the first interval.
        foreach( var values in sumValues.Values ) {
          if( values.Count < seriesCollection.Count && lastValues != null ) {
            foreach( var kvp in lastValues ) {
              if( !values.ContainsKey( kvp.Key ) ) {
                values[kvp.Key] = kvp.Value;
              }
            }
          }

          // Each interval's dictionary was created when its first point arrived, so it is never
          // empty and First succeeds.
          var time              = values.Values.First().Time;

          var sumValue          = new CounterValue
          {
              Time        = time,
              ActualTime  = time
          };
          foreach( var value in values.Values ) {
            sumValue.Value      += value.Value;
          }
          sumSeries.Values.Add( sumValue );

          lastValues            = values;
        }

        seriesCollection.Add( sumSeries );
      }

      var dayLength             = IntervalHelper.GetDayLength( Configuration.TimeInterval );
      var isFullDayLength       = dayLength == TimeSpan.FromDays( 1.0 );
      // Overnight means the window wraps midnight: its start lies after a non-midnight end, as in
      // 22:00 to 06:00.
      var isOvernight           = !isFullDayLength
                                  && Configuration.TimeInterval.Item2 != TimeSpan.Zero
                                  && Configuration.TimeInterval.Item1 > Configuration.TimeInterval.Item2;
      // Captured before Days may be reset to all seven below, so the later decision to scale the
      // plotted length follows the selection as configured.
      var isAllDaysOfWeek       = Configuration.Days.Count == 7;
      switch( Configuration.ReportType ) {
        case ReportType.Lines:
          StartTime     = StartTime.Min( GetActualTime( firstInterval ) );
          switch( Configuration.MeasureUnit ) {
            case MeasureUnit.Minute:
              // When start and end fall at the same instant and the window is a partial, same-day
              // one, the axis becomes exactly that window on the start date, e.g. 08:00 to 17:30.
              // With the axis confined this way, the time filter is cleared.
              if( ( EndTime - StartTime ).TotalDays < 1e-6 && !isFullDayLength && !isOvernight ) {
                StartTime       = new DateTime( StartTime.Year, StartTime.Month, StartTime.Day,
                                                Configuration.TimeInterval.Item1.Hours, Configuration.TimeInterval.Item1.Minutes, 0 );
                EndTime         = new DateTime( EndTime.Year, EndTime.Month, EndTime.Day,
                                                Configuration.TimeInterval.Item2.Hours, Configuration.TimeInterval.Item2.Minutes, 0 );
                // An end of 00:00 means midnight after the day, so the axis end moves to the next
                // date.
                if( Configuration.TimeInterval.Item2 == TimeSpan.Zero ) {
                  EndTime       += TimeSpan.FromDays( 1.0 );
                }
                Configuration.TimeInterval  = null;
              }
              else {
                if( !isFullDayLength ) {
                  if( !isOvernight ) {
                    StartTime   = new DateTime( StartTime.Year, StartTime.Month, StartTime.Day,
                                                Configuration.TimeInterval.Item1.Hours, Configuration.TimeInterval.Item1.Minutes, 0 );
                  }
                  // Both window bounds move later, by 59 seconds and by 1 second: 08:00 to 17:30
                  // becomes 08:00:59 to 17:30:01.
                  Configuration.TimeInterval = new Tuple<TimeSpan, TimeSpan>(
                      Configuration.TimeInterval.Item1 + TimeSpan.FromSeconds( 59 ),
                      Configuration.TimeInterval.Item2 + TimeSpan.FromSeconds( 1 ) );
                }

                // Extends the axis one day beyond EndTime.
                EndTime         += TimeSpan.FromDays( 1 );
              }
              break;
            case MeasureUnit.Hour:
              // Hourly line points are stamped at the end of their interval, so the axis start
              // moves an hour later; the axis end moves a day later.
              StartTime     += TimeSpan.FromHours( 1.0 );
              EndTime       += TimeSpan.FromDays( 1.0 );
              if( !isFullDayLength ) {
                if( !isOvernight ) {
                  // The window shifts an hour later and is widened to whole hours: 08:30 to 17:15
                  // becomes 09:00 to 19:00. An end that wraps to 00:00 is replaced by 23:59, since
                  // 08:00 to 23:00 would otherwise become 09:00 to 00:00.
                  var since = RemoveDays( FloorToHours( Configuration.TimeInterval.Item1 + TimeSpan.FromHours( 1.0 ) ) );
                  var till  = RemoveDays( CeilToHours( Configuration.TimeInterval.Item2 + TimeSpan.FromHours( 1.0 ) ) );
                  if( till == TimeSpan.Zero ) {
                    till    = new TimeSpan( 23, 59, 0 );
                  }
                  Configuration.TimeInterval  = new Tuple<TimeSpan, TimeSpan>( since, till );
                }
                else {
                  // For wrapped windows the start shifts an hour later. The end is rounded up and
                  // gains a minute, or becomes 23:59 if it rounds to midnight: 22:00 to 06:00
                  // becomes 23:00 to 06:01.
                  var since = RemoveDays( FloorToHours( Configuration.TimeInterval.Item1 + TimeSpan.FromHours( 1.0 ) ) );
                  var till = RemoveDays( CeilToHours( Configuration.TimeInterval.Item2 ) );
                  till = till == TimeSpan.Zero ? new TimeSpan( 23, 59, 0 ) : till + TimeSpan.FromMinutes( 1.0 );
                  Configuration.TimeInterval = new Tuple<TimeSpan, TimeSpan>( since, till );
                }
              }
              break;
          }
          break;
        case ReportType.Bars:
          // Bars start no later than the earliest interval's start; with no values, the MaxValue
          // sentinel leaves StartTime unchanged.
          StartTime     = StartTime.Min( firstInterval.FirstTime );
          switch( Configuration.MeasureUnit ) {
            case MeasureUnit.Minute:
              // Minute resolution is not supported for bar charts.
              throw new InvalidOperationException();
            case MeasureUnit.Hour:
              EndTime   += TimeSpan.FromDays( 1.0 );
              if( !isFullDayLength ) {
                // With a window ending at midnight, the axis starts at the window's start hour on
                // the first day.
                if( Configuration.TimeInterval.Item2 == TimeSpan.Zero ) {
                  StartTime     = new DateTime( StartTime.Year, StartTime.Month, StartTime.Day, Configuration.TimeInterval.Item1.Hours, 0, 0 );
                }
                // A wrapped window whose ends fall in the same hour, such as 22:30 to 22:10,
                // touches every hour, so the filter is cleared.
                if( isOvernight && Configuration.TimeInterval.Item1.Hours == Configuration.TimeInterval.Item2.Hours ) {
                  Configuration.TimeInterval    = null;
                  break;
                }
                // Widens the window to whole hours: 08:15 to 17:20 becomes 08:00 to 18:00, and an
                // end that rounds to midnight becomes 23:59:59.
                var since   = FloorToHours( Configuration.TimeInterval.Item1 );
                var till    = RemoveDays( CeilToHours( Configuration.TimeInterval.Item2 ) );
                if( till == TimeSpan.Zero ) {
                  till      = new TimeSpan( 23, 59, 59 );
                }
                Configuration.TimeInterval  = new Tuple<TimeSpan, TimeSpan>( since, till );
              }
              break;
            case MeasureUnit.Day:
              // Moves EndTime forward at least one day and keeps going until it falls on a
              // selected weekday; because the constructor rejects an empty day set, this takes at
              // most seven steps.
              do {
                EndTime         += TimeSpan.FromDays( 1.0 );
              }
              while( !Configuration.Days.Contains(EndTime.DayOfWeek) );
              break;
            case MeasureUnit.Week:
              // Ends the axis seven days after the start of EndTime's week.
              var startOfWeek   = EndTime.StartOfWeek();
              EndTime           = startOfWeek.AddDays( 7 );
              break;
            case MeasureUnit.Month:
              // Ends the axis on the first day of the month after EndTime, so any day of a month
              // maps to the 1st of the next month.
              EndTime           = new DateTime( EndTime.Year, EndTime.Month, 1 ).AddMonths( 1 );
              break;
          }
          break;
      }
      // Any unit coarser than an hour drops the time filter after the axis setup above.
      if( Configuration.MeasureUnit > MeasureUnit.Hour ) {
        Configuration.TimeInterval  = null;
      }

      var fullLength            = ( EndTime - StartTime ).TotalDays;
      // Plotted time is the number of whole days in the range times the daily window length.
      // Example: 3.2 days with an 8-hour window gives 4 × 1/3 ≈ 1.33 days.
      var plottedLength         = TimeSpan.FromDays( Math.Ceiling( fullLength ) * dayLength.TotalDays );
      // At day or coarser units, or when at most one day is plotted, the weekday filter is dropped
      // by selecting all seven days.
      if( Configuration.MeasureUnit >= MeasureUnit.Day || plottedLength <= TimeSpan.FromDays( 1 ) ) {
          Configuration.Days    = new HashSet<DayOfWeek>( DateTimeUtils.GetWeek() );
      }

      switch( Configuration.ReportType ) {
        case ReportType.Lines:
          ChartType         = ChartType.Lines;
          if( !isAllDaysOfWeek ) {
            // Only the selected weekdays are plotted, so five selected days scale the length by
            // 5/7.
            plottedLength   = TimeSpan.FromDays( plottedLength.TotalDays * ( Configuration.Days.Count / 7.0 ) );
          }

          // Takes the first option at or above the report unit whose mark count fits within
          // MaximalGridMarks; if none fits, the loop ends on the last option.
          for( var i = 0; i < GridOptions.Count; ++i ) {
            var option      = GridOptions[i];
            if( option.Item1 < Configuration.MeasureUnit ) {
              continue;
            }
            GridMeasureUnit = option.Item1;
            GridSpacing     = option.Item2;
            if( i + 1 < GridOptions.Count && plottedLength.TotalDays / ( GridMeasureUnit.GetLength().TotalDays * GridSpacing ) <= MaximalGridMarks ) {
              break;
            }
          }
          break;
        case ReportType.Bars:
          // Bars use the report unit as their grid, and the chart type depends on whether a sum
          // was requested.
          ChartType         = Configuration.Sum ? ChartType.BarsSummed : ChartType.BarsMultiple;
          GridMeasureUnit   = Configuration.MeasureUnit;
          GridSpacing       = 1;
          break;
        default:
          throw new ArgumentException();
      }

      SeriesCollection      = seriesCollection;
    }

    #endregion

    /// <summary>
    /// Estimates how many ticks or bars the axis will show; only the selected fraction of weekdays
    /// counts toward the days.
    /// </summary>
    private int GetApproxAxisTicks()
    {
      var approxTicks = 0;
      var approxDays = ( EndTime - StartTime ).TotalDays / 7 * Configuration.Days.Count;
      switch( Configuration.MeasureUnit ) {
        case MeasureUnit.Month:
          // Counts months inclusively: November to February of the next year gives 2 - 11 + 1 + 12
          // = 4.
          approxTicks = EndTime.Month - StartTime.Month + 1 + ( EndTime.Year - StartTime.Year ) * 12;
          break;
        case MeasureUnit.Week:
          approxTicks =  (int) Math.Ceiling( ( EndTime - StartTime ).Divide( TimeSpan.FromDays( 7 ) ) );
          break;
        case MeasureUnit.Day:
          approxTicks = (int) Math.Ceiling( approxDays );
          break;
        case MeasureUnit.Hour:
          // Days times the hours per day that IntervalHelper.GetDayLength reports for the current
          // filter.
          approxTicks = (int) Math.Ceiling( approxDays * IntervalHelper.GetDayLength( Configuration.TimeInterval ).TotalHours );
          break;
        case MeasureUnit.Minute:
          approxTicks = (int) Math.Ceiling( approxDays * IntervalHelper.GetDayLength( Configuration.TimeInterval ).TotalMinutes );
          break;
      }
      // Unsummed bar charts draw one bar per series in each slot, so the estimate scales with the
      // series count.
      if( Configuration.ReportType == ReportType.Bars && !Configuration.Sum ) {
        approxTicks *= SeriesCollection.Count;
      }
      return approxTicks;
    }

    /// <summary>
    /// Picks the font size for the estimated tick count: 30 passes every threshold and ends at 8,
    /// while 10 stops before the threshold of 24 and ends at 12.
    /// </summary>
    private void UpdateLabelFontSize()
    {
      var valueOnAxis       = GetApproxAxisTicks();
      var labelFontSize     = LabelFontSizes.First().Item2;
      foreach( var option in LabelFontSizes ) {
        if( valueOnAxis < option.Item1 ) {
          break;
        }
        labelFontSize  = option.Item2;
      }
      LabelFontSize         = labelFontSize;
    }

    #region Summary construction

    /// <summary>
    /// Bars and lines share the generic summary, pie charts pick a summary by grouping, and any
    /// other combination throws.
    /// </summary>
    private SummaryViewModel ConstructSummaryViewModel()
    {
      switch( Configuration.ReportType ) {
        case ReportType.Bars:
        case ReportType.Lines:
          return new GenericSummaryViewModel( Configuration.MeasureUnit, SeriesCollection );
        case ReportType.Pie:
          switch( Configuration.GroupingMode ) {
            case GroupingMode.ByTime:
              return new TimeSummaryViewModel( Configuration.MeasureUnit, SeriesCollection );
            case GroupingMode.ByCounters:
              return new CountersSummaryViewModel( Configuration.MeasureUnit, SeriesCollection );
          }
          break;
      }
      throw new NotImplementedException();
    }

    #endregion

    #region Debug

    /// <summary>
    /// Calls compile only when DEBUG is defined. Builds a listing of each counter with its channel
    /// and device ids, and every value with its interval time, adding the raw average next to the
    /// rounded one.
    /// </summary>
    [System.Diagnostics.Conditional( "DEBUG" )]
    private void Dump( IEnumerable<Counter> counters )
    {
      var dump = new StringBuilder();
      dump.AppendLine();
      foreach( var counter in counters ) {
        dump.AppendFormat( "{0} (ChannelId {1}, DeviceId {2})", counter.Name, counter.ChannelId, counter.DeviceCounterId );
        dump.AppendLine();
        foreach( var value in counter.Values ) {
          var valueString = GetCounterValue( value ).ToString();
          if( Configuration.ValueMeaning == ValueMeaning.Average ) {
            valueString += $" ({value.AverageValue})";
          }
          dump.AppendFormat( "\t{0}: {1} ({2})", value.IntervalTime, valueString, value.Interval );
          dump.AppendLine();
        }
      }
    }

    #endregion

    #region Utils

    /// <summary>
    /// Produces the parenthesized suffix appended to series titles.
    /// </summary>
    private static string FormatError( string error ) => string.Format( " ({0})", error );


    /// <summary>
    /// Drops seconds and fractions of a second, keeping whole days.
    /// </summary>
    private static TimeSpan FloorToMinutes( TimeSpan ts ) => new TimeSpan( ts.Days, ts.Hours, ts.Minutes, 0 );


    private static TimeSpan FloorToHours( TimeSpan ts ) => new TimeSpan( ts.Days, ts.Hours, 0, 0 );


    /// <summary>
    /// Rounds up to the next hour only when the minutes are non-zero; seconds alone do not round
    /// up, so 08:00:30 becomes 08:00 and 08:01 becomes 09:00.
    /// </summary>
    private static TimeSpan CeilToHours( TimeSpan ts )
    {
      var result = new TimeSpan( ts.Days, ts.Hours, 0, 0 );
      if( ts.Minutes > 0 ) {
        result      += TimeSpan.FromHours( 1 );
      }
      return result;
    }


    /// <summary>
    /// Drops whole days and sub-second parts, so 1.02:30 becomes 02:30 and 24:00 becomes 00:00.
    /// </summary>
    private static TimeSpan RemoveDays( TimeSpan ts ) => new TimeSpan( 0, ts.Hours, ts.Minutes, ts.Seconds );

    #endregion

  }
}
