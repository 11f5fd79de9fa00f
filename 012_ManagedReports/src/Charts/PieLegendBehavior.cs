/*
 * Attached behavior that rebuilds a DevExpress chart's custom legend each time its bound data
 * changes, listing only the points of the first series whose value is zero or negative. Setting
 * IsAttached to true on a DevExpress ChartControl subscribes OnChartBoundDataChanged. The handler
 * reads the optional CustomLegendMarkerTemplate from the same chart element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Charts;
using CSM.Common.Extensions;

namespace ManagedReports.Charts
{
    public class PieLegendBehavior : DependencyObject
    {
        public static readonly DependencyProperty IsAttachedProperty = DependencyProperty.RegisterAttached("IsAttached", typeof(bool), typeof(PieLegendBehavior), new UIPropertyMetadata(false, OnIsAttachedChanged));
        public static readonly DependencyProperty CustomLegendMarkerTemplateProperty = DependencyProperty.RegisterAttached(
            "CustomLegendMarkerTemplate",
            typeof(DataTemplate),
            typeof(PieLegendBehavior),
            new UIPropertyMetadata(null));

        public static bool GetIsAttached(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAttachedProperty);
        }

        public static void SetIsAttached(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAttachedProperty, value);
        }

        public static DataTemplate GetCustomLegendMarkerTemplate(DependencyObject d)
        {
            return (DataTemplate)d.GetValue(CustomLegendMarkerTemplateProperty);
        }

        public static void SetCustomLegendMarkerTemplate(DependencyObject d, DataTemplate value)
        {
            d.SetValue(CustomLegendMarkerTemplateProperty, value);
        }

        /// <summary>
        /// Only a change to true has any effect. It casts the target, so attaching to anything
        /// other than a DevExpress ChartControl throws InvalidCastException, and a later change
        /// back to false leaves the handler subscribed.
        /// </summary>
        private static void OnIsAttachedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                DevExpress.Xpf.Charts.ChartControl chart = (DevExpress.Xpf.Charts.ChartControl)d;                
                chart.BoundDataChanged += new RoutedEventHandler(OnChartBoundDataChanged);
            }
        }

        private static void OnChartBoundDataChanged(object sender, RoutedEventArgs e)
        {
            DevExpress.Xpf.Charts.ChartControl chart = (DevExpress.Xpf.Charts.ChartControl)sender;

            Diagram diagram = chart.Diagram;
            // With no series the method returns before touching the legend, so any previous custom
            // items stay in place.
            if (diagram.Series.Count == 0)
            {
                return;
            }

            DataTemplate template = GetCustomLegendMarkerTemplate(chart);
            Series series = diagram.Series[0];
            List<CustomLegendItem> legendItems = new List<CustomLegendItem>();
            List<CustomLegendItem> stateNotDefinedLegendItems = new List<CustomLegendItem>();            

            for (int i = 0; i < series.Points.Count; i++)
            {
                var point = series.Points[i];
                // Positive points are skipped. Zero and negative points each get a legend entry,
                // and negative ones are also tracked for the pruning step below.
                if(point.Value > 0)
                {
                    continue;
                }
                SolidColorBrush brush = point.Brush;
                if (brush == null)
                {                    
                    // A point without its own brush takes the palette color at its index, wrapping
                    // with modulo; for example, point 7 in a 5-color palette uses color 2.
                    // Freezing makes the new brush read-only.
                    brush = new SolidColorBrush(chart.Palette[i % chart.Palette.Count]);
                    brush.Freeze();                    
                }
                CustomLegendItem customLegendItem = new CustomLegendItem()
                {
                    MarkerBrush = brush,
                    Text = string.Format("{0}: {1}", point.Argument, point.Value),
                    Tag = point.Tag
                };
                if (template != null)
                {
                    customLegendItem.MarkerTemplate = template;
                }

                legendItems.Add(customLegendItem);                

                if (point.Value < 0)
                {
                    stateNotDefinedLegendItems.Add(customLegendItem);
                }
            }
            // legendItems can never outnumber the points, so this condition holds only when every
            // point is zero or negative. In that case the negative-valued items are passed to
            // RemoveRange from CSM.Common.Extensions.
            if (series.Points.Count - legendItems.Count <= 0)
            {               
                legendItems.RemoveRange(stateNotDefinedLegendItems);
            }

            chart.Legend.CustomItems.Clear();
            chart.Legend.CustomItems.AddRange(legendItems);
            // The legend shows only when some items exist and they do not cover every point. For
            // example, 5 points with 2 zeros show 2 entries, while a legend whose item count
            // equals the point count stays hidden.
            chart.Legend.Visible = (chart.Legend.CustomItems.Count > 0 && chart.Legend.CustomItems.Count != series.Points.Count);
        }
    }
}
