using System;
using System.Globalization;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data.Converters;

namespace ControlPanel.Common.Converters;

/// <summary>
/// Turns a name such as "ActionIcon" into the data template stored under that key in the
/// application's resources; null when there is none.
/// </summary>
public class StringToTemplateConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not string key || string.IsNullOrEmpty(key) || Application.Current == null)
        {
            return null;
        }

        return Application.Current.TryGetResource(key, Application.Current.ActualThemeVariant, out var resource)
            ? resource as IDataTemplate
            : null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
