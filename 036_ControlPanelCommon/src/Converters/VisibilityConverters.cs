using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Avalonia.Data.Converters;

namespace ControlPanel.Common.Converters;

/// <summary>
/// Visible when the control is at least as large as the parameter "width, height": values are the
/// width and the height, e.g. parameter "30, 50" needs 30 wide and 50 high.
/// </summary>
public class ControlSizeToVisibilityConverter : IMultiValueConverter
{
    public object Convert(IList<object> values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.Count < 2 || values[0] is not double width || values[1] is not double height)
        {
            return false;
        }

        var size = (parameter as string ?? string.Empty).Split(',');
        double minWidth = size.Length > 0 && double.TryParse(size[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var w) ? w : 0;
        double minHeight = size.Length > 1 && double.TryParse(size[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var h) ? h : 0;

        return width >= minWidth && height >= minHeight;
    }
}

/// <summary>
/// Visible when every value is true.
/// </summary>
public class BooleansToVisibilityConverter : IMultiValueConverter
{
    public object Convert(IList<object> values, Type targetType, object parameter, CultureInfo culture)
    {
        return values.All(value => value is true);
    }
}

/// <summary>
/// Visible when any value is true.
/// </summary>
public class AnyBooleanToVisibilityConverter : IMultiValueConverter
{
    public object Convert(IList<object> values, Type targetType, object parameter, CultureInfo culture)
    {
        return values.Any(value => value is true);
    }
}

/// <summary>
/// Visible when the string is not empty.
/// </summary>
public class StringToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !string.IsNullOrEmpty(value as string);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

/// <summary>
/// Hidden when the value is null.
/// </summary>
public class NullVisibilityHiddenConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value != null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

/// <summary>
/// Hidden when the value is not null: shows a fallback while its alternative is missing.
/// </summary>
public class NotNullVisibilityHiddenConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value == null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
