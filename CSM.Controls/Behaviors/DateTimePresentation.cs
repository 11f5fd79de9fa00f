using System.Windows;
using Clt;

namespace CSM.Controls.Behaviors
{
    /// <summary>
    /// The time zone that times are shown in, set on an element and inherited by its children.
    /// </summary>
    public static class DateTimePresentation
    {
        public static readonly DependencyProperty TimeZoneProperty =
            DependencyProperty.RegisterAttached("TimeZone", typeof(ITimeZone), typeof(DateTimePresentation),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static ITimeZone GetTimeZone(DependencyObject element)
        {
            return (ITimeZone)element.GetValue(TimeZoneProperty);
        }

        public static void SetTimeZone(DependencyObject element, ITimeZone value)
        {
            element.SetValue(TimeZoneProperty, value);
        }
    }
}
