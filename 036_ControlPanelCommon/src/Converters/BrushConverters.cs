using System;
using System.Collections.Generic;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;

namespace ControlPanel.Common.Converters;

/// <summary>
/// Colour of an on/off indicator: green when on, grey when off.
/// </summary>
public class ItemIsOnStateToBrushConverter : IValueConverter
{
    public static readonly IBrush OnBrush = new SolidColorBrush(Color.Parse("#3CB043"));
    public static readonly IBrush OffBrush = new SolidColorBrush(Color.Parse("#6E7172"));

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is true ? OnBrush : OffBrush;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

/// <summary>
/// Values are a flag, the brush for true and the brush for false; each brush may be a brush, a
/// colour or a colour string such as "#FFD03030".
/// </summary>
public class BoolToBrushConverter : IMultiValueConverter
{
    public object Convert(IList<object> values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.Count < 3)
        {
            return null;
        }

        return ToBrush(values[0] is true ? values[1] : values[2]);
    }

    private static IBrush ToBrush(object value)
    {
        return value switch
        {
            IBrush brush => brush,
            Color color => new SolidColorBrush(color),
            string text when !string.IsNullOrEmpty(text) => Brush.Parse(text),
            _ => null,
        };
    }
}
