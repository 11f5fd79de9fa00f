/*
 * Turns raw values into display text behind one Format(value, provider) interface: enum display
 * names, result codes, hex, byte sizes, and lists that apply another formatter to each item.
 * FormatterCollection holds shared instances of three of them, and FormatWith passes any value to
 * a formatter in call-chain style. Most of them return an empty string for null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Garvanex.Data.Formatters;

namespace Garvanex.Data.Formatters
{
    /// <summary>Turns a value into the text the user sees.</summary>
    public interface IValueFormatter
    {
        string Format(object value, IFormatProvider formatProvider);
    }

    /// <summary>
    /// An enum value's display name: the Display attribute's (localized) name, else the Description attribute, else
    /// the member name. Flags combinations are joined with ", ".
    /// </summary>
    public class EnumDisplayNameFormatter : IValueFormatter
    {
        public string Format(object value, IFormatProvider formatProvider)
        {
            if (value == null)
                return string.Empty;
            var type = value.GetType();
            if (!type.IsEnum)
                return Convert.ToString(value, formatProvider ?? CultureInfo.CurrentCulture);
            // Enum.GetName returns null when the value matches no single member, which for a flags
            // enum means a combination.
            var name = Enum.GetName(type, value);
            if (name == null)
                return type.IsDefined(typeof(FlagsAttribute), false)
                    ? string.Join(", ", value.ToString().Split(new[] { ", " }, StringSplitOptions.None).Select(x => Format(Enum.Parse(type, x), formatProvider)))
                    : value.ToString();
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
            var display = field.GetCustomAttribute<DisplayAttribute>(false);
            if (display != null)
                return display.GetName() ?? name;
            var description = field.GetCustomAttribute<DescriptionAttribute>(false);
            return description != null ? description.Description : name;
        }
    }

    /// <summary>A result code: "OK" for zero, else its hexadecimal value.</summary>
    public class ResultFormatter : IValueFormatter
    {
        public string Format(object value, IFormatProvider formatProvider)
        {
            if (value == null)
                return string.Empty;
            var code = Convert.ToInt64(value, CultureInfo.InvariantCulture);
            // A negative code prints as its unsigned 32-bit form: -2147024891 gives "0x80070005".
            return code == 0 ? "OK" : string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", unchecked((uint)code));
        }
    }
}

namespace Garvanex.Infrastructure.Tools.Formatters
{
    /// <summary>The formatters the UI shares (UiGlobals.FormaterCollection).</summary>
    public class FormatterCollection
    {
        public FormatterCollection()
        {
            EnumDisplayNameFormatter = new EnumDisplayNameFormatter();
            HexFormatter = new HexFormatter();
            BinaryBytesFormatter = new BinaryBytesFormatter();
        }

        public EnumDisplayNameFormatter EnumDisplayNameFormatter { get; set; }
        public HexFormatter HexFormatter { get; set; }
        public BinaryBytesFormatter BinaryBytesFormatter { get; set; }
    }

    /// <summary>Formats each element of a list with an item formatter and joins them with ", ".</summary>
    public class ListFormatter : IValueFormatter
    {
        private readonly IValueFormatter _itemFormatter;

        public ListFormatter(IValueFormatter itemFormatter)
        {
            _itemFormatter = itemFormatter;
        }

        public string Format(object value, IFormatProvider formatProvider)
        {
            // A string is an IEnumerable of chars, so it is excluded and passed whole to the item
            // formatter, as is any value that isn't a list.
            if (!(value is IEnumerable items) || value is string)
                return _itemFormatter.Format(value, formatProvider);
            return string.Join(", ", items.Cast<object>().Select(x => _itemFormatter.Format(x, formatProvider)));
        }
    }

    public class HexFormatter : IValueFormatter
    {
        public string Format(object value, IFormatProvider formatProvider)
        {
            // The X format applies to integral values: 255 gives "0xFF".
            return value == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "0x{0:X}", value);
        }
    }

    /// <summary>A byte count in binary units: 1536 gives "1.5 KB".</summary>
    public class BinaryBytesFormatter : IValueFormatter
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB", "PB" };

        public string Format(object value, IFormatProvider formatProvider)
        {
            if (value == null)
                return string.Empty;
            var size = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            var unit = 0;
            // Divides by 1024 until the value drops below 1024 or PB, the largest unit, is
            // reached. For 1536 this runs once, giving 1.5 in KB; values of 1024 PB or more stay
            // in PB.
            while (Math.Abs(size) >= 1024 && unit < Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            // Plain bytes show as a whole number and larger units with at most one decimal:
            // 1048576 gives "1 MB" and 1600 gives "1.6 KB".
            return string.Format(formatProvider ?? CultureInfo.CurrentCulture, unit == 0 ? "{0:0} {1}" : "{0:0.#} {1}", size, Units[unit]);
        }
    }
}

namespace Garvanex.Infrastructure.Utililities
{
    public static class FormatterExtensions
    {
        public static string FormatWith<T>(this T value, IValueFormatter formatter, IFormatProvider formatProvider = null)
        {
            return formatter.Format(value, formatProvider);
        }
    }
}
