using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Avalonia.Data.Converters;

namespace ControlPanel.Common.Converters;

/// <summary>
/// Shows an enum value by its [Description], or by its name when it has none.
/// </summary>
public class EnumDescriptionConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not Enum enumValue)
        {
            return value?.ToString();
        }

        var field = enumValue.GetType().GetField(enumValue.ToString());
        return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? enumValue.ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
