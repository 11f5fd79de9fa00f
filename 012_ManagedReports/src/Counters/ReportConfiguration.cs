/*
 * Holds the settings that shape one counter report: chart type, value meaning, grouping, unit, the
 * days of the week and time interval to include, and title and filter text. Most enum values carry
 * Display attributes that point at resource strings for their captions. The copy constructor lets
 * a settings object be cloned before it is edited.
 */
using ManagedReports.Charts;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CYNOTECManagedReports.Properties;

namespace ManagedReports.Counters
{
    public enum ReportType
    {
        Bars,
        Lines,
        Pie
    }

    public enum OutputFileType
    {
        Pdf,
        Csv
    }

    public enum ValueMeaning
    {
        [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Absolute")]
        Absolute,
        [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Relative")]
        Relative,
        [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Average")]
        Average,
        [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Minimum")]
        Minimum,
        [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Maximum")]
        Maximum
    }

    public enum GroupingMode
    {
        /// <summary>
        /// None has no Display attribute, unlike the other two values, so it has no resource
        /// caption.
        /// </summary>
        None,
        [Display(ResourceType = typeof(Resources), Name = "STR_GroupingMode_ByTime")]
        ByTime,
        [Display(ResourceType = typeof(Resources), Name = "STR_GroupingMode_ByCounters")]
        ByCounters
    }

    public class ReportConfiguration
    {
        /// <summary>
        /// A new configuration starts with all seven days selected. Its enum properties start at
        /// their first values (Bars, Pdf, Absolute, None), and TimeInterval is null.
        /// </summary>
        public ReportConfiguration()
        {
            Days = new HashSet<DayOfWeek>()
            {
                DayOfWeek.Sunday,
                DayOfWeek.Monday,
                DayOfWeek.Tuesday,
                DayOfWeek.Wednesday,
                DayOfWeek.Thursday,
                DayOfWeek.Friday,
                DayOfWeek.Saturday
            };
        }

        /// <summary>
        /// Days and TimeInterval are copied fresh, so changing them on the copy leaves the source
        /// untouched. OutputFileType is not carried over and stays at Pdf, the enum's first value.
        /// </summary>
        public ReportConfiguration( ReportConfiguration configuration )
        {
            // The source must not be null, and its Days must not be null, or the HashSet copy
            // below throws.
            ReportType = configuration.ReportType;
            ValueMeaning = configuration.ValueMeaning;
            Sum = configuration.Sum;
            GroupingMode = configuration.GroupingMode;
            MeasureUnit = configuration.MeasureUnit;
            Days = new HashSet<DayOfWeek>( configuration.Days );
            TimeInterval = configuration.TimeInterval != null ? new Tuple<TimeSpan, TimeSpan>( configuration.TimeInterval.Item1, configuration.TimeInterval.Item2 ) : null;
            ShowLabels = configuration.ShowLabels;
            CustomTitle = configuration.CustomTitle;
            // Strings are immutable, so sharing them with the source is enough for a copy.
            CustomFilterDescriptions = configuration.CustomFilterDescriptions;
        }

        public ReportType  ReportType  { get; set; }
        public OutputFileType  OutputFileType  { get; set; }
        public ValueMeaning  ValueMeaning  { get; set; }
        public bool Sum { get; set; }
        public GroupingMode  GroupingMode  { get; set; }
        public MeasureUnit  MeasureUnit  { get; set; }
        /// <summary>
        /// Because this is a set, adding a day that is already present leaves it unchanged.
        /// </summary>
        public HashSet<DayOfWeek>  Days  { get; set; }
        public Tuple<TimeSpan, TimeSpan>  TimeInterval  { get; set; }
        public bool ShowLabels { get; set; }
        public string  CustomTitle  { get; set; }
        public string  CustomFilterDescriptions  { get; set; }
    }
}
