using System.Globalization;
using ControlPanels.Managed;

namespace ControlPanelEditor.Helpers
{
    public static class ControlPanelItemValueHelper
    {
        public static readonly string TrueValueString = "On";

        public static readonly string FalseValueString = "Off";

        /// <summary>
        /// The value as shown on a panel: a bit as On or Off (any positive value is on), numbers in
        /// the current culture, text as it is.
        /// </summary>
        public static string ConvertItemValueToText(ControlPanelItemValue value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            switch (value.Type)
            {
                case ItemValueType.Bit:
                    return value.LongValue > 0 ? TrueValueString : FalseValueString;
                case ItemValueType.Integer:
                    return value.LongValue.ToString(CultureInfo.CurrentCulture);
                case ItemValueType.Double:
                    return value.DoubleValue.ToString("0.##", CultureInfo.CurrentCulture);
                default:
                    return value.StringValue ?? string.Empty;
            }
        }
    }
}
